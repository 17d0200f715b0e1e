/*
 * Declares storing the last intervention name and reading it back, possibly null.
 */
namespace NorsaLix.Services.Storage.Interventions;

public interface IInterventionsStorageService
{
    Task SetLastInterventionName(string interventionName);
    Task<string?> GetLastInterventionName();
}
