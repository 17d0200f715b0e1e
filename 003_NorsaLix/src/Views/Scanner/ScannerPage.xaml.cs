/*
 * A modal page that reads either a barcode or OCR text from the camera and returns the chosen
 * string to whoever opened it. The constructor takes colors from the merged color dictionary,
 * builds the scanner view model over the camera view and wires its events. InitializeServices then
 * restores the saved mode, starts the matching scanner and the camera, and hides the loading grid.
 * The mode taps save the new mode, stop the running scan and start the other one. Results, the
 * back button and the header back command all end in Close.
 */
using CommunityToolkit.Maui.Behaviors;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.ViewModels.Scanner;
using NorsaLix.Models.Scanner;

namespace NorsaLix.Views.Scanner;

public partial class ScannerPage : ResultModalPage<string>
{
	readonly ScannerNavigationViewModel _navigationVM;
	/// <summary>
	/// Assigned only in InitializeServices, and the mode tap handlers use it.
	/// </summary>
	ScannerModeViewModel scannerModeVM;

	readonly Color _selectedColor;
	readonly Color _unselectedColor;
	readonly Color _selectedBackgroundColor;
	readonly Color _unselectedBackgroundColor;

	/// <summary>
	/// The image factory below reads this field each time it runs, so it returns the most recent
	/// stream.
	/// </summary>
	MemoryStream scannedImageMemoryStream;
	const bool DEBUG_CAMERA_VIEW = false;
	ScannerViewModel ScannerVM { get; set; }
	ScannerMode currentScannerMode;

	public ScannerPage(ScannerNavigationViewModel navigationVM)
    {
        _navigationVM = navigationVM;

		// First throws when no merged dictionary's source contains "color", ignoring case.
		var colorResource = Application.Current.Resources.MergedDictionaries.First(d => d.Source.ToString().ToLower().Contains("color"));

		_selectedColor = (Color)colorResource["Primary"];
		_unselectedColor = (Color)colorResource["SecondaryText"];
		_selectedBackgroundColor = (Color)colorResource["Selection"];
		_unselectedBackgroundColor = (Color)colorResource["White"];

		InitializeComponent();
		// Runs after InitializeComponent because it uses cameraView and the OCR controls that the
		// component creates.
		InitializeScannerViewModel();

		// Closing through the page, as back does, so that whoever waits for the page is told.
		header.BackCommand = new Command(() => Close(false));
	}

	protected override void InitializeServices(IServiceProvider servicesProvider)
	{
		scannerModeVM = servicesProvider.GetRequiredService<ScannerModeViewModel>();
		// The saved mode is read asynchronously, so the UI and scanner start on the main thread
		// once it arrives. Any mode other than OCR falls back to barcode.
		MainThread.BeginInvokeOnMainThread(async () =>
		{
			currentScannerMode = await scannerModeVM.GetLastScannerMode();
			if (currentScannerMode == ScannerMode.OCR)
			{
				UpdateUIForOCRScanner();
				StartOCRScanner();
			}
			else
			{
				UpdateUIForBarcodeScanner();
				ScannerVM.StartBarcodeScanner();
			}
			cameraView.StartCamera();
			// The loading grid stays visible for 500 ms after the camera starts.
			await Task.Delay(500);
			loadingGrid.IsVisible = false;
		});
	}

	void InitializeScannerViewModel()
	{
		ScannerVM = new(cameraView);
		// When the OCR timer ends, the progress bar hides and the retry and validate buttons
		// appear.
		ScannerVM.OnOCRTimerFinish += () =>
		{
			ToggleOCRTimerUI(false);
		};
		ScannerVM.OnScannerResult += HandleScanResult;
		progressBarOCRResult.BindingContext = ScannerVM;
		progressBarOCRResult.SetBinding(ProgressBar.ProgressProperty, "OcrTimerProgress");
		labelOCRResult.BindingContext = ScannerVM;
		labelOCRResult.SetBinding(Label.TextProperty, "LastOCRResultText");

		cameraView.ReturnScannedImage = false;

		ScannerVM.OnImageScanned += DisplayScannedImage;

		ScannerVM.InitCamera();
	}

