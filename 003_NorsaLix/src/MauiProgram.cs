using System.Net.Http;
using System.Reflection;
using CommunityToolkit.Maui;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using NorsaLix.Models.Navigation;
#if ANDROID
using NorsaLix.Platforms.Android.Services.Device;
using NorsaLix.Platforms.Android.Services.ExternalStorage;
#endif
using NorsaLix.Services.Client;
using NorsaLix.Services.Connection;
using NorsaLix.Services.Device;
using NorsaLix.Services.ExternalStorage;
using NorsaLix.Services.Instruments;
using NorsaLix.Services.Instruments.Documents;
using NorsaLix.Services.Instruments.Filters;
using NorsaLix.Services.Instruments.Interventions;
using NorsaLix.Services.Instruments.Periodicities;
using NorsaLix.Services.Settings;
using NorsaLix.Services.Storage.Connection;
using NorsaLix.Services.Storage.Filters;
using NorsaLix.Services.Storage.Interventions;
using NorsaLix.Services.Storage.Scanner;
using NorsaLix.Services.Token;
using NorsaLix.Services.UserDevices;
using NorsaLix.Services.Users;
using NorsaLix.ViewModels.Connection;
using NorsaLix.ViewModels.Culture;
using NorsaLix.ViewModels.Instruments;
using NorsaLix.ViewModels.Instruments.Details;
using NorsaLix.ViewModels.Instruments.Details.Documents;
using NorsaLix.ViewModels.Instruments.Details.Interventions;
using NorsaLix.ViewModels.Instruments.Filters;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.ViewModels.Scanner;
using NorsaLix.ViewModels.Settings;
using NorsaLix.ViewModels.Users;
using NorsaLix.Views;
using NorsaLix.Views.Custom.BorderlessEntry;
using NorsaLix.Views.Custom.InteractiveGrid;
using NorsaLix.Views.Custom.NativeCameraView;
using NorsaLix.Views.Instruments;
using NorsaLix.Views.Instruments.Details;
using NorsaLix.Views.Instruments.Filters;

