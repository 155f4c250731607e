/*
 * Builds a fixed set of Dynamicweb pages in an area (an inactive JSON stores feed, forgot, change
 * and recover password pages backed by new forms, and a store finder) and can later delete what it
 * built. Each public Create method first looks for an existing page by navigation tag or title and
 * returns null without changing anything if one is found; otherwise it returns the new page. New
 * pages get a ContentPage item before their first save, and form pages hang under the parent of
 * the CustomerDashboard page. Most paragraphs go through SetItemType, then SaveGridRow, then
 * SaveParagraph, so that the item and grid row IDs are on the paragraph before it is stored. Every
 * new page and form ID is appended to one of two comma-separated global settings, and DeletePages
 * reads those lists back, deletes each entry and empties both settings.
 */
using Dynamicweb.Configuration;
using Dynamicweb.Content;
using Dynamicweb.Core;
using Dynamicweb.Forms;
using Dynamicweb.Content.Items;
using Dynamicweb.Rendering.Designer;
using Dynamicweb.Security.Permissions;
using Dynamicweb.Services;
using System;
using System.Linq;

namespace SeldaBex.Setup
{
    public class PageManager : BaseManager
    {
        /// <summary>
        /// Global setting key holding the comma-separated IDs of pages made by this class.
        /// StoreCreatedPage appends to it, and DeletePages consumes it and then resets it to an
        /// empty string.
        /// </summary>
        private readonly string SetupCreatedPagesGS = "/Globalsettings/Modules/MelriVik/Setup/CreatedPages";
        /// <summary>
        /// Global setting key for the IDs of created forms. It follows the same append-then-clear
        /// cycle as the page list.
        /// </summary>
        private readonly string SetupCreatedFormsGS = "/Globalsettings/Modules/MelriVik/Setup/CreatedForms";
        /// <summary>
        /// Records a saved page's ID for later cleanup. A null page records nothing.
        /// </summary>
        private void StoreCreatedPage(Page page)
        {
            if (page != null)
            {
                AppendGSValue(SetupCreatedPagesGS, page.ID.ToString());
            }
        }

        /// <summary>
        /// Records a form's ID for later cleanup. It must be called after form.Save so that the ID
        /// has been assigned.
        /// </summary>
        private void StoreCreatedForm(Dynamicweb.Forms.Form form)
        {
            if (form != null)
            {
                AppendGSValue(SetupCreatedFormsGS, form.ID.ToString());
            }
        }

        /// <summary>
        /// Read-modify-write append to a comma-separated setting: with "12" stored, adding "15"
        /// stores "12,15", and with nothing stored, "15" is stored alone. An empty value is skipped
        /// so no blank entry is written. Duplicates are not checked.
        /// </summary>
        private void AppendGSValue(string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                string gsValue = SystemConfiguration.Instance.GetValue(key);
                if (!string.IsNullOrEmpty(gsValue))
                {
                    gsValue = gsValue + "," + value;
                }
                else
                {
                    gsValue = value;
                }
                // The whole joined string is written back, replacing the previous value.
                SystemConfiguration.Instance.SetValue(key, gsValue);
            }
        }

