/*
 * Describes what the lookup found for the current device: its own link and whether it is enabled
 * and usable, plus which other enabled link must be dropped first.
 */
using NorsaLix.Models.UserDevice;

namespace NorsaLix.Services.UserDevices
{
    public class UserDeviceState
    {
        // Properties

        public UserDevice? UserDeviceForCurrentDevice { get; set; }
        public bool IsCurrentDeviceEnabled { get; set; }
        public bool CanUseCurrentDevice { get; set; }
        /// <summary>
        /// Get-only and created with the object, so callers can read it without a null check.
        /// </summary>
        public DissociationData DissociationData { get; } = new();
    }

    public class DissociationData
    {
        public bool RequireDissociation { get; set; }
        public string? DeviceToDissociateName { get; set; }
        public string? UserDeviceToDissociateId { get; set; }
    }
}
