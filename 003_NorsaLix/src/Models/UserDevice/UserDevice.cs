/*
 * Links a user to a device with an enabled flag, plus one payload for creating the link and one
 * for changing only the flag. Equality covers all four properties, while the hash uses Id alone.
 */
namespace NorsaLix.Models.UserDevice
{
    public class UserDevice : IEquatable<UserDevice?>
    {
        public string Id { get; }
        public string UserId { get; }
        public string DeviceId { get; }
        /// <summary>
        /// The only settable property; since it is not hashed, toggling it keeps hash lookups by Id
        /// working, though Equals against an older copy then returns false.
        /// </summary>
        public bool Enabled { get; set; }

        public UserDevice(string id, string userId, string deviceId)
        {
            Id = id;
            UserId = userId;
            DeviceId = deviceId;
        }

        public override bool Equals(object? obj)
        {
            if (obj == null) return false;
            if (this == obj) return true;
            if (obj.GetType() != GetType()) return false;

            return Equals(obj as UserDevice);
        }

        public bool Equals(UserDevice? other)
        {
            return other != null &&
                Id == other.Id &&
                UserId == other.UserId &&
                DeviceId == other.DeviceId &&
                Enabled == other.Enabled;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id);
        }
    }

    public class UserDeviceCreationData
    {
        public string? UserId { get; set; }
        public string? DeviceId { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The update payload carries only Enabled, so the user, device and id of a link cannot be
    /// changed through it.
    /// </summary>
    public class UserDeviceUpdateData
    {
        public bool Enabled { get; set; }
    }
}
