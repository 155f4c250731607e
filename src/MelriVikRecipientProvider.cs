/*
 * Builds an email marketing recipient list from users who have a non-empty AccessUser_CardID,
 * filtered by the criteria an editor sets on the add-in's parameters. GetOptions fills the
 * parameter dropdowns with distinct values read from the accessuser table. GetRecipients later
 * loads those users and keeps only active ones with a valid email whose standard and custom fields
 * pass every set criterion. An empty string, a DateTime.MinValue date or a zero number each turns
 * a criterion off. The CheckCondition and CheckCustomFieldCondition overloads hold the
 * per-criterion rules, and GetRecipients joins them so that the first failing criterion drops the
 * user.
 */
using Dynamicweb;
using Dynamicweb.Content.Items;
using Dynamicweb.Extensibility.AddIns;
using Dynamicweb.Extensibility.Editors;
using Dynamicweb.SystemTools;
using Dynamicweb.EmailMarketing;
using Dynamicweb.Core;
using Dynamicweb.Data;
using Dynamicweb.Ecommerce.Users.Users;
using Dynamicweb.Frontend;
using Dynamicweb.Logging;
using Dynamicweb.Mailing;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Dynamicweb.EmailMarketing.RecipientProviders;
using Dynamicweb.Core.Helpers;

namespace SeldaBex
{
    /// <summary>
    /// Each string parameter holds a single chosen value, and an empty value means that criterion
    /// filters nothing.
    /// </summary>
    [AddInName("MelriVik recipients")]
    public class MelriVikRecipientProvider : EmailRecipientProvider, IDropDownOptions
    {
        [AddInParameter("Gender")]
        [AddInLabel("Gender")]
        [AddInParameterGroup("Personal")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "")]
        public string Gender { get; set; }

