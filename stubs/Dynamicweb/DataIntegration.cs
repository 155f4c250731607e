// Stand-in for the Dynamicweb platform's API: data integration jobs and the batch integration task.
// A job file names its source and destination providers; Run imports each table of the XML source
// into the same-named database table, updating the row with the same key or inserting it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using Dynamicweb.Content.Files.Information;
using Dynamicweb.Data;
using Dynamicweb.DataIntegration.Providers;

namespace Dynamicweb.DataIntegration.Providers
{
    /// <summary>A provider named in a job file with its settings as attributes.</summary>
    public class Provider
    {
        internal XElement Settings { get; set; } = new XElement("provider");

        internal string Setting(string name) => (string)Settings.Attribute(name);

        internal void SetSetting(string name, string value) => Settings.SetAttributeValue(name, value);

        internal static Provider Create(XElement settings)
        {
            var type = Type.GetType("Dynamicweb.DataIntegration.Providers." + (string)settings.Attribute("type") + "." + (string)settings.Attribute("type")) ?? typeof(Provider);
            var provider = (Provider)Activator.CreateInstance(type);
            provider.Settings = settings;
            return provider;
        }
    }
}

namespace Dynamicweb.DataIntegration.Providers.XmlProvider
{
    public class XmlProvider : Provider
    {
        internal string SourceFile => HttpContext.Current.Server.MapPath(Setting("file"));

        public void WriteToSourceFile(string xml)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SourceFile));
            File.WriteAllText(SourceFile, xml);
        }
    }
}

namespace Dynamicweb.DataIntegration.Providers.ItemProvider
{
    public class ItemProvider : Provider
    {
        public string ParentPage { get => Setting("parentPage"); set => SetSetting("parentPage", value); }
    }
}

namespace Dynamicweb.DataIntegration.Providers.UserProvider
{
    public class UserProvider : Provider
    {
        public string DestinationGroup { get => Setting("destinationGroup"); set => SetSetting("destinationGroup", value); }
    }
}

namespace Dynamicweb.DataIntegration.Integration
{
    public class Job
    {
        /// <summary>The key columns of the tables the imports fill; other tables are keyed by all their columns.</summary>
        private static readonly Dictionary<string, string[]> Keys = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["AccessUser"] = new[] { "AccessUserExternalId" },
            ["EcomProducts"] = new[] { "ProductId", "ProductVariantId", "ProductLanguageId" },
            ["EcomGroups"] = new[] { "GroupId", "GroupLanguageId" },
            ["EcomDiscount"] = new[] { "DiscountId" },
            ["EcomCurrencies"] = new[] { "CurrencyCode", "CurrencyLanguageId" },
            ["EcomPrices"] = new[] { "PriceId" },
            ["EcomDetails"] = new[] { "DetailId" },
            ["EcomVariantGroups"] = new[] { "VariantGroupId", "VariantGroupLanguageId" },
            ["EcomVariantsOptions"] = new[] { "VariantOptionId", "VariantOptionLanguageId" },
            ["Store"] = new[] { "StoreId" },
            ["ActivityTypes"] = new[] { "ActivityCode" },
        };

        private readonly string logFile;
        private readonly XElement definition;

        public Job(string path, string logFile)
        {
            this.logFile = HttpContext.Current.Server.MapPath("/Files/System/Log/DataIntegration/" + logFile);
            definition = XElement.Load(path);
            Source = Provider.Create(definition.Element("source"));
            Destination = Provider.Create(definition.Element("destination"));
        }

        public Provider Source { get; }
        public Provider Destination { get; }

        public bool Run()
        {
            try
            {
                // Only an XML source is read. The platform's jobs also accept other source
                // providers, but here any other source fails the cast. The exception lands in the
                // catch below, is logged as a failed job, and Run returns false.
                foreach (var table in XElement.Load(((Providers.XmlProvider.XmlProvider)Source).SourceFile).Elements("table"))
                {
                    var name = (string)table.Attribute("tableName");
                    var rows = table.Elements("item").Select(item => item.Elements("column").ToDictionary(c => (string)c.Attribute("columnName"),
                        c => (bool?)c.Attribute("isNull") == true ? null : ToDatabase(c.Value), StringComparer.OrdinalIgnoreCase)).ToList();
                    // A user import puts the users into the destination group besides the groups of their rows.
                    if (Destination is Providers.UserProvider.UserProvider users && !string.IsNullOrEmpty(users.DestinationGroup) && name == "AccessUser")
                    {
                        foreach (var row in rows)
                        {
                            row.TryGetValue("AccessUserGroups", out var groups);
                            row["AccessUserGroups"] = string.IsNullOrEmpty(groups as string) ? users.DestinationGroup : groups + "," + users.DestinationGroup;
                        }
                    }
                    Import(name, rows);
                    Log($"Imported {rows.Count} rows into {name}");
                }
                return true;
            }
            catch (Exception ex)
            {
                Log("Job failed: " + ex.Message);
                return false;
            }
        }

