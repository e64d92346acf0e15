// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): defaults set by the game, and a config fetched from the JSON file that REMOTE_CONFIG names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// One config value, as text.
    /// </summary>
    public class ConfigValue
    {
        internal ConfigValue(string stringValue)
        {
            StringValue = stringValue;
        }

        public string StringValue { get; }

        /// <summary>
        /// The value read as true or false; false when it is neither.
        /// </summary>
        public bool BooleanValue
        {
            get
            {
                bool value;
                return bool.TryParse(StringValue, out value) && value;
            }
        }
    }

    /// <summary>
    /// The remote config: a fetched value, once activated, wins over the game's default.
    /// The fetch reads the JSON object file (key -> value) that the REMOTE_CONFIG environment
    /// variable names; nothing is fetched when it is unset.
    /// </summary>
    public static class FirebaseRemoteConfig
    {
        private static IDictionary<string, object> defaults = new Dictionary<string, object>();
        private static IDictionary<string, string> fetched;
        private static IDictionary<string, string> active = new Dictionary<string, string>();

        /// <summary>
        /// Replaces the defaults.
        /// </summary>
        public static void SetDefaults(IDictionary<string, object> values)
        {
            defaults = new Dictionary<string, object>(values);
        }

        /// <summary>
        /// A task already done: the file is read before it returns. A file that cannot be read
        /// gives a faulted task and fetches nothing.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            string path = Environment.GetEnvironmentVariable("REMOTE_CONFIG");
            if (string.IsNullOrEmpty(path))
            {
                return Task.CompletedTask;
            }
            try
            {
                fetched = Read(path);
                Console.WriteLine("[remote config] fetched " + fetched.Count + " values from " + path);
                return Task.CompletedTask;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is InvalidOperationException)
            {
                Console.WriteLine("[remote config] fetch failed: " + e.Message);
                return Task.FromException(e);
            }
        }

        /// <summary>
        /// Makes what was fetched active; false when nothing was fetched since the last activation.
        /// </summary>
        public static bool ActivateFetched()
        {
            if (fetched == null)
            {
                return false;
            }
            active = fetched;
            fetched = null;
            return true;
        }

        /// <summary>
        /// The active fetched value, else the default as text, else "".
        /// </summary>
        public static ConfigValue GetValue(string key)
        {
            string value;
            object defaultValue;
            if (active.TryGetValue(key, out value))
            {
                return new ConfigValue(value);
            }
            if (defaults.TryGetValue(key, out defaultValue))
            {
                return new ConfigValue(Convert.ToString(defaultValue, CultureInfo.InvariantCulture) ?? "");
            }
            return new ConfigValue("");
        }

        /// <summary>
        /// Reads a JSON object: strings give their text, other values their JSON text.
        /// </summary>
        private static IDictionary<string, string> Read(string path)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    values[property.Name] = property.Value.ValueKind == JsonValueKind.String
                        ? property.Value.GetString()
                        : property.Value.GetRawText();
                }
            }
            return values;
        }
    }
}
