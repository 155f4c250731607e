/*
 * An external login provider checks credentials against the MelriVik service and mirrors each
 * member into a local platform user. Login and LogOn call loginWithLsOmniApi, keep the resulting
 * ExternalLoginResult in the per-request Context items through LoginResult, and then transfer to
 * ExternalLogin.aspx. GetLoginResult returns that stored result. A successful login finds or
 * creates the user by external id, records card and point balance, and saves the user. It then
 * moves the user into the loyalty-scheme group under the configured loyalty club group.
 */
using System;
using System.Linq;
using System.Web;
using Dynamicweb.Extensibility.AddIns;
using Dynamicweb.Extensibility.Editors;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.ExternalAuthentication;
using SeldaBex.DTO;
using SeldaBex.EcommerceService;

namespace SeldaBex.LsLoginProvider
{
    [AddInName("MelriVik Login"), AddInDescription("MelriVik login provider."), AddInIgnore(false)]
    public class MelriVikLoginProvider : ExternalLoginProvider, IAuthenticationWithCredentials
    {


        [AddInLabel("Web service URL"), AddInParameter("WebServiceURI"), AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;")]
        public string WebServiceURI
        {
            get;
            set;
        }

        [AddInLabel("Groups for new users"), AddInParameter("NewUserGroups"), AddInParameterEditor("Dynamicweb.Extensibility.Editors.UserGroupParameterEditor, Dynamicweb", "multiple=true")]
        public override string NewUserGroups
        {
            get;
            set;
        }

        public override string CreateNewUserPage
        {
            get;
            set;
        }

        public override bool CreateLocalAccountWithoutPage
        {
            get;
            set;
        }

        /// <summary>
        /// Request-scoped: the getter yields a new empty result when nothing was stored in this
        /// request.
        /// </summary>
        public ExternalLoginResult LoginResult
        {
            get
            {
                var result = new ExternalLoginResult();
                if (Dynamicweb.Context.Current.Items["MelriVikExternalLoginResult"] != null)
                {
                    // The as cast gives null if the stored item is not an ExternalLoginResult.
                    result = Dynamicweb.Context.Current.Items["MelriVikExternalLoginResult"] as ExternalLoginResult;
                }

                return result;
            }

            set
            {
                Dynamicweb.Context.Current.Items.Add("MelriVikExternalLoginResult", value);
            }
        }

        public MelriVikLoginProvider()
        {

        }

        public override void Login()
        {
            OnlyDoVerificationExternally = true;

            // Credentials come from the request fields "Username" and "Password".
            string username = Dynamicweb.Context.Current.Request["Username"];
            string password = Dynamicweb.Context.Current.Request["Password"];

            LoginResult = loginWithLsOmniApi(username, password);

            // Server.Transfer runs in the same request, so the LoginResult kept in request items
            // is still readable afterwards. ReturnUrl is URL-encoded so that its own query
            // characters stay inside the returnUrl parameter.
            HttpContext.Current.Server.Transfer(string.Format("ExternalLogin.aspx?providerID={1}&returnUrl={2}&pageid={3}", Dynamicweb.Environment.Helpers.LinkHelper.GetHttpDomain(), ProviderID, HttpUtility.UrlEncode(ReturnUrl), PageID));
        }

        public ExternalLoginResult loginWithLsOmniApi(string username, string password)
        {
            ExternalLoginResult ret = new ExternalLoginResult();
            // An empty username or password returns a result with no ProviderID and no ErrorText,
            // without calling the service.
            if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(password))
            {

                ret.ProviderID = ProviderID;

                try
                {
                    var memberContact = ApiHandler.LoginUser(username, password, WebServiceURI);
                    // A null contact is turned into an exception so that the catch records "Login
                    // failed" as ErrorText.
                    if (memberContact == null) { throw new Exception("Login failed"); }
                    UserInfo.CurrentMemberContact = memberContact;
                    // Finds the local user by external id. Single quotes are doubled, so an id
                    // like a'b stays inside the SQL literal, and a null id becomes an empty
                    // string.
                    var user =
                        User.GetUserBySql("select * from accessuser where accessuserExternalId='" + (memberContact.Id ?? "").Replace("'", "''") +
                                          "'");
                    // A member without a local account yet gets one, tied to the contact and its card.
                    if (user == null)
                    {
                        user = new User { UserName = memberContact.UserName, Name = memberContact.Name, Email = memberContact.Email, ExternalID = memberContact.Id };
                        // The "CardID" custom field gets the first card's Id, or an empty string
                        // when the contact has no cards.
                        user.CustomFieldValues.FirstOrDefault(x => x.CustomField.Name == "CardID").Value = (memberContact.Cards.Length > 0) ? memberContact.Cards[0].Id : string.Empty;
                    }
                    // Runs for new and existing users alike, so the point balance is refreshed on
                    // every login.
                    Helpers.SetPointBalance(user, memberContact.Account.PointBalance);

                    HttpContext.Current.Items["LoginInProgress"] = true;
                    user.Save();
                    // Success is set after the save but before the group update, so an exception
                    // from UpdateUserGroups leaves Success true and also fills ErrorText.
                    ret.Success = true;
                    UpdateUserGroups(user, memberContact.Account.Scheme.Id);

                }

                catch (Exception ex)
                {
                    ret.ErrorText = ex.Message;
                }

            }
            return ret;
        }

