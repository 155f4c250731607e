/*
 * Ensures a fixed set of AccessUser custom fields exists. CreateCustomFields reads the current
 * field list once and passes it to CreateCustomField for each field. Only fields whose system name
 * is missing from that list are created, each with its display name and type.
 */
using System.Linq;

using Dynamicweb.Security.UserManagement.Common.CustomFields;
using System;

namespace SeldaBex.ScheduledTaskAddIn.DataHelpers
{
    class UsersHelper
    {
        internal static void CreateCustomFields()
        {
            // The field list is read once. Fields created in this method are not added to it.
            var fields = CustomField.GetCustomFields("AccessUser");
            CreateCustomField(fields, "AccessUser_LSBirthDay", "Birth day", Types.Date);
            CreateCustomField(fields, "AccessUser_LSGender", "Gender", Types.Text);
            CreateCustomField(fields, "AccessUser_LSMaritalStatus", "Marital status", Types.Text);

            CreateCustomField(fields, "AccessUser_LSPublishedOffers", "Published fffers", Types.MultiText);
            CreateCustomField(fields, "AccessUser_LSProfiles", "Profiles", Types.MultiText);
            CreateCustomField(fields, "AccessUser_LSPerks", "Perks", Types.MultiText);

            CreateCustomField(fields, "AccessUser_LSClub", "Club", Types.Text);
            CreateCustomField(fields, "AccessUser_LSClubLevel", "Club level", Types.Text);
            CreateCustomField(fields, "AccessUser_LSClubNextLevel", "Club next level", Types.Text);
            CreateCustomField(fields, "AccessUser_LSNextLevelPointsNeeded", "Club next level points needed", Types.Number);
            CreateCustomField(fields, "AccessUser_CardID", "CardID", Types.Text);
            CreateCustomField(fields, "AccessUser_PointsBalance", "PointsBalance", Types.Number);
        }

        /// <summary>
        /// System names are compared ordinally and case-sensitively. An existing field with the
        /// same system name is left unchanged, even if its name or type differs. New fields are
        /// saved with DatabaseName "Access.mdb".
        /// </summary>
        internal static void CreateCustomField(CustomFieldCollection fields, string systemName, string name, Types type)
        {
            if (!fields.Any(f => string.Equals(f.SystemName, systemName)))
            {
                var customField = new CustomField(systemName, "AccessUser", type);
                customField.Name = name;
                customField.DatabaseName = "Access.mdb";
                customField.Save();
            }
        }
    }
}
