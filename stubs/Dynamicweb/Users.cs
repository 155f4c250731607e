// Stand-in for the Dynamicweb platform's API: users (table AccessUser), groups, custom fields and external login.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Web;
using Dynamicweb.Data;
using Dynamicweb.Security.UserManagement.Common.CustomFields;

namespace Dynamicweb.Security.UserManagement
{
    public class User
    {
        private const string ExtranetUserKey = "Dynamicweb.ExtranetUserId";
        public int ID { get; private set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string ExternalID { get; set; }
        public bool Active { get; set; } = true;
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string Phone { get; set; }
        public string PhoneMobile { get; set; }
        public bool IsNew => ID == 0;

        /// <summary>One value for each custom field of AccessUser, read from its AccessUser_ column.</summary>
        public List<CustomFieldValue> CustomFieldValues { get; } = CustomField.GetCustomFields("AccessUser").Select(f => new CustomFieldValue(f, null)).ToList();

        public ReadOnlyGroupCollection Groups
        {
            get
            {
                var ids = ID == 0 ? new int[0] : GroupIds(Database.ExecuteScalar(CommandBuilder.Create("SELECT AccessUserGroups FROM AccessUser WHERE AccessUserId = {0}", ID)));
                return new ReadOnlyGroupCollection(Group.GetGroups().Where(g => ids.Contains(g.ID)).ToList());
            }
        }

        public bool HasGroup(int groupId) => Groups.Any(g => g.ID == groupId);

        /// <summary>The user's AccessUser columns with how to read and set them.</summary>
        private static readonly (string Name, Func<User, object> Get, Action<User, object> Set)[] Map =
        {
            ("AccessUserUserName", u => u.UserName, (u, v) => u.UserName = (string)v),
            ("AccessUserPassword", u => u.Password, (u, v) => u.Password = (string)v),
            ("AccessUserName", u => u.Name, (u, v) => u.Name = (string)v),
            ("AccessUserEmail", u => u.Email, (u, v) => u.Email = (string)v),
            ("AccessUserExternalId", u => u.ExternalID, (u, v) => u.ExternalID = (string)v),
            ("AccessUserActive", u => u.Active, (u, v) => u.Active = Core.Converter.ToBoolean(v)),
            ("AccessUserAddress", u => u.Address, (u, v) => u.Address = (string)v),
            ("AccessUserAddress2", u => u.Address2, (u, v) => u.Address2 = (string)v),
            ("AccessUserCity", u => u.City, (u, v) => u.City = (string)v),
            ("AccessUserZip", u => u.Zip, (u, v) => u.Zip = (string)v),
            ("AccessUserState", u => u.State, (u, v) => u.State = (string)v),
            ("AccessUserCountry", u => u.Country, (u, v) => u.Country = (string)v),
            ("AccessUserCountryCode", u => u.CountryCode, (u, v) => u.CountryCode = (string)v),
            ("AccessUserPhone", u => u.Phone, (u, v) => u.Phone = (string)v),
            ("AccessUserMobile", u => u.PhoneMobile, (u, v) => u.PhoneMobile = (string)v),
        };

        public void Save()
        {
            var columns = Map.Select(c => c.Name).Concat(CustomFieldValues.Select(v => v.CustomField.SystemName)).ToArray();
            var values = Map.Select(c => c.Get(this)).Concat(CustomFieldValues.Select(v => v.Value)).ToArray();
            if (ID == 0)
            {
                Database.ExecuteNonQuery(CommandBuilder.Create($"INSERT INTO AccessUser ({string.Join(", ", columns)}) VALUES ({string.Join(", ", columns.Select((c, i) => "{" + i + "}"))})", values));
                ID = Core.Converter.ToInt32(Database.ExecuteScalar(CommandBuilder.Create("SELECT MAX(AccessUserId) FROM AccessUser")));
            }
            else
            {
                Database.ExecuteNonQuery(CommandBuilder.Create($"UPDATE AccessUser SET {string.Join(", ", columns.Select((c, i) => c + " = {" + i + "}"))} WHERE AccessUserId = {{{columns.Length}}}", values.Concat(new object[] { ID }).ToArray()));
            }
        }

        internal static int[] GroupIds(object value) => Core.Converter.ToString(value).Split(new[] { ',', '@' }, StringSplitOptions.RemoveEmptyEntries).Select(Core.Converter.ToInt32).ToArray();

        private static User Read(IDataRecord record)
        {
            var user = new User { ID = Convert.ToInt32(record["AccessUserId"]) };
            foreach (var column in Map)
            {
                column.Set(user, record[column.Name] == DBNull.Value ? null : record[column.Name]);
            }
            foreach (var value in user.CustomFieldValues)
            {
                value.Value = value.CustomField.FromDatabase(record[value.CustomField.SystemName]);
            }
            return user;
        }

        public static List<User> GetUsers(CommandBuilder command)
        {
            var users = new List<User>();
            using (var reader = Database.CreateDataReader(command))
            {
                while (reader.Read())
                {
                    users.Add(Read(reader));
                }
            }
            return users;
        }

        public static User GetUserBySql(string sql) => GetUsers(CommandBuilder.Create(sql)).FirstOrDefault();

        public static User GetUserByID(int id) => id > 0 ? GetUsers(CommandBuilder.Create("SELECT * FROM AccessUser WHERE AccessUserId = {0}", id)).FirstOrDefault() : null;

        public static User GetCurrentExtranetUser() => GetUserByID(Core.Converter.ToInt32(HttpContext.Current?.Session?[ExtranetUserKey]));

        /// <summary>The host's part: signs the user in to the front end of the current session (null signs out).</summary>
        public static void SetCurrentExtranetUser(User user) => HttpContext.Current.Session[ExtranetUserKey] = user?.ID;
    }

