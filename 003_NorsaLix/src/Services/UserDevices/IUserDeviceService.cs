/*
 * Declares reading a user's device state; associating takes a user id, dissociating takes a device
 * id.
 */
namespace NorsaLix.Services.UserDevices
{
    public interface IUserDeviceService
    {
        Task<UserDeviceState> GetUserDeviceState(string userId);
        Task DissociateUserDevice(string userDeviceId);
        Task AssociateUserDevice(string userId);
    }
}
