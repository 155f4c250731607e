// Stand-in for the Dynamicweb platform's API: add-in attributes, parameters, editors and notifications.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Dynamicweb.Extensibility.AddIns
{
    [AttributeUsage(AttributeTargets.Class)] public class AddInNameAttribute : Attribute { public AddInNameAttribute(string name) { Name = name; } public string Name { get; } }
    /// <summary>
    /// The label, description, ignore, target, grouping, group and order attributes here throw
    /// their argument away and expose no property; the platform's attributes keep the value so the
    /// add-in editor can read it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)] public class AddInLabelAttribute : Attribute { public AddInLabelAttribute(string label) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddInDescriptionAttribute : Attribute { public AddInDescriptionAttribute(string description) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddInIgnoreAttribute : Attribute { public AddInIgnoreAttribute(bool ignore) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddInTargetAttribute : Attribute { public AddInTargetAttribute(string target) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddInUseParameterGroupingAttribute : Attribute { public AddInUseParameterGroupingAttribute(bool use) { } }
    [AttributeUsage(AttributeTargets.Property)] public class AddInParameterGroupAttribute : Attribute { public AddInParameterGroupAttribute(string group) { } }
    [AttributeUsage(AttributeTargets.Property)] public class AddInParameterOrderAttribute : Attribute { public AddInParameterOrderAttribute(int order) { } }

    [AttributeUsage(AttributeTargets.Property)]
    public class AddInParameterAttribute : Attribute
    {
        public AddInParameterAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AddInParameterEditorAttribute : Attribute
    {
        public AddInParameterEditorAttribute(Type editor, string options) { }
        public AddInParameterEditorAttribute(string editorType, string options) { }
    }

    /// <summary>An add-in whose [AddInParameter] properties are read from and written to parameter XML.</summary>
    public class ConfigurableAddIn
    {
        private PropertyInfo[] Parameters => GetType().GetProperties().Where(p => p.GetCustomAttribute<AddInParameterAttribute>() != null).ToArray();

        public void LoadParametersFromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return;
            foreach (var parameter in XElement.Parse(xml).Elements("Parameter"))
            {
                var property = Parameters.FirstOrDefault(p => p.GetCustomAttribute<AddInParameterAttribute>().Name == (string)parameter.Attribute("name"));
                if (property != null && property.CanWrite)
                {
                    property.SetValue(this, ConvertValue((string)parameter.Attribute("value"), property.PropertyType));
                }
            }
        }

        public string GetParametersToXml()
        {
            var type = GetType().FullName;
            return new XElement("Parameters", new XAttribute("addin", type),
                Parameters.Select(p => new XElement("Parameter", new XAttribute("addin", type),
                    new XAttribute("name", p.GetCustomAttribute<AddInParameterAttribute>().Name),
                    new XAttribute("value", Core.Converter.ToString(p.GetValue(this)))))).ToString();
        }

        private static object ConvertValue(string value, Type type)
        {
            if (type == typeof(string)) return value;
            if (type == typeof(bool)) return Core.Converter.ToBoolean(value);
            if (type == typeof(int)) return Core.Converter.ToInt32(value);
            if (type == typeof(DateTime)) return Core.Converter.ToDateTime(value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    public static class AddInManager
    {
        public static object CreateAddInInstance(Type type) => Activator.CreateInstance(type);
    }
}

namespace Dynamicweb.Extensibility.Editors
{
    public interface IDropDownOptions { Hashtable GetOptions(string name); }
    public class TextParameterEditor { }
    public class DropDownParameterEditor { }
    public class YesNoParameterEditor { }
    public class IntegerNumberParameterEditor { }
    public class DateTimeParameterEditor { }
    public class UserGroupParameterEditor { }
    public class FolderSelectEditor { }
}

namespace Dynamicweb.Extensibility.Notifications
{
    /// <summary>The platform calls OnNotify on the subscriber whose [Subscribe] names the notification.</summary>
    public class NotificationSubscriber
    {
        public virtual void OnNotify(string notification, NotificationArgs args) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class SubscribeAttribute : Attribute
    {
        public SubscribeAttribute(string notification) { Notification = notification; }
        public string Notification { get; }
    }

    public class NotificationArgs { }
}
