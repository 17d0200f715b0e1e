/*
 * Immutable device identity with value equality on Id, Name and Type, plus a mutable payload for
 * creating a device. The hash uses Id only, so equal devices always hash alike.
 */
namespace NorsaLix.Models.UserDevice
{
    public class Device : IEquatable<Device?>
    {
        public string Id { get; }
        public string Name { get; }
        public string Type { get; }

        public Device(string id, string name, string type)
        {
            Id = id;
            Name = name;
            Type = type;
        }

        public override bool Equals(object? obj)
        {
            if (obj == null) return false;
            if (this == obj) return true;
            if (obj.GetType() != GetType()) return false;

            return Equals(obj as Device);
        }

        public bool Equals(Device? other)
        {
            return other != null &&
                Id == other.Id &&
                Name == other.Name &&
                Type == other.Type;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id);
        }
    }

    /// <summary>
    /// Unlike Device, both fields are optional and settable, so a payload can be only partly
    /// filled.
    /// </summary>
    public class DeviceCreationData
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
    }
}
