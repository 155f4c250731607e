/*
 * Exercises member handling on a site joined to a BackOffice. It covers the before-save subscriber
 * that turns local users into back-office contacts, the MelriVik login provider that signs members
 * in and places them in a club group, the log-off subscribers that clear session state, and the
 * password recovery helpers. Each test builds a Members fixture, which wires the loyalty club
 * group into the live-integration settings and creates the CardID and PointsBalance user fields.
 * Results are checked locally, through reloaded users and the session's MelriVikUser entry, and in
 * the back office through ApiHandler.
 */
using System;
using System.Linq;
using System.Web;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using Dynamicweb.Security.UserManagement.Notifications;
using SeldaBex.EcommerceService;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.LsLoginProvider;
using SeldaBex.NotificationSubscribers;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Members: sync on save, sign-in with a back-office account, password recovery, reset and change.</summary>
    public class MemberTests
    {
        /// <summary>A site joined to the back office, with the loyalty club group and the member fields an admin sets up.</summary>
        private sealed class Members : IDisposable
        {
            public readonly SiteHost Site = new SiteHost();
            public readonly BackOffice BackOffice = new BackOffice();
            public readonly Group Club = new Group("Loyalty club");

            public Members()
            {
                // Saved before its ID is read on the next lines, so the settings point at a stored
                // group.
                Club.Save();
                var settings = new LiveIntegrationAddIn();
                // Loaded first so the instance carries the stored settings when only the club
                // group is changed and saved back.
                settings.LoadSettings();
                settings.LoyaltyClubGroup = Club.ID.ToString();
                settings.SaveSettings();
                new CustomField("AccessUser_CardID", "AccessUser", Types.Text) { Name = "CardID" }.Save();
                new CustomField("AccessUser_PointsBalance", "AccessUser", Types.Number) { Name = "PointsBalance" }.Save();
            }

            /// <summary>
            /// Builds a new provider on every read, with ProviderID 4 and the back office's retail
            /// URL. Tests call RestoreSession and GetLoginResult on different instances, so the
            /// login result outlives the instance that produced it.
            /// </summary>
            public MelriVikLoginProvider Provider => new MelriVikLoginProvider { ProviderID = 4, ReturnUrl = "/", PageID = 1, WebServiceURI = BackOffice.RetailUrl };

            /// <summary>The local user of back-office member anna (as the user import leaves it).</summary>
            public User Anna()
            {
                // ExternalID MO000001 links this local user to back-office member anna, whose card
                // the tests expect to be 10021.
                var user = new User { UserName = "anna", Name = "Anna Jonsdottir", Email = "anna@example.com", ExternalID = "MO000001" };
                user.Save();
                return user;
            }

            /// <summary>
            /// The back office is disposed before the site host, the reverse of their creation
            /// order.
            /// </summary>
            public void Dispose()
            {
                BackOffice.Dispose();
                Site.Dispose();
            }
        }

        /// <summary>
        /// Raises the user before-save notification directly, with the user as its subject, in
        /// place of a platform user save.
        /// </summary>
        private static void Save(User user) => new UserOnBeforeSave().OnNotify("DWN_UM_USER_ONBEFORE_SAVE", new UserNotificationArgs { Subject = user });

        /// <summary>
        /// Reloads the user by ID so the value read is the stored one, then picks the custom field
        /// by its Name. Single fails if the field is absent.
        /// </summary>
        private static object Field(User user, string name) => User.GetUserByID(user.ID).CustomFieldValues.Single(v => v.CustomField.Name == name).Value;

        /// <summary>
        /// Null when nothing is signed in, because casting a missing session entry yields null.
        /// </summary>
        private static MemberContact SessionMember => (MemberContact)HttpContext.Current.Session["MelriVikUser"];

        /// <summary>Login and LogOn end in a transfer to the platform's ExternalLogin.aspx, which the test host does not have.</summary>
        private static void Transferred(Action login) => Assert.Contains("HttpServerUtility.Transfer", Assert.ThrowsAny<Exception>(login).StackTrace);

        [Fact]
        public void ANewUserSavedOnTheFrontEndBecomesAContact()
        {
            using (var m = new Members())
            {
                // Birthday and gender come only from these posted form fields, not from User
                // properties, and end up on the contact below.
                m.Site.NewRequest("UserManagement_Form_BirthDay=1990-03-04&UserManagement_Form_Gender=Female");
                var user = new User { UserName = "carla", Password = "Pw-1", Name = "Carla Berg", Email = "carla@example.com", Address = "Laugavegur 1", City = "Reykjavik", Zip = "101", CountryCode = "IS" };

                Save(user);

                // The back office assigns the contact id and card number. The local password is
                // cleared after the sync, while the back office still accepts it for login.
                Assert.Equal("MO000003", user.ExternalID);
                Assert.Equal("10023", user.CustomFieldValues.Single(v => v.CustomField.Name == "CardID").Value);
                Assert.Equal("", user.Password);
                var contact = ApiHandler.GetContact("10023", m.BackOffice.RetailUrl);
                Assert.Equal(("carla", "Carla Berg", "carla@example.com", new DateTime(1990, 3, 4), Gender.Female, "Laugavegur 1"),
                    (contact.UserName, contact.Name, contact.Email, contact.BirthDay, contact.Gender, contact.Addresses[0].Address1));
                Assert.NotNull(ApiHandler.LoginUser("carla", "Pw-1", m.BackOffice.RetailUrl));
            }
        }

        [Fact]
        public void ASignedInMemberSavedAfterTheLoginRequestUpdatesTheContact()
        {
            using (var m = new Members())
            {
                var user = m.Anna();
                m.Provider.RestoreSession("anna", "Tea-2024");
                user = User.GetUserByID(user.ID);
                user.Name = "Anna Jons";

                // Inside the request that restored the session, a save does not push changes to
                // the contact, so the name stays as before.
                Save(user); // the login's own save, in the login request

                Assert.Equal("Anna Jonsdottir", ApiHandler.GetContact("10021", m.BackOffice.RetailUrl).Name);

                // Only in a later request does a save update both the contact and the session's
                // member copy, and it also clears the typed password.
                m.Site.NewRequest();
                user.Password = "typed";
                Save(user);

                Assert.Equal("Anna Jons", ApiHandler.GetContact("10021", m.BackOffice.RetailUrl).Name);
                Assert.Equal("Anna Jons", SessionMember.Name);
                Assert.Equal(("MO000001", "10021", ""), (user.ExternalID, user.CustomFieldValues.Single(v => v.CustomField.Name == "CardID").Value, user.Password));
            }
        }

        [Fact]
        public void LoginSignsTheMemberInToTheSchemeGroupAndLogOffForgetsThem()
        {
            using (var m = new Members())
            {
                var user = m.Anna();
                m.Site.NewRequest("Username=anna&Password=Tea-2024");
                var provider = m.Provider;

                // Login reads Username and Password from the form posted above.
                Transferred(provider.Login);

                var result = provider.GetLoginResult();
                Assert.Equal((true, 4, null), (result.Success, result.ProviderID, result.ErrorText));
                // The points balance comes from the back office and is stored in the PointsBalance
                // field during login.
                Assert.Equal(2400d, Field(user, "PointsBalance"));
                Assert.Equal("MO000001", SessionMember.Id);
                var group = Assert.Single(User.GetUserByID(user.ID).Groups);
                // The scheme group CC-GOLD sits under the club group set up by the fixture and is
                // the user's only group.
                Assert.Equal(("CC-GOLD", m.Club.ID), (group.Name, group.ParentID));

                // A selected shop is set so the log-off can be seen clearing it.
                Helpers.SetSelectedShopId("S0002");
                new BeforeExtranetLogOff().OnNotify("DWN_STANDARD_USER_OnBeforeExtranetLogOff", null);
                new ExtranetLogOff().OnNotify("DWN_STANDARD_USER_OnBeforeExtranetLogOff", null);

                Assert.Null(SessionMember);
                Assert.Null(HttpContext.Current.Session["SelectedShopId"]);
            }
        }

        [Fact]
        public void LoginOfAMemberWithoutALocalAccountCreatesIt()
        {
            using (var m = new Members())
            {
                // Bjorn exists only in the back office, and RestoreSession creates his local user
                // from the back-office data.
                m.Provider.RestoreSession("bjorn", "Kaffi-99");

                Assert.Equal((true, null), (m.Provider.GetLoginResult().Success, m.Provider.GetLoginResult().ErrorText));
                var user = User.GetUserBySql("select * from accessuser where accessuserExternalId='MO000002'");
                Assert.Equal(("bjorn", "bjorn@example.com", "10022", 150d), (user.UserName, user.Email, Field(user, "CardID"), Field(user, "PointsBalance")));
            }
        }

        [Fact]
        public void LoginMovesTheUserToTheSchemeGroupAndLeavesGroupsOutsideTheClub()
        {
            using (var m = new Members())
            {
                var user = m.Anna();
                var staff = new Group("Staff");
                staff.Save();
                new Group("CC-GOLD") { Parent = staff }.Save();
                var gold = new Group("CC-GOLD") { Parent = m.Club };
                gold.Save();
                var basic = new Group("CC-BASIC") { Parent = m.Club };
                foreach (var g in new[] { staff, basic })
                {
                    g.AddUser(user.ID);
                    g.Save();
                }

                m.Provider.RestoreSession("anna", "Tea-2024");

                // Login keeps Staff, which lies outside the club, and drops CC-BASIC, which lies
                // under it. It adds the CC-GOLD under the club rather than the same-named group
                // under Staff.
                Assert.Equal(new[] { staff.ID, gold.ID }, User.GetUserByID(user.ID).Groups.Select(g => g.ID).OrderBy(id => id));
                // The five groups are Loyalty club, Staff, the two CC-GOLD groups and CC-BASIC, so
                // the login created no group.
                Assert.Equal(5, Group.GetGroups().Count);
            }
        }

        [Fact]
        public void FailedLoginsGiveAResultButNoSignIn()
        {
            using (var m = new Members())
            {
                var user = m.Anna();
                var provider = m.Provider;

                // LogOn takes credentials as arguments instead of form fields, and a failed
                // attempt still ends in the transfer.
                Transferred(() => provider.LogOn("anna", "wrong"));

                var result = provider.GetLoginResult();
                Assert.Equal((false, 4, "Login failed"), (result.Success, result.ProviderID, result.ErrorText));
                Assert.Null(SessionMember);
                Assert.Empty(User.GetUserByID(user.ID).Groups);

                m.Site.NewRequest();
                // Empty credentials in a new request give a result with ProviderID 0 instead of 4.
                provider.RestoreSession("", "");

                result = provider.GetLoginResult();
                Assert.Equal((false, 0, null), (result.Success, result.ProviderID, result.ErrorText));
            }
        }

        [Fact]
        public void APasswordIsRecoveredResetAndChanged()
        {
            using (var m = new Members())
            {
                // The token is requested by e-mail address here; the next test requests it by user
                // name.
                var token = Helpers.GetRecoveryToken("bjorn@example.com");

                Assert.True(Helpers.ResetPassword("bjorn", token, "Reset-1"));
                Assert.True(Helpers.ChangePassword("bjorn", "Reset-1", "Changed-2"));
                Assert.NotNull(ApiHandler.LoginUser("bjorn", "Changed-2", m.BackOffice.RetailUrl));
            }
        }

        [Fact]
        public void AWrongTokenOrOldPasswordChangesNothingAndAnUnknownMemberGetsNoToken()
        {
            using (var m = new Members())
            {
                Helpers.GetRecoveryToken("bjorn");

                Assert.False(Helpers.ResetPassword("bjorn", "WRONG", "Reset-1"));
                Assert.False(Helpers.ChangePassword("bjorn", "wrong", "Changed-2"));
                // An unknown member gets an empty string rather than null or an exception.
                Assert.Equal("", Helpers.GetRecoveryToken("nobody"));
                // The original password still works, so neither failed call changed it.
                Assert.NotNull(ApiHandler.LoginUser("bjorn", "Kaffi-99", m.BackOffice.RetailUrl));
            }
        }
    }
}
