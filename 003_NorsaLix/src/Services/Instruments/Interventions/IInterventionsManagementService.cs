/*
 * Declares the lookups used while editing interventions, plus the create, update and delete calls.
 * The four lookups share one shape: a filter text, a page number and a page size, returning one
 * page of names, assessments, providers or workers.
 */
using NorsaLix.Models.Instruments.Interventions;

namespace NorsaLix.Services.Instruments.Interventions;

public interface IInterventionsManagementService
{
    Task<IEnumerable<InterventionDefinition>> GetInterventionNames(string filterValue, int pageNumber, int pageSize);
    Task<IEnumerable<Assessment>> GetAssessments(string filterValue, int pageNumber, int pageSize);
    Task<IEnumerable<InterventionProvider>> GetProviders(string filterValue, int pageNumber, int pageSize);
    Task<IEnumerable<InterventionWorker>> GetWorkers(string filterValue, int pageNumber, int pageSize);
    Task CreateIntervention(InterventionCreationData creationData);
    Task UpdateIntervention(InterventionUpdateData updateData);
    /// <summary>
    /// Deletion takes the whole intervention, where document deletion takes only an id.
    /// </summary>
    Task DeleteIntervention(Intervention intervention);
}
