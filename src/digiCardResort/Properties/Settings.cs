/*
 * Keeps two groups of settings, application-wide and per-user, each held as a static Default
 * instance. LoadSettings replaces that instance from an indented JSON file, and SaveSettings
 * writes it back. Until LoadSettings runs, Default holds the constructor values. IsDefaults turns
 * true only after a load fails or reads JSON null, and a save turns it false again. A hook on the
 * designer-generated Settings class sets empty stored values to null after they load.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace digiCardResort.Properties
{
    public sealed class ApplicationSettings
    {
        /// <summary>
        /// Json.NET also builds loaded instances through this private constructor, so any property
        /// missing from the file keeps the value set here.
        /// </summary>
        private ApplicationSettings()
        {
            this.DoNotAskVersion = new Version(0, 0);
            this.NextCheckForUpdates = DateTime.UtcNow;
        }

        public static ApplicationSettings Default { get { return defaultInstance; } }

        public static bool IsDefaults { get { return isDefaults; } }

        private static ApplicationSettings defaultInstance = new ApplicationSettings();

        /// <summary>
        /// Stays false until LoadSettings fails or reads null.
        /// </summary>
        private static bool isDefaults = false;

        /// <summary>
        /// Serializes Default to application.config.json in the application data directory and
        /// overwrites any existing file, since StreamWriter opens it without appending.
        /// </summary>
        public static void SaveSettings()
        {
            string configFile = Path.Combine(ObveRix.Utilities.ApplicationInfo.ApplicationDataDirectory, "application.config.json");
            if (!Directory.Exists(configFile))
            {
                Directory.CreateDirectory(ObveRix.Utilities.ApplicationInfo.ApplicationDataDirectory);
            }

            JsonSerializer serializer = new JsonSerializer();
            serializer.Formatting = Newtonsoft.Json.Formatting.Indented;
            using (StreamWriter sw = new StreamWriter(configFile))
            {
                serializer.Serialize(sw, Default);
            }

            isDefaults = false;
        }

        /// <summary>
        /// On a missing file, unreadable JSON or a JSON null, Default keeps whatever instance it
        /// already held and only IsDefaults changes. The catch swallows every exception.
        /// </summary>
        public static void LoadSettings()
        {
            string configFile = Path.Combine(ObveRix.Utilities.ApplicationInfo.ApplicationDataDirectory, "application.config.json");

            try
            {
                JsonSerializer serializer = new JsonSerializer();
                using (StreamReader sr = new StreamReader(configFile))
                {
                    ApplicationSettings loadedSettings = serializer.Deserialize(sr, typeof(ApplicationSettings)) as ApplicationSettings;
                    if (loadedSettings != null)
                    {
                        defaultInstance = loadedSettings;
                    }
                    else
                    {
                        isDefaults = true;
                    }
                }
            }
            catch
            {
                isDefaults = true;
            }
        }

        /// <summary>
        /// Not written as a Version object; the string proxy below carries it under the same JSON
        /// name.
        /// </summary>
        [JsonIgnore]
        public Version DoNotAskVersion { get; set; }

        /// <summary>
        /// For example, Version 1.2 is written as "1.2", and null is written as an empty string.
        /// Reading an empty string leaves the current value, which is 0.0 from the constructor. A
        /// non-empty string that is not a valid version makes new Version throw, so the whole load
        /// falls into the catch.
        /// </summary>
        [JsonProperty("DoNotAskVersion")]
        public string DoNotAskVersionProxy
        {
            get
            {
                if (DoNotAskVersion == null)
                {
                    return string.Empty;
                }
                else
                {
                    return DoNotAskVersion.ToString();
                }
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    DoNotAskVersion = new Version(value);
                }
            }
        }

        public DateTime NextCheckForUpdates { get; set; }
    }

    public sealed class UserSettings
    {
        /// <summary>
        /// Starting values used before any load, after a failed load, and for any key absent from
        /// user.config.json.
        /// </summary>
        private UserSettings()
        {
            SnapToGrid = true;
            GridSize = 10;
            ExpiryPeriod = 1.0m;
            HotelRefreshInterval = 30;
            Layouts = new List<Layout>();
        }

        public static UserSettings Default { get { return defaultInstance; } }

        public static bool IsDefaults { get { return isDefaults; } }

        private static UserSettings defaultInstance = new UserSettings();

        private static bool isDefaults = false;

        /// <summary>
        /// Same steps as the application save, but it uses the user data directory and
        /// user.config.json.
        /// </summary>
        public static void SaveSettings()
        {
            string configFile = Path.Combine(ObveRix.Utilities.ApplicationInfo.UserDataDirectory, "user.config.json");
            if (!Directory.Exists(configFile))
            {
                Directory.CreateDirectory(ObveRix.Utilities.ApplicationInfo.UserDataDirectory);
            }

            JsonSerializer serializer = new JsonSerializer();
            serializer.Formatting = Newtonsoft.Json.Formatting.Indented;
            using (StreamWriter sw = new StreamWriter(configFile))
            {
                serializer.Serialize(sw, Default);
            }

            isDefaults = false;
        }

        /// <summary>
        /// Unlike the application load, an exception here replaces Default with fresh defaults and
        /// discards any instance loaded earlier. A JSON null still keeps the current instance.
        /// </summary>
        public static void LoadSettings()
        {
            string configFile = Path.Combine(ObveRix.Utilities.ApplicationInfo.UserDataDirectory, "user.config.json");

            try
            {
                JsonSerializer serializer = new JsonSerializer();
                using (StreamReader sr = new StreamReader(configFile))
                {
                    UserSettings loadedSettings = serializer.Deserialize(sr, typeof(UserSettings)) as UserSettings;
                    if (loadedSettings != null)
                    {
                        defaultInstance = loadedSettings;
                    }
                    else
                    {
                        isDefaults = true;
                    }
                }
            }
            catch
            {
                defaultInstance = new UserSettings();
                isDefaults = true;
            }
        }

        public bool SnapToGrid { get; set; }

        public int GridSize { get; set; }

        public decimal ExpiryPeriod { get; set; }

        public int HotelRefreshInterval { get; set; }

        public List<Layout> Layouts { get; set; }
    }
}

namespace digiCardResort.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Hooks the handler so the fix-up below runs each time the settings values are loaded.
        /// </summary>
        public Settings()
        {
            this.SettingsLoaded += this.SettingsLoadedEventHandler;
        }

        private void SettingsLoadedEventHandler(object sender, System.Configuration.SettingsLoadedEventArgs e)
        {
            // A setting with no stored value and no default reads as null, as Wizard expects of a
            // home position that was never saved (Mono's provider gives an empty value instead).
            foreach (System.Configuration.SettingsPropertyValue value in this.PropertyValues)
            {
                // Only values with no declared default are touched. A setting that does have a
                // default keeps whatever its provider gave it, even if that value is empty.
                if (value.Property.DefaultValue == null && string.IsNullOrEmpty(value.SerializedValue as string))
                {
                    value.PropertyValue = null;
                }
            }
        }
    }
}
