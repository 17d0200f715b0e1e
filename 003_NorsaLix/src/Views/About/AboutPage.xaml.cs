/*
 * Shows the app's About modal. The constructor wires the header's back button to the navigation
 * view model, and InitializeServices later reads the version from configuration and binds the page
 * to itself for display.
 */
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using NorsaLix.Helpers;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.Resources.Strings;

namespace NorsaLix.Views.About;

public partial class AboutPage : ModalPage
{
	private string openSourceLicencesLink;

	public string? Version { get; private set; }

	private readonly AboutPageNavigationViewModel _navigationVM;

	public AboutPage(AboutPageNavigationViewModel navigationVM)
	{
		_navigationVM = navigationVM;
		InitializeComponent();

        // The header's back arrow closes through the view model command, while the hardware back
        // button goes through Close.
        header.BackCommand = _navigationVM.CloseAboutPageCommand;
    }

	protected override void InitializeServices(IServiceProvider servicesProvider)
	{
		IConfiguration configuration = servicesProvider.GetRequiredService<IConfiguration>();
		Version = configuration["Version"];
		openSourceLicencesLink = configuration["Urls:OpenSourceLicencesLink"];
		// Version is a plain auto-property, so it is assigned before the binding context is set
		// for the view to pick it up.
		BindingContext = this;
	}

	protected override bool OnBackButtonPressed()
	{
		Close();
		// Returning true marks the back press as handled, so the platform does not pop the page
		// itself.
		return true;
	}

	private async void Close()
	{
		await _navigationVM.CloseAboutPage();
		// Runs only after navigation completes, then reports the close with true.
		InvokeClosed(true);
	}

	private async void OpenPrivacyPolicyLink(object sender, TappedEventArgs e)
	{
		await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(AppResources.PrivacyPolicyLink);
	}

	private async void OpenOpenSourceLicencesLink(object sender, TappedEventArgs e)
	{
		// Opens the license text bundled with the app.
		await DocumentsHelper.OpenRawFileAsync("LICENSES.txt");
	}
}
