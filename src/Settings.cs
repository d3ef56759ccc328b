using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace WeborderBaseNew
{
    /// <summary>
    /// The saved home store, kept in the phone's settings store so it survives a restart. A
    /// KeylokSetting of 0 means none is saved.
    /// </summary>
    public static class Settings
    {
        static ISettings AppSettings { get { return CrossSettings.Current; } }

        public static int KeylokSetting
        {
            get { return AppSettings.GetValueOrDefault(nameof(KeylokSetting), 0); }
            set { AppSettings.AddOrUpdateValue(nameof(KeylokSetting), value); }
        }

        public static bool IsHomeStoreSet
        {
            get { return AppSettings.GetValueOrDefault(nameof(IsHomeStoreSet), false); }
            set { AppSettings.AddOrUpdateValue(nameof(IsHomeStoreSet), value); }
        }

        public static string HomeStoreName
        {
            get { return AppSettings.GetValueOrDefault(nameof(HomeStoreName), ""); }
            set { AppSettings.AddOrUpdateValue(nameof(HomeStoreName), value); }
        }
    }
}
