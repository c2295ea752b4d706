/*
 * Renders an authorized finance page at /finance/vat that loads every sales tax record from a web
 * API and shows them in a DevExpress grid above a form with the focused record's details.
 * OnInitializedAsync clears SalesTaxData and then awaits the load. While SalesTaxData is null,
 * BuildRenderTree adds a popup whose Yes button cancels a token and navigates to /finance. The
 * render tree is built in code as a four-column grid layout holding a header tool bar, a flyout
 * navigation bar, a collapsible sub navigation bar and the content area. Focusing a grid row
 * copies that record into the Single* fields the form editors bind to, and the sub navigation
 * bar's expanded state sets the column positions and area strings used at each render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.HR;
using DorlaBex.Shared.Components.Flyouts;
using DorlaBex.Shared.Services;
using DevExpress.Blazor;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;



namespace DorlaBex.Pages.FinancePages
{
	/// <summary>
	/// Only authorized users reach this component, and the route attribute maps it to /finance/vat.
	/// It derives from ComponentBase directly, so all of its markup comes from the BuildRenderTree
	/// override below.
	/// </summary>
	[Authorize]
	[Route("/finance/vat")]
	public class VAT : ComponentBase
	{

		// Codeset
		public class CCCountry
		{
			private string id;
			private int ccname;

			public string Id
			{
				get { return id; }
				set { id = value; }
			}
			public int CCName
			{
				get { return ccname; }
				set { ccname = value; }
			}
			/// <summary>
			/// Both values go through the properties, which store them unchanged. Each entry added
			/// in OnInitializedAsync pairs a two-letter country code with a number.
			/// </summary>
			public CCCountry(string countryId, int ccname)
			{
				Id = countryId;
				CCName = ccname;
			}
		}
		// SalesTax
		public class SalesTax 
		{
			/// <summary>
			/// Starts at the moment the object is created. validUntil has no initializer, so it
			/// stays at DateTime.MinValue until something sets it.
			/// </summary>
			public DateTime validFrom { get; set; } = DateTime.Now;
			public DateTime validUntil { get; set; }
			/// <summary>
			/// Nullable, so a record may have no rate; OnFocusedRowChanged turns a null rate into
			/// empty text.
			/// </summary>
			public decimal? rate { get; set; }
			/// <summary>
			/// These lower-case property names are the FieldName strings used by the grid columns
			/// and the summary. Renaming one here breaks the matching column unless its FieldName
			/// changes too.
			/// </summary>
			public String countryId { get; set; }
			public String name { get; set; }
		}

		/// <summary>
		/// Only LoggedIn reads this service, to check whether it holds a user.
		/// </summary>
		[Inject]
		public IAccountService AccountService { get; set; } = null!;

		/// <summary>
		/// Used by OnYesClick to leave the page for /finance.
		/// </summary>
		[Inject]
		NavigationManager NavigationManager { get; set; } = null!;

		[Parameter]
		public bool IsDataReady { get; set; } = false;


		/// <summary>
		/// Public field behind CountryList. The property returns and replaces this same field, so
		/// both always refer to one collection.
		/// </summary>
		public ObservableCollection<CCCountry> o_countryList = new ObservableCollection<CCCountry>();
        /// <summary>
        /// Created here rather than injected. The flyout bar and sub navigation bar widths are read
        /// from this instance, not from the injected GlobalService property below.
        /// </summary>
        private IGlobalService gs = new GlobalService();

		public ObservableCollection<CCCountry> CountryList
		{
			get { return o_countryList; }
			set { o_countryList = value; }
		}

		private CCCountry Country { get; set; }

        private int ActiveTabIndex { get; set; } = 1;

		// Your model data
		private string LastName { get; set; } = "Mustermann";
		private string FirstName { get; set; } = "Max";
		private string TextValue { get; set; } = "Dies ist ein Mustertext für das Demo Control MM 16.2.2024";
		private DateTime BirthDate { get; set; } = new DateTime(1990, 1, 1);
        /// <summary>
        /// Switches the three LocalCssDebugStyle values between coloured Bootstrap backgrounds and
        /// PDM-Empty-Class, so layout areas are coloured while the flag is on.
        /// </summary>
        private bool localCssDebugFlag = false;

        #region Toggle-Logic
        /// <summary>
        /// Open state of the two flyouts, keyed by the same strings the Favorites and AllFolders
        /// buttons pass to ToggleIsOpen. BuildRenderTree indexes both keys directly, so both must
        /// stay in the dictionary.
        /// </summary>
        Dictionary<string, bool> d_isToggleOpen = new Dictionary<string, bool>
        {
                { "Favorites", false },
                { "AllFolders", false },
        };


      
        [Parameter]
        public string StateCssClass { get; set; }

        /// <summary>
        /// Flips the flag. The style properties compute their classes each time they are read, so
        /// the new colours appear at the next render.
        /// </summary>
        private void ToggleDebugFlag()
        {
            localCssDebugFlag = !localCssDebugFlag;
        }
        /// <summary>
        /// _01 colours the sales tax list, _02 the flyout bar and the details form, and _03 the sub
        /// navigation bar item.
        /// </summary>
        private string LocalCssDebugStyle_01 => (localCssDebugFlag ? "bg-danger" : "PDM-Empty-Class");
        private string LocalCssDebugStyle_02 => (localCssDebugFlag ? "bg-info" : "PDM-Empty-Class");
        private string LocalCssDebugStyle_03 => (localCssDebugFlag ? "bg-warning" : "PDM-Empty-Class");

        /// <summary>
        /// These widths are re-read from gs on every render. FlyoutNavBarWidth feeds both the first
        /// layout column and the toggle button.
        /// </summary>
        private string FlyoutNavBarWidth => gs.FlyoutNavBarWidth;
        private string FlyoutNavBarButtonWidth => gs.FlyoutNavBarButtonWidth;
        private string ContentListHeight => gs.ContentListHeight;

		/// <summary>
		/// Opens at most one flyout: the entry whose key equals openToggleKey becomes true and
		/// every other entry becomes false. For example, ToggleIsOpen("Favorites") on Favorites
		/// false and AllFolders true gives Favorites true and AllFolders false, and a key not in
		/// the dictionary closes both. The button's event callback re-renders the page, which
		/// passes the new flags to FlyoutFavorites and FlyoutAllFolders.
		/// </summary>
		private void ToggleIsOpen(string openToggleKey)
		{
			foreach (KeyValuePair<string, bool> c in d_isToggleOpen)
			{
				if (c.Key == openToggleKey)
				{
					d_isToggleOpen[openToggleKey] = true;
				}
				else
				{
					d_isToggleOpen[c.Key] = false;
				}
			}
		}
        #endregion

        #region Data Grid Logic
        /// <summary>
        /// Overwritten by the reference capture on the sub navigation bar item each time that item
        /// renders.
        /// </summary>
        private DxGridLayoutItem navbarRef = new DxGridLayoutItem();
        /// <summary>
        /// Overwritten by the reference capture on the outer DxGridLayout at each render.
        /// </summary>
        private DxGridLayout GridLayoutRef = new DxGridLayout();
        /// <summary>
        /// Holds the sales tax DxGrid once it has rendered and is null before that.
        /// </summary>
        private IGrid GridREF { get; set; }

		private object? Data { get; set; }
        private string SearchText { get; set; }
        private string GridSearchText { get; set; }

        private object SelectedContactItem { get; set; }


        /// <summary>
        /// Grid layout column start and span for the content area and the sub navigation bar. The
        /// IsSubNavBarExpanded setter sets all four together, and the values must fit the four
        /// columns defined in BuildRenderTree.
        /// </summary>
        private int startColumnContent = 2;
		private int spanColumnContent = 2;

		private int startColumnSubNavBar = 1;
		private int spanColumnSubNavBar = 1;

		/// <summary>
		/// Starts expanded, which matches the initial column values above. Writing this field
		/// directly would skip the column updates in the IsSubNavBarExpanded setter.
		/// </summary>
		private bool _isSubNavBarExpanded = true;
        /// <summary>
        /// True whenever the injected account service reports a user.
        /// </summary>
        public bool LoggedIn { get => AccountService.User != null; }
        private string NavMenuCssClass { get; set; } = null!;

		/// <summary>
		/// Collapsing shrinks the second layout column to 0px, so the sub navigation bar takes no
		/// width.
		/// </summary>
		private string SubNavBarWidth => IsSubNavBarExpanded ? gs.SubNavBarWidth : "0px";
        private bool IsSubNavBarExpanded
		{
			get => _isSubNavBarExpanded;
			// The CSS class changes only when the value actually changes, but the column values
			// are recomputed on every set. Assigning the same value again therefore still leaves
			// the columns consistent with the flag.
			set
			{
				if (_isSubNavBarExpanded != value)
				{
					NavMenuCssClass = value ? "expand" : "collapse";
					_isSubNavBarExpanded = value;
				}

				// Expanded puts the sub navigation bar in column 1 with span 1 and the content in
				// columns 2 and 3. Collapsed gives the bar span 0 and starts the content at column
				// 1 with span 3, covering columns 1 to 3 so it fills the space the bar gave up.
				if (_isSubNavBarExpanded)
				{
					startColumnContent = 2;
					spanColumnContent = 2;
					startColumnSubNavBar = 1;
					spanColumnSubNavBar = 1;
				}
				else
				{
					startColumnContent = 1;
					spanColumnContent = 3;
					startColumnSubNavBar = 1;
					spanColumnSubNavBar = 0;
				}

			}
		}

        /// <summary>
        /// Cancelled by OnYesClick.
        /// </summary>
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Handles the Yes button of the loading popup. It cancels the token source, then navigates
        /// to /finance as an in-app navigation that adds a history entry.
        /// </summary>
        void OnYesClick()
        {
            Logger.Info("OnYesClick before cancellation");
            cancellationTokenSource.Cancel();
            Logger.Info("OnYesClick before cancellation");
            NavigationManager.NavigateTo("/finance", forceLoad: false, replace: false);
        }

        /// <summary>
        /// Handles the No button of the popup. The handler is empty, so the popup stays up and goes
        /// away once SalesTaxData is set.
        /// </summary>
        void OnNoClick()
        {
        }

        /// <summary>
        /// Called by the flyout toggle button. The flip goes through the IsSubNavBarExpanded
        /// setter, so the CSS class and column values are updated before the render that
        /// InvokeAsync queues on the renderer's dispatcher.
        /// </summary>
        void OnToggleClick()
		{
			IsSubNavBarExpanded = !IsSubNavBarExpanded;
			Logger.Info("render " + ShouldRender());

			InvokeAsync(StateHasChanged);
		}

		/// <summary>
		/// Copies the focused SalesTax into the Single* fields that the details form binds to. The
		/// form editors write back only to those fields, so editing the form does not change the
		/// row object in SalesTaxData. A null event or data item leaves the previous values on
		/// screen.
		/// </summary>
		void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
		{
            if (e != null && e.DataItem != null)
            {
				// The grid's Data is SalesTaxData, so each row item is a SalesTax.
				SalesTax st = e.DataItem as SalesTax;
                SingleName = st.name;
				SingleValidFrom = st.validFrom;
				SingleValidUntil = st.validUntil;
				// A null rate becomes empty text. Otherwise the decimal is formatted with the
				// current culture, so 19.00 appears as 19,00 under German formatting.
				SingleRate = st.rate.ToString();
				SingleCountryId = st.countryId;

            }
		}
        #endregion

		#region Master Data Definitions

        // List of sales taxes
        private List<SalesTax> SalesTaxData { get; set; }
        /// <summary>
        /// Values of the focused row as shown and edited in the form. The rate is kept as text for
        /// its DxTextBox.
        /// </summary>
        private string SingleName;
        private DateTime SingleValidFrom;
        private DateTime SingleValidUntil;
        private string SingleRate;
        private string SingleCountryId;

        private byte[] DocumentContent;

		#endregion

        [Inject]
        IGlobalService GlobalService { get; set; } = null!;

        [Inject]
        HttpClient Http { get; set; } = null!;
        [Inject]
        IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null;
        /// <summary>
        /// Only calls the base implementation; the page's setup happens in OnInitializedAsync.
        /// </summary>
        protected override void OnInitialized()
		{
			base.OnInitialized();
		}

		/// <summary>
		/// Fills the country list, then loads the sales taxes. SalesTaxData is set to null first,
		/// so the render Blazor performs while the request is pending shows the cancellation popup.
		/// The awaited result then replaces it, and the popup is gone at the following render.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			// create a list of countries
			CountryList.Add(new CCCountry("DE", 1362));
			CountryList.Add(new CCCountry("AT", 1363));
			CountryList.Add(new CCCountry("FR", 1368));

			SalesTaxData = null;

            DataService.DataServiceParameter[] dataServiceParamArr = new DataService.DataServiceParameter[0];
            // The call is made with an empty parameter array, so the whole sales tax list is
            // requested at once. A load that returns nothing leaves an empty list.
            SalesTaxData = await DataService.GetDataFromWebApiWithParams<List<SalesTax>>("/finance/salestaxes", dataServiceParamArr) ?? new List<SalesTax>();
            // Count cannot throw here, because the coalescing above never leaves the list null.
            Logger.Info("OnFocusedRowChanged SalesTaxData.Count: " + SalesTaxData.Count);


            await base.OnInitializedAsync();
		}

		/// <summary>
		/// This override and the three lifecycle overrides after it only forward to the base
		/// implementation.
		/// </summary>
		protected override void OnParametersSet()
		{
			base.OnParametersSet();
		}

		protected override async Task OnParametersSetAsync()
		{
			await base.OnParametersSetAsync();
		}

		protected override void OnAfterRender(bool firstRender)
		{
			base.OnAfterRenderAsync(firstRender);
		}

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
            await base.OnAfterRenderAsync(firstRender);
		}

		#region Layout
		/// <summary>
		/// Builds the page markup in code. Sequence numbers are literal constants from 0 to 197,
		/// one per call site, and Blazor's diffing relies on them. A new call needs its own unused
		/// constant, and reusing a number at another position can mix up updates.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The popup is shown only while SalesTaxData is null, which lasts from the start of
			// OnInitializedAsync until its await completes.
			if (SalesTaxData == null)
			{
				builder.OpenComponent<DataCancellationPopup>(0);
				builder.AddComponentParameter(1, "CssClassParam", "PDM-DataCancellationPopup");
				builder.AddComponentParameter(2, "DataCancellationPopupWidth", "600px");
				builder.AddComponentParameter(3, "DataCancellationVisible", true);
				builder.AddComponentParameter(4, "Message", "Es sind sehr viele Daten zu lesen. Möchten Sie abbrechen?");
				// Both callbacks are created with this component as receiver, so a click
				// re-renders the page after the handler runs.
				builder.AddComponentParameter(5, "OnNoClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnNoClick));
				builder.AddComponentParameter(6, "OnYesClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnYesClick));
				builder.CloseComponent();
			}

			builder.OpenElement(7, "div");
			// The outer layout has a header row spanning all four columns and a second row whose
			// area string follows IsSubNavBarExpanded.
			builder.OpenComponent<DxGridLayout>(8);
			builder.AddComponentParameter(9, "Rows", (RenderFragment)(rows =>
			{
				rows.OpenComponent<DxGridLayoutRow>(10);
				rows.AddComponentParameter(11, "Areas", "header header header header");
				rows.AddComponentParameter(12, "Height", "auto");
				rows.CloseComponent();
				rows.OpenComponent<DxGridLayoutRow>(13);
				// There is one area name per column. When the bar is collapsed, navbar is replaced
				// by card, so card covers columns 2 to 4 of the string.
				rows.AddComponentParameter(14, "Areas", IsSubNavBarExpanded ? "toggler navbar card card" : "toggler card card card");
				rows.CloseComponent();
			}));
			// Defines four columns: the flyout bar width from gs, the sub navigation bar width
			// (0px when collapsed), and two columns with no width given.
			builder.AddComponentParameter(15, "Columns", (RenderFragment)(columns =>
			{
				columns.OpenComponent<DxGridLayoutColumn>(16);
				columns.AddComponentParameter(17, "Width", FlyoutNavBarWidth);
				columns.CloseComponent();
				columns.OpenComponent<DxGridLayoutColumn>(18);
				columns.AddComponentParameter(19, "Width", SubNavBarWidth);
				columns.CloseComponent();
				columns.OpenComponent<DxGridLayoutColumn>(20);
				columns.CloseComponent();
				columns.OpenComponent<DxGridLayoutColumn>(21);
				columns.CloseComponent();
			}));
			builder.AddComponentParameter(22, "Items", (RenderFragment)(items =>
			{
				// header with the main tool bar
				items.OpenComponent<DxGridLayoutItem>(23);
				// Positions are zero-based, so the header sits in row 0 at column 0 and spans all
				// four columns.
				items.AddComponentParameter(24, "Column", 0);
				items.AddComponentParameter(25, "ColumnSpan", 4);
				items.AddComponentParameter(26, "CssClass", "layout-item");
				items.AddComponentParameter(27, "Row", 0);
				items.AddComponentParameter(28, "Template", (RenderFragment)(header =>
				{
					header.OpenComponent<HRMainToolBar>(29);
					header.CloseComponent();
				}));
				items.CloseComponent();

				// flyout navigation bar
				items.OpenComponent<DxGridLayoutItem>(30);
				// Column 0 of row 1 holds the toggle button, the two rotated flyout buttons and
				// the two flyouts.
				items.AddComponentParameter(31, "Column", 0);
				items.AddComponentParameter(32, "ColumnSpan", 1);
				items.AddComponentParameter(33, "CssClass", LocalCssDebugStyle_02);
				items.AddComponentParameter(34, "Row", 1);
				items.AddComponentParameter(35, "Template", (RenderFragment)(flyout =>
				{
					flyout.OpenElement(36, "div");

					flyout.OpenComponent<FlyoutNavBarToggleButton>(37);
					flyout.AddComponentParameter(38, "CssClassParam", "PDM-FlyoutNavBar-Button");
					flyout.AddComponentParameter(39, "FlyoutNavBarWidth", FlyoutNavBarWidth);
					flyout.AddComponentParameter(40, "IsSubNavBarExpanded", IsSubNavBarExpanded);
					flyout.AddComponentParameter(41, "OnToggleClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnToggleClick));
					flyout.AddComponentParameter(42, "RenderStyleModeParam", ButtonRenderStyleMode.Contained);
					flyout.AddComponentParameter(43, "RenderStyleParam", ButtonRenderStyle.Info);
					flyout.CloseComponent();

					// The Favorites and All Folders buttons show only while the sub navigation bar
					// is collapsed. Their Id values are the targets the flyouts below are
					// positioned against.
					flyout.OpenComponent<DxButton>(44);
					flyout.AddComponentParameter(45, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleIsOpen("Favorites")));
					flyout.AddComponentParameter(46, "CssClass", "PDM-Rotate-Text PDM-FlyoutNavBar-Button");
					flyout.AddComponentParameter(47, "Id", "navbtn-Favorites");
					flyout.AddComponentParameter(48, "RenderStyle", ButtonRenderStyle.Info);
					flyout.AddComponentParameter(49, "RenderStyleMode", ButtonRenderStyleMode.Contained);
					flyout.AddComponentParameter(50, "Text", Localizer["Favorites"].Value);
					flyout.AddComponentParameter(51, "Visible", !IsSubNavBarExpanded);
					flyout.CloseComponent();

					flyout.OpenComponent<DxButton>(52);
					flyout.AddComponentParameter(53, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleIsOpen("AllFolders")));
					flyout.AddComponentParameter(54, "CssClass", "PDM-Rotate-Text PDM-FlyoutNavBar-Button");
					flyout.AddComponentParameter(55, "Id", "navbtn-AllFolders");
					flyout.AddComponentParameter(56, "RenderStyle", ButtonRenderStyle.Info);
					flyout.AddComponentParameter(57, "RenderStyleMode", ButtonRenderStyleMode.Contained);
					flyout.AddComponentParameter(58, "Text", Localizer["All Folders"].Value);
					flyout.AddComponentParameter(59, "Visible", !IsSubNavBarExpanded);
					flyout.CloseComponent();

					flyout.CloseElement();

					// Each flyout gets its open flag from d_isToggleOpen and is anchored to its
					// button through the matching #navbtn- selector. Changing a button Id means
					// changing its selector here too.
					flyout.OpenComponent<FlyoutAllFolders>(60);
					flyout.AddComponentParameter(61, "b_isToggleOpen", d_isToggleOpen["AllFolders"]);
					flyout.AddComponentParameter(62, "s_PositionTarget", "#navbtn-AllFolders");
					flyout.AddComponentParameter(63, "s_RestrictionTarget", "#Navigation-Flyout-Overview");
					flyout.CloseComponent();

					flyout.OpenComponent<FlyoutFavorites>(64);
					flyout.AddComponentParameter(65, "b_isToggleOpen", d_isToggleOpen["Favorites"]);
					flyout.AddComponentParameter(66, "s_PositionTarget", "#navbtn-Favorites");
					flyout.AddComponentParameter(67, "s_RestrictionTarget", "#Navigation-Flyout-Overview");
					flyout.CloseComponent();
				}));
				items.CloseComponent();

				// sub navigation bar
				items.OpenComponent<DxGridLayoutItem>(68);
				// Placement comes from the fields set by IsSubNavBarExpanded. This item has no
				// template, so it renders no content of its own.
				items.AddComponentParameter(69, "Column", startColumnSubNavBar);
				items.AddComponentParameter(70, "ColumnSpan", spanColumnSubNavBar);
				items.AddComponentParameter(71, "CssClass", LocalCssDebugStyle_03);
				items.AddComponentParameter(72, "Row", 1);
				items.AddComponentReferenceCapture(73, item => navbarRef = (DxGridLayoutItem)item);
				items.CloseComponent();

				// content area
				items.OpenComponent<DxGridLayoutItem>(74);
				// The content item's placement also follows IsSubNavBarExpanded: columns 2 and 3
				// when expanded, columns 1 to 3 when collapsed.
				items.AddComponentParameter(75, "Column", startColumnContent);
				items.AddComponentParameter(76, "ColumnSpan", spanColumnContent);
				items.AddComponentParameter(77, "Row", 1);
				items.AddComponentParameter(78, "Template", (RenderFragment)(content =>
				{
					content.OpenElement(79, "div");
					content.AddAttribute(80, "class", "PDM-Content-Area PDM-Grid-Height-High");
					content.OpenComponent<DxGridLayout>(81);
					content.AddComponentParameter(82, "CssClass", "PDM-Grid-Height-High");
					// The inner layout has one column, with the vatlist row at a fixed 460px above
					// the vatsingle row, which sizes to its content.
					content.AddComponentParameter(83, "Rows", (RenderFragment)(innerRows =>
					{
						innerRows.OpenComponent<DxGridLayoutRow>(84);
						innerRows.AddComponentParameter(85, "Areas", "vatlist");
						innerRows.AddComponentParameter(86, "Height", "460px");
						innerRows.CloseComponent();
						innerRows.OpenComponent<DxGridLayoutRow>(87);
						innerRows.AddComponentParameter(88, "Areas", "vatsingle");
						innerRows.AddComponentParameter(89, "Height", "Auto");
						innerRows.CloseComponent();
					}));
					content.AddComponentParameter(90, "Columns", (RenderFragment)(innerColumns =>
					{
						innerColumns.OpenComponent<DxGridLayoutColumn>(91);
						innerColumns.CloseComponent();
					}));
					content.AddComponentParameter(92, "Items", (RenderFragment)(innerItems =>
					{
						// list of sales taxes
						innerItems.OpenComponent<DxGridLayoutItem>(93);
						innerItems.AddComponentParameter(94, "Area", "vatlist");
						innerItems.AddComponentParameter(95, "CssClass", LocalCssDebugStyle_01);
						innerItems.AddComponentParameter(96, "Template", (RenderFragment)(list =>
						{
							list.OpenElement(97, "div");
							list.AddAttribute(98, "class", "PDM-Grid-Height-High");
							list.OpenComponent<DxGrid>(99);
							list.AddComponentParameter(100, "AllowSelectRowByClick", true);
							list.AddComponentParameter(101, "CssClass", "PDM-Grid-Height-Medium");
							// The grid receives null on the render during loading and the loaded
							// list afterwards. The new reference reaches the grid at the next
							// render.
							list.AddComponentParameter(102, "Data", SalesTaxData);
							list.AddComponentParameter(103, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
							// Focused-row mode is what raises FocusedRowChanged, which fills the
							// details form below.
							list.AddComponentParameter(104, "FocusedRowChanged", EventCallback.Factory.Create<GridFocusedRowChangedEventArgs>(this, OnFocusedRowChanged));
							list.AddComponentParameter(105, "FocusedRowEnabled", true);
							list.AddComponentParameter(106, "SelectionMode", GridSelectionMode.Single);
							list.AddComponentParameter(107, "ShowGroupPanel", true);
							list.AddComponentParameter(108, "VirtualScrollingEnabled", true);
							list.AddComponentParameter(109, "Columns", (RenderFragment)(gridColumns =>
							{
								// Each FieldName must equal a SalesTax property name for the
								// column to show data.
								gridColumns.OpenComponent<DxGridDataColumn>(110);
								gridColumns.AddComponentParameter(111, "Caption", Localizer["Name"].Value);
								gridColumns.AddComponentParameter(112, "FieldName", "name");
								gridColumns.AddComponentParameter(113, "SortIndex", 1);
								gridColumns.AddComponentParameter(114, "SortOrder", GridColumnSortOrder.Ascending);
								gridColumns.CloseComponent();

								gridColumns.OpenComponent<DxGridDataColumn>(115);
								gridColumns.AddComponentParameter(116, "Caption", Localizer["CountryCode"].Value);
								gridColumns.AddComponentParameter(117, "FieldName", "countryId");
								gridColumns.AddComponentParameter(118, "SortIndex", 1);
								gridColumns.AddComponentParameter(119, "SortOrder", GridColumnSortOrder.Ascending);
								gridColumns.CloseComponent();

								gridColumns.OpenComponent<DxGridDataColumn>(120);
								gridColumns.AddComponentParameter(121, "Caption", Localizer["Percentage"].Value);
								gridColumns.AddComponentParameter(122, "FieldName", "rate");
								gridColumns.AddComponentParameter(123, "SortIndex", 1);
								gridColumns.AddComponentParameter(124, "SortOrder", GridColumnSortOrder.Ascending);
								gridColumns.CloseComponent();

								gridColumns.OpenComponent<DxGridDataColumn>(125);
								gridColumns.AddComponentParameter(126, "Caption", Localizer["ValidSince"].Value);
								gridColumns.AddComponentParameter(127, "FieldName", "validFrom");
								gridColumns.AddComponentParameter(128, "SortIndex", 1);
								gridColumns.AddComponentParameter(129, "SortOrder", GridColumnSortOrder.Ascending);
								gridColumns.CloseComponent();

								gridColumns.OpenComponent<DxGridDataColumn>(130);
								gridColumns.AddComponentParameter(131, "Caption", Localizer["ValidTill"].Value);
								gridColumns.AddComponentParameter(132, "FieldName", "validUntil");
								gridColumns.AddComponentParameter(133, "SortIndex", 1);
								gridColumns.AddComponentParameter(134, "SortOrder", GridColumnSortOrder.Ascending);
								gridColumns.CloseComponent();
							}));
							list.AddComponentParameter(135, "TotalSummary", (RenderFragment)(summary =>
							{
								summary.OpenComponent<DxGridSummaryItem>(136);
								// The {0} placeholder is filled with the row count that the Count
								// summary type computes over the name field.
								summary.AddComponentParameter(137, "DisplayText", "Anzahl Mehrwertsteuersätze: {0}");
								summary.AddComponentParameter(138, "FieldName", "name");
								summary.AddComponentParameter(139, "SummaryType", GridSummaryItemType.Count);
								summary.CloseComponent();
							}));
							// Stores the grid instance in GridREF after each render.
							list.AddComponentReferenceCapture(140, grid => GridREF = (DxGrid)grid);
							list.CloseComponent();
							list.CloseElement();
						}));
						innerItems.CloseComponent();

						// details of the focused sales tax
						innerItems.OpenComponent<DxGridLayoutItem>(141);
						innerItems.AddComponentParameter(142, "Area", "vatsingle");
						innerItems.AddComponentParameter(143, "CssClass", LocalCssDebugStyle_02);
						innerItems.AddComponentParameter(144, "Template", (RenderFragment)(single =>
						{
							// In the details form, name and country code share a row, while rate,
							// valid-from and valid-until each start a new row through BeginRow.
							single.OpenComponent<DxFormLayout>(145);
							single.AddComponentParameter(146, "CssClass", "w-100");
							single.AddComponentParameter(147, "ChildContent", (RenderFragment)(form =>
							{
								form.OpenComponent<DxFormLayoutItem>(148);
								form.AddComponentParameter(149, "BeginRow", true);
								form.AddComponentParameter(150, "Caption", Localizer["Name"].Value);
								form.AddComponentParameter(151, "CaptionCssClass", "PDM-Editor-Label-Postfix");
								form.AddComponentParameter(152, "ColSpanMd", 4);
								// Each editor gets its value, a TextChanged or DateChanged
								// callback that assigns the Single* field, and an expression
								// naming that field. This is the written-out form of a two-way
								// binding.
								form.AddComponentParameter(153, "ChildContent", (RenderFragment<object>)(context => editor =>
								{
									editor.OpenComponent<DxTextBox>(154);
									editor.AddComponentParameter(155, "Text", SingleName);
									editor.AddComponentParameter(156, "TextChanged", EventCallback.Factory.Create<string>(this, value => SingleName = value));
									editor.AddComponentParameter(157, "TextExpression", (Expression<Func<string>>)(() => SingleName));
									editor.CloseComponent();
								}));
								form.CloseComponent();

								form.OpenComponent<DxFormLayoutItem>(158);
								form.AddComponentParameter(159, "Caption", Localizer["CountryCode"].Value);
								form.AddComponentParameter(160, "CaptionCssClass", "PDM-Editor-Label-Postfix");
								form.AddComponentParameter(161, "ColSpanMd", 4);
								form.AddComponentParameter(162, "ChildContent", (RenderFragment<object>)(context => editor =>
								{
									editor.OpenComponent<DxTextBox>(163);
									editor.AddComponentParameter(164, "Text", SingleCountryId);
									editor.AddComponentParameter(165, "TextChanged", EventCallback.Factory.Create<string>(this, value => SingleCountryId = value));
									editor.AddComponentParameter(166, "TextExpression", (Expression<Func<string>>)(() => SingleCountryId));
									editor.CloseComponent();
								}));
								form.CloseComponent();

								form.OpenComponent<DxFormLayoutItem>(167);
								form.AddComponentParameter(168, "BeginRow", true);
								form.AddComponentParameter(169, "Caption", Localizer["Percentage"].Value);
								form.AddComponentParameter(170, "CaptionCssClass", "PDM-Editor-Label-Postfix");
								form.AddComponentParameter(171, "ColSpanMd", 3);
								form.AddComponentParameter(172, "ChildContent", (RenderFragment<object>)(context => editor =>
								{
									editor.OpenComponent<DxTextBox>(173);
									// The rate stays a string here, in the form
									// OnFocusedRowChanged produced it.
									editor.AddComponentParameter(174, "Text", SingleRate);
									editor.AddComponentParameter(175, "TextChanged", EventCallback.Factory.Create<string>(this, value => SingleRate = value));
									editor.AddComponentParameter(176, "TextExpression", (Expression<Func<string>>)(() => SingleRate));
									editor.CloseComponent();
								}));
								form.CloseComponent();

								form.OpenComponent<DxFormLayoutItem>(177);
								form.AddComponentParameter(178, "BeginRow", true);
								form.AddComponentParameter(179, "Caption", Localizer["ValidSince"].Value);
								form.AddComponentParameter(180, "CaptionCssClass", "PDM-Editor-Label-Postfix");
								form.AddComponentParameter(181, "ColSpanMd", 4);
								form.AddComponentParameter(182, "ChildContent", (RenderFragment<object>)(context => editor =>
								{
									editor.OpenComponent<DxDateEdit<DateTime>>(183);
									editor.AddComponentParameter(184, "Date", SingleValidFrom);
									editor.AddComponentParameter(185, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => SingleValidFrom = value));
									editor.AddComponentParameter(186, "DateExpression", (Expression<Func<DateTime>>)(() => SingleValidFrom));
									editor.CloseComponent();
								}));
								form.CloseComponent();

								form.OpenComponent<DxFormLayoutItem>(187);
								form.AddComponentParameter(188, "BeginRow", true);
								form.AddComponentParameter(189, "Caption", Localizer["ValidTill"].Value);
								form.AddComponentParameter(190, "CaptionCssClass", "PDM-Editor-Label-Postfix");
								form.AddComponentParameter(191, "ColSpanMd", 4);
								form.AddComponentParameter(192, "ChildContent", (RenderFragment<object>)(context => editor =>
								{
									editor.OpenComponent<DxDateEdit<DateTime>>(193);
									// The editor holds a non-nullable DateTime, so a record whose
									// validUntil was never set shows DateTime.MinValue.
									editor.AddComponentParameter(194, "Date", SingleValidUntil);
									editor.AddComponentParameter(195, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => SingleValidUntil = value));
									editor.AddComponentParameter(196, "DateExpression", (Expression<Func<DateTime>>)(() => SingleValidUntil));
									editor.CloseComponent();
								}));
								form.CloseComponent();
							}));
							single.CloseComponent();
						}));
						innerItems.CloseComponent();
					}));
					content.CloseComponent();
					content.CloseElement();
				}));
				items.CloseComponent();
			}));
			// The outer layout's reference capture comes after all its parameters and before
			// CloseComponent, which is the order Blazor requires for component attributes and
			// captures.
			builder.AddComponentReferenceCapture(197, layout => GridLayoutRef = (DxGridLayout)layout);
			builder.CloseComponent();
			builder.CloseElement();
		}
		#endregion
	}
}
