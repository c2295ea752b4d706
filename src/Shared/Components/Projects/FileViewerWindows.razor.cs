/*
 * Opens one DevExpress window for each project file pushed through
 * ProjectService.ProjectFileSubject and lays the windows out over the browser viewport.
 * OnInitializedAsync reads the debug flag, measures the viewport through the JS function
 * "getDimensions" into static fields, and only then subscribes OnNext. OnNext enforces the
 * configured window limit and gives the file a GUID. It adds the file to the static
 * FileViewerWindows collection, which every instance shares, then recomputes coordinates,
 * downloads contents and re-renders. BuildRenderTree emits a DxWindow per entry and picks the body
 * by DataFileExt. Closing a window removes its entry by GUID.
 */
using System.Collections.ObjectModel;
using DevExpress.Blazor;
using DevExpress.Blazor.Office;
using DevExpress.Blazor.PdfViewer;
using DevExpress.Blazor.RichEdit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;
using static DorlaBex.Shared.Services.DataService;

namespace DorlaBex.Shared.Components.Projects;

public class FileViewerWindowsView : ComponentBase, IDisposable
{
	[Inject] public ProjectService ProjectService { get; set; } = null!;
	[Inject] public IAlertService AlertService { get; set; } = null!;
	/// <summary>
	/// Scratch field reused for each window's header while rendering, so it only holds the last
	/// window's text after a render.
	/// </summary>
	private string _singleHeaderText = "";
	/// <summary>
	/// Read from "DebugSettings:IfDefDebug"; when true, every header also shows _windowsCounter and
	/// the window GUID.
	/// </summary>
	private bool _bIfDefDebug = false;

	[Inject] private IJSRuntime JsRuntime { get; set; } = null!;
	[Inject] private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;
	private string base64Image = "";

	/// <summary>
	/// Static, so every instance of the component sees and changes the same list; its order fixes
	/// each window's layout index in RefreshCoordinates.
	/// </summary>
	public static ObservableCollection<IFileViewerWindow> FileViewerWindows = new();

	/// <summary>
	/// Incremented once per window on every render and never reset, so the number in debug headers
	/// counts renders, not a window's position.
	/// </summary>
	private static int _windowsCounter = 0;

	[Parameter]
	public EventCallback<bool>? FileViewerWindowsChanged { get; set; }

	private Subscription<IFileViewerWindow>? _subscription;

	/// <summary>
	/// Number of columns in SideBySide mode; positions wrap to a new row after every third window.
	/// </summary>
	private static int _maxWindowsCols = 3;
	private static int _maxWindowsRows = 2;
	/// <summary>
	/// Pixel space left between windows and at both viewport edges in the SideBySide formulas.
	/// </summary>
	private static int _gapAndMargin = 150;
	/// <summary>
	/// Viewport size from GetWindowSizeAsync; static, so the most recently initialized instance
	/// sets it for all.
	/// </summary>
	private static int _windowWidth;
	private static int _windowHeight;
	private static int _winDifferenceSimpleMode = 80;

	/// <summary>
	/// Fixed to Stacked here, so the SideBySide branch of RefreshCoordinates only runs if this
	/// value is changed.
	/// </summary>
	private static CoordinatesCalculationMode coordinatesCalculationMode = CoordinatesCalculationMode.Stacked;

	/// <summary>
	/// Always labels the bytes as PNG, whatever format they actually hold.
	/// </summary>
	public static string ConvertBase64(byte[] imageBytes)
	{
		string imgDataURL = "data:image/png;base64," + Convert.ToBase64String(imageBytes);
		return imgDataURL;
	}
	protected override async Task OnInitializedAsync()
	{
		_bIfDefDebug =	GlobalConfiguration.GetConfiguration<bool>
							(key: "DebugSettings:IfDefDebug"
							);
		// Awaited before subscribing so the viewport size exists before the first OnNext computes
		// window sizes from it.
		await GetWindowSizeAsync();
		_subscription = ProjectService.ProjectFileSubject
								.Subscribe(new Observer<IFileViewerWindow>(OnNext));
	}