	void HandleScanResult(string result)
	{
		// Result is set before Close so that it is ready when the closed notification fires.
		this.Result = result;
		Close(true);
	}

	protected override bool OnBackButtonPressed()
	{
		Close(false);
		// Returning true cancels the default back navigation, since Close handles it.
		return true;
	}

	private async void Close(bool isSuccess)
	{
		// The navigation close is awaited first, so waiters hear the outcome only after the page
		// is gone.
		await _navigationVM.CloseScannerPage();
		InvokeClosed(isSuccess);
	}

	private void EnableBarcodeScannerClicked(object sender, TappedEventArgs __)
	{
		// Tapping the active mode does nothing, so a running scan isn't restarted.
		if (currentScannerMode == ScannerMode.Code)
			return;

		currentScannerMode = ScannerMode.Code;
		scannerModeVM.SetLastScannerMode(currentScannerMode);

		UpdateUIForBarcodeScanner();
		// The current scan is stopped before the other mode starts.
		ScannerVM.StopScanning();
		ScannerVM.StartBarcodeScanner();
	}

	private void EnableOCRScannerClicked(object sender, TappedEventArgs __)
	{
		if (currentScannerMode == ScannerMode.OCR)
			return;

		currentScannerMode = ScannerMode.OCR;
		scannerModeVM.SetLastScannerMode(currentScannerMode);

		UpdateUIForOCRScanner();
		ScannerVM.StopScanning();
		StartOCRScanner();
	}

	void RetryOCRScannerClicked(object sender, EventArgs __)
	{
		StartOCRScanner();
	}

	void ValidateOCRScannerClicked(object sender, EventArgs __)
	{
		HandleScanResult(ScannerVM.LastOCRResultText);
	}

	void StartOCRScanner()
	{
		// The progress bar is shown before the scan starts, and OnOCRTimerFinish swaps it back for
		// the buttons.
		ToggleOCRTimerUI(true);
		ScannerVM.StartOCRScanner();
	}

	void DisplayScannedImage(byte[] imageData)
	{
		scannedImageMemoryStream = new MemoryStream(imageData);
		scannedImage.Source = ImageSource.FromStream(() => scannedImageMemoryStream);
	}

	void ToggleOCRTimerUI(bool isProgressBarVisible)
	{
		// Dispatched to the main thread so that event callbacks can call it too.
		MainThread.BeginInvokeOnMainThread(() =>
		{
			progressBarOCRResult.IsVisible = isProgressBarVisible;
			gridOCRResultButtons.IsVisible = !isProgressBarVisible;
		});
	}

	private void UpdateUIForOCRScanner()
	{
		SetUIButtonUnselected(codeScannerButton);
		SetUIButtonSelected(ocrScannerButton);
		// OCR uses a rectangular frame and barcode a square one.
		scanAreaImage.Source = "border_rectangle";
		gridOCRResult.IsVisible = true;
	}

	private void UpdateUIForBarcodeScanner()
	{
		SetUIButtonUnselected(ocrScannerButton);
		SetUIButtonSelected(codeScannerButton);
		scanAreaImage.Source = "border_square";
		gridOCRResult.IsVisible = false;
	}

	private void SetUIButtonSelected(Grid buttonGrid)
	{
		SetUIButtonColors(buttonGrid, _selectedColor, _selectedBackgroundColor);
	}

	private void SetUIButtonUnselected(Grid buttonGrid)
	{
		SetUIButtonColors(buttonGrid, _unselectedColor, _unselectedBackgroundColor);
	}

	/// <summary>
	/// The grid needs a Label and an Image child, or First throws. Behaviors are cleared so that
	/// tint behaviors don't pile up.
	/// </summary>
	private static void SetUIButtonColors(Grid buttonGrid, Color selectedColor, Color selectedBackgroundColor)
	{
		buttonGrid.BackgroundColor = selectedBackgroundColor;
		((Label)buttonGrid.Children.First(c => c is Label)).TextColor = selectedColor;
		var imageTint = (Image)buttonGrid.Children.First(c => c is Image);
		imageTint.Behaviors.Clear();
		imageTint.Behaviors.Add(new IconTintColorBehavior() { TintColor = selectedColor });
	}
}
