using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using NorsaLix.ViewModels.Instruments;
using NorsaLix.ViewModels.Instruments.Filters;
using NorsaLix.Resources.Strings;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Layouts;
using Microsoft.Extensions.Localization;

namespace NorsaLix.Views.Instruments;

[QueryProperty("Refresh", "refresh")]
[QueryProperty("Collapse", "collapse")]
public partial class InstrumentsListPage
{
   /// <summary>
   /// The XAML binds against the page itself, so renaming any of these three properties breaks the
   /// compiled binding paths such as InstrumentsVM.IsSelectionMode.
   /// </summary>
   public InstrumentsListViewModel InstrumentsVM { get; }
   public InstrumentClearFiltersViewModel InstrumentClearFiltersVM { get; }
   /// <summary>
   /// These properties are get-only, so replacing a view model after construction would not refresh
   /// the page's bindings.
   /// </summary>
   public InstrumentGlobalFilterViewModel InstrumentGlobalFilterVM { get; }
}