	public void Dispose()
	{
		// Stops the subject calling OnNext on a component that is no longer rendered.
		_subscription?.Unsubscribe();
	}
	private async void OnNext(IFileViewerWindow newFile)
	{
		// Read on every call. Example: with a limit of 5 and 5 windows open, a sixth file is
		// rejected with a 12000 ms error alert naming the file, and nothing is added.
		int maxWindows = GlobalConfiguration.GetConfiguration<int>(key: "FileViewer:MaxWindowsCount");
		if (FileViewerWindows.Count >= maxWindows)
		{
			string formattedMessage = string.Format(Localizer["Alert_ToManyFileViewerWindows"],
													maxWindows.ToString(),						//Platzhalter {0}
													newFile.DataFileNameWithoutExt +			//Platzhalter {1} Datei Name mit Extension
														"."	+ newFile.DataFileExtPrecise		
													);
			AlertService.AlertSubject.Next(new DorlaBex.Shared.Models.Alert
			{
				Message = formattedMessage,
				Type = EAlertType.Error,
				Timeout = 12000
			});
			StateHasChanged();
			return;
		}
		// The GUID is what FileViewerClosingPara matches on, so each window needs a new one even
		// if the same file is opened twice.
		newFile.WindowGuid = Guid.NewGuid();
		FileViewerWindows.Add(newFile);
		RefreshCoordinates();
		// Reloads every window in the collection, not just the new one, before the re-render.
		await LoadFiles();
		StateHasChanged();
	}

	private static void RefreshCoordinates()
	{
		// Only windows not moved or resized by hand get new coordinates. Example: 4 windows with 1
		// manually modified gives 3.
		int numberOfWindowsToRender = FileViewerWindows.Count - FileViewerWindows.Count(item => item.IsManuallyModified);	//so viele Windows die neue Koordinaten brauchen. ManuallyModified Windows haben ja fertige Koordinaten

		int localWindowCounter = 0;																//Countet den lokalen Index aller nicht IsManuallyModified Windows, sozusagen ein Index der für diesen Aufruf gültig ist.
																								//Die neu zu berechnenden Koordinaten werden anhand des localWindowCounters berechnet.
		foreach (IFileViewerWindow fileViewerWin in FileViewerWindows)
		{
			if (fileViewerWin.IsManuallyModified) continue;
			// Incremented before use, so the index is 1-based; the first stacked window sits one
			// step away from the origin, not at 0.
			localWindowCounter++;

			switch (coordinatesCalculationMode)
			{
				case CoordinatesCalculationMode.Stacked:
					// Example: a horizontal step of 30 puts three windows at X 30, 60 and 90.
					// Every window gets the same percentage size, e.g. 1600 × 50 / 100 = 800; the
					// multiplication runs before the integer division.
					fileViewerWin.X = localWindowCounter * GlobalConfiguration.GetConfiguration<int>
															(key:"FileViewer:CoordinatesCalculationMode:Stack:FixDistanceWindows:Horizontal");

					fileViewerWin.Y = localWindowCounter * GlobalConfiguration.GetConfiguration<int>
															(key: "FileViewer:CoordinatesCalculationMode:Stack:FixDistanceWindows:Vertical");

					fileViewerWin.Height = _windowHeight * GlobalConfiguration.GetConfiguration<int>
																				(key: "FileViewer:CoordinatesCalculationMode:Stack:HeightPercentageFirstWindow") / 100;

					fileViewerWin.Width = _windowWidth * GlobalConfiguration.GetConfiguration<int>
																				(key: "FileViewer:CoordinatesCalculationMode:Stack:WidthPercentageFirstWindow") / 100;
					break;
				case CoordinatesCalculationMode.SideBySide:
					fileViewerWin.X = CalculateXPosition(localWindowCounter, numberOfWindowsToRender);
					fileViewerWin.Y = CalculateYPosition(localWindowCounter, numberOfWindowsToRender);
					fileViewerWin.Height = GetCalculatedHeight(localWindowCounter, numberOfWindowsToRender);
					fileViewerWin.Width = GetCalculatedWidth(localWindowCounter, numberOfWindowsToRender);
					break;
				default:
					break;
			}
		}
	}

