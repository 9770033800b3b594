/*
 * Stores string settings as one JSON dictionary in app_settings.txt under the personal folder.
 * Every get rereads the file, and every set that changes a value rewrites the whole file and then
 * raises ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EnCore;
using Newtonsoft.Json;

namespace Services
{
    public class TempAppSettings : IAppKeyValueStore
    {
        private readonly string _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "app_settings.txt");

        /// <summary>
        /// Creates an empty file when none exists so reads never meet a missing file; an empty file
        /// deserializes to null and counts as having no settings.
        /// </summary>
        public TempAppSettings()
        {
            if (!File.Exists(_path))
            {
                new FileStream(_path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None).Close();
            }
        }

        public string this[string key]
        {
            get
            {
                var values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path));
                if (values == null || !values.ContainsKey(key))
                    return null;
                return values[key];
            }
            set
            {
                var values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path)) ?? new Dictionary<string, string>();
                // Writing an unchanged value returns early, skipping both the file write and the
                // ValueChanged event.
                if (values.ContainsKey(key) && values[key] == value)
                    return;
                values[key] = value;
                var json = JsonConvert.SerializeObject(values);
                File.WriteAllText(_path, json);
                // Raised after the file has been written, carrying the key that changed.
                if (ValueChanged != null)
                    ValueChanged(key);
            }
        }

        public event Action<string> ValueChanged;
    }
}
