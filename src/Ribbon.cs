/*
 * Adds a ribbon group to the area edit page with two buttons. One sets up the integration's pages,
 * shipping, payments, currency, user group, integration jobs, login provider and order fields for
 * the area; the other removes them. A stored global flag records whether setup has run, and Load
 * enables one button or the other based on it. Each click handler stores a status message in the
 * session, and the next Render shows it once in an alert and reloads the page after success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using Dynamicweb.Configuration;
using Dynamicweb.Content;
using Dynamicweb.Controls;
using Dynamicweb.Controls.Extensibility;
using Dynamicweb.Core.UI.Icons;
using Dynamicweb.Data;
using Dynamicweb.Extensibility;
using Dynamicweb.Extensibility.AddIns;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.SystemTools;
using SeldaBex.Logging;
using SeldaBex.Setup;
using EcomServices = Dynamicweb.Ecommerce.Services;

namespace SeldaBex
{
    [AddInName("Auto create pages for MelriVik integration"), AddInDescription("Creates pages for MelriVik integration"), AddInTarget("/Admin/Content/Area/Edit.aspx")]
    public class Ribbon : RibbonBarAddIn
    {
        /// <summary>
        /// Global-settings path of the flag; it is set to true after a full setup and to false
        /// after a reset.
        /// </summary>
        private readonly string SetupWasRunGS = "/Globalsettings/Modules/MelriVik/Setup/WasRun";
        /// <summary>
        /// Session key that carries the last status message from a click to the next render.
        /// </summary>
        private readonly string SessionKey = "MelriVikSetup";
        public Ribbon(RibbonBar ribbon) : base(ribbon)
        {
        }

        /// <summary>
        /// Builds the group on every load. The setup button is live only before setup has run and
        /// the reset button only after, so the flag alone decides what can be clicked. Reset first
        /// asks for confirmation in the browser.
        /// </summary>
        public override void Load()
        {
            RibbonBarGroup group = Ribbon.CreateGroup("MelriVik", "Pages");
            bool setupWasRun = SystemConfiguration.Instance.GetBoolean(SetupWasRunGS);
            using (RibbonBarButton button = new RibbonBarButton())
            {
                button.Text = Translator.Translate("Initialize site");
                button.Icon = KnownIcon.Apply;
                button.ShowWait = true;
                group.AddItem(button);
                if (setupWasRun)
                {
                    button.EnableServerClick = false;
                    button.Disabled = true;
                }
                else
                {
                    button.EnableServerClick = true;
                    button.Click += new EventHandler<EventArgs>(CreateData);
                }
            }

            using (RibbonBarButton button = new RibbonBarButton())
            {
                button.Text = Translator.Translate("Reset site");
                button.Icon = KnownIcon.Delete;
                button.ShowWait = true;
                group.AddItem(button);
                if (setupWasRun)
                {
                    button.OnClientClick = "if(!confirm('Created pages and forms for MelriVik integration will be deleted. Do you want to reset?')) { return false; };";
                    button.EnableServerClick = true;
                    button.Click += new EventHandler<EventArgs>(DeleteData);
                }
                else
                {
                    button.EnableServerClick = false;
                    button.Disabled = true;
                }
            }
        }

        /// <summary>
        /// Shows a pending status once. The message is JavaScript-encoded for the alert, a message
        /// containing "success" also shows an overlay and reloads the page, and the session entry
        /// is removed so it is not shown again.
        /// </summary>
        public override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (Dynamicweb.Context.Current.Session[SessionKey] != null && !string.IsNullOrEmpty(Dynamicweb.Context.Current.Session[SessionKey].ToString()))
            {
                var isSetupFinished = Dynamicweb.Context.Current.Session[SessionKey].ToString().Contains("success");
                writer.Write("<script>alert('{0}');{1}</script>", System.Web.HttpUtility.JavaScriptStringEncode(Dynamicweb.Context.Current.Session[SessionKey].ToString()), isSetupFinished ? "var __o = new overlay('__ribbonOverlay');__o.show();location.reload();" : string.Empty);
                Dynamicweb.Context.Current.Session.Remove(SessionKey);
            }

            base.Render(writer);
        }

        /// <summary>
        /// Runs the setup steps in order against the area bound to the ribbon and does nothing if
        /// there is none. The flag is set only after every step succeeds. A failure partway leaves
        /// the setup button enabled, while the results of earlier steps remain.
        /// </summary>
        private void CreateData(object sender, EventArgs e)
        {
            var area = (Area)Ribbon.DataContext.DataSource;
            if (area != null)
            {
                string status = $"Initialization finished successfully";
                try
                {
                    SeldaBex.Setup.PageManager pageManager = new SeldaBex.Setup.PageManager();
                    pageManager.CreateLSStoresPage(area);
                    pageManager.CreateForgotPasswordPage(area);
                    pageManager.CreateChangePasswordPage(area);
                    pageManager.CreateRecoverPasswordPage(area);
                    pageManager.CreateFindStorePage(area);

                    ApplicationManager appManager = new ApplicationManager();
                    string languageId = area.EcomLanguageId;
                    // Falls back to the default ecommerce language when the area has none.
                    if (String.IsNullOrEmpty(languageId)) 
                    { 
                        languageId = EcomServices.Languages.GetDefaultLanguageId();
                    }
                    appManager.CreateShippings(languageId);
                    appManager.CreatePayments(languageId);
                    appManager.CreateCurrency(area, languageId);
                    appManager.UpdateWebSiteSettingsCheckboxes(area);
                    appManager.ConfigureCartPage(area);
                    // The user group created here feeds the integration job, live integration and
                    // login provider steps that follow.
                    var lsCustomersUserGroup = appManager.CreateLSCustomersUserGroup();
                    appManager.UpdateDataIntegrationJobs(area, lsCustomersUserGroup);
                    appManager.UpdateLiveIntegration(lsCustomersUserGroup);
                    appManager.CreateExternalLoginProvider(lsCustomersUserGroup);

                    SeldaBex.Setup.OrderFieldManager orderFieldManager = new OrderFieldManager();
                    orderFieldManager.CreateOrderCustomFields();

                    SystemConfiguration.Instance.SetValue<bool>(SetupWasRunGS, true);
                }
                catch (Exception ex)
                {
                    status = $"Initialization failed. Error: " + ex.Message;
                    Logger.Instance.Log(ErrorLevel.Error, status + ". Stack: " + ex.StackTrace + ".");
                }

                Dynamicweb.Context.Current.Session[SessionKey] = status;
            }
        }

        /// <summary>
        /// Deletes pages, deactivates the login provider, deletes shippings for the area and
        /// deletes order fields, then clears the flag. On error the flag stays set and the failure
        /// message is stored instead. Unlike setup, it does not check for an area first.
        /// </summary>
        private void DeleteData(object sender, EventArgs e)
        {
            string status = "Reset finished successfully";
            try
            {
                PageManager pageManager = new PageManager();
                pageManager.DeletePages();

                ApplicationManager appManager = new ApplicationManager();
                appManager.DeactivateExternalLoginProvider();

                Area area = (Area)Ribbon.DataContext.DataSource;
                appManager.DeleteShippings(area);

                SeldaBex.Setup.OrderFieldManager orderFieldManager = new OrderFieldManager();
                orderFieldManager.DeleteOrderCustomFields();

                SystemConfiguration.Instance.SetValue<bool>(SetupWasRunGS, false);
            }
            catch (Exception ex)
            {
                status = $"Reset failed. Error: " + ex.Message;
                Logger.Instance.Log(SeldaBex.Logging.ErrorLevel.Error, status + ". Stack: " + ex.StackTrace + ".");
            }

            Dynamicweb.Context.Current.Session[SessionKey] = status;
        }


    }
}
