/*
 * Loads the MelriVik e-mail recipient provider from stored name/value parameters, as the platform
 * does, and checks which users it returns as recipients and with what data. The first test uses
 * members brought in by the user import. The second builds users by hand so that each filter's
 * bounds, its case rules and the flag that switches a date bound off can be checked one at a time.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Job 17: the e-mail recipient provider as the platform loads and asks it.</summary>
    public class RecipientProviderTests
    {
        /// <summary>The provider with its stored parameters ("name=value") loaded.</summary>
        private static MelriVikRecipientProvider Provider(params string[] parameters)
        {
            var provider = new MelriVikRecipientProvider();
            // Splits each string at its first '=' into a name and a value; a string without '='
            // makes Remove throw.
            provider.LoadParametersFromXml(new XElement("Parameters", parameters.Select(p => new XElement("Parameter",
                new XAttribute("name", p.Remove(p.IndexOf('='))), new XAttribute("value", p.Substring(p.IndexOf('=') + 1))))).ToString());
            return provider;
        }

        /// <summary>
        /// Recipient names, in the order the provider returns them.
        /// </summary>
        private static string[] Recipients(params string[] parameters) => Provider(parameters).GetRecipients().Select(r => r.Name).ToArray();

        [Fact]
        public void ImportedMembersAreFilteredIntoRecipientsWithTheirTags()
        {
            ImportTests.WithShop((site, office) =>
            {
                // Runs the user import from the back office, which creates the local members the
                // provider reads.
                Assert.True(ImportTests.Task(office.RetailUrl, "User import activity=LsUserIntegration").Run());

                Assert.Equal(new[] { "Anna Jonsdottir", "Bjorn Olafsson" }, Recipients());
                var provider = Provider("Gender=Female", "MaritalStatus=Married", "ZipCode=101", "Country=IS", "ClubLevel=Gold", "BirthDayStart=1988-05-12",
                    "BirthDayStop=1988-12-31", "PointsBalanceFrom=2400", "PointsBalanceTo=5000", "PublishedOffers=Birthday voucher: 10% off");
                var anna = provider.GetRecipients().Single();
                Assert.Equal(("anna@example.com", "Anna Jonsdottir", User.GetUserBySql("SELECT * FROM AccessUser WHERE AccessUserUserName = 'anna'").ID.ToString()),
                    (anna.EmailAddress, anna.Name, anna.RecipientKey));
                // Tags are keyed by the user-management prefix plus the field's system name, and
                // custom fields are included.
                Assert.Equal("10021", anna.Tags["UserManagement:User.AccessUser_CardID"]);
                Assert.Equal("anna", anna.Tags["UserManagement:User.UserName"]);
                Assert.NotNull(provider.GetRecipientContentContext(anna));

                // Options are rendered as "key=value" pairs and sorted as text, so the order
                // GetOptions returns them in does not matter.
                string Options(string name) => string.Join(", ", provider.GetOptions(name).Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(o => o));
                Assert.Equal("Female=Female, Male=Male", Options("Gender"));
                Assert.Equal("Basic=Basic, Gold=Gold", Options("ClubLevel"));
                // Each member's offers split into items; members without offers add none.
                Assert.Equal("Birthday voucher: 10% off=Birthday voucher: 10% off, Double points on tea cups=Double points on tea cups", Options("PublishedOffers"));
            });
        }

        [Fact]
        public void FiltersKeepTheirBoundsZeroIsOffAndCaseRulesDiffer()
        {
            using (var site = new SiteHost())
            {
                new CustomField("AccessUser_CardID", "AccessUser", Types.Text).Save();
                new CustomField("AccessUser_LSGender", "AccessUser", Types.Text).Save();
                new CustomField("AccessUser_LSBirthDay", "AccessUser", Types.Date).Save();
                new CustomField("AccessUser_PointsBalance", "AccessUser", Types.Number).Save();
                new CustomField("AccessUser_LSNextLevelPointsNeeded", "AccessUser", Types.Number).Save();
                new CustomField("AccessUser_LSPublishedOffers", "AccessUser", Types.MultiText).Save();
                // Assigns values by index into CustomFieldValues, relying on the field values
                // following the creation order above: card, gender, birthday, points balance,
                // next-level points, offers. The same points value fills both number fields.
                void Member(string name, string card, object points = null, string birthDay = null, string gender = null, string offers = null, string email = "m@example.com", bool active = true)
                {
                    var user = new User { Name = name, Email = email, Country = "IS", Active = active };
                    var values = new object[] { card, gender, birthDay == null ? null : (object)DateTime.Parse(birthDay), points, points, offers };
                    for (var i = 0; i < values.Length; i++) user.CustomFieldValues[i].Value = values[i];
                    user.Save();
                }
                Member("anna", "1", 100, "1990-03-01", "Female", "A10, B2");
                Member("bjorn", "2", 200, "1990-03-31", "Male");
                Member("carla", "3");
                Member("no card", "");
                Member("inactive", "4", active: false);
                // The last three members never appear in any result below: an empty card number,
                // an inactive user or an invalid e-mail address each keep a user out.
                Member("bad e-mail", "5", email: "m@example");

                // Zero point bounds are off, so carla without points passes; any other bound needs a value, and bounds are inclusive.
                Assert.Equal(new[] { "anna", "bjorn", "carla" }, Recipients("PointsBalanceFrom=0", "PointsBalanceTo=0"));
                Assert.Equal(new[] { "anna", "bjorn" }, Recipients("PointsBalanceFrom=100", "PointsBalanceTo=200"));
                // With only an upper bound of 199, bjorn's 200 fails, and carla fails too because
                // she has no value.
                Assert.Equal(new[] { "anna" }, Recipients("PointsBalanceTo=199"));
                // Uses the next-level points field, which holds the same numbers as the points
                // balance here.
                Assert.Equal(new[] { "bjorn" }, Recipients("ClubNextLevelPointsNeededFrom=101", "ClubNextLevelPointsNeededTo=200"));
                Assert.Equal(new[] { "anna", "bjorn" }, Recipients("BirthDayStart=1990-03-01", "BirthDayStop=1990-03-31"));
                // Carla has no birthday, so any active birthday bound excludes her.
                Assert.Equal(new[] { "bjorn" }, Recipients("BirthDayStart=1990-03-02"));
                // An emptied date field posts its "not set" flag, which turns the bound off.
                site.NewRequest("BirthDayStart_notSet=True");
                Assert.Equal(new[] { "anna", "bjorn", "carla" }, Recipients("BirthDayStart=1990-03-02"));
                // User fields match in any case, custom fields only exactly; a published offer matches a whole item of the list.
                Assert.Equal(new[] { "anna", "bjorn", "carla" }, Recipients("Country=is"));
                Assert.Empty(Recipients("Gender=female"));
                Assert.Equal(new[] { "anna" }, Recipients("Gender=Female", "PublishedOffers=B2"));
            }
        }
    }
}