namespace NorsaLix
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp(Action<MauiAppBuilder>? configureHost = null)
        {
            var builder = MauiApp.CreateBuilder()
                .UseMauiApp<App>()
                .ConfigureFonts(fonts =>
                {
                    // The aliases given here are the family names used by styles; renaming one
                    // breaks every reference to it.
                    fonts.AddFont("opensans_regular.ttf", "OpenSansRegular");
                    fonts.AddFont("opensans_bold.ttf", "OpenSansBold");
                    fonts.AddFont("opensans_semibold.ttf", "OpenSansSemibold");
                })
                .UseMauiCommunityToolkit();

            // The resource name must match the project's default namespace plus file name, or the
            // stream is null and AddJsonStream fails at startup.
            using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorsaLix.appsettings.json");
            // The settings file is read from embedded resources, so it needs an EmbeddedResource
            // build action.
            var config = new ConfigurationBuilder().AddJsonStream(stream).Build();

            // Merging into the builder makes the bundled settings available through IConfiguration
            // to every injected service.
            builder.Configuration.AddConfiguration(config);

            // Pages are transient so each Shell navigation gets a fresh page instance.
            builder.Services.AddTransient<ConnectionPage>();

            builder.Services.AddTransient<InstrumentsListPage>();
            builder.Services.AddTransient<InstrumentsFiltersPage>();
            builder.Services.AddTransient<InstrumentInformationsPage>();
            builder.Services.AddTransient<PeriodicitiesListPage>();
            builder.Services.AddTransient<InterventionsListPage>();
            builder.Services.AddTransient<DocumentsListPage>();

            builder.Services.AddTransient<CultureViewModel>();
            builder.Services.AddTransient<ConnectionViewModel>();
            // MAUI creates no scopes per page, so scoped registrations resolved from the root
            // provider behave as app-wide instances shared by every page.
            builder.Services.AddScoped<DisconnectionViewModel>();
            builder.Services.AddScoped<UserViewModel>();
            builder.Services.AddScoped<InstrumentsListViewModel>();
            builder.Services.AddScoped<InstrumentPropertyFiltersViewModel>();
            builder.Services.AddScoped<InstrumentFiltersViewModel>();
            builder.Services.AddScoped<InstrumentClearFiltersViewModel>();
            builder.Services.AddScoped<InstrumentGlobalFilterViewModel>();
            // Scoped so the same parameter object is shared between the list and the detail tabs
            // that read it.
            builder.Services.AddScoped<InstrumentNavigationParameters>();
            builder.Services.AddScoped<InstrumentsBackNavigationViewModel>();
            builder.Services.AddScoped<InstrumentInformationsViewModel>();
            builder.Services.AddScoped<InstrumentInterventionsViewModel>();
            builder.Services.AddScoped<InstrumentInterventionManagementViewModel>();
            // Transient view models keep no state between the dialogs or actions that use them.
            builder.Services.AddTransient<InstrumentInterventionDeleteViewModel>();
            builder.Services.AddScoped<InstrumentEditViewModel>();
            builder.Services.AddScoped<InstrumentInterventionsNavigationViewModel>();
            builder.Services.AddScoped<InstrumentEditNavigationViewModel>();
            builder.Services.AddScoped<InstrumentPeriodicitiesViewModel>();
            builder.Services.AddTransient<AboutPageNavigationViewModel>();
            builder.Services.AddTransient<ScannerNavigationViewModel>();
            builder.Services.AddScoped<InstrumentDocumentsViewModel>();
            builder.Services.AddTransient<DocumentsManagementViewModel>();
            builder.Services.AddTransient<DocumentsDownloadViewModel>();
            builder.Services.AddTransient<ScannerModeViewModel>();
            builder.Services.AddScoped<InstrumentsUpdateNotifierViewModel>();
            builder.Services.AddScoped<SystemSettingsViewModel>();

            builder.Services.AddLocalization();

            // Each resolution creates a new HttpClient; the shared API client below is a
            // singleton.
            builder.Services.AddTransient<HttpClient>();
            // The handler is a singleton so the single APIHttpClient keeps one handler chain for
            // the app's lifetime.
            builder.Services.AddSingleton<APIDelegatingHandler>();
            builder.Services.AddSingleton<APIHttpClient>();

            builder.Services.AddTransient<IConnectionService, ConnectionService>();
            // One token service holds the session token for every API call.
            builder.Services.AddSingleton<ITokenService, TokenService>();
            builder.Services.AddTransient<IUserService, UserService>();
            builder.Services.AddTransient<IUserDeviceService, UserDeviceService>();
            // Instrument, intervention and periodicity data services are scoped, and so are shared
            // with the view models that rely on their cached state.
            builder.Services.AddScoped<IInstrumentsService, InstrumentsService>();
            builder.Services.AddTransient<IInstrumentsManagementService, InstrumentsManagementService>();
            builder.Services.AddScoped<IInterventionsService, InterventionsService>();
            builder.Services.AddTransient<IInterventionsManagementService, InterventionsManagementService>();
            builder.Services.AddScoped<IPeriodicitiesService, PeriodicitiesService>();
            builder.Services.AddScoped<IInstrumentsFiltersService, InstrumentsFiltersService>();
            builder.Services.AddTransient<IDocumentsService, DocumentsService>();
            builder.Services.AddTransient<IDocumentsManagementService, DocumentsManagementService>();
            builder.Services.AddTransient<IDocumentsDownloadService, DocumentsDownloadService>();
            builder.Services.AddScoped<ISystemSettingsService, SystemSettingsService>();

            // The storage services all implement their interfaces over secure storage.
            builder.Services.AddScoped<IInterventionsStorageService, SecureInterventionsStorageService>();
            builder.Services.AddScoped<IConnectionStorageService, SecureConnectionStorageService>();
            builder.Services.AddScoped<IFiltersStorageService, SecureFiltersStorageService>();
            builder.Services.AddScoped<IScannerStorageService, SecureScannerStorageService>();

#if ANDROID
            // Android implementations bound to shared interfaces; elsewhere the host registers its
            // own.
            builder.Services.AddScoped<IGetDownloadFullPath, AndroidGetDownloadFullPath>();
            
            builder.Services.AddTransient<IGetDeviceInfo, AndroidGetDeviceInfo>();
#endif

            // Handler mappings are global and must be registered before any control of these types
            // is created.
            BorderlessEntry.RegisterMapping();
            InteractiveGrid.RegisterMapping();

#if ANDROID
            builder.ConfigureMauiHandlers(h =>
            {
                // Registers the native handler that backs the barcode camera view.
                h.AddNativeCameraViewHandler();
            });
#endif

            // A host other than Android adds its own registrations here.
            configureHost?.Invoke(builder);
            
            return builder.Build();
        }
    }
}