        public override ExternalLoginResult GetLoginResult()
        {
            OnlyDoVerificationExternally = true;
            return LoginResult;
        }

        /// <summary>
        /// Same flow as Login, but the credentials arrive as arguments instead of request fields.
        /// </summary>
        public void LogOn(string username, string password)
        {

            LoginResult = loginWithLsOmniApi(username, password);

            HttpContext.Current.Server.Transfer(string.Format("ExternalLogin.aspx?providerID={1}&returnUrl={2}&pageid={3}", Dynamicweb.Environment.Helpers.LinkHelper.GetHttpDomain(), ProviderID, HttpUtility.UrlEncode(ReturnUrl), PageID));
        }

        public void RestoreSession(string username, string password)
        {
            // Unlike LogOn, it stores the result without transferring the request.
            LoginResult = loginWithLsOmniApi(username, password);
        }

        /// <summary>
        /// Puts the user in the group named after the scheme id under the loyalty club group,
        /// creating that group if needed, then removes the user from other groups under that
        /// parent. Example: with club group 12 and scheme "GOLD", a user in "SILVER" (parent 12)
        /// and "News" (parent 5) ends up in GOLD and News. int.Parse throws if the club group
        /// setting is empty or not numeric.
        /// </summary>
        private static void UpdateUserGroups(User user, string groupName)
        {
            Group group = GroupExists(groupName);
            if (group == null)
            {
                group = new Group();
                group.Parent = Group.GetGroupByID(int.Parse(Helpers.GetLoyaltyClubGroup()));
                group.Name = groupName;
            }
            group.AddUser(user.ID);
            HttpContext.Current.Items["LoginInProgress"] = true;
            group.Save();

            ReadOnlyGroupCollection otherGroups = user.Groups;
            foreach (Group otherGroup in otherGroups)
            {
                // The ID check keeps the scheme group even if user.Groups already includes it.
                if (otherGroup.ID != group.ID && otherGroup.ParentID == int.Parse(Helpers.GetLoyaltyClubGroup()))
                {
                    otherGroup.RemoveUser(user.ID);
                    otherGroup.Save();
                }
            }

        }

        /// <summary>
        /// Returns the first group whose name matches exactly, case-sensitive, and whose parent is
        /// the club group. A group with the same name under another parent is ignored.
        /// </summary>
        internal static Group GroupExists(string groupName)
        {
            GroupCollection groups = Group.GetGroups();
            foreach (Group group in groups)
            {
                if (group.Name == groupName && group.Parent.ID == int.Parse(Helpers.GetLoyaltyClubGroup()))
                    return group;
            }
            return null;
        }
    }
}
