// Stand-in for the Xam.Plugins.Settings package, which NuGet does not serve here: a key/value
// store kept in a JSON file beside the program, read and written on each call, so the values
// survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using Newtonsoft.Json;

using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        void AddOrUpdateValue<T>(string key, T value);
        void Clear();
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings(Path.Combine(AppContext.BaseDirectory, "settings.json"));
    }

    class FileSettings : ISettings
    {
        readonly string _path;

        public FileSettings(string path)
        {
            _path = path;
        }

        Dictionary<string, string> Read()
        {
            return File.Exists(_path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path))
                : new Dictionary<string, string>();
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            return Read().TryGetValue(key, out var text)
                ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture)
                : defaultValue;
        }

        public void AddOrUpdateValue<T>(string key, T value)
        {
            var values = Read();
            values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            File.WriteAllText(_path, JsonConvert.SerializeObject(values));
        }

        public void Clear()
        {
            File.Delete(_path);
        }
    }
}
