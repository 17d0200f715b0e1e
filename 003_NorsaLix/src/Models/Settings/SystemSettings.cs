/*
 * Holds the currency symbol setting as a single mutable string.
 */
namespace NorsaLix.Models.Settings
{
    public class SystemSettings
    {
        public string CurrencySymbol { get; set; }
    }
}
