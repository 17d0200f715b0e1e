using APIHttpClient = NorsaLix.Services.Client.APIHttpClient;

namespace NorsaLix.Services.UserDevices
{
    using NorsaLix.Dtos;
    using NorsaLix.Dtos.UserDevices;
    using NorsaLix.Exceptions;
    using NorsaLix.Helpers;
    using NorsaLix.Models.UserDevice;
    using NorsaLix.Services.Device;

    public class UserDeviceService : IUserDeviceService
    {
        private readonly IGetDeviceInfo _getDeviceInfo;
        private readonly APIHttpClient _httpClient;

        public UserDeviceService(IGetDeviceInfo getDeviceInfo, APIHttpClient httpClient)
        {
            _getDeviceInfo = getDeviceInfo;
            _httpClient = httpClient;
        }

        public async Task<UserDeviceState> GetUserDeviceState(string userId)
        {
            // The list will always contain of 0 or 1 elements because of the (userId, deviceId) unicity constraint.
            string deviceId = _getDeviceInfo.GetDeviceID();
            // Filtering by user and this phone returns at most one link.
            var paginatedItems = await SerializerHelper.Deserialize<PaginatedResponse<UserDeviceDto>>(await _httpClient.GetAsync($"/user-devices?userId={userId}&deviceId={deviceId}"));
            IEnumerable<UserDevice> userDevices = paginatedItems.Items.ToUserDevices();

            UserDeviceState result = new();

            // Any count other than one, including zero, is treated as no link for this phone.
            if (userDevices.Count() == 1)
            {
                // The current device is associated to the user.

                UserDevice userDeviceForCurrentDevice = userDevices.First();
                if (userDeviceForCurrentDevice.Enabled)
                {
                    // Device enabled.
                    // Everything is fine, we don't need to enable/disable a device.
                    result.UserDeviceForCurrentDevice = userDeviceForCurrentDevice;
                    result.IsCurrentDeviceEnabled = true;
                    result.CanUseCurrentDevice = true;
                }
                else
                {
                    // Device disabled.
                    // It's not allowed to use a disabled device.
                    result.UserDeviceForCurrentDevice = userDeviceForCurrentDevice;
                    result.IsCurrentDeviceEnabled = false;
                    result.CanUseCurrentDevice = false;
                }
                return result;
            }
            // The device is not yet or no longer associated to the user (user changed, unicity error).

            result.UserDeviceForCurrentDevice = null;
            result.IsCurrentDeviceEnabled = false;
            // A phone with no link may be used; it just needs association.
            result.CanUseCurrentDevice = true;
            // Only the first 100 links are searched for an enabled one.
            paginatedItems = await SerializerHelper.Deserialize<PaginatedResponse<UserDeviceDto>>(await _httpClient.GetAsync($"/user-devices?userId={userId}&pageNumber=1&pageSize=100"));
            userDevices = paginatedItems.Items.ToUserDevices();
            UserDevice? currentlyEnabledUserDevice = userDevices.FirstOrDefault(ud => ud.Enabled);
            if (currentlyEnabledUserDevice is not null)
            {
                // A device for the specified user is already enabled.

                // Request confirmation for device association replace.
                DeviceDto? deviceToDisable = await SerializerHelper.Deserialize<DeviceDto>(await _httpClient.GetAsync($"/devices/{currentlyEnabledUserDevice.DeviceId}"));
                // An empty answer requires no dissociation and gives no name.
                result.DissociationData.RequireDissociation = deviceToDisable is not null;
                result.DissociationData.DeviceToDissociateName = deviceToDisable?.ToDevice()?.Name;
                result.DissociationData.UserDeviceToDissociateId = currentlyEnabledUserDevice.Id;
            }
            return result;
        }

        public async Task DissociateUserDevice(string userDeviceId)
        {
            // Unlinking disables the old link rather than deleting it.
            HttpContent content = SerializerHelper.Serialize(new UserDeviceUpdateData { Enabled = false }.ToDto());
            _ = await _httpClient.PatchAsync($"/user-devices/{userDeviceId}", content);
        }

        public async Task AssociateUserDevice(string userId)
        {
            // Check if the device exists in the database.
            string deviceId = _getDeviceInfo.GetDeviceID();
            Device? device = null;
            try
            {
                DeviceDto? dto = await SerializerHelper.Deserialize<DeviceDto>(await _httpClient.GetAsync($"/devices/{deviceId}"));
                device = dto!.ToDevice();
            }
            catch (APIServiceException e)
            {
                // Only NotFound leads to creating the phone record; other API errors reach the
                // caller, as there is no device to link.
                if (e.Reason == ExceptionReason.NotFound)
                {
                    // The device is new or new insert of the user device (unicity error).
                    // Create the new device.
                    device = await CreateUserDevice();
                }
                else
                {
                    throw;
                }
            }

            HttpContent content = SerializerHelper.Serialize(new UserDeviceCreationData
            {
                UserId = userId,
                DeviceId = device!.Id,
                Enabled = true
            }.ToDto());
            await _httpClient.PostAsync("/user-devices", content);
        }

        private async Task<Device?> CreateUserDevice()
        {
            HttpContent content = SerializerHelper.Serialize(new DeviceCreationData
            {
                Id = _getDeviceInfo.GetDeviceID(),
                Name = _getDeviceInfo.GetDeviceName()
            }.ToDto());
            DeviceDto? deviceDto = await SerializerHelper.Deserialize<DeviceDto>(await _httpClient.PostAsync("/devices", content));
            return deviceDto!.ToDevice();
        }
    }
}
