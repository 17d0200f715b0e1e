/*
 * Builds every page of the app under each of three cultures, checks that each page gets content,
 * and checks the list title's translation. Pages that need services are built through
 * ActivatorUtilities from the window's MAUI service provider. The others get their constructor
 * arguments directly. All of it runs on the main thread.
 */
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;
using NorsaLix.Models.Instruments;
using NorsaLix.ViewModels.Navigation;
using NorsaLix.Views;
using NorsaLix.Views.About;
using NorsaLix.Views.Instruments;
using NorsaLix.Views.Instruments.Details;
using NorsaLix.Views.Instruments.Details.Edit;
using NorsaLix.Views.Instruments.Details.Interventions;
using NorsaLix.Views.Instruments.Filters;
using NorsaLix.Views.Scanner;

namespace NorsaLix.Tests;

public class ResourcesTests
{
    [Theory]
    [InlineData("fr-FR", "Liste des instruments")]
    [InlineData("en-GB", "Instruments list")]
    [InlineData("it-IT", "Elenco strumenti")]
    public async Task Every_page_finds_its_resources_in_each_language(string culture, string listTitle)
    {
        var app = await AppSession.Start();
        await app.OnMain(() =>
        {
            // Both cultures are set, so resource lookup and formatting use the same language.
            CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
            var services = app.Host.Window.Handler!.MauiContext!.Services;
            // ActivatorUtilities fills constructor parameters from the container and from args. A
            // result that is not a ContentPage throws.
            ContentPage Create<TPage>(params object[] args) => ActivatorUtilities.CreateInstance<TPage>(services, args) as ContentPage ?? throw new InvalidOperationException();
            var instrument = new Instrument { Id = "1", Permissions = new NorsaLix.Models.Instruments.Permissions { CanEdit = true } };

            // The sign-in page applies the saved language, so the language is set after it.
            var connectionPage = Create<ConnectionPage>();
            CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
            var pages = new List<ContentPage>
            {
                Create<InstrumentsFiltersPage>(), Create<InstrumentInformationsPage>(),
                Create<PeriodicitiesListPage>(), Create<InterventionsListPage>(), Create<DocumentsListPage>(),
                Create<AboutPage>(), Create<ScannerPage>(), new InstrumentEditPage(instrument), new InterventionEditPage(instrument),
                new FreeFieldPage("title", "value", false, new TaskCompletionSource<string>()),
                new SelectFieldPage("title", false, false, new TaskCompletionSource<string?>(), (_, _, _) => Task.FromResult(Enumerable.Empty<string>())),
            };
            // The list page is built after the others, and its title must match the culture's
            // expected text.
            var list = Create<InstrumentsListPage>();
            Assert.Equal(listTitle, list.Title);
            Assert.All(pages, p => Assert.NotNull(p.Content));
            return Task.CompletedTask;
        });
    }
}
