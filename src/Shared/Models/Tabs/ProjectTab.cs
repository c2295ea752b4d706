namespace DorlaBex.Shared.Models.Tabs
{
	using DorlaBex.Shared.Enums;

	/// <summary>
	/// The base tab type for project tabs
	/// </summary>
	public class CommonProjectTab : Tab<EProjectTabType> { }

	/// <summary>
	/// Tab for one project, identified by IdString, with its project nodes.
	/// </summary>
	public class ProjectTab : CommonProjectTab
	{
		public string IdString { get; set; }
		public List<Project> ProjectNodes { get; set; }
	}


	/// <summary>
	/// The tab type, that represents the search window
	/// </summary>
	public class SearchTab : CommonProjectTab
	{
		public string SearchText { get; set; }
	}
}
