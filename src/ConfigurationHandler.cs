/*
 * Caches an XML settings file as named sections of string key/value pairs, and writes sections
 * back to it. GetConfig reloads the whole file whenever its last-write time is newer than the time
 * recorded at the previous load. SetConfig reloads the file, replaces one section and rewrites the
 * file from the cache. Both run under one static lock, and ReloadConfigFile is called only from
 * inside that lock. The file path is resolved through HttpContext.Current, so calls need a current
 * HTTP request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Linq;
using System.IO;

namespace SeldaBex
{
    class ConfigurationHandler
    {
        /// <summary>
        /// Starts at MinValue so that the first GetConfig finds any existing file newer and loads
        /// it.
        /// </summary>
        private static DateTime _configFileLastModifiedTime = DateTime.MinValue;
        private static Dictionary<string, Dictionary<string, string>> _config = null;

        private static string CONFIG_FILE_PATH { get { return String.Format(@"/Files/System/LiveIntegration/{0}.Setup.xml", "MelriVikLiveIntegration"); } }


        static object lockObject = new object();

        public static Dictionary<string, string> GetConfig(string ConfigurationPath)
        {
            lock (lockObject)
            {
                var fi = new FileInfo(HttpContext.Current.Server.MapPath(CONFIG_FILE_PATH));
                if (!fi.Exists)
                {
                    throw new FileNotFoundException("Configuration file does not exist. Please rerun setup.");
                }

                if (_config == null)
                    _config = new Dictionary<string, Dictionary<string, string>>();

                // A file edited on disk after the last load is picked up here. After SetConfig
                // writes the file, its new write time is newer too, so the next read reloads what
                // was written.
                if (fi.LastWriteTime.CompareTo(_configFileLastModifiedTime) > 0)
                {
                    ReloadConfigFile(fi);
                }

                if (!_config.ContainsKey(ConfigurationPath))
                {
                    return null;
                }

                // The cached inner dictionary itself is returned, so a caller's changes to it
                // alter the cache until the next reload.
                return _config[ConfigurationPath];
            }
        }

        /// <summary>
        /// Reloading first keeps any other sections that changed on disk. The named section is then
        /// replaced as a whole, not merged, and every cached section is written out.
        /// </summary>
        public static void SetConfig(string ConfigurationPath, Dictionary<string, string> values)
        {
            lock (lockObject)
            {
                var fi = new FileInfo(HttpContext.Current.Server.MapPath(CONFIG_FILE_PATH));
                if (fi.Exists)
                {
                    ReloadConfigFile(fi);
                }

                XDocument doc = new XDocument();
                doc.Declaration = new XDeclaration("1.0", "utf-8", "yes");
                XElement rootElement = new XElement(XName.Get("Configurations"));
                doc.Add(rootElement);

                if (_config == null)
                    _config = new Dictionary<string, Dictionary<string, string>>();

                if (_config.ContainsKey(ConfigurationPath))
                    _config[ConfigurationPath] = values;
                else
                    _config.Add(ConfigurationPath, values);

                foreach (string key in _config.Keys)
                {
                    XElement configureElement = new XElement(XName.Get(key));
                    rootElement.Add(configureElement);
                    foreach (string k in _config[key].Keys)
                    {
                        // SetElementValue removes the element when the value is null, so null
                        // settings do not appear in the written file.
                        configureElement.SetElementValue(XName.Get(k), _config[key][k]);
                    }
                }
                if (!fi.Directory.Exists)
                {
                    fi.Directory.Create();
                }
                if (fi.Exists)
                {
                    fi.Delete();
                }
                using (StreamWriter sw = fi.CreateText())
                {
                    sw.Write(doc.ToString());
                }
            }
        }

        private static void ReloadConfigFile(FileInfo fi)
        {
            // The cache is emptied before parsing. If the parse throws, the cache stays empty, the
            // timestamp stays old, and the next GetConfig tries again.
            _config = new Dictionary<string, Dictionary<string, string>>();
            using (StreamReader sr = fi.OpenText())
            {
                XElement root = XElement.Parse(sr.ReadToEnd());

                foreach (var element in root.Nodes())
                {
                    // Each child node is cast to XElement. Each element becomes a section, and its
                    // child elements become that section's key/value pairs.
                    var xelement = (XElement)element;
                    string elmName = xelement.Name.LocalName; //EG: SaleOrderPosting
                    if (!_config.ContainsKey(elmName))
                    {
                        _config.Add(elmName, new Dictionary<string, string>());
                    }

                    foreach (var subElement in xelement.Nodes())
                    {
                        var xSubElement = (XElement)subElement;
                        string propertyName = xSubElement.Name.LocalName; //EG: TimeOut
                        string propertyValue = xSubElement.Value; //EG: 65
                        // Dictionary.Add throws if the same property name appears twice within one
                        // section.
                        _config[elmName].Add(propertyName, propertyValue);
                    }
                }
            }
            _configFileLastModifiedTime = fi.LastWriteTime;
        }
    }
}
