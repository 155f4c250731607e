/*
 * Refreshes the activity types held by a chosen data integration job and then runs that job as a
 * scheduled task. Run loads the job's XML definition, which must read from an XmlProvider source.
 * It fetches activity types from the remote service through ApiHandler and turns each one into a
 * row. The rows are written as one XML document into the provider's source file, and only after
 * that is the job run, so the job reads the data just fetched. The outcome is always mailed and
 * written to the task log. GetOptions fills the job dropdown from GetActivitiesList.
 */
using Dynamicweb.DataIntegration;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SeldaBex.ScheduledTaskAddIn
{
    using Dynamicweb;
    using Dynamicweb.Content.Files.Information;
    using Dynamicweb.DataIntegration.Integration;
    using Dynamicweb.DataIntegration.Providers.XmlProvider;
    using Dynamicweb.Extensibility.AddIns;
    using Dynamicweb.Extensibility.Editors;
    using Dynamicweb.SystemTools;
    using System.IO;
    using System.Xml;
    using LsActivity;

    /// <summary>
    /// Class defining custom Scheduled Task add-in.
    /// </summary>
    [AddInName("LsActivityImportDataAddIn"), AddInLabel("LS Activity import data add-in"), AddInDescription("Imports MelriVik data add-in"), AddInIgnore(false)]
    public class LsActivityImportDataAddIn : BatchIntegrationScheduledTaskAddin, IDropDownOptions
    {
        #region Parameters

        [AddInParameter("LS Activity service URL"), AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;")]
        public string WebServiceURI { get; set; }

        /// <summary>
        /// Its dropdown entries come from GetOptions, which matches on this exact label text, so
        /// the two must stay identical.
        /// </summary>
        [AddInParameter("Activity type import activity"), AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string ActivityTypeImportActivity { get; set; }

        [AddInParameter("'LsActivity Username"), AddInParameterEditor(typeof(TextParameterEditor), "NewGUI=true;")]
        public string LsActivityUsername { get; set; }

        [AddInParameter("LsActivity Password"), AddInParameterEditor(typeof(TextParameterEditor), "NewGUI=true;")]
        public string LsActivityPassword { get; set; }

        [AddInParameter("LsActivity Domain"), AddInParameterEditor(typeof(TextParameterEditor), "NewGUI=true;")]
        public string LsActicityDomain { get; set; }

        #endregion Parameters

        /// <summary>
        /// Set afterwards in Run; the job receives only the file name part of this path.
        /// </summary>
        private string dataLogFileFullPath = "";

        /// <summary>
        /// Each row maps the column names ActivityCode and ActivityDescription to the values from
        /// one service record.
        /// </summary>
        private List<Dictionary<string, object>> activityTypeRows = new List<Dictionary<string, object>>();

        public LsActivityImportDataAddIn()
        {
        }

        public override bool Run()
        {
            SetupLogging();

            var ok = true;
            var errors = new List<string>();

            try
            {
                // The value is a job file name without its .xml extension, picked from the
                // dropdown.
                if (string.IsNullOrEmpty(ActivityTypeImportActivity))
                {
                    Logger.Log("Import activity has not been selected");
                    ok = false;
                    return false;
                }


                // A selected job "Import;Types" gives "Import--Types", then the timestamp, then
                // ".log". FFFFFFF drops trailing zero fractions, so the name length can vary.
                var logFileName = ActivityTypeImportActivity.Replace(";", "--") + DateTime.Now.ToString("yyyyMMdd-HHmmssFFFFFFF") + ".log";
                dataLogFileFullPath = Context.Current.Server.MapPath("/Files/System/Log/DataIntegration/" + logFileName);



                // The job definition is read from /Files/<files
                // folder>/Integration/jobs/<name>.xml.
                Job activityTypesJob = new Job(Context.Current.Server.MapPath("/Files/" + Dynamicweb.Content.Files.FilesAndFolders.GetFilesFolderName() + @"/Integration/jobs/") + ActivityTypeImportActivity + ".xml", Path.GetFileName(dataLogFileFullPath));

                // An exact type match is required, so a subclass of XmlProvider is rejected too.
                // Both early returns fail the task: the finally block mails and logs the failure.
                if (activityTypesJob.Source.GetType() != typeof(XmlProvider))
                {
                    Logger.Log("Activity source must be of type XmlProvider");
                    ok = false;
                    return false;
                }

                var xmlProvider = (XmlProvider)activityTypesJob.Source;

                // The XML is built in memory. No WriteStartDocument call is made, so no XML
                // declaration is written.
                StringWriter xmlSw = new StringWriter();
                XmlWriter xmlSrc = new XmlTextWriter(xmlSw);
                xmlSrc.WriteStartElement("tables");

                // If the service returns null, the foreach below throws, and the outer catch
                // records the failure.
                ActivityTypes[] lsActivityTypes = SeldaBex.ApiHandler.GetActivityTypes(WebServiceURI, LsActivityUsername, LsActivityPassword, LsActicityDomain);
 
                foreach (var activityType in lsActivityTypes)
                {
                    var row = new Dictionary<string, object>();
                    row.Add("ActivityCode", activityType.ActivityCode);
                    row.Add("ActivityDescription", activityType.Description);
                    // activityTypeRows is an instance field and is never cleared, so rows from
                    // earlier runs on the same instance would be written again.
                    activityTypeRows.Add(row);
                }

                // Writes the rows under the name ActivityTypes inside the open tables element.
                Helpers.WrapInXml("ActivityTypes", activityTypeRows, xmlSrc);

                // Closes the tables root so the string handed to the provider is a complete
                // document.
                xmlSrc.WriteEndElement();

                xmlProvider.WriteToSourceFile(xmlSw.ToString());
                // The inner catch keeps job failures apart from failures in fetching data or
                // writing the source file. Both kinds still end in the same error mail.
                try
                {
                    Logger.Log("Importing Ecommerce items - see logfile: " + logFileName);
                    // A false result without an exception still fails the task, even though the
                    // errors list stays empty.
                    ok = activityTypesJob.Run();
                    Logger.Log("Ecommerce import complete import complete");
                }
                catch (Exception exc)
                {
                    Logger.Log(String.Format("{0}: Error occured: {1}{2}", DateTime.Now.ToString(), exc.Message,
                        Environment.NewLine));
                    errors.Add(exc.Message);
                    ok = false;
                }
            }
            catch (Exception ex)
            {
                errors.Add(ex.Message);
                Logger.Log(ex.Message);
                ok = false;
            }
            finally
            {
                if (ok)
                    SendMail("Scheduled task completed successfully");
                else
                    SendMail("Error exporting orders:\n" + string.Join(Environment.NewLine, errors), MessageType.Error);

                WriteTaskResultToLog(ok);
            }

            return ok;
        }

        /// <summary>
        /// Matching is by parameter label, and any other label gets an empty table. Hashtable.Add
        /// throws if two activities share a name.
        /// </summary>
        public Hashtable GetOptions(string name)
        {
            var options = new Hashtable();
            switch (name)
            {
                case "Activity type import activity":
                    var importActivities = GetActivitiesList();
                    foreach (var activity in importActivities)
                    {
                        options.Add(activity, activity);
                    }
                    break;
            }
            return options;
        }
    }
}