        /// <summary>
        /// Creates the stores feed page only when GetLsStoresPage finds none, and returns null
        /// otherwise. The page is created at the top of the area (no parent is set), uses the
        /// Json.cshtml layout and holds one ItemPublisher paragraph. Unlike the other Create
        /// methods, it sets GridRowColumn directly and calls neither SetItemType nor SaveGridRow.
        /// </summary>
        public Page CreateLSStoresPage(Area area)
        {
            PageService pageService = new PageService();
            ParagraphService paragraphService = new ParagraphService();

            Page storesPage = GetLsStoresPage(area);

            if (storesPage == null)
            {
                storesPage = new Page(area.ID);
                storesPage.MenuText = "LS Stores";
                storesPage.NavigationTag = ShopsFeedNavigationTag;
                storesPage.LayoutTemplate = "Json.cshtml";
                storesPage.Active = false;
                // Must run before SavePage so that the ItemType and ItemId it sets are stored with
                // the page.
                MakePageAvailableForVisualEditor(storesPage);
                // The result of SavePage replaces the local object, and its ID is what gets
                // recorded and what the paragraph below attaches to.
                storesPage = pageService.SavePage(storesPage);
                StoreCreatedPage(storesPage);

                Paragraph pageParagraph = new Paragraph(storesPage.ID);
                pageParagraph.ModuleSystemName = "ItemPublisher";
                pageParagraph.Header = "StoresList";
                pageParagraph.ShowParagraph = true;
                // The ItemPublisher settings list Store items from this page itself, with up to
                // 1000 per page sorted by Sort ascending, rendered through ShopsList.cshtml. The
                // nested rules XML is entity-escaped so it stays text inside its element.
                pageParagraph.ModuleSettings = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Settings><ItemType>Store</ItemType><ListSourceType>SelfPage</ListSourceType><ListSourceArea>21</ListSourceArea><ListSourcePage></ListSourcePage><SourceItemEntries></SourceItemEntries><NamedListPageID></NamedListPageID><TargetNamedList></TargetNamedList><ListTemplate>ItemPublisher/List/ShopsList.cshtml</ListTemplate><ListTemplate_path>/Files/Templates/Designs/Rapido/Json/ItemPublisher/List/ShopsList.cshtml</ListTemplate_path><ListPageSize>1000</ListPageSize><ItemFields>*</ItemFields><ItemFieldsList>*</ItemFieldsList><ListOrderBy>Sort</ListOrderBy><ListOrderByDirection>Ascending</ListOrderByDirection><ListSecondOrderBy></ListSecondOrderBy><ListSecondOrderByDirection>Ascending</ListSecondOrderByDirection><ListViewMode>Normal</ListViewMode><ListShowFrom>1</ListShowFrom><ListShowTo>5</ListShowTo><AllowEditing></AllowEditing><EditTemplate>ItemPublisher/Edit/Edit.html</EditTemplate><EditTemplate_path></EditTemplate_path><DetailsTemplate>ItemPublisher/Details/Details.html</DetailsTemplate><DetailsTemplate_path></DetailsTemplate_path><ValidationIncorrectFormat>Field value has invalid format</ValidationIncorrectFormat><ValidationEmptyField>Field value cannot be empty</ValidationEmptyField><IncludeParagraphItems>False</IncludeParagraphItems><IncludeAllChildItems>true</IncludeAllChildItems><IncludeInheritedItems>False</IncludeInheritedItems><ShowSecurityItems></ShowSecurityItems><ItemRulesEditor_DataXML>&lt;?xml version=\"1.0\" encoding=\"utf-8\"?&gt;&lt;RulesGroups/&gt;</ItemRulesEditor_DataXML><ShowOnParagraph></ShowOnParagraph></Settings>";
                pageParagraph.GridRowColumn = 1;

                pageParagraph = paragraphService.SaveParagraph(pageParagraph);

                return storesPage;
            }

            return null;
        }

        /// <summary>
        /// Links a page to a new ContentPage item, but only if the page has no item type yet, so a
        /// page that already has one keeps it. The item is saved first so that its Id exists when
        /// it is copied onto the page.
        /// </summary>
        private void MakePageAvailableForVisualEditor(Page page)
        {
            if (string.IsNullOrEmpty(page.ItemType))
            {
                page.ItemType = "ContentPage";
                var item = new Item("ContentPage");
                item.Save();
                page.ItemId = item.Id;
            }
        }

        /// <summary>
        /// Returns the parent of the page tagged CustomerDashboard in the area, or null when that
        /// page is missing. Callers then use 0 as the parent ID.
        /// </summary>
        private Page GetMyAccountPage(Area area)
        {
            PageService pageService = new PageService();

            Page dashboardPage = pageService.GetPageByNavigationTag(area.ID, "CustomerDashboard");

            return dashboardPage?.Parent;
        }