	private async Task LoadFiles()
	{
		// Only used for the console trace.
		int i = 0;
		foreach (var fileViewerWin in FileViewerWindows)
		{
			Console.WriteLine($"{i++} tes FileViewerWindow");
			switch (fileViewerWin)
			{
				case FileViewerWindowDoc fileViewerWindowDoc:
					// Sets DataFileExt from the concrete window type; BuildRenderTree switches on
					// that string to choose the viewer.
					fileViewerWindowDoc.DataFileExt = "doc";
					fileViewerWin.FileContent = await DownloadDocument(fileViewerWindowDoc.IdString, fileViewerWindowDoc.NodeId);
					fileViewerWindowDoc.ContentAlreadyLoaded = true;
					break;
				// Nothing is downloaded for xls; its body only shows text.
				case FileViewerWindowXls fileViewerWindowXls:
					break;
				case FileViewerWindowPdf fileViewerWindowPdf:
					fileViewerWindowPdf.DataFileExt = "pdf";
					fileViewerWin.FileContent = await DownloadDocument(fileViewerWindowPdf.IdString, fileViewerWindowPdf.NodeId);
					fileViewerWindowPdf.ContentAlreadyLoaded = true;
					break;
				case FileViewerWindowPng fileViewerWindowPng:
					fileViewerWindowPng.DataFileExt = "png";
					// The downloaded bytes are not stored and ContentAlreadyLoaded stays
					// unchanged; the png body shows placeholder text.
					await DownloadDocument(fileViewerWindowPng.IdString, fileViewerWindowPng.NodeId);
					break;
				default:
					break;
			}
		}
	}
	/// <summary>
	/// Maps idString to the "project" URL parameter and nodeId to "nodeid" for
	/// /odata/documentDownload. The bytes come from the statically imported
	/// GetFileFromWebApiWithParams.
	/// </summary>
	private static async Task<byte[]> DownloadDocument(string idString, long nodeId)
	{
		byte[] dfile = [];

		//Das Ergebnis ist ein byte array mit dem Inhalt der Datei
		DataServiceParameter[] dataServiceParams =
		[
			new()
			{
				VariableWhichHoldsValue = idString,					//vor ? am Controller
				UrlParaToMapParaTo = "project",					//nach ? am Controller
				Operator = DataServiceParameterOperator.Nothing
			},
			new()
			{
				VariableWhichHoldsValue = nodeId,					//vor ? am Controller
				UrlParaToMapParaTo = "nodeid",					//nach ? am Controller
				Operator = DataServiceParameterOperator.Nothing
			}
		];

		dfile = await GetFileFromWebApiWithParams<byte[]>("/odata/documentDownload", dataServiceParams);  //fileArray
		return dfile;
	}
	private void FileViewerClosingPara(WindowClosingEventArgs args
										, Guid windowGuid)
	{
		// Iterates over a ToList copy so Remove does not change the collection being enumerated;
		// stops at the first GUID match. The remaining windows keep their coordinates, because
		// nothing is recomputed here.
		foreach (var item in FileViewerWindows.ToList())
		{
			bool bSuccessfullyRemoved = false;
			if (item.WindowGuid == windowGuid)
			{
				bSuccessfullyRemoved = FileViewerWindows.Remove(item);
				break;
			}
		}

		StateHasChanged();
	}

	private void FileViewerClosing(WindowClosingEventArgs args)
	{
	}

	/// <summary>
	/// X = column × gap + (column − 1) × width. Example: viewport 1600 and 3 windows gives width
	/// (1600 − 4 × 150) / 3 = 333, so window 2 gets 2 × 150 + 333 = 633.
	/// </summary>
	private static int CalculateXPosition(int numberOfCurrentWindow, int numberOfWindowsToRender)
		//berechnet die X Position der Fenster
	{
		int windowXPosition = 0;

		windowXPosition =	PositionInRow(numberOfCurrentWindow, numberOfWindowsToRender) * _gapAndMargin +
							((PositionInRow(numberOfCurrentWindow, numberOfWindowsToRender) - 1) *
							GetCalculatedWidth(numberOfCurrentWindow, numberOfWindowsToRender));

		return windowXPosition;

	}
	/// <summary>
	/// Y = (row − 1) × height + row × gap. Example: viewport 900 and 3 windows gives 1 row of
	/// height (900 − 2 × 150) / 1 = 600, so window 1 gets Y 150.
	/// </summary>
	private static int CalculateYPosition(int numberOfCurrentWindow, int numberOfWindowsToRender)
		//berechnet die Y Position der Fenster

	{
		int windowYPosition = 0;
		
		int currentRow = CurrentRow(numberOfCurrentWindow, numberOfWindowsToRender);

		windowYPosition =	(currentRow - 1) * 
							GetCalculatedHeight(numberOfCurrentWindow, numberOfWindowsToRender) +
							(currentRow * _gapAndMargin);
		return windowYPosition;
	}
	