    public class Group
    {
        private readonly HashSet<int> addedUsers = new HashSet<int>(), removedUsers = new HashSet<int>();

        public Group() { }
        public Group(string name) { Name = name; }

        public int ID { get; private set; }
        public string Name { get; set; }
        public int ParentID { get; set; }

        public Group Parent
        {
            get => GetGroupByID(ParentID);
            set => ParentID = value?.ID ?? 0;
        }

        public void AddUser(int userId) { addedUsers.Add(userId); removedUsers.Remove(userId); }

        public void RemoveUser(int userId) { removedUsers.Add(userId); addedUsers.Remove(userId); }

        /// <summary>Keeps the group and writes the added and removed members into their AccessUserGroups.</summary>
        public void Save()
        {
            if (ID == 0) ID = Site.Add(this);
            foreach (var userId in addedUsers.Concat(removedUsers))
            {
                var ids = User.GroupIds(Database.ExecuteScalar(CommandBuilder.Create("SELECT AccessUserGroups FROM AccessUser WHERE AccessUserId = {0}", userId))).ToList();
                ids.Remove(ID);
                if (addedUsers.Contains(userId)) ids.Add(ID);
                Database.ExecuteNonQuery(CommandBuilder.Create("UPDATE AccessUser SET AccessUserGroups = {0} WHERE AccessUserId = {1}", string.Join(",", ids), userId));
            }
            addedUsers.Clear();
            removedUsers.Clear();
        }

        public static GroupCollection GetGroups() => new GroupCollection(Site.List<Group>().ToList());

        public static Group GetGroupByID(int id) => Site.List<Group>().FirstOrDefault(g => g.ID == id);
    }

    public class GroupCollection : Collection<Group>
    {
        public GroupCollection(IList<Group> groups) : base(groups) { }
    }

    public class ReadOnlyGroupCollection : ReadOnlyCollection<Group>
    {
        public ReadOnlyGroupCollection(IList<Group> groups) : base(groups) { }
    }
}

namespace Dynamicweb.Security.UserManagement.Common.CustomFields
{
    public enum Types { Text, MultiText, Number, Date }

    public class CustomField
    {
        public CustomField(string systemName, string table, Types type)
        {
            SystemName = systemName;
            Table = table;
            Type = type;
        }

        public string SystemName { get; }
        public string Table { get; }
        public Types Type { get; }
        public string Name { get; set; }
        public string DatabaseName { get; set; }

        /// <summary>Keeps the field and adds its column to the table.</summary>
        public void Save()
        {
            Database.AddColumn(Table, SystemName, Type == Types.Number ? "FLOAT" : Type == Types.Date ? "DATETIME" : "NVARCHAR");
            Site.List<CustomField>().Add(this);
        }

        internal object FromDatabase(object value) => value == DBNull.Value ? null : Type == Types.Number ? Core.Converter.ToDouble(value) : value;

        public static CustomFieldCollection GetCustomFields(string table) => new CustomFieldCollection(Site.List<CustomField>().Where(f => f.Table == table).ToList());
    }

    public class CustomFieldCollection : Collection<CustomField>
    {
        public CustomFieldCollection(IList<CustomField> fields) : base(fields) { }
    }

    public class CustomFieldValue
    {
        public CustomFieldValue(CustomField field, object value) { CustomField = field; Value = value; }
        public CustomField CustomField { get; }
        public object Value { get; set; }
    }
}

namespace Dynamicweb.Security.UserManagement.Notifications
{
    public class UserNotificationArgs : Extensibility.Notifications.NotificationArgs
    {
        public User Subject { get; set; }
    }
}

namespace Dynamicweb.Security.UserManagement.ExternalAuthentication
{
    /// <summary>A login provider that signs in with a user name and password.</summary>
    public interface IAuthenticationWithCredentials
    {
        void LogOn(string username, string password);
        void RestoreSession(string username, string password);
    }

    public class ExternalLoginResult
    {
        public int ProviderID { get; set; }
        public bool Success { get; set; }
        public string ErrorText { get; set; }
    }

    /// <summary>The base of a login provider; the platform sets its id, return URL and page.</summary>
    public abstract class ExternalLoginProvider : Extensibility.AddIns.ConfigurableAddIn
    {
        public int ProviderID { get; set; }
        public string ReturnUrl { get; set; }
        public int PageID { get; set; }
        public bool OnlyDoVerificationExternally { get; set; }
        public abstract string NewUserGroups { get; set; }
        public abstract string CreateNewUserPage { get; set; }
        public abstract bool CreateLocalAccountWithoutPage { get; set; }
        public Extensibility.AddIns.ConfigurableAddIn AddInInstance => this;
        public abstract void Login();
        public abstract ExternalLoginResult GetLoginResult();
    }

    /// <summary>A configured login provider, kept in memory.</summary>
    public class Provider
    {
        public int ID { get; private set; }
        public string ProviderType { get; set; }
        public string FullType { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public string Parameters { get; set; }

        public void Save()
        {
            if (ID == 0) ID = Site.Add(this);
        }

        public static IEnumerable<Provider> GetProviders() => Site.List<Provider>().ToList();
    }
}