        /// <summary>
        /// Creates an active forgot password page with a two-field form, a form paragraph and read
        /// permissions, or returns null if a page tagged ForgotPasswordPage already exists in the
        /// area.
        /// </summary>
        public Page CreateForgotPasswordPage(Area area)
        {
            Page myAccountPage = GetMyAccountPage(area);
            PageService pageService = new PageService();
            ParagraphService paragraphService = new ParagraphService();

            string forgotPasswordTitle = "Forgot Password";
            string forgotPasswordNT = "ForgotPasswordPage";

            Page forgotPasswordPage = pageService.GetPageByNavigationTag(area.ID, forgotPasswordNT);

            if (forgotPasswordPage == null)
            {
                forgotPasswordPage = new Page(area.ID);
                forgotPasswordPage.MenuText = forgotPasswordTitle;
                forgotPasswordPage.NavigationTag = forgotPasswordNT;
                // When no account page is found, the parent ID falls back to 0.
                forgotPasswordPage.ParentPageId = myAccountPage?.ID ?? 0;
                forgotPasswordPage.Active = true;
                MakePageAvailableForVisualEditor(forgotPasswordPage);
                forgotPasswordPage = pageService.SavePage(forgotPasswordPage);
                StoreCreatedPage(forgotPasswordPage);

                // The form is saved and recorded before any field is added, because each field
                // needs the form's ID.
                var forgotPasswordForm = CreateForm(forgotPasswordTitle);

                // Field arguments run in this order: form, name, type, required, sort, active,
                // system name, placeholder, title. Here a required Email text input comes first
                // and the submit button second, with the title Sendemail.
                CreateFormField(forgotPasswordForm.ID, "Email", "TextInput", true, 1, true, "Email", "Email", null);
                CreateFormField(forgotPasswordForm.ID, "Reset password", "Submit", false, 2, true, "Resetpassword", null, "Sendemail");                

                Paragraph pageParagraph = new Paragraph(forgotPasswordPage.ID);
                pageParagraph.ModuleSystemName = "BasicForms";
                pageParagraph.Header = forgotPasswordTitle;
                pageParagraph.ShowParagraph = true;
                // FormID is interpolated so that the paragraph renders the form just created.
                // UseTemplate is 1, and submitting shows ForgotPasswordConfirmation.cshtml.
                pageParagraph.ModuleSettings = $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Settings><FormID>{forgotPasswordForm.ID}</FormID><UseTemplate>1</UseTemplate><Template>Default.cshtml</Template><Template_path>/Files/Templates/Designs/Rapido/Forms/Form/Default.cshtml</Template_path><ReceiptTemplateText></ReceiptTemplateText><FormSubmitButtonText></FormSubmitButtonText><MailSubject></MailSubject><MailSender></MailSender><MailSenderUseUserEmail></MailSenderUseUserEmail><MailSenderName></MailSenderName><MailReplyto></MailReplyto><MailReplytoUseUserEmail></MailReplytoUseUserEmail><MailRecipient></MailRecipient><MailCC></MailCC><MailBCC></MailBCC><UseMailTemplate>0</UseMailTemplate><MailTemplate></MailTemplate><MailTemplate_path></MailTemplate_path><MailText></MailText><ReceiptSubject></ReceiptSubject><ReceiptSenderName></ReceiptSenderName><ReceiptSender></ReceiptSender><ReceiptRecipient></ReceiptRecipient><ReceiptCC></ReceiptCC><ReceiptBCC></ReceiptBCC><UseReceiptTemplate>0</UseReceiptTemplate><ReceiptTemplate></ReceiptTemplate><ReceiptTemplate_path></ReceiptTemplate_path><ReceiptText></ReceiptText><formSubmitAction>template</formSubmitAction><formSubmitPageAfterSave></formSubmitPageAfterSave><formSubmitConfirmationTemplate>ForgotPasswordConfirmation.cshtml</formSubmitConfirmationTemplate><formSubmitConfirmationTemplate_path>/Files/Templates/Designs/Rapido/Forms/Confirmation/ForgotPasswordConfirmation.cshtml</formSubmitConfirmationTemplate_path><FormMaxSubmitAction>page</FormMaxSubmitAction><FormMaxSubmitsReachedPage></FormMaxSubmitsReachedPage><FormMaxSubmitsReachedTemplate></FormMaxSubmitsReachedTemplate><FormMaxSubmitsReachedTemplate_path></FormMaxSubmitsReachedTemplate_path><FormMaxSubmits></FormMaxSubmits><FormUploadPath>/</FormUploadPath><CreateUserOnSubmit></CreateUserOnSubmit><CreateNewUserGroupsHidden></CreateNewUserGroupsHidden></Settings>";
                // The order matters: SetItemType links the item, SaveGridRow sets GridRowId and
                // resets Sort, and only then does SaveParagraph store the result.
                SetItemType(pageParagraph, forgotPasswordTitle);
                SaveGridRow(pageParagraph, forgotPasswordPage);
                paragraphService.SaveParagraph(pageParagraph);

                // Runs after the page is saved, because the permission identifier is built from
                // the page ID.
                SetPermission(forgotPasswordPage);

                return forgotPasswordPage;
            }

            return null;
        }

