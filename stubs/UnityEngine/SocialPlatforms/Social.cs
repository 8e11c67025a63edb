// Stand-in for the engine's Social API: a local device user that is never signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        string userName { get; }
        void Authenticate(Action<bool, string> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    internal sealed class DeviceUser : ILocalUser
    {
        public bool authenticated
        {
            get { return false; }
        }

        public string id
        {
            get { return "0"; }
        }

        public string userName
        {
            get { return "Player"; }
        }

        public void Authenticate(Action<bool, string> callback)
        {
            // Sign-in always fails here. The engine's built-in local platform, used where no
            // social service exists, reports success instead.
            callback?.Invoke(false, "No social platform on this device");
        }
    }

    internal sealed class DevicePlatform : ISocialPlatform
    {
        public ILocalUser localUser { get; } = new DeviceUser();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new DevicePlatform();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }
    }
}