        [AddInParameter("MaritalStatus")]
        [AddInLabel("Marital status")]
        [AddInParameterGroup("Personal")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "")]
        public string MaritalStatus { get; set; }


        /// <summary>
        /// Starts at DateTime.MinValue, which the date filter treats as no lower bound.
        /// </summary>
        private DateTime _birthDayStart = DateTime.MinValue;

        [AddInParameter("BirthDayStart")]
        [AddInLabel("Birth Day start")]
        [AddInParameterEditor(typeof(DateTimeParameterEditor), "NewGUI=true;show=date;AllowEmpty=true;")]
        public DateTime BirthDayStart
        {
            get { return _birthDayStart; }
            set
            {
                // When the current request carries a BirthDayStart_notSet flag that converts to
                // true, the bound value is ignored and reset to MinValue, which turns the lower
                // birthday bound off.
                if (Converter.ToBoolean(Context.Current?.Request?["BirthDayStart_notSet"]))
                {
                    _birthDayStart = DateTime.MinValue;
                }
                else
                {
                    _birthDayStart = value;
                }
            }
        }

        /// <summary>
        /// Left at default(DateTime), which equals DateTime.MinValue, so the upper bound is off
        /// until a value is set.
        /// </summary>
        private DateTime _birthDayStop;

        [AddInParameter("BirthDayStop")]
        [AddInLabel("Birth Day stop")]
        [AddInParameterEditor(typeof(DateTimeParameterEditor), "NewGUI=true;show=date;AllowEmpty=true;AllowNeverExpire=false;")]
        public DateTime BirthDayStop
        {
            get { return _birthDayStop; }
            set
            {
                // Same rule as the start bound, here driven by the BirthDayStop_notSet flag.
                if (Converter.ToBoolean(Context.Current?.Request?["BirthDayStop_notSet"]))
                {
                    _birthDayStop = DateTime.MinValue;
                }
                else
                {
                    _birthDayStop = value;
                }
            }
        }


        [AddInParameter("ZipCode")]
        [AddInLabel("Zip code")]
        [AddInParameterGroup("Location")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string ZipCode { get; set; }

        [AddInParameter("StateOrRegion")]
        [AddInLabel("State or region")]
        [AddInParameterGroup("Location")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string State { get; set; }

        [AddInParameter("Country")]
        [AddInLabel("Country")]
        [AddInParameterGroup("Location")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string Country { get; set; }

        [AddInParameter("Club")]
        [AddInLabel("Club")]
        [AddInParameterGroup("Loyalty")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string Club { get; set; }

        [AddInParameter("ClubLevel")]
        [AddInLabel("Club level")]
        [AddInParameterGroup("Loyalty")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string ClubLevel { get; set; }

        [AddInParameter("ClubNextLevel")]
        [AddInLabel("Club next level")]
        [AddInParameterGroup("Loyalty")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string ClubNextLevel { get; set; }

        /// <summary>
        /// Zero leaves this bound unused, and GetRecipients checks the bound only when it is
        /// non-zero; a set bound is inclusive.
        /// </summary>
        [AddInParameter("ClubNextLevelPointsNeededFrom")]
        [AddInLabel("Club next level points needed from")]
        [AddInParameterGroup("Loyalty")]
        [AddInParameterEditor(typeof(IntegerNumberParameterEditor), "NewGUI=true;")]
        public int ClubNextLevelPointsNeededFrom { get; set; }

        [AddInParameter("ClubNextLevelPointsNeededTo")]
        [AddInLabel("Club next level points needed to")]
        [AddInParameterGroup("Loyalty")]
        [AddInParameterEditor(typeof(IntegerNumberParameterEditor), "NewGUI=true;")]
        public int ClubNextLevelPointsNeededTo { get; set; }

        /// <summary>
        /// Zero means no lower limit on the points balance; a set value is an inclusive minimum.
        /// </summary>
        [AddInParameter("PointsBalanceFrom")]
        [AddInLabel("Points balance from")]
        [AddInParameterGroup("Loyalty")]
        [AddInParameterEditor(typeof(IntegerNumberParameterEditor), "NewGUI=true;")]
        public int PointsBalanceFrom { get; set; }

        [AddInParameter("PointsBalanceTo")]
        [AddInLabel("Points balance to")]
        [AddInParameterGroup("Loyalty")]
        [AddInParameterEditor(typeof(IntegerNumberParameterEditor), "NewGUI=true;")]
        public int PointsBalanceTo { get; set; }

        /// <summary>
        /// Stored per user as a ", "-separated list, and the filter matches one whole item of that
        /// list.
        /// </summary>
        [AddInParameter("PublishedOffers")]
        [AddInLabel("Published offers")]
        [AddInParameterGroup("Loyalty")]
        [AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
        public string PublishedOffers { get; set; }

        #region IDropDownOptions Members

        /// <summary>
        /// Maps each dropdown parameter name to the accessuser column whose existing values become
        /// its options. An unrecognised name returns the empty table created first.
        /// </summary>
        public Hashtable GetOptions(string dropdownName)
        {
            Hashtable options = new Hashtable();
            switch (dropdownName)
            {
                case "Gender":
                    options = GetExistingOptions("AccessUser_LSGender");
                    break;
                case "MaritalStatus":
                    options = GetExistingOptions("AccessUser_LSMaritalStatus");
                    break;
                case "ZipCode":
                    options = GetExistingOptions("AccessUserZip");
                    break;
                case "StateOrRegion":
                    options = GetExistingOptions("AccessUserState");
                    break;
                case "Country":
                    options = GetExistingOptions("AccessUserCountry");
                    break;
                case "Club":
                    options = GetExistingOptions("AccessUser_LSClub");
                    break;
                case "ClubLevel":
                    options = GetExistingOptions("AccessUser_LSClubLevel");
                    break;
                case "ClubNextLevel":
                    options = GetExistingOptions("AccessUser_LSClubNextLevel");
                    break;
                case "PublishedOffers":
                    // This column holds ", "-separated lists, so its values are split into single
                    // offers before becoming options.
                    options = GetExistingOptions("AccessUser_LSPublishedOffers", true);
                    break;
            }

            return options;
        }

        /// <summary>
        /// Each key and its value are the same string, so the shown label and the stored choice
        /// match. Rows with no card ID or an empty value in the column are left out, which matches
        /// the users that GetRecipients considers.
        /// </summary>
        private Hashtable GetExistingOptions(string columnName, bool isMultiString = false)
        {
            Hashtable table = new Hashtable();

            // Only the fixed column names from GetOptions reach this method, and the name is
            // spliced into the SQL text rather than passed as a parameter.
            var command = CommandBuilder.Create("select distinct(" + columnName + ")" +
                                                "from accessuser " +
                                                "where ISNULL(AccessUser_CardID, '') <> '' " +
                                                "AND ISNULL(" + columnName + ", '') <> ''");

            using (IDataReader dr = Database.CreateDataReader(command))
            {
                while (dr.Read())
                {
                    if (isMultiString)
                    {
                        // Example: rows "A, B" and "B, C" give the keys A, B and C. The
                        // ContainsKey check skips the second B, since Hashtable.Add throws on a
                        // duplicate key.
                        var array = ((string)dr[0]).Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var item in array)
                        {
                            if (!table.ContainsKey(item))
                            {
                                table.Add(item, item);
                            }
                        }
                    }
                    else
                    {
                        // Relies on DISTINCT in the query to keep row values unique, because Add
                        // would throw on a repeated key.
                        table.Add((string)dr[0], (string)dr[0]);
                    }
                }
            }

            return table;
        }
        #endregion


        public override PageViewContext GetRecipientContentContext(Recipient recipient)
        {
            // Each recipient gets a new, unconfigured context, and nothing from the recipient is
            // used.
            return new PageViewContext();
        }

        public override RecipientCollection GetRecipients()
        {
            RecipientCollection recipients = new RecipientCollection();
            // Loads only users with a non-empty card ID, the same set the dropdown options are
            // read from.
            var lsUsers = User.GetUsers(CommandBuilder.Create("select * from accessuser where ISNULL(AccessUser_CardID, '') <> ''"));
            foreach (User user in lsUsers)
            {
                if (!user.Active)
                {
                    continue;
                }
                if (!StringHelper.IsValidEmailAddress(user.Email))
                {
                    continue;
                }
                // Each check returns true when its criterion is unset, so only set criteria can
                // drop a user. The date and number bounds are inclusive: with PointsBalanceFrom
                // 100 and PointsBalanceTo 500, balances from 100 to 500 are kept. The int bounds
                // widen to double for the numeric overload, and the == 0 guards skip bounds left
                // at zero.
                if (!CheckCustomFieldCondition(Gender, "AccessUser_LSGender", user)
                    || !CheckCustomFieldCondition(MaritalStatus, "AccessUser_LSMaritalStatus", user)
                    || !CheckCondition(ZipCode, user.Zip)
                    || !CheckCondition(State, user.State)
                    || !CheckCondition(Country, user.Country)
                    || !CheckCustomFieldCondition(Club, "AccessUser_LSClub", user)
                    || !CheckCustomFieldCondition(ClubLevel, "AccessUser_LSClubLevel", user)
                    || !CheckCustomFieldCondition(ClubNextLevel, "AccessUser_LSClubNextLevel", user)
                    || !CheckCustomFieldCondition(BirthDayStart, "AccessUser_LSBirthDay", user, ">")
                    || !CheckCustomFieldCondition(BirthDayStop, "AccessUser_LSBirthDay", user, "<")
                    || !(ClubNextLevelPointsNeededFrom == 0 || CheckCustomFieldCondition(ClubNextLevelPointsNeededFrom, "AccessUser_LSNextLevelPointsNeeded", user, ">"))
                    || !(ClubNextLevelPointsNeededTo == 0 || CheckCustomFieldCondition(ClubNextLevelPointsNeededTo, "AccessUser_LSNextLevelPointsNeeded", user, "<"))
                    || !(PointsBalanceFrom == 0 || CheckCustomFieldCondition(PointsBalanceFrom, "AccessUser_PointsBalance", user, ">"))
                    || !(PointsBalanceTo == 0 || CheckCustomFieldCondition(PointsBalanceTo, "AccessUser_PointsBalance", user, "<"))
                    || !CheckCustomFieldCondition(PublishedOffers, "AccessUser_LSPublishedOffers", user, true))
                {
                    continue;
                }

                var recipient = new Recipient();
                recipient.EmailAddress = user.Email;
                recipient.Name = user.Name;
                // The user ID becomes the recipient key.
                recipient.RecipientKey = user.ID.ToString();
                AccessUserRecipientProvider.SetTags(recipient, user);
                recipients.Add(recipient);
            }

            return recipients;
        }

        /// <summary>
        /// An empty filter matches every user. Otherwise the values must be equal, ignoring case
        /// under the invariant culture, so "dk" matches "DK"; a null user value fails a set filter.
        /// </summary>
        private bool CheckCondition(string value, string userValue)
        {
            if (!string.IsNullOrEmpty(value) && !string.Equals(userValue, value, StringComparison.InvariantCultureIgnoreCase)) return false;
            else return true;
        }

        /// <summary>
        /// An empty value passes every user, and a set value fails any user whose field is missing,
        /// null or DBNull. A single value is compared ordinally and case-sensitively, unlike
        /// CheckCondition, so "Gold" does not match "gold".
        /// </summary>
        private bool CheckCustomFieldCondition(string value, string customFieldSystemName, User user, bool isMultiLine = false)
        {
            if (!string.IsNullOrEmpty(value))
            {
                var customFieldValue = user.CustomFieldValues?.FirstOrDefault(x => x.CustomField.SystemName == customFieldSystemName);
                if (customFieldValue != null && customFieldValue.Value != DBNull.Value && customFieldValue.Value != null)
                {
                    if (!isMultiLine)
                    {
                        return string.Equals(value, customFieldValue.Value.ToString());
                    }
                    else
                    {
                        // The value must be a whole item of the stored ", "-separated list, so "A1"
                        // does not match an item such as "A10".
                        return (", " + customFieldValue.Value + ", ").Contains(", " + value + ", ");
                    }
                }
                else return false;
            }
            else return true;
        }

        /// <summary>
        /// A MinValue date or an empty operator means no filter. "&gt;" keeps stored dates on or
        /// after value, and any other operator keeps dates on or before it. The stored value is
        /// unboxed as DateTime, which throws if it holds another type.
        /// </summary>
        private bool CheckCustomFieldCondition(DateTime value, string customFieldSystemName, User user, string conditionOperator)
        {
            if (value != DateTime.MinValue && !string.IsNullOrEmpty(conditionOperator))
            {
                var customFieldValue = user.CustomFieldValues?.FirstOrDefault(x => x.CustomField.SystemName == customFieldSystemName);
                if (customFieldValue != null && customFieldValue.Value != DBNull.Value && customFieldValue.Value != null)
                {
                    if (conditionOperator == ">")
                    {
                        return (DateTime)customFieldValue.Value >= value;
                    }
                    else
                    {
                        return (DateTime)customFieldValue.Value <= value;
                    }
                }
                else return false;
            }
            else return true;
        }

        /// <summary>
        /// Here "&gt;" is an inclusive lower bound and any other operator an inclusive upper bound;
        /// with value 100 and "&gt;", the values 100 and 250 pass and 99 fails. The stored value
        /// must be a boxed double, because unboxing to double throws for any other boxed type.
        /// </summary>
        private bool CheckCustomFieldCondition(double value, string customFieldSystemName, User user, string conditionOperator)
        {
            if (!string.IsNullOrEmpty(conditionOperator))
            {
                var customFieldValue = user.CustomFieldValues?.FirstOrDefault(x => x.CustomField.SystemName == customFieldSystemName);
                if (customFieldValue != null && customFieldValue.Value != DBNull.Value && customFieldValue.Value != null)
                {
                    if (conditionOperator == ">")
                    {
                        return (double)customFieldValue.Value >= value;
                    }
                    else
                    {
                        return (double)customFieldValue.Value <= value;
                    }
                }
                else
                {
                    // A missing field passes only a zero bound. GetRecipients never calls this
                    // method with zero, so from there a missing field always fails.
                    if (value == 0) return true;
                    else return false;
                }
            }
            else return true;
        }
    }
}