	/// <summary>
	/// Nötig um im Razor view auf die Methode zugreifen zu können, CalculateXPosition ist statisch.
	/// </summary>
	/// <param name="numberOfCurrentWindow"></param>
	/// <param name="numberOfWindowsToRender"></param>
	/// <returns></returns>
	private int? GetCalculatedXPosition(int numberOfCurrentWindow, int numberOfWindowsToRender)
	{
		int windowXPosition = 0;

		windowXPosition = PositionInRow(numberOfCurrentWindow, numberOfWindowsToRender) * _gapAndMargin +
							((PositionInRow(numberOfCurrentWindow, numberOfWindowsToRender) - 1) *
							GetCalculatedWidth(numberOfCurrentWindow, numberOfWindowsToRender));

		return windowXPosition;

	}
	/// <summary>
	/// Nötig um im Razor view auf die Methode zugreifen zu können, CalculateYPosition ist statisch.
	/// </summary>
	/// <param name="numberOfCurrentWindow"></param>
	/// <param name="numberOfWindowsToRender"></param>
	/// <returns></returns>
	private int GetCalculatedYPosition(int numberOfCurrentWindow, int numberOfWindowsToRender)
	{
		int windowYPosition = 0;
		int currentRow = CurrentRow(numberOfCurrentWindow, numberOfWindowsToRender);

		windowYPosition = (currentRow - 1) * GetCalculatedHeight(numberOfCurrentWindow, numberOfWindowsToRender) + (currentRow * _gapAndMargin);
		return windowYPosition;
	}
	/// <summary>
	/// berechnet die Breite der Fenster.
	/// Der _gapAndMargin liegt zwischen den Fenstern und an beiden Enden, also (Fenster pro Zeile + 1) * _gapAndMargin.
	/// </summary>
	/// <param name="numberOfCurrentWindow"></param>
	/// <param name="numberOfWindowsToRender"></param>
	private static int GetCalculatedWidth(int numberOfCurrentWindow, int numberOfWindowsToRender)
	{
		int windowWidth = 0;
		int maxFittingWindowsXAxis = (numberOfWindowsToRender + _maxWindowsCols) % _maxWindowsCols;
		if (maxFittingWindowsXAxis == 0) maxFittingWindowsXAxis = _maxWindowsCols;
		windowWidth = (_windowWidth - ((maxFittingWindowsXAxis + 1) * _gapAndMargin)) / maxFittingWindowsXAxis;

		return windowWidth;
	}
	/// <summary>
	/// All windows share one height. Example: 4 windows give 2 rows, so (900 − 3 × 150) / 2 = 225.
	/// </summary>
	private static int GetCalculatedHeight(int numberOfCurrentWindow, int numberOfWindowsToRender)
	{
		int windowHeight = 0;
		int currentRow = CurrentRow(numberOfCurrentWindow, numberOfWindowsToRender);
		int rowsToRender = RowsToRender(numberOfCurrentWindow, numberOfWindowsToRender);

		windowHeight = (_windowHeight - ((rowsToRender + 1) * _gapAndMargin)) / rowsToRender;

		return windowHeight;
	}
	private static int RowsToRender(int numberOfCurrentWindow, int numberOfWindowsToRender)
	{
		// Adding .98 and truncating acts as a ceiling here, because with 3 columns the fraction is
		// 0, .333 or .667. Example: 4 / 3 = 1.333 becomes 2, and 6 / 3 = 2 becomes 2.98, which
		// truncates to 2.
		return (int)(((float)numberOfWindowsToRender / (float)_maxWindowsCols) + .98);
	}
	/// <summary>
	/// Returns the 1-based column. Example: windows 1, 3 and 4 get 1, 3 and 1; the 9999 start value
	/// is always overwritten.
	/// </summary>
	private static int PositionInRow(int numberOfCurrentWindow, int numberOfWindowsToRender)
	{	//im Fall 0 auf die letzte Spalte umrechnen
		int positionInRow = 9999;
		positionInRow = (numberOfCurrentWindow + _maxWindowsCols) % _maxWindowsCols;
		if (positionInRow == 0) positionInRow = _maxWindowsCols;
		return positionInRow;
	}

	private static int CurrentRow(int numberOfCurrentWindow, int numberOfWindowsToRender)
	{	//.98 weil sonst bei den letzten Fenstern nicht aufwärts gerundet wird und ich es hier nicht händisch programmieren will
		// Example: windows 1 to 3 give row 1; window 4 gives 1.333 + .98 = 2.31, which truncates
		// to row 2.
		int currentRow = (int)(((float)numberOfCurrentWindow / (float)_maxWindowsCols) + .98);
		return currentRow;
	}
	private async Task GetWindowSizeAsync()
	{
		// The page must provide a JS function "getDimensions" whose result deserializes into
		// WindowSize's Width and Height.
		WindowSize size = await JsRuntime.InvokeAsync<WindowSize>("getDimensions");
		_windowWidth = size.Width;
		_windowHeight = size.Height;
	}
	private class WindowSize
	{
		public int Width { get; set; }
		public int Height { get; set; }
	}