        /// <summary>
        /// Places a paragraph in a new grid row, using the first row definition of the first row
        /// container in the page's layout. The page is fetched again by ID to read its Layout, and
        /// if the page, layout, container or definition is missing, no row is created. The
        /// paragraph is changed but not saved, so the caller must save it afterward. Each call
        /// makes its own row, so every paragraph passed in ends up in a separate row.
        /// </summary>
        private void SaveGridRow(Paragraph paragraph, Page page)
        {
            GridRow row = null;
            var layout = Dynamicweb.Services.Pages.GetPage(page.ID)?.Layout;
            if (layout != null)
            {
                var container = layout.RowContainers.FirstOrDefault();
                if (container != null)
                {
                    // The container's gridid attribute selects which row definitions apply.
                    var rowDefinitions = GridRowDefinition.GetGridRowDefinitions(layout, container.Attributes["gridid"]);
                    var def = rowDefinitions.FirstOrDefault();
                    if(def != null)
                    {
                        row = new GridRow(page.ID);
                        row.Active = true;
                        row.ItemType = def.ItemType;
                        // The row's item, of the definition's item type, is saved first so that
                        // its Id can be stored on the row.
                        var item = new Item(def.ItemType);
                        item.Save();
                        row.ItemId = item.Id;
                        // The row takes the paragraph's sort with a floor of 1: a Sort of 0 gives
                        // a row Sort of 1, and a Sort of 2 gives 2. This happens before the
                        // paragraph's Sort is overwritten below.
                        row.Sort = Math.Max(paragraph.Sort, 1);
                        row.Container = container.Name;
                        row.DefinitionId = def.Id;
                        Grids.SaveGridRow(row);
                    }
                }
            }

            // These assignments run whether or not a row was made. The paragraph always becomes
            // column 1 and Sort 1 within its row.
            paragraph.GridRowColumn = 1;
            paragraph.Sort = 1;
            // GridRowId is 0 when no row could be created.
            paragraph.GridRowId = row?.ID ?? 0;
            paragraph.TemplateID = -1;
            paragraph.TemplateDescription = "";
        }

        /// <summary>
        /// Creates and saves a Paragraph item with the given title, a hidden title, empty text and
        /// the given sort, then links it to the paragraph. The sort defaults to 1, and the store
        /// finder's map paragraph passes 2.
        /// </summary>
        private void SetItemType(Paragraph paragraph, string title, int sort = 1)
        {
            Dynamicweb.Content.Items.Item item = new Dynamicweb.Content.Items.Item("Paragraph");
            item["Title"] = title;
            item["ShowTitle"] = false;
            item["Text"] = string.Empty;
            item.Sort = sort;
            item.Save();
            paragraph.ItemType = "Paragraph";
            paragraph.ItemId = item.Id;
        }

