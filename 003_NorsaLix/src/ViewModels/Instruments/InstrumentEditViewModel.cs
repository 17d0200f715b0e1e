/*
 * Holds an editable copy of one instrument's fields, lets the user change each one through a modal
 * page, and sends all of them back in a single update. SetInstrument must run first: it stores the
 * instrument and copies its nine fields into observable properties, and the lookup methods and
 * UpdateInstrument read the stored instrument's Code, Designation, Type and Id. Each
 * Open...Edition command sets IsBusy, awaits a modal page, writes the chosen value only when the
 * page reports a result, and then clears IsBusy. UpdateInstrument builds a request from the
 * current property values and, on success, passes the instrument's Id to the shared update
 * notifier.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NorsaLix.Models.Instruments;
using NorsaLix.Resources.Strings;
using NorsaLix.Services.Instruments;
using NorsaLix.Views.Instruments.Details.Edit;

namespace NorsaLix.ViewModels.Instruments;

public partial class InstrumentEditViewModel : BaseViewModel
{
    /// <summary>
    /// Used only after a successful UpdateInstrument, to announce the edited instrument's Id.
    /// </summary>
    private readonly InstrumentsUpdateNotifierViewModel _instrumentsUpdateNotifierVM;

    #region Fields

    [ObservableProperty]
    string usageStatus;
    [ObservableProperty]
    string location;
    [ObservableProperty]
    string temporaryLocation;
    [ObservableProperty]
    string manager;
    [ObservableProperty]
    string status;
    [ObservableProperty]
    string manufacturer;
    [ObservableProperty]
    string manufacturerReference;
    [ObservableProperty]
    string serialNumber;
    [ObservableProperty]
    string comment;

    /// <summary>
    /// Set to true while a modal page or the update call is awaited, and read by IsNotBusy.
    /// </summary>
    [ObservableProperty]
    public bool isBusy;

    private readonly IInstrumentsManagementService _managementService;

    /// <summary>
    /// Null until SetInstrument runs; the lookups and UpdateInstrument dereference it, so calling
    /// them earlier throws a NullReferenceException.
    /// </summary>
    private Instrument instrument;

    #endregion

    /// <summary>
    /// CanExecute predicate shared by every edition command.
    /// </summary>
    private bool IsNotBusy() => !IsBusy;

    public InstrumentEditViewModel(IInstrumentsManagementService managementService, InstrumentsUpdateNotifierViewModel instrumentsUpdateNotifierVM)
    {
        _managementService = managementService;
        _instrumentsUpdateNotifierVM = instrumentsUpdateNotifierVM;
    }

    /// <summary>
    /// Only reads from the given instrument, so edits live in this view model's properties until
    /// UpdateInstrument sends them.
    /// </summary>
    public void SetInstrument(Instrument instrument)
    {
        this.instrument = instrument;

        UsageStatus = instrument.UsageStatus;
        Location = instrument.Location;
        TemporaryLocation = instrument.TemporaryLocation;
        Manager = instrument.Manager;
        Status = instrument.Status;
        Manufacturer = instrument.Manufacturer;
        ManufacturerReference = instrument.ManufacturerReference;
        SerialNumber = instrument.SerialNumber;
        Comment = instrument.Comment;
    }

    #region Commands
    #region Edition

    // Usage status

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenUsageStatusEdition()
    {
        IsBusy = true;

        (bool result, string value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_UsageStatus, false, false, GetUsageStatuses);

        // A false result leaves the property unchanged.
        if (result)
            UsageStatus = value;

        IsBusy = false;
    }

    /// <summary>
    /// Passed as a delegate to SelectFieldPage, which supplies the filter text and paging; unlike
    /// locations and managers, this list does not depend on the instrument.
    /// </summary>
    private async Task<IEnumerable<string>> GetUsageStatuses(string filter, int pageNumber, int pageSize)
    {
        var response = await ExecuteAsync(() => _managementService.GetUsageStatuses(filter, pageNumber, pageSize));

        // A failed lookup has shown its error and gives an empty list.
        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }

    // Location

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenLocationEdition()
    {
        IsBusy = true;

        (bool result, string value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_Location, false, false, GetLocations);

        if (result)
            Location = value;

        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetLocations(string filter, int pageNumber, int pageSize)
    {
        // Locations are requested for this instrument's Code.
        var response = await ExecuteAsync(() => _managementService.GetLocations(instrument.Code, filter, pageNumber, pageSize));

        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }

    // Temporary location

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenTemporaryLocationEdition()
    {
        IsBusy = true;

        (bool result, string value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_TemporaryLocation, allowFreeText: false, isRequired: false, GetTemporaryLocations);

        if (result)
            TemporaryLocation = value;

        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetTemporaryLocations(string filter, int pageNumber, int pageSize)
    {
        // Temporary locations are scoped by the instrument's Code, as locations are.
        var response = await ExecuteAsync(() => _managementService.GetTemporaryLocations(instrument.Code, filter, pageNumber, pageSize));

        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }

    // Manager

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenManagerEdition()
    {
        IsBusy = true;

        (bool result, string value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_Manager, false, false, GetManagers);

        if (result)
            Manager = value;

        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetManagers(string filter, int pageNumber, int pageSize)
    {
        // Managers are scoped by the instrument's Code.
        var response = await ExecuteAsync(() => _managementService.GetManagers(instrument.Code, filter, pageNumber, pageSize));

        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }

    // Status

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenStatusEdition()
    {
        IsBusy = true;

        (bool result, string value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_Status, false, false, GetStatuses);

        if (result)
            Status = value;

        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetStatuses(string filter, int pageNumber, int pageSize)
    {
        // Statuses are requested without any instrument key.
        var response = await ExecuteAsync(() => _managementService.GetStatuses(filter, pageNumber, pageSize));

        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }

    // Manufacturer

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenManufacturerEdition()
    {
        IsBusy = true;

        (bool result, string value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_Manufacturer, false, false, GetManufacturers);

        if (result)
        {
            // A reference only means something for its manufacturer (GetManufacturerReferences
            // filters by Manufacturer), so a different manufacturer clears it. Example:
            // Manufacturer "A" with reference "R1", picking "B" empties the reference, while
            // picking "A" again keeps "R1". The comparison is ordinal, so "a" and "A" count as
            // different.
            if (!string.Equals(Manufacturer, value))
                ManufacturerReference = string.Empty;

            Manufacturer = value;
        }

        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetManufacturers(string filter, int pageNumber, int pageSize)
    {
        // Manufacturers are filtered by the instrument's Designation.
        var response = await ExecuteAsync(() => _managementService.GetManufacturers(instrument.Designation, filter, pageNumber, pageSize));

        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }

    // Manufacturer reference

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenManufacturerReferenceEdition()
    {
        IsBusy = true;

        (bool result, string value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_ManufacturerReference, false, false, GetManufacturerReferences);

        if (result)
            ManufacturerReference = value;

        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetManufacturerReferences(string filter, int pageNumber, int pageSize)
    {
        // Uses the current Manufacturer property rather than the stored instrument's value, so
        // after a new manufacturer is picked, the list shows that manufacturer's references.
        var response = await ExecuteAsync(() => _managementService.GetManufacturerReferences(instrument.Designation, instrument.Type, Manufacturer, filter, pageNumber, pageSize));

        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }

    // Serial number

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenSerialNumberEdition()
    {
        // Unlike the picker commands, the free-text page is pre-filled with the current
        // SerialNumber so it can be edited in place.
        IsBusy = true;

        (bool result, string value) = await FreeFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_SerialNumber, SerialNumber);

        if (result)
            SerialNumber = value;

        IsBusy = false;
    }

    // Comment

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenCommentEdition()
    {
        // The comment is edited as free text, pre-filled with its current value.
        IsBusy = true;

        (bool result, string value) = await FreeFieldPage.OpenAsModal(AppResources.InstrumentsInformationsPage_Comment, Comment);

        if (result)
            Comment = value;

        IsBusy = false;
    }
    #endregion

    /// <summary>
    /// Returns whether the service accepted the update. All nine fields are sent, changed or not,
    /// keyed by the instrument's Id.
    /// </summary>
    public async Task<bool> UpdateInstrument()
    {
        IsBusy = true;

        ExecutionResult result = await ExecuteAsync(() =>
        _managementService.UpdateInstrument(new()
        {
            Id = instrument.Id,
            UsageStatus = UsageStatus,
            Location = Location,
            TemporaryLocation = TemporaryLocation,
            Manager = Manager,
            Status = Status,
            Manufacturer = Manufacturer,
            ManufacturerReference = ManufacturerReference,
            SerialNumber = SerialNumber,
            Comment = Comment
        }));

        // Cleared before the notifier is awaited, so busy state does not wait on other listeners.
        IsBusy = false;

        // The notifier is called only when the update succeeded, and the caller receives the same
        // flag.
        if (result.IsSuccess)
            await _instrumentsUpdateNotifierVM.NotifyInstrumentsUpdated(new string[] { instrument.Id });

        return result.IsSuccess;
    }
    #endregion
}