	/// <summary>
	/// Written by hand with fixed sequence numbers, so the renderer's diff matches each window
	/// across renders; nothing is emitted when the collection is empty.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		if(FileViewerWindows.Count > 0)
		{
			int localLoopCounter = 0;
			Console.WriteLine("======== New loop ========");
			foreach (IFileViewerWindow fileViewerWin in FileViewerWindows)
			{
				Console.WriteLine($"LocalLoopCounter: {localLoopCounter++} Guid: {fileViewerWin.WindowGuid.ToString()} X: {fileViewerWin.X.ToString()} Y: {fileViewerWin.Y.ToString()} FileExtPrecise: {fileViewerWin.DataFileExtPrecise} ");
				_windowsCounter++;
				_singleHeaderText = fileViewerWin.DataFileNameWithoutExt +
					"." + fileViewerWin.DataFileExtPrecise;

				if (_bIfDefDebug)
				{
					_singleHeaderText = _singleHeaderText +
						" Window #" + _windowsCounter.ToString() +
						" GUID " + fileViewerWin.WindowGuid.ToString();
				}
				// Beginn
				__builder.OpenComponent<DxWindow>(0);
				__builder.AddComponentParameter(1, nameof(DxWindow.AllowDrag), true);
				__builder.AddComponentParameter(2, nameof(DxWindow.AllowResize), true);

				__builder.AddComponentParameter(3, nameof(DxWindow.Closing),
					EventCallback.Factory.Create<WindowClosingEventArgs>(this, e => FileViewerClosingPara(e, fileViewerWin.WindowGuid)));
				__builder.AddComponentParameter(4, nameof(DxWindow.CssClass), "pdm-file-viewer");
				__builder.AddComponentParameter(5, "data-file-ext", fileViewerWin.DataFileExt);
				__builder.AddComponentParameter(6, "data-window-id", fileViewerWin.WindowGuid);
				__builder.AddComponentParameter(7, nameof(DxWindow.HeaderCssClass), "pdm-file-viewer-header");
				__builder.AddComponentParameter(8, nameof(DxWindow.HeaderText), _singleHeaderText);
				__builder.AddComponentParameter(9, nameof(DxWindow.PositionX), fileViewerWin.X);
				__builder.AddComponentParameter(10, nameof(DxWindow.PositionY), fileViewerWin.Y);
				__builder.AddComponentParameter(11, nameof(DxWindow.Height), fileViewerWin.Height.ToString());
				__builder.AddComponentParameter(12, nameof(DxWindow.Width), fileViewerWin.Width.ToString());
				__builder.AddComponentParameter(13, nameof(DxWindow.ShowCloseButton), true);
				__builder.AddComponentParameter(14, nameof(DxWindow.Visible), true);
				// The popup context is not used; the body shows the window count and geometry,
				// then a viewer chosen by DataFileExt.
				__builder.AddAttribute(15, nameof(DxWindow.BodyContentTemplate),
					new RenderFragment<IPopupElementInfo>(context => builder2 =>
					{
						builder2.OpenElement(16, "p");
						builder2.AddContent(17, "Anzuzeigende Fenster: ");
						builder2.AddContent(18, FileViewerWindows.Count);
						builder2.CloseElement();
						builder2.AddMarkupContent(19, "\r\n\t\t\t\t");
						builder2.OpenElement(20, "p");
						builder2.AddContent(21, "WinX: ");
						builder2.AddContent(22, fileViewerWin.X.ToString());
						builder2.AddContent(23, " WinY: ");
						builder2.AddContent(24, fileViewerWin.Y.ToString());
						builder2.AddContent(25, " WinWidth: ");
						builder2.AddContent(26, fileViewerWin.Width.ToString());
						builder2.AddContent(27, " WinHeight: ");
						builder2.AddContent(28, fileViewerWin.Height.ToString());
						builder2.CloseElement();
						// DataFileExt is set by LoadFiles from the concrete type; a window type
						// that LoadFiles does not handle keeps whatever value it had.
						switch (fileViewerWin.DataFileExt)
						{
							case "doc":
								builder2.OpenElement(29, "p");
								builder2.AddContent(30, "ProjektIdString: ");
								builder2.AddContent(31, fileViewerWin.IdString);
								builder2.CloseElement();
								builder2.AddMarkupContent(32, "\r\n\t\t\t\t\t\t");
								builder2.AddMarkupContent(33, "<p>doc</p>");
								// The downloaded bytes are opened as OpenXml, even though the
								// extension string is "doc".
								builder2.OpenComponent<DxRichEdit>(34);
								builder2.AddComponentParameter(35, nameof(DxRichEdit.BarMode), BarMode.Toolbar);
								builder2.AddComponentParameter(36, nameof(DxRichEdit.CssClass), "pdm-file-viewer-rich-viewer");
								builder2.AddComponentParameter(37, nameof(DxRichEdit.DocumentContent), fileViewerWin.FileContent);
								builder2.AddComponentParameter(38, nameof(DxRichEdit.DocumentFormat), DocumentFormat.OpenXml);
								builder2.AddComponentParameter(39, nameof(DxRichEdit.ViewType), ViewType.PrintLayout);
								builder2.CloseComponent();
								break;
							case "xls":
								builder2.OpenElement(40, "p");
								builder2.AddContent(41, "FileNameWithoutExt: ");
								builder2.AddContent(42, fileViewerWin.DataFileNameWithoutExt);
								builder2.CloseElement();
								builder2.AddMarkupContent(43, "\r\n\t\t\t\t\t\t");
								builder2.AddMarkupContent(44, "<p>xls.</p>\r\n\t\t\t\t\t\t");
								builder2.OpenElement(45, "p");
								builder2.AddContent(46, "ProjektIdString: ");
								builder2.AddContent(47, fileViewerWin.IdString);
								builder2.CloseElement();
								break;
							case "pdf":
								builder2.OpenElement(48, "p");
								builder2.AddContent(49, "FileNameWithoutExt: ");
								builder2.AddContent(50, fileViewerWin.DataFileNameWithoutExt);
								builder2.CloseElement();
								builder2.AddMarkupContent(51, "\r\n\t\t\t\t\t\t");
								builder2.AddMarkupContent(52, "<p>pdf.</p>\r\n\t\t\t\t\t\t");
								builder2.OpenElement(53, "p");
								builder2.AddContent(54, "ProjektIdString: ");
								builder2.AddContent(55, fileViewerWin.IdString);
								builder2.CloseElement();
								// Shows the bytes that LoadFiles stored in FileContent for pdf
								// windows.
								builder2.OpenComponent<DxPdfViewer>(56);
								builder2.AddComponentParameter(57, nameof(DxPdfViewer.CssClass), "pdm-file-viewer-pdf-viewer");
								builder2.AddComponentParameter(58, nameof(DxPdfViewer.DocumentContent), fileViewerWin.FileContent);
								builder2.CloseComponent();
								break;
							case "png":
								builder2.OpenElement(59, "p");
								builder2.AddContent(60, "FileNameWithoutExt: ");
								builder2.AddContent(61, fileViewerWin.DataFileNameWithoutExt);
								builder2.CloseElement();
								builder2.AddMarkupContent(62, "\r\n\t\t\t\t\t\t");
								builder2.AddMarkupContent(63, "<p>png</p>\r\n\t\t\t\t\t\t");
								builder2.OpenElement(64, "p");
								builder2.AddContent(65, "ProjektIdString: ");
								builder2.AddContent(66, fileViewerWin.IdString);
								builder2.CloseElement();
								builder2.AddMarkupContent(67, "\r\n\t\t\t\t\t\t");
								builder2.AddMarkupContent(68, "<p>not implemented yet</p>");
								break;
							default:
								// Any other extension only shows a notice and the file name.
								builder2.OpenElement(69, "p");
								builder2.AddContent(70, "No viewing option yet for ");
								builder2.AddContent(71, fileViewerWin.DataFileExt);
								builder2.AddContent(72, " -related files.");
								builder2.CloseElement();
								builder2.AddMarkupContent(73, "\r\n\t\t\t\t\t\t");
								builder2.OpenElement(74, "p");
								builder2.AddContent(75, "FileNameWithoutExt: ");
								builder2.AddContent(76, fileViewerWin.DataFileNameWithoutExt);
								builder2.CloseElement();
								break;
						}
					}));
				// Ende
				__builder.CloseComponent();
			}
		}
	}
}
