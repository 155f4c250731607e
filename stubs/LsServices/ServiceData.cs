// Part of the back-office services' replacement: the data file, loaded once and changed in memory by the services.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace LsServices
{
    public class ServiceData
    {
        /// <summary>A blank date as the back office stores it (the lowest SQL date).</summary>
        public static readonly DateTime BlankDate = new DateTime(1753, 1, 1);

        public ServiceData(string file)
        {
            Document = XDocument.Load(file);
        }

        /// <summary>The whole data set; the services lock it while they read or change it.</summary>
        public XDocument Document { get; }

        public XElement Retail => Document.Root.Element("retail");

        public XElement Activity => Document.Root.Element("activity");

        /// <summary>
        /// A record as a data contract: attributes give the simple members (names compared without case), child
        /// elements named like a member give its object or, repeated, its array items. Absent dates are blank.
        /// </summary>
        public static T Read<T>(XElement record) => (T)Read(typeof(T), record);

        public static object Read(Type type, XElement record)
        {
            if (type == typeof(string))
            {
                return record.Value;
            }
            var result = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties().Where(p => p.CanWrite))
            {
                var name = property.Name;
                var attribute = record.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
                var children = record.Elements().Where(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
                var t = property.PropertyType;
                if (t.IsArray)
                {
                    var items = children.Select(c => Read(t.GetElementType(), c)).ToArray();
                    var array = Array.CreateInstance(t.GetElementType(), items.Length);
                    Array.Copy(items, array, items.Length);
                    property.SetValue(result, array);
                }
                else if (IsSimple(t))
                {
                    if (attribute != null)
                    {
                        property.SetValue(result, t.IsEnum ? Enum.Parse(t, attribute.Value, true) : Convert.ChangeType(attribute.Value, t, CultureInfo.InvariantCulture));
                    }
                    else if (t == typeof(DateTime))
                    {
                        property.SetValue(result, BlankDate);
                    }
                }
                else if (children.Any())
                {
                    property.SetValue(result, Read(t, children.First()));
                }
            }
            return result;
        }

        /// <summary>A data contract as a record, the reverse of Read; null members are left out.</summary>
        public static XElement Write(object value, string name)
        {
            var record = new XElement(name);
            if (value is string)
            {
                record.Value = (string)value;
                return record;
            }
            foreach (var property in value.GetType().GetProperties())
            {
                var v = property.GetValue(value);
                var member = char.ToLowerInvariant(property.Name[0]) + property.Name.Substring(1);
                if (v == null)
                {
                    continue;
                }
                if (v is Array)
                {
                    record.Add(((Array)v).Cast<object>().Select(i => Write(i, member)));
                }
                else if (IsSimple(property.PropertyType))
                {
                    record.SetAttributeValue(member, v is DateTime ? ((DateTime)v).ToString("s") : Convert.ToString(v, CultureInfo.InvariantCulture));
                }
                else
                {
                    record.Add(Write(v, member));
                }
            }
            return record;
        }

        private static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime);
    }
}
