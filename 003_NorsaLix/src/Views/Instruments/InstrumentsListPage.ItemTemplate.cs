/*
 * Builds, in code, the visual row for one instrument in the instruments list: an interactive grid
 * whose children bind to the row's binding context (Item and IsSelected), and which reaches the
 * list's view model through ancestor lookups for long-press and selection mode. LoadDataTemplate
 * creates a fresh element tree on each call. FindResource resolves each resource key first through
 * parentValues, then through the application's resources. Both root and parentValues must be set
 * before LoadDataTemplate runs, because the tap handler and every resource lookup depend on them.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using NorsaLix.ViewModels.Instruments;

namespace NorsaLix.Views.Instruments
{
	public partial class InstrumentsListPage
	{
		private sealed partial class InstrumentItemTemplate
		{
			// The page whose rows are built, and the elements whose resources come before the
			// application's.
			internal InstrumentsListPage root;
			/// <summary>
			/// Searched in array order, so an earlier element's resource shadows a later one with
			/// the same key. Entries that are not VisualElements are skipped.
			/// </summary>
			internal object[] parentValues;

			internal object LoadDataTemplate()
			{
				var grid = new Custom.InteractiveGrid.InteractiveGrid
				{
					BackgroundColor = (Microsoft.Maui.Graphics.Color)FindResource("White"),
				};

				// Walks up the visual tree to the first ancestor whose BindingContext is an
				// InstrumentsListViewModel, so the command comes from the list's view model while
				// the row keeps its own item context.
				var viewModelSource = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(InstrumentsListViewModel));
				grid.SetBinding(Custom.InteractiveGrid.InteractiveGrid.LongPressCommandProperty, new Binding("EnterSelectionModeCommand", source: viewModelSource));
				// The "." path passes the row's whole binding context, the object exposing Item
				// and IsSelected, as the long-press parameter.
				grid.SetBinding(Custom.InteractiveGrid.InteractiveGrid.LongPressCommandParameterProperty, new Binding("."));
				// Taps go to the page's own handler rather than a bound command, which is why root
				// must be set first.
				grid.Tapped += root.InteractiveGridTapInteraction;

				// When IsSelected stops matching, the trigger's setter is undone and the
				// background returns to White.
				var selectedTrigger = new DataTrigger(typeof(Grid))
				{
					Binding = new Binding("IsSelected"),
					Value = "True",
				};
				selectedTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindResource("Selection") });
				grid.Triggers.Add(selectedTrigger);

				// Four columns hold a 25-wide status area, a star column that takes the remaining
				// width for the text, and auto-sized columns for the code and the selection icon.
				grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(25)));
				grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
				grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
				grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
				grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
				grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
				grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));

				// Requests 10 of column 0's 25 units and sits at its left edge, leaving a 15-unit
				// gap before the text. It spans all three rows.
				var statusStrip = new Grid { WidthRequest = 10, HorizontalOptions = LayoutOptions.Start };
				Grid.SetRowSpan(statusStrip, 3);
				statusStrip.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Item.UsageStatusColor", converter: (IValueConverter)FindResource("StringToColorConverter")));
				grid.Children.Add(statusStrip);

				var identificationLabel = new Label
				{
					Margin = new Thickness(0, 10, 0, 0),
					VerticalOptions = LayoutOptions.End,
					Style = (Style)FindResource("ListItemTitle"),
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				Grid.SetColumn(identificationLabel, 1);
				identificationLabel.SetBinding(Label.TextProperty, new Binding("Item.Identification"));
				grid.Children.Add(identificationLabel);

				var codeLabel = new Label
				{
					Margin = new Thickness(0, 0, 15, 0),
					VerticalOptions = LayoutOptions.End,
					Style = (Style)FindResource("SecondaryLabel"),
				};
				Grid.SetColumn(codeLabel, 2);
				codeLabel.SetBinding(Label.TextProperty, new Binding("Item.Code"));
				grid.Children.Add(codeLabel);

				// Goes in row 1 under the title and spans columns 1 and 2, so it can use the width
				// the code label takes in row 0.
				var designationLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation };
				Grid.SetRow(designationLabel, 1);
				Grid.SetColumn(designationLabel, 1);
				Grid.SetColumnSpan(designationLabel, 2);
				designationLabel.SetBinding(Label.TextProperty, new Binding("Item.FullDesignation"));
				grid.Children.Add(designationLabel);

				var locationGrid = new Grid
				{
					Margin = new Thickness(0, 0, 0, 10),
					MinimumHeightRequest = 15,
				};
				Grid.SetRow(locationGrid, 2);
				Grid.SetColumn(locationGrid, 1);
				Grid.SetColumnSpan(locationGrid, 2);
				locationGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
				locationGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

				var locationIcon = new Image
				{
					VerticalOptions = LayoutOptions.Center,
					Source = ImageSource.FromFile("location_on_black"),
					HeightRequest = 15,
					WidthRequest = 15,
				};
				// Hides the icon when the location is null or whitespace, so no pin appears next
				// to an empty label.
				locationIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("Item.CurrentLocation", converter: (IValueConverter)FindResource("IsStringNotNullOrWhiteSpaceConverter")));
				locationIcon.Behaviors.Add(new IconTintColorBehavior { TintColor = (Microsoft.Maui.Graphics.Color)FindResource("SecondaryText") });
				locationGrid.Children.Add(locationIcon);

				var locationLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					Margin = new Thickness(3, 0, 0, 0),
					LineBreakMode = LineBreakMode.TailTruncation,
					Style = (Style)FindResource("SecondaryLabel"),
				};
				Grid.SetColumn(locationLabel, 1);
				locationLabel.SetBinding(Label.TextProperty, new Binding("Item.CurrentLocation"));
				locationGrid.Children.Add(locationLabel);
				grid.Children.Add(locationGrid);

				var separator = new BoxView
				{
					VerticalOptions = LayoutOptions.End,
					HeightRequest = 1,
					BackgroundColor = (Microsoft.Maui.Graphics.Color)FindResource("Gray150"),
				};
				// Anchored to the bottom of the last row and spanning all four columns, it draws
				// the divider beneath each row.
				Grid.SetRow(separator, 2);
				Grid.SetColumnSpan(separator, 4);
				grid.Children.Add(separator);

				var selectionIcon = new Image
				{
					WidthRequest = 25,
					HeightRequest = 25,
					Margin = new Thickness(10, 0),
					Source = ImageSource.FromFile("uncheck_circle_black"),
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
				};
				Grid.SetColumn(selectionIcon, 3);
				Grid.SetRowSpan(selectionIcon, 3);
				// Shown only while the view model's IsSelectionMode is true, using a second
				// ancestor lookup of the same kind as the grid's command binding.
				selectionIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelectionMode", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(InstrumentsListViewModel))));
				selectionIcon.Behaviors.Add(new IconTintColorBehavior { TintColor = (Microsoft.Maui.Graphics.Color)FindResource("Primary") });

				var checkedTrigger = new DataTrigger(typeof(Image))
				{
					Binding = new Binding("IsSelected"),
					Value = "True",
				};
				// While IsSelected matches, the unchecked circle is swapped for the checked one.
				checkedTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("check_circle_black") });
				selectionIcon.Triggers.Add(checkedTrigger);
				grid.Children.Add(selectionIcon);

				return grid;
			}

			private object FindResource(string key)
			{
				foreach (var parent in parentValues)
				{
					if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
						return value;
				}

				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
					return appValue;

				// A key missing from both the parent elements and the application ends
				// LoadDataTemplate with this exception.
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}
	}
}
#pragma warning restore 1591
