// Stand-in for the Plugin.Permissions package, which NuGet does not serve here, and for the
// phone's permission prompt: the user's answer is what the driver (example or test) sets in
// PromptAnswer, Denied unless it says otherwise. Nothing is granted before the app asks.
using System.Collections.Generic;
using System.Threading.Tasks;

using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { LocationWhenInUse }

    public enum PermissionStatus { Denied, Granted, Unknown }
}

namespace Plugin.Permissions
{
    public class CrossPermissions
    {
        public static CrossPermissions Current { get; } = new CrossPermissions();

        public PermissionStatus PromptAnswer { get; set; } = PermissionStatus.Denied;

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(PermissionStatus.Unknown);
        }

        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return Task.FromResult(false);
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
            {
                results[permission] = PromptAnswer;
            }
            return Task.FromResult(results);
        }
    }
}
