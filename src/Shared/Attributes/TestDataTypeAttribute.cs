namespace DorlaBex.Shared.Attributes
{
	/// <summary>
	/// Holds a type name and an optional length. Length defaults to 0 when it is not given.
	/// </summary>
	public sealed class TestDataTypeAttribute : Attribute
	{
		public TestDataTypeAttribute(string type, int length = 0)
		{
			Type = type;
			Length = length;
		}

		public string Type { get; }
		public int Length { get; }
	}
}
