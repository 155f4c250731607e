// Stand-in for the Dynamicweb platform's API: conversions, helpers, translation, crypto, global settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;

namespace Dynamicweb.Core
{
    public static class Converter
    {
        private static string Text(object value) => value == null || value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();

        public static bool ToBoolean(object value)
        {
            if (value is bool b) return b;
            var text = Text(value);
            if (string.IsNullOrEmpty(text)) return false;
            if (bool.TryParse(text, out b)) return b;
            if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var number)) return number != 0;
            return text.Equals("on", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase);
        }

        public static int ToInt32(object value) => (int)ToDouble(value);

        public static long ToInt64(object value) => (long)ToDecimal(value);

        public static decimal ToDecimal(object value) => decimal.TryParse(Text(value), NumberStyles.Any, CultureInfo.InvariantCulture, out var result) ? result : 0;

        public static double ToDouble(object value) => double.TryParse(Text(value), NumberStyles.Any, CultureInfo.InvariantCulture, out var result) ? result : 0;

        public static string ToString(object value) => value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);

        public static DateTime ToDateTime(object value)
        {
            if (value is DateTime date) return date;
            return DateTime.TryParse(Text(value), CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MinValue;
        }

        public static T Deserialize<T>(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
    }
}

namespace Dynamicweb.Core.Helpers
{
    public static class StringHelper
    {
        public static bool IsValidEmailAddress(string email) => !string.IsNullOrEmpty(email) && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }
}

namespace Dynamicweb.Core.UI.Icons
{
    public enum KnownIcon { Apply, Delete }
}

namespace Dynamicweb.SystemTools
{
    public static class Translator
    {
        /// <summary>
        /// The text comes back unchanged here, whereas the platform's Translator looks the text up
        /// in its translations for the current language.
        /// </summary>
        public static string Translate(string text) => text;
    }
}

namespace Dynamicweb.Security.SystemTools
{
    /// <summary>The platform encrypts ids it puts into requests; the stand-in uses plain Base64.</summary>
    public static class Crypto
    {
        public static string Encrypt(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        public static string Decrypt(string text) => Encoding.UTF8.GetString(Convert.FromBase64String(text));
    }
}

namespace Dynamicweb.Configuration
{
    /// <summary>Global settings, kept in the site's /Files/GlobalSettings.xml as path/value pairs.</summary>
    public class SystemConfiguration
    {
        public static SystemConfiguration Instance { get; } = new SystemConfiguration();

        private static string FilePath => HttpContext.Current.Server.MapPath("/Files/GlobalSettings.xml");

        private static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                foreach (var setting in XElement.Load(FilePath).Elements("Setting"))
                {
                    values[(string)setting.Attribute("key")] = setting.Value;
                }
            }
            return values;
        }

        public string GetValue(string key) => Load().TryGetValue(key, out var value) ? value : string.Empty;

        public bool GetBoolean(string key) => Core.Converter.ToBoolean(GetValue(key));

        public void SetValue<T>(string key, T value)
        {
            var values = Load();
            values[key] = Core.Converter.ToString(value);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            new XElement("GlobalSettings", values.Select(v => new XElement("Setting", new XAttribute("key", v.Key), v.Value))).Save(FilePath);
        }
    }
}