        /// <summary>
        /// Creates the change password page with the current password, new password and submit
        /// fields. Unlike the forgot and recover pages, no permission is set here. It returns null
        /// if the page already exists.
        /// </summary>
        public Page CreateChangePasswordPage(Area area)
        {
            Page myAccountPage = GetMyAccountPage(area);
            PageService pageService = new PageService();
            ParagraphService paragraphService = new ParagraphService();

            string changePasswordNT = "ChangePasswordPage";
            Page changePasswordPage = pageService.GetPageByNavigationTag(area.ID, changePasswordNT);

            string changePasswordTitle = "Change Password";

            if (changePasswordPage == null)
            {
                changePasswordPage = new Page(area.ID);
                changePasswordPage.MenuText = changePasswordTitle;
                changePasswordPage.NavigationTag = changePasswordNT;
                changePasswordPage.ParentPageId = myAccountPage?.ID ?? 0;
                // Active is not assigned here, unlike on the forgot password page.
                MakePageAvailableForVisualEditor(changePasswordPage);
                changePasswordPage = pageService.SavePage(changePasswordPage);
                StoreCreatedPage(changePasswordPage);

                var changePasswordForm = CreateForm(changePasswordTitle);

                // The current password field is not required, while the new password field is.
                // Both use the Password type.
                CreateFormField(changePasswordForm.ID, "Current password", "Password", false, 1, true, "OldPassword", null, null);
                CreateFormField(changePasswordForm.ID, "New password", "Password", true, 2, true, "NewPassword", null, null);
                CreateFormField(changePasswordForm.ID, changePasswordTitle, "Submit", false, 3, true, "ChangePassword", null, null);

                Paragraph pageParagraph = new Paragraph(changePasswordPage.ID);
                pageParagraph.ModuleSystemName = "BasicForms";
                pageParagraph.Header = changePasswordTitle;
                pageParagraph.ShowParagraph = true;
                // Submitting this form shows ChangePasswordConfirmation.cshtml.
                pageParagraph.ModuleSettings = $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Settings><FormID>{changePasswordForm.ID}</FormID><UseTemplate>1</UseTemplate><Template>Default.cshtml</Template><Template_path>/Files/Templates/Designs/Rapido/Forms/Form/Default.cshtml</Template_path><ReceiptTemplateText></ReceiptTemplateText><FormSubmitButtonText></FormSubmitButtonText><MailSubject></MailSubject><MailSender></MailSender><MailSenderUseUserEmail></MailSenderUseUserEmail><MailSenderName></MailSenderName><MailReplyto></MailReplyto><MailReplytoUseUserEmail></MailReplytoUseUserEmail><MailRecipient></MailRecipient><MailCC></MailCC><MailBCC></MailBCC><UseMailTemplate>0</UseMailTemplate><MailTemplate></MailTemplate><MailTemplate_path></MailTemplate_path><MailText></MailText><ReceiptSubject></ReceiptSubject><ReceiptSenderName></ReceiptSenderName><ReceiptSender></ReceiptSender><ReceiptRecipient></ReceiptRecipient><ReceiptCC></ReceiptCC><ReceiptBCC></ReceiptBCC><UseReceiptTemplate>0</UseReceiptTemplate><ReceiptTemplate></ReceiptTemplate><ReceiptTemplate_path></ReceiptTemplate_path><ReceiptText></ReceiptText><formSubmitAction>template</formSubmitAction><formSubmitPageAfterSave></formSubmitPageAfterSave><formSubmitConfirmationTemplate>ChangePasswordConfirmation.cshtml</formSubmitConfirmationTemplate><formSubmitConfirmationTemplate_path>/Files/Templates/Designs/Rapido/Forms/Confirmation/ChangePasswordConfirmation.cshtml</formSubmitConfirmationTemplate_path><FormMaxSubmitAction>page</FormMaxSubmitAction><FormMaxSubmitsReachedPage></FormMaxSubmitsReachedPage><FormMaxSubmitsReachedTemplate></FormMaxSubmitsReachedTemplate><FormMaxSubmitsReachedTemplate_path></FormMaxSubmitsReachedTemplate_path><FormMaxSubmits></FormMaxSubmits><FormUploadPath>/</FormUploadPath><CreateUserOnSubmit></CreateUserOnSubmit><CreateNewUserGroupsHidden></CreateNewUserGroupsHidden></Settings>";
                SetItemType(pageParagraph, changePasswordTitle);
                SaveGridRow(pageParagraph, changePasswordPage);
                paragraphService.SaveParagraph(pageParagraph);

                return changePasswordPage;
            }

            return null;
        }