        public void SaveAsXml(string path)
        {
            definition.Element("source").ReplaceWith(Source.Settings);
            definition.Element("destination").ReplaceWith(Destination.Settings);
            definition.Save(path);
        }

        /// <summary>Values as XmlWriter writes them: booleans as true/false, dates as xs:dateTime; other values stay text.</summary>
        private static object ToDatabase(string value) => value == "true" ? (object)1 : value == "false" ? (object)0
            : Regex.IsMatch(value, @"^\d{4}-\d\d-\d\dT\d\d:\d\d") ? XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind) : (object)value;

        private static void Import(string table, List<Dictionary<string, object>> rows)
        {
            var columns = rows.SelectMany(r => r.Keys).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (columns.Count == 0) return;
            Database.Execute($"CREATE TABLE IF NOT EXISTS [{table}] ({string.Join(", ", columns.Select(c => "[" + c + "]"))})");
            columns.ForEach(c => Database.AddColumn(table, c, string.Empty));
            foreach (var row in rows)
            {
                var keys = Keys.TryGetValue(table, out var k) ? k : row.Keys.ToArray();
                var names = row.Keys.ToList();
                var parameters = row.Select((c, i) => ("@c" + i, c.Value)).ToArray();
                string Parameter(string column) => "@c" + names.FindIndex(c => c.Equals(column, StringComparison.OrdinalIgnoreCase));
                var where = string.Join(" AND ", keys.Select(c => $"IFNULL(CAST([{c}] AS TEXT), '') = IFNULL(CAST({Parameter(c)} AS TEXT), '')"));
                if (Database.Execute($"UPDATE [{table}] SET {string.Join(", ", names.Select(c => $"[{c}] = {Parameter(c)}"))} WHERE {where}", parameters) == 0)
                {
                    Database.Execute($"INSERT INTO [{table}] ({string.Join(", ", names.Select(c => "[" + c + "]"))}) VALUES ({string.Join(", ", names.Select(Parameter))})", parameters);
                }
            }
        }

        private void Log(string message)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(logFile));
            File.AppendAllText(logFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{System.Environment.NewLine}");
        }
    }
}

namespace Dynamicweb.DataIntegration
{
    /// <summary>The task's log: /Files/System/Log/ScheduledTasks/&lt;add-in&gt;.log.</summary>
    public class TaskLogger
    {
        private readonly string path;

        internal TaskLogger(string path) { this.path = path; }

        public void Log(string message)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{System.Environment.NewLine}");
        }
    }

    /// <summary>The base of a scheduled integration task; its mails and result go to the task's log.</summary>
    public abstract class BatchIntegrationScheduledTaskAddin : Extensibility.AddIns.ConfigurableAddIn
    {
        public TaskLogger Logger { get; private set; }

        public abstract bool Run();

        public void SetupLogging() => Logger = new TaskLogger(HttpContext.Current.Server.MapPath("/Files/System/Log/ScheduledTasks/" + GetType().Name + ".log"));

        /// <summary>
        /// No mail is sent here; the message is only appended to the task's log file. The
        /// platform's scheduled integration task sends it as a notification e-mail.
        /// </summary>
        public void SendMail(string message, MessageType type = MessageType.Information) => Logger.Log($"Mail ({type}): {message}");

        public void WriteTaskResultToLog(bool success) => Logger.Log("Task result: " + (success ? "success" : "failure"));

        /// <summary>The names of the job files under /Files/&lt;files folder&gt;/Integration/jobs.</summary>
        public static List<string> GetActivitiesList()
        {
            var folder = HttpContext.Current.Server.MapPath("/Files/" + Content.Files.FilesAndFolders.GetFilesFolderName() + "/Integration/jobs");
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList() : new List<string>();
        }
    }
}
