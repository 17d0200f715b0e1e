/*
 * Holds the editable fields of an intervention and saves them, either as a new intervention for
 * one or more instruments or as an update to an existing one. A caller first calls
 * SetInterventionAndInstrument or SetDefaultInterventionAndInstruments, which fill the fields and
 * set the target instruments. The caller then calls CreateInterventions or UpdateIntervention.
 * Each field except the comment is picked on a modal selection page, which pages through the
 * management service with a filter. After a successful save, the view model stores the last
 * intervention name, reports the affected instrument ids to the update notifier and raises
 * InterventionsListChanged. IsBusy is set while a modal page or a save is running and is the
 * CanExecute condition of every edit command.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NorsaLix.Helpers;
using NorsaLix.Models.Instruments.Interventions;
using NorsaLix.Resources.Strings;
using NorsaLix.Services.Instruments.Interventions;
using NorsaLix.Services.Storage.Interventions;
using NorsaLix.ViewModels.Users;
using NorsaLix.Views.Instruments.Details.Edit;

namespace NorsaLix.ViewModels.Instruments.Details.Interventions;

public partial class InstrumentInterventionManagementViewModel : BaseViewModel
{
    /// <summary>
    /// Signature of the InterventionsListChanged event, which is raised after a save succeeds for
    /// at least one instrument.
    /// </summary>
    public delegate void InterventionsListChangedDelegate();

    private readonly IInterventionsManagementService _managementService;
    private readonly InstrumentsUpdateNotifierViewModel _instrumentsUpdateNotifierVM;
    private readonly IInterventionsStorageService _storageService;
    private readonly UserViewModel _userVM;

    /// <summary>
    /// Stays null when the defaults were loaded, so UpdateIntervention can only follow
    /// SetInterventionAndInstrument.
    /// </summary>
    private Intervention? intervention;
    /// <summary>
    /// Holds the instruments a save applies to. CreateInterventions sends one creation request per
    /// entry, and both save methods report these ids to the notifier.
    /// </summary>
    private IEnumerable<Models.Instruments.Instrument> instruments = null!;

    [ObservableProperty] public string interventionName;
    [ObservableProperty] public DateTime interventionDate;
    [ObservableProperty] public string assessment;
    [ObservableProperty] public string provider;
    [ObservableProperty] public string worker;
    [ObservableProperty] public string comment;
    [ObservableProperty] public bool isBusy;

    public event InterventionsListChangedDelegate InterventionsListChanged = null!;

    private bool IsNotBusy()
    {
        return !IsBusy;
    }
    
    public InstrumentInterventionManagementViewModel(IInterventionsManagementService managementService, UserViewModel userVM, IInterventionsStorageService storageService, InstrumentsUpdateNotifierViewModel instrumentsUpdateNotifierVM)
    {
        _managementService = managementService;
        _userVM = userVM;
        _storageService = storageService;
        _instrumentsUpdateNotifierVM = instrumentsUpdateNotifierVM;
    }

    public void SetInterventionAndInstrument(Intervention intervention, Models.Instruments.Instrument instrument)
    {
        SetIntervention(intervention);
        // Wrapping the single instrument in an array lets both save methods handle it like a list.
        instruments = new[] { instrument };
    }

    public void SetDefaultInterventionAndInstruments(IEnumerable<Models.Instruments.Instrument> instruments)
    {
        SetDefaultIntervention();
        this.instruments = instruments;
    }

    private void SetIntervention(Intervention intervention)
    {
        this.intervention = intervention;
        InterventionName = intervention.Name;
        // A missing date falls back to the current time, so an existing intervention without a
        // date still passes the date check on save.
        InterventionDate = intervention.InterventionDate ?? DateTime.Now;
        Assessment = intervention.Assessment;
        Provider = intervention.Provider;
        Worker = intervention.Worker;
        Comment = intervention.Comment;
    }

    private async void SetDefaultIntervention()
    {
        
        // Prefills the name saved by the last successful create or update. The worker defaults to
        // the signed-in user's name.
        InterventionName = await _storageService.GetLastInterventionName();
        InterventionDate = DateTime.Now;
        Assessment = string.Empty;
        Provider = string.Empty;
        Worker = _userVM.User.Name;
        Comment = string.Empty;
    }
    
    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenInterventionNameEdition()
    {
        IsBusy = true;
        // The name is the only selection field that accepts free text. Assessment, provider and
        // worker must come from the fetched list.
        var (confirmed, value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInterventionPage_Intervention, allowFreeText: true, isRequired: false, fetchFunction: GetInterventionNames);
        if (confirmed)
            InterventionName = value;
        IsBusy = false;
    }

    /// <summary>
    /// Fits the fetch signature used by the selection page: filter, page number and page size in,
    /// plain names out.
    /// </summary>
    private async Task<IEnumerable<string>> GetInterventionNames(string filter, int pageNumber, int pageSize)
    {
        var response = await ExecuteAsync(() => _managementService.GetInterventionNames(filter, pageNumber, pageSize));
        // A failed lookup has shown its error and gives an empty list.
        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }
    
    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenAssessmentEdition()
    {
        IsBusy = true;
        var (confirmed, value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInterventionPage_Assessment, allowFreeText: false, isRequired: false, fetchFunction: GetAssessments);
        if (confirmed)
            Assessment = value;
        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetAssessments(string filter, int pageNumber, int pageSize)
    {
        var response = await ExecuteAsync(() => _managementService.GetAssessments(filter, pageNumber, pageSize));
        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }
    
    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenProviderEdition()
    {
        IsBusy = true;
        var (confirmed, value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInterventionPage_Provider, allowFreeText: false, isRequired: false, fetchFunction: GetProviders);
        if (confirmed)
            Provider = value;
        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetProviders(string filter, int pageNumber, int pageSize)
    {
        var response = await ExecuteAsync(() => _managementService.GetProviders(filter, pageNumber, pageSize));
        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }
    
    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenWorkerEdition()
    {    
        IsBusy = true;
        var (confirmed, value) = await SelectFieldPage.OpenAsModal(AppResources.InstrumentsInterventionPage_Worker, allowFreeText: false, isRequired: false, fetchFunction: GetWorkers);
        if (confirmed)
            Worker = value;
        IsBusy = false;
    }

    private async Task<IEnumerable<string>> GetWorkers(string filter, int pageNumber, int pageSize)
    {
        var response = await ExecuteAsync(() => _managementService.GetWorkers(filter, pageNumber, pageSize));
        return response.Result?.Select(x => x.Name) ?? Enumerable.Empty<string>();
    }

    [RelayCommand(CanExecute = nameof(IsNotBusy))]
    private async Task OpenCommentEdition()
    {
        IsBusy = true;
        // The comment is edited as free text, starting from its current value.
        var (confirmed, value) = await FreeFieldPage.OpenAsModal(AppResources.InstrumentsInterventionPage_Comment, Comment, isRequired: false);
        if (confirmed)
            Comment = value;
        IsBusy = false;
    }
    
    /// <summary>
    /// Returns true only when every instrument got its intervention. For example, with three
    /// instruments where one request fails, the other two are kept and their two ids are reported
    /// to the notifier. The failing instrument is then listed in an error snackbar, and the method
    /// returns false.
    /// </summary>
    public async Task<bool> CreateInterventions()
    {
        IsBusy = true;
        var unsuccessfulInstr = new List<Models.Instruments.Instrument>();
        var successfulInstr  = new List<Models.Instruments.Instrument>();

        // Validation runs before any request is sent, so a missing field creates nothing.
        if (!CheckFieldsForCreation())
        {
            IsBusy = false;
            return  false;
        }
            
        // Requests run one at a time, and a failure for one instrument does not stop the rest.
        foreach (var i in instruments)
        {
            var result = await ExecuteAsync(() => _managementService.CreateIntervention(new InterventionCreationData
            {
                InstrumentId = i.Id,
                InterventionName = InterventionName,
                InterventionDate = InterventionDate,
                Assessment = Assessment,
                Provider = Provider,
                Worker = Worker,
                Comment = Comment
            }));
            if (!result.IsSuccess)
                unsuccessfulInstr.Add(i);
            else
                successfulInstr.Add(i);
            
        }

        // The stored name, the notifier and the event are only touched when at least one creation
        // succeeded.
        if (successfulInstr.Count > 0)
        {
            await _storageService.SetLastInterventionName(InterventionName);
            await _instrumentsUpdateNotifierVM.NotifyInstrumentsUpdated(successfulInstr.Select(i => i.Id));
            InterventionsListChanged?.Invoke();
        }

        IsBusy = false;

        // This check is reached only after IsBusy is cleared. When every request failed, no extra
        // snackbar is shown here.
        if (!unsuccessfulInstr.Any()) // no error
            return true;
        if (!successfulInstr.Any()) // all errors
            return  false;

        // trigger an error for partial errors
        var instrumentsNames = string.Join("\n\t- ", unsuccessfulInstr.Select(i => i.Identification));
        SnackbarHelper.DisplayErrorInfinite(AppResources.InstrumentsInterventionPage_ErrorCreation.Replace("{0}", "\n\t- " + instrumentsNames));
        return false;
    }

    /// <summary>
    /// Shows an error snackbar for the first missing field and returns false. Only the name and the
    /// date are required.
    /// </summary>
    private bool CheckFieldsForCreation()
    {
        if (string.IsNullOrWhiteSpace(InterventionName))
        {
            SnackbarHelper.DisplayErrorInfinite(AppResources.InstrumentsInterventionPage_MissingField_Name);
            return false;
        }
        
        // The default DateTime is DateTime.MinValue, which here means no date was chosen.
        if (InterventionDate == default)
        {
            SnackbarHelper.DisplayErrorInfinite(AppResources.InstrumentsInterventionPage_MissingField_Date);    
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Needs an intervention loaded by SetInterventionAndInstrument, because the update is keyed by
    /// its Id.
    /// </summary>
    public async Task<bool> UpdateIntervention()
    {
        IsBusy = true;
        var result = await ExecuteAsync(() => _managementService.UpdateIntervention(new InterventionUpdateData
        {
            Id = intervention!.Id,
            InterventionName = InterventionName,
            InterventionDate = InterventionDate,
            Assessment = Assessment,
            Provider = Provider,
            Worker = Worker,
            Comment = Comment
        }));
        if (result.IsSuccess)
        {
            await _storageService.SetLastInterventionName(InterventionName);
            // Reports every instrument in the list as updated, since an update request has no
            // per-instrument result.
            await _instrumentsUpdateNotifierVM.NotifyInstrumentsUpdated(instruments.Select(i => i.Id));
            InterventionsListChanged?.Invoke();
        }

        IsBusy = false;
        // IsBusy is cleared before returning whether or not the update succeeded.
        return result.IsSuccess;
    }
    
}