        /// <summary>
        /// Creates the recover password page with a four-field form and read permissions, or
        /// returns null if a page tagged RecoverPasswordPage already exists in the area.
        /// </summary>
        public Page CreateRecoverPasswordPage(Area area)
        {
            Page myAccountPage = GetMyAccountPage(area);
            PageService pageService = new PageService();
            ParagraphService paragraphService = new ParagraphService();

            string recoverPasswordNT = "RecoverPasswordPage";
            Page recoverPasswordPage = pageService.GetPageByNavigationTag(area.ID, recoverPasswordNT);

            string recoverPasswordTitle = "Recover password";

            if (recoverPasswordPage == null)
            {
                recoverPasswordPage = new Page(area.ID);
                recoverPasswordPage.MenuText = recoverPasswordTitle;
                recoverPasswordPage.NavigationTag = recoverPasswordNT;
                recoverPasswordPage.ParentPageId = myAccountPage?.ID ?? 0;
                MakePageAvailableForVisualEditor(recoverPasswordPage);
                recoverPasswordPage = pageService.SavePage(recoverPasswordPage);
                StoreCreatedPage(recoverPasswordPage);

                var recoverPasswordForm = CreateForm(recoverPasswordTitle);

                // The recovery token is a required hidden field sorted first. The Email field that
                // follows is not required and carries the CSS class "disabled", passed as the
                // optional last argument.
                CreateFormField(recoverPasswordForm.ID, "Recovery token", "Hidden", true, 1, true, "Recoverytoken", null, null);
                CreateFormField(recoverPasswordForm.ID, "Email", "TextInput", false, 2, true, "RecoveryEmail", null, null, "disabled");
                CreateFormField(recoverPasswordForm.ID, "New password", "Password", true, 3, true, "NewPassword", "Write your new password", null);
                CreateFormField(recoverPasswordForm.ID, "Save password", "Submit", false, 4, true, "RecoverPassword", null, null);

                Paragraph pageParagraph = new Paragraph(recoverPasswordPage.ID);
                pageParagraph.ModuleSystemName = "BasicForms";
                pageParagraph.Header = recoverPasswordTitle;
                pageParagraph.ShowParagraph = true;
                // Unlike the other two password forms, UseTemplate is 0 here. The confirmation
                // template is RecoverPasswordConfirmation.cshtml.
                pageParagraph.ModuleSettings = $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Settings><FormID>{recoverPasswordForm.ID}</FormID><UseTemplate>0</UseTemplate><Template>Default.cshtml</Template><Template_path>/Files/Templates/Designs/Rapido/Forms/Form/Default.cshtml</Template_path><ReceiptTemplateText></ReceiptTemplateText><FormSubmitButtonText></FormSubmitButtonText><MailSubject></MailSubject><MailSender></MailSender><MailSenderUseUserEmail></MailSenderUseUserEmail><MailSenderName></MailSenderName><MailReplyto></MailReplyto><MailReplytoUseUserEmail></MailReplytoUseUserEmail><MailRecipient></MailRecipient><MailCC></MailCC><MailBCC></MailBCC><UseMailTemplate>0</UseMailTemplate><MailTemplate></MailTemplate><MailTemplate_path></MailTemplate_path><MailText></MailText><ReceiptSubject></ReceiptSubject><ReceiptSenderName></ReceiptSenderName><ReceiptSender></ReceiptSender><ReceiptRecipient></ReceiptRecipient><ReceiptCC></ReceiptCC><ReceiptBCC></ReceiptBCC><UseReceiptTemplate>0</UseReceiptTemplate><ReceiptTemplate></ReceiptTemplate><ReceiptTemplate_path></ReceiptTemplate_path><ReceiptText></ReceiptText><formSubmitAction>template</formSubmitAction><formSubmitPageAfterSave></formSubmitPageAfterSave><formSubmitConfirmationTemplate>RecoverPasswordConfirmation.cshtml</formSubmitConfirmationTemplate><formSubmitConfirmationTemplate_path>/Files/Templates/Designs/Rapido/Forms/Confirmation/RecoverPasswordConfirmation.cshtml</formSubmitConfirmationTemplate_path><FormMaxSubmitAction>page</FormMaxSubmitAction><FormMaxSubmitsReachedPage></FormMaxSubmitsReachedPage><FormMaxSubmitsReachedTemplate></FormMaxSubmitsReachedTemplate><FormMaxSubmitsReachedTemplate_path></FormMaxSubmitsReachedTemplate_path><FormMaxSubmits></FormMaxSubmits><FormUploadPath>/</FormUploadPath><CreateUserOnSubmit></CreateUserOnSubmit><CreateNewUserGroupsHidden></CreateNewUserGroupsHidden></Settings>";
                SetItemType(pageParagraph, recoverPasswordTitle);
                SaveGridRow(pageParagraph, recoverPasswordPage);
                paragraphService.SaveParagraph(pageParagraph);

                SetPermission(recoverPasswordPage);

                return recoverPasswordPage;
            }

            return null;
        }

