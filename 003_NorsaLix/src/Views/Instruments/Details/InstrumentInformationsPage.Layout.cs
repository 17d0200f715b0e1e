using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using NorsaLix.Resources.Strings;
namespace NorsaLix.Views.Instruments.Details;
public partial class InstrumentInformationsPage : global::Microsoft.Maui.Controls.ContentPage
{
	[global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(root))]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(scrollView))]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(vLayout))]
	private void InitializeComponent()
	{
		root = this;
		scrollView = new ScrollView();
		vLayout = new VerticalStackLayout();

		var nameScope = global::Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new global::Microsoft.Maui.Controls.Internals.NameScope();
		global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, nameScope);
		nameScope.RegisterName ("root", this);
		if (this.StyleId is null)
			this.StyleId = "root";
		nameScope.RegisterName ("scrollView", this.scrollView);
		if (this.scrollView.StyleId is null)
			this.scrollView.StyleId = "scrollView";
		nameScope.RegisterName ("vLayout", this.vLayout);
		if (this.vLayout.StyleId is null)
			this.vLayout.StyleId = "vLayout";

		var separatorStyle = new Style(typeof(Rectangle))
		{
			BasedOn = (Style)LookupStaticResource("SeparatorRectangle"),
		};
		separatorStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = new Binding("Width", source: vLayout) });
		separatorStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End });
		separatorStyle.Setters.Add(new Setter { Property = Grid.ColumnSpanProperty, Value = 2 });
		this.Resources.Add (separatorStyle);

		var labelStyle = new Style(typeof(Label));
		labelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 12) });
		labelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
		this.Resources.Add (labelStyle);

		var designationStyle = new Style(typeof(Label))
		{
			BasedOn = (Style)LookupStaticResource("SecondaryLabel"),
		};
		designationStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 12, 5, 12) });
		designationStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
		this.Resources.Add ("DesignationLabel", designationStyle);

		var invertedBoolConverter = new global::CommunityToolkit.Maui.Converters.InvertedBoolConverter();
		var isNotZeroConverter = new global::NorsaLix.Views.Converters.IsNotZeroConverter();
		var stringToColorConverter = new global::NorsaLix.Views.Converters.StringToColorConverter();
		this.Resources.Add ("InvertedBoolConverter", invertedBoolConverter);
		this.Resources.Add ("IsNotZeroConverter", isNotZeroConverter);
		this.Resources.Add ("StringToColorConverter", stringToColorConverter);

		var rootGrid = new Grid();
		rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));

		var header = new global::NorsaLix.Views.Custom.Header.Header();
		header.SetBinding(global::NorsaLix.Views.Custom.Header.Header.TitleProperty, "Instrument.Identification");
		header.SetBinding(global::NorsaLix.Views.Custom.Header.Header.SubTitleProperty, "Instrument.FullDesignation");
		header.SetBinding(global::NorsaLix.Views.Custom.Header.Header.BackCommandProperty, "NavigateBackCommand");
		var headerItems = header.Items;
		var editItem = new global::NorsaLix.Views.Custom.Header.HeaderItem();
		editItem.SetValue(global::NorsaLix.Views.Custom.Header.HeaderItem.IconProperty, "edit_black");
		editItem.Tapped += InstrumentUpdateTappedEvent;
		headerItems.Add(editItem);
		var interventionItem = new global::NorsaLix.Views.Custom.Header.HeaderItem();
		interventionItem.SetValue(global::NorsaLix.Views.Custom.Header.HeaderItem.IconProperty, "more_time_black");
		interventionItem.Tapped += InterventionCreationTappedEvent;
		headerItems.Add(interventionItem);
		rootGrid.Children.Add(header);

		var refreshView = new RefreshView();
		Grid.SetRow(refreshView, 1);
		refreshView.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsLoading", converter: invertedBoolConverter));
		refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
		refreshView.SetBinding(RefreshView.CommandProperty, "RefreshInstrumentCommand");

		vLayout.Margin = new Thickness(15, 0);

		var activityIndicator = new ActivityIndicator
		{
			HeightRequest = 40,
			WidthRequest = 40,
			HorizontalOptions = LayoutOptions.Center,
		};
		activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
		activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
		vLayout.Children.Add(activityIndicator);

		var detailsGrid = new Grid();
		for (var rowIndex = 0; rowIndex < 26; rowIndex++)
			detailsGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		detailsGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
		detailsGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
		detailsGrid.SetBinding(VisualElement.MaximumWidthRequestProperty, new Binding("Width", source: vLayout));
		detailsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading", converter: invertedBoolConverter));

		Label AddDesignation(int row, string text)
		{
			var designation = new Label { Text = text, Style = designationStyle };
			Grid.SetRow(designation, row);
			detailsGrid.Children.Add(designation);
			return designation;
		}

		void AddValue(int row, string path, string stringFormat = null)
		{
			var value = new Label();
			Grid.SetRow(value, row);
			Grid.SetColumn(value, 1);
			value.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
			detailsGrid.Children.Add(value);
		}

		void AddSeparator(int row)
		{
			var separator = new Rectangle();
			Grid.SetRow(separator, row);
			detailsGrid.Children.Add(separator);
		}

		AddDesignation(0, AppResources.InstrumentsInformationsPage_UsageStatus);
		var usageStatusGrid = new Grid { HorizontalOptions = LayoutOptions.End };
		Grid.SetColumn(usageStatusGrid, 1);
		usageStatusGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
		usageStatusGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
		var usageStatusDot = new Ellipse
		{
			WidthRequest = 20,
			HeightRequest = 20,
			Margin = new Thickness(0, 0, 5, 0),
			VerticalOptions = LayoutOptions.Center,
		};
		usageStatusDot.SetBinding(Shape.FillProperty, new Binding("Instrument.UsageStatusColor", converter: stringToColorConverter));
		usageStatusGrid.Children.Add(usageStatusDot);
		var usageStatusLabel = new Label();
		Grid.SetColumn(usageStatusLabel, 1);
		usageStatusLabel.SetBinding(Label.TextProperty, "Instrument.UsageStatus");
		usageStatusGrid.Children.Add(usageStatusLabel);
		detailsGrid.Children.Add(usageStatusGrid);
		AddSeparator(0);

		AddDesignation(1, AppResources.InstrumentsInformationsPage_Code);
		AddValue(1, "Instrument.Code");
		AddSeparator(1);

		AddDesignation(2, AppResources.InstrumentsInformationsPage_Location);
		AddValue(2, "Instrument.Location");
		AddSeparator(2);

		AddDesignation(3, AppResources.InstrumentsInformationsPage_TemporaryLocation);
		AddValue(3, "Instrument.TemporaryLocation");
		AddSeparator(3);

		AddDesignation(4, AppResources.InstrumentsInformationsPage_Manager);
		AddValue(4, "Instrument.Manager");
		AddSeparator(4);

		AddDesignation(5, AppResources.InstrumentsInformationsPage_Status);
		AddValue(5, "Instrument.Status");
		AddSeparator(5);

		AddDesignation(6, AppResources.InstrumentsInformationsPage_Manufacturer);
		AddValue(6, "Instrument.Manufacturer");
		AddSeparator(6);

		AddDesignation(7, AppResources.InstrumentsInformationsPage_ManufacturerReference);
		AddValue(7, "Instrument.ManufacturerReference");
		AddSeparator(7);

		AddDesignation(8, AppResources.InstrumentsInformationsPage_SerialNumber);
		AddValue(8, "Instrument.SerialNumber");
		AddSeparator(8);

		var commentDesignation = AddDesignation(9, AppResources.InstrumentsInformationsPage_Comment);
		commentDesignation.VerticalOptions = LayoutOptions.Start;
		AddValue(9, "Instrument.Comment");
		AddSeparator(9);

		var moreInformationLabel = new Label { Text = AppResources.InstrumentsInformationsPage_MoreInformation };
		Grid.SetRow(moreInformationLabel, 10);
		Grid.SetColumnSpan(moreInformationLabel, 2);
		moreInformationLabel.TextColor = (global::Microsoft.Maui.Graphics.Color)LookupStaticResource("Primary");
		moreInformationLabel.Padding = new Thickness(0, 20);
		moreInformationLabel.FontAttributes = FontAttributes.Bold;
		moreInformationLabel.Style = designationStyle;
		detailsGrid.Children.Add(moreInformationLabel);
		AddSeparator(11);

		AddDesignation(12, AppResources.InstrumentsInformationsPage_ReadoutMode);
		AddValue(12, "Instrument.ReadoutMode");
		AddSeparator(13);

		AddDesignation(14, AppResources.InstrumentsInformationsPage_Particularity);
		AddValue(14, "Instrument.Particularity");
		AddSeparator(15);

		AddDesignation(16, AppResources.InstrumentsInformationsPage_InstrumentCode);
		AddValue(16, "Instrument.InstrumentCode");
		AddSeparator(17);

		AddDesignation(18, AppResources.InstrumentsInformationsPage_FixedAssetNumber);
		AddValue(18, "Instrument.FixedAssetNumber");
		AddSeparator(19);

		AddDesignation(20, AppResources.InstrumentsInformationsPage_Supplier);
		AddValue(20, "Instrument.Supplier");
		AddSeparator(21);

		AddDesignation(22, AppResources.InstrumentsInformationsPage_PurchasePrice);
		var horizontalStackLayout = new HorizontalStackLayout
		{
			Spacing = 5,
			HorizontalOptions = LayoutOptions.End,
			Margin = new Thickness(0, 12),
		};
		Grid.SetRow(horizontalStackLayout, 22);
		Grid.SetColumn(horizontalStackLayout, 1);
		horizontalStackLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Instrument.PurchasePrice", converter: isNotZeroConverter));
		var localStyle = new Style(typeof(Label));
		localStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0) });
		horizontalStackLayout.Resources.Add(localStyle);
		var purchasePriceLabel = new Label();
		purchasePriceLabel.SetBinding(Label.TextProperty, "Instrument.PurchasePrice");
		horizontalStackLayout.Children.Add(purchasePriceLabel);
		var currencyLabel = new Label();
		currencyLabel.SetBinding(Label.TextProperty, new Binding("SystemSettingsVM.CurrencySymbol", source: root));
		horizontalStackLayout.Children.Add(currencyLabel);
		detailsGrid.Children.Add(horizontalStackLayout);
		AddSeparator(23);

		AddDesignation(24, AppResources.InstrumentsInformationsPage_PurchaseDate);
		AddValue(24, "Instrument.PurchaseDate", AppResources.InstrumentsInformationsPage_DateFormat);
		AddSeparator(25);

		vLayout.Children.Add (detailsGrid);
		scrollView.Content = vLayout;
		refreshView.Content = scrollView;
		rootGrid.Children.Add (refreshView);
		this.Content = rootGrid;
	}

	/// <summary>
	/// Searches the page's own Resources first, then the application's; an unknown key throws
	/// KeyNotFoundException while InitializeComponent runs.
	/// </summary>
	private object LookupStaticResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;
		throw new KeyNotFoundException($"StaticResource not found for key {key}");
	}
}
