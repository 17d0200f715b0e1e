/*
 * Keeps the name of the last intervention in secure storage under one key, with set, get and
 * remove; get gives null when nothing is stored.
 */
using System.Text.Json;

namespace NorsaLix.Services.Storage.Interventions;

public class SecureInterventionsStorageService : SecureStorageService, IInterventionsStorageService
{
	public async Task SetLastInterventionName(string interventionName) => await SetAsync("interventions_lastname", interventionName);
    public async Task<string?> GetLastInterventionName() => await SecureStorage.GetAsync("interventions_lastname");
    public void Clear() => SecureStorage.Default.Remove("interventions_lastname");
}