        /// <summary>
        /// Saves a new, empty, named form so that it gets an ID, then records that ID for cleanup.
        /// Callers add fields afterward.
        /// </summary>
        private Dynamicweb.Forms.Form CreateForm(string name)
        {
            var form = new Dynamicweb.Forms.Form();

            form.Name = name;
            form.Save();
            StoreCreatedForm(form);
            return form;
        }

        /// <summary>
        /// Creates and saves one field on the given form. Each field gets a fresh Guid as its
        /// UniqueId, and the placeholder, title and CSS class are stored as passed, including null.
        /// </summary>
        private void CreateFormField(int formId, string name, string type, bool required, int sort, bool active, string systemName, string placeHolder, string title, string cssClass = null)
        {
            var formField = new Field();
            formField.FormID = formId;
            formField.Name = name;
            formField.Type = type;
            formField.Required = required;
            formField.Sort = sort;
            formField.Active = active;
            formField.SystemName = systemName;
            formField.Placeholder = placeHolder;
            formField.Title = title;
            formField.UniqueId = Guid.NewGuid();
            formField.CssClass = cssClass;
            formField.Save();
        }

        /// <summary>
        /// Grants Read to the Anonymous and AuthenticatedFrontend identities on the page, addressed
        /// by its ID string and the "Page" type.
        /// </summary>
        private void SetPermission(Page page)
        {
            var permissionService = new UnifiedPermissionService();
            var identifier = new UnifiedPermissionIdentifier(page.ID.ToString(), "Page");
            permissionService.SetPermission("Anonymous", identifier, PermissionLevel.Read);
            permissionService.SetPermission("AuthenticatedFrontend", identifier, PermissionLevel.Read);
        }

        /// <summary>
        /// Creates the store finder page when no page titled "Find store" is found. The title
        /// lookup does not take the area, so a matching page in any area prevents creation. The
        /// page gets a text paragraph followed by an ItemPublisher map paragraph that reads Store
        /// items from the stores feed page.
        /// </summary>
        public Page CreateFindStorePage(Area area)
        {
            var storesPage = GetLsStoresPage(area);

            PageService pageService = new PageService();
            ParagraphService paragraphService = new ParagraphService();

            var contentPages = pageService.GetPagesByTitle("Find store");

            // If even one page has that title, nothing is created and null is returned.
            if (contentPages.Count == 0)
            {
                var findStorePage = new Page(area.ID);
                findStorePage.MenuText = "Find store";
                MakePageAvailableForVisualEditor(findStorePage);
                findStorePage = pageService.SavePage(findStorePage);
                StoreCreatedPage(findStorePage);

                // The first paragraph is plain text with no module. It is saved, with its own grid
                // row, before the variable is reused.
                var findStorePageParagraph = new Paragraph(findStorePage.ID);
                findStorePageParagraph.Sort = 1;
                findStorePageParagraph.Header = "MelriVik find our local stores";
                findStorePageParagraph.ShowParagraph = true;
                SetItemType(findStorePageParagraph, "MelriVik find our local stores");
                SaveGridRow(findStorePageParagraph, findStorePage);
                paragraphService.SaveParagraph(findStorePageParagraph);

                findStorePageParagraph = new Paragraph(findStorePage.ID);
                findStorePageParagraph.Sort = 2;
                findStorePageParagraph.ModuleSystemName = "ItemPublisher";
                findStorePageParagraph.Header = "LS Stores Map";
                findStorePageParagraph.ShowParagraph = true;
                // The map lists Store items from the stores page through ShopsMap.cshtml. When
                // storesPage is null, the interpolated ListSourcePage is empty.
                findStorePageParagraph.ModuleSettings = $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Settings><ItemType>Store</ItemType><ListSourceType>Page</ListSourceType><ListSourceArea>1</ListSourceArea><ListSourcePage>{storesPage?.ID}</ListSourcePage><SourceItemEntries></SourceItemEntries><NamedListPageID></NamedListPageID><TargetNamedList></TargetNamedList><ListTemplate>ItemPublisher/List/ShopsMap.cshtml</ListTemplate><ListTemplate_path>/Files/Templates/Designs/Rapido/ItemPublisher/List/ShopsMap.cshtml</ListTemplate_path><ListPageSize>1000</ListPageSize><ItemFields>*</ItemFields><ItemFieldsList>*</ItemFieldsList><ListOrderBy>Sort</ListOrderBy><ListOrderByDirection>Ascending</ListOrderByDirection><ListSecondOrderBy></ListSecondOrderBy><ListSecondOrderByDirection>Ascending</ListSecondOrderByDirection><ListViewMode>Normal</ListViewMode><ListShowFrom>1</ListShowFrom><ListShowTo>5</ListShowTo><AllowEditing></AllowEditing><EditTemplate>ItemPublisher/Edit/Edit.html</EditTemplate><EditTemplate_path></EditTemplate_path><DetailsTemplate>ItemPublisher/Details/Details.html</DetailsTemplate><DetailsTemplate_path></DetailsTemplate_path><ValidationIncorrectFormat>Field value has invalid format</ValidationIncorrectFormat><ValidationEmptyField>Field value cannot be empty</ValidationEmptyField><IncludeParagraphItems>false</IncludeParagraphItems><IncludeAllChildItems>true</IncludeAllChildItems><IncludeInheritedItems>false</IncludeInheritedItems><ShowSecurityItems></ShowSecurityItems><ItemRulesEditor_DataXML>&lt;?xml version=\"1.0\" encoding=\"utf-8\"?&gt;&lt;RulesGroups/&gt;</ItemRulesEditor_DataXML><ShowOnParagraph></ShowOnParagraph></Settings>";
                // Item sort 2 and paragraph Sort 2 lead SaveGridRow to give this row Sort 2, which
                // places it after the text row. SaveGridRow then resets the paragraph's own Sort
                // to 1 within its row.
                SetItemType(findStorePageParagraph, "LS Stores Map", 2);
                SaveGridRow(findStorePageParagraph, findStorePage);
                paragraphService.SaveParagraph(findStorePageParagraph);

                return findStorePage;
            }

            return null;
        }

        /// <summary>
        /// Deletes every recorded page and then every recorded form, emptying each setting
        /// afterward so that a second call finds nothing. Splitting drops empty entries, so
        /// "12,,15" yields only 12 and 15.
        /// </summary>
        public void DeletePages()
        {
            PageService pageService = new PageService();

            var createdPagesString = SystemConfiguration.Instance.GetValue(SetupCreatedPagesGS);
            var pages = createdPagesString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var pageId in pages)
            {
                pageService.DeletePage(Converter.ToInt32(pageId));
            }
            // The page cache is cleared once, after all deletions.
            pageService.ClearCache();
            SystemConfiguration.Instance.SetValue(SetupCreatedPagesGS, string.Empty);

            createdPagesString = SystemConfiguration.Instance.GetValue(SetupCreatedFormsGS);
            // The same variables are reused for the form ID list.
            pages = createdPagesString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var formId in pages)
            {
                var form = Dynamicweb.Forms.Form.GetFormById(Converter.ToInt32(formId));
                // A form that can no longer be found is skipped instead of deleted.
                if (form != null)
                {
                    form.Delete();
                }
            }
            // The form list is emptied even if some IDs pointed to forms that no longer exist.
            SystemConfiguration.Instance.SetValue(SetupCreatedFormsGS, string.Empty);
        }
    }
}
