/*
 * Static helpers shared by the integration. They read settings through ConfigurationHandler,
 * caching several of them in Dynamicweb application state. They pass those settings to ApiHandler
 * for stock, store, password and LS activity calls. They also work with Dynamicweb orders, carts
 * and users. Shop selection is resolved from the session first, then the cart's order fields, then
 * the configured default store. The cached setting getters skip caching when there is no
 * Dynamicweb context, but they still return the value read from settings.
 */
using Dynamicweb.Data;
using Dynamicweb.Ecommerce.Cart;
using Dynamicweb.Ecommerce.International;
using Dynamicweb.Ecommerce.Orders;
using Dynamicweb.Ecommerce.Prices;
using Dynamicweb.Ecommerce.Products;
using SeldaBex.EcommerceService;
using SeldaBex.LsActivity;
using SeldaBex.DTO;
using Order = Dynamicweb.Ecommerce.Orders.Order;
using OrderLine = Dynamicweb.Ecommerce.Orders.OrderLine;
using Reservation = SeldaBex.DTO.Reservation;
using SeldaBex.Logging;
using Dynamicweb.Security.UserManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using Dynamicweb.Ecommerce.Common;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using Dynamicweb.Core;

namespace SeldaBex
{
    public class Helpers
    {
        /// <summary>
        /// Example: product Id PROD1, VariantId V2 and LanguageId LANG1 give PROD1.V2.LANG1. An
        /// empty variant leaves two dots in a row.
        /// </summary>
        public static string ProductIdentifier(Product product)
        {
            return string.Format("{0}.{1}.{2}", product.Id, product.VariantId, product.LanguageId);
        }

        /// <summary>
        /// Sets the value on every custom field named exactly PointsBalance. If the user has no
        /// such field, nothing changes. Nothing here saves the user.
        /// </summary>
        public static void SetPointBalance(User currentUser, long pointBalance)
        {
            foreach (CustomFieldValue customFieldValue in currentUser.CustomFieldValues)
            {
                if (customFieldValue.CustomField.Name == "PointsBalance")
                {
                    customFieldValue.Value = pointBalance;
                }
            }
        }

        /// <summary>
        /// The identifier changes whenever a line is added or removed, or a line's quantity,
        /// product or variant changes. Example: order ORDER1 with one line L1 of quantity 2 for
        /// product P5, variant V1 gives ORDER1.L1.2.P5.V1.
        /// </summary>
        public static string OrderIdentifier(Order order)
        {
            string identifier = order.Id;

            foreach (OrderLine orderline in order.OrderLines)
            {
                 identifier += string.Format(".{0}.{1}.{2}.{3}", orderline.Id, orderline.Quantity, orderline.ProductId, orderline.ProductVariantId);                
            }
            return identifier;
        }

        #region WebService calls helper methods

        /// <summary>
        /// Unlike AddChildXmlNodeToProductList, the child element is always named column, and the
        /// given name goes into its columnName attribute.
        /// </summary>
        public static void AddChildXmlNodeToCart(XmlDocument xDoc, XmlElement parent,string nodeName, string nodeValue)
        {
            XmlElement child = xDoc.CreateElement("column");
            child.SetAttribute("columnName", nodeName);
            child.InnerText = nodeValue;
            parent.AppendChild(child);
        }

        internal static string GetLoyaltyClubGroup()
        {
            // A missing settings file, section or key all give an empty string here rather than
            // null.
            var groupName = GetConfigValue("MelriVik", "LoyaltyClubGroup");
            if (String.IsNullOrEmpty(groupName))
                return "";
            return groupName;
        }

        public static void AddChildXmlNodeToProductList(XmlDocument xDoc, XmlElement parent, string nodeName, string nodeValue)
        {
            XmlElement child = xDoc.CreateElement(nodeName);
            child.InnerText = nodeValue;
            parent.AppendChild(child);
        }

        /// <summary>
        /// Parsing ignores case, so "red" matches a member named Red. Null or empty input, and any
        /// parse failure, return defaultValue instead of throwing.
        /// </summary>
        public static T GetEnumValueFromString<T>(string input, T defaultValue)
        {
            if (String.IsNullOrEmpty(input))
                return defaultValue;
            T returnValue;
            try
            {
                returnValue = (T)Enum.Parse(typeof(T), input, true);
            }
            catch (System.Exception)
            {
                return defaultValue;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns null when the settings file, the section or the key is missing. Other exceptions
        /// from GetConfig propagate, such as a parse error from a malformed file.
        /// </summary>
        public static string GetConfigValue(string configPath, string key)
        {
            string configValue = null;
            try
            {
                Dictionary<string, string> config = ConfigurationHandler.GetConfig(configPath);
                if (config != null && config.ContainsKey(key))
                    configValue = config[key];
            }
            catch (FileNotFoundException)
            {
                //do nothing will use retail settings
            }
            return configValue;
        }

        public static string GetUrl()
        {
            return GetConfigValue("MelriVik", "MelriVikUrl");
        }

        public static string GetStore()
        {
            // The value is cached in application state after the first read, and later changes to
            // the setting are not seen until ResetSettings removes the entry. An empty or missing
            // cached value makes every call read the settings again.
            string store = (string)Dynamicweb.Context.Current?.Application?["MelriVikWebShopStore"];
            if (string.IsNullOrEmpty(store))
            {
                store = GetConfigValue("MelriVik", "MelriVikStore");
                if (Dynamicweb.Context.Current?.Application != null)
                {
                    Dynamicweb.Context.Current.Application["MelriVikWebShopStore"] = store;
                }
            }
            return store;
        }

        public static string GetServiceClientUserName()
        {
            // Follows the same cache-then-settings pattern as GetStore. ResetSettings does not
            // remove this entry.
            string userName = (string)Dynamicweb.Context.Current?.Application?["MelriVikServiceClientUserName"];
            if (string.IsNullOrEmpty(userName))
            {
                userName = GetConfigValue("MelriVik", "MelriVikServiceClientUserName");
                if (Dynamicweb.Context.Current?.Application != null)
                {
                    Dynamicweb.Context.Current.Application["MelriVikServiceClientUserName"] = userName;
                }
            }
            return userName;
        }

        public static string GetServiceClientPassword()
        {
            // Cached under its own application key in the same way. ResetSettings leaves this
            // entry in place as well.
            string password = (string)Dynamicweb.Context.Current?.Application?["MelriVikServiceClientPassword"];
            if (string.IsNullOrEmpty(password))
            {
                password = GetConfigValue("MelriVik", "MelriVikServiceClientPassword");
                if (Dynamicweb.Context.Current?.Application != null)
                {
                    Dynamicweb.Context.Current.Application["MelriVikServiceClientPassword"] = password;
                }
            }
            return password;
        }

        public static string GetDestinationShop()
        {
            // Cached like GetStore, and also cleared by ResetSettings.
            string destinationShop = (string)Dynamicweb.Context.Current?.Application?["MelriVikDestinationShop"];
            if (string.IsNullOrEmpty(destinationShop))
            {
                destinationShop = GetConfigValue("MelriVik", "MelriVikDestinationShop");
                if (Dynamicweb.Context.Current?.Application != null)
                {
                    Dynamicweb.Context.Current.Application["MelriVikDestinationShop"] = destinationShop;
                }
            }
            return destinationShop;
        }
        /// <summary>
        /// Resets the settings, this is needed when changing the MelriVikWebShopStore or MelriVikDestinationShop
        /// </summary>
        public static void ResetSettings()
        {
            // Only the store and destination-shop entries are removed. The next call to GetStore
            // or GetDestinationShop then reads them again from the settings file.
            if (Dynamicweb.Context.Current?.Application != null)
            {
                Dynamicweb.Context.Current.Application.Remove("MelriVikWebShopStore");
                Dynamicweb.Context.Current.Application.Remove("MelriVikDestinationShop");
            }
        }

        public static bool UseCaptureFromMelriVik
        {
            get 
            {
                // This property and the one below read the settings file on every access; neither
                // is cached in application state.
                return Converter.ToBoolean(GetConfigValue("MelriVik", "UseCaptureFromMelriVik"));
            }
        }

        public static int PreArrovedValidDaysNumber
        {
            get
            {
                return Converter.ToInt32(GetConfigValue("MelriVik", "PreArrovedValidDaysNumber"));
            }
        }
        public static string GetLSActivityUrl()
        {
            return GetConfigValue("LsActivity", "LsActivityUrl");
        }
        /// <summary>
        /// this will allow you to set anon name . if not then it will return ta default value as Anonymous
        /// </summary>
        public static string AnonymousCustomerName
        {
            get
            {
                // Whitespace-only values count as unset here, unlike the IsNullOrEmpty checks in
                // the cached getters.
                string anonName = GetConfigValue("MelriVik", "AnonymousCustomerName");
                if(string.IsNullOrWhiteSpace(anonName))
                {
                    anonName = "Anonymous";
                }
                return anonName;
            }
        }

        public static string GetLSActivityUsername()
        {
            return GetConfigValue("LsActivity", "LsActivityUsername");
        }

        public static string GetLSActivityPassword()
        {
            return GetConfigValue("LsActivity", "LsActivityPassword");
        }

        public static string GetLSActivityDomain()
        { 
            return GetConfigValue("LsActivity", "LsActivityDomain");
        }


        public static Dictionary<string,decimal> GetStockStatusForProduct(string productNumber)
        { 
            // productNumber is either "item" or "item,variant". "1234,V1" gives item 1234 and
            // variant V1. "1234", or any string with three or more parts, gives a null variant and
            // uses only the first part as the item.
            var arr = productNumber.Split(',');
            var itemNumber = arr[0];
            var variantId = arr.Count() == 2 ? arr[1] : null;

            // A null store id is passed here; the overload below passes a given store instead.
            Dictionary<string, decimal> dictionaryOfStockStatus = ApiHandler.GetStock(null,itemNumber, variantId, GetUrl());
           

            return dictionaryOfStockStatus;
        }

        public static Dictionary<string,decimal> GetStockStatusForProduct(string productNumber, string storeId)
        {
            var arr = productNumber.Split(',');
            string itemNumber = arr[0];
            string variantId = arr.Count()  == 2 ? arr[1] : null;
            Dictionary<string, decimal> dictionaryOfStockStatus;
            dictionaryOfStockStatus = ApiHandler.GetStock(storeId, itemNumber, variantId, GetUrl());


            return dictionaryOfStockStatus;
        }

        /// <summary>
        /// method to get location data from LS
        /// </summary>
        /// <returns>A Activity Locations object that contains all District ,Locactions with Contact Info</returns>
        public static ActivityLocations[] GetActivityLocations()
        {
            // Every LS activity call passes the same four settings, read fresh from the LsActivity
            // section: URL, user name, password and domain.
            ActivityLocations[] activityLocations = ApiHandler.GetActivityLocations(GetLSActivityUrl(),GetLSActivityUsername(),GetLSActivityPassword(),GetLSActivityDomain());
            return activityLocations;
        }

        /// <summary>
        /// method to get Activity data from LS
        /// </summary>
        /// <returns> a Activity Product Object that contains details of an Activity</returns>
        public static ActivityProducts[] GetActivityProducts()
        {
            ActivityProducts[] activityProducts = ApiHandler.GetActivityProducts(GetLSActivityUrl(),GetLSActivityUsername(),GetLSActivityPassword(),GetLSActivityDomain());
            return activityProducts;
        }

        /// <summary>
        /// Method to get respective Activities by Type at a time
        /// </summary>
        /// <param name="type"></param>
        /// <returns>Activity List.</returns>
        public static IEnumerable<ActivityProducts> GetActivityProductsByType(string type)
        {
            // Fetches all activity products, then keeps those whose ActivityType matches exactly
            // and case-sensitively. The service call runs now, but the filter runs each time the
            // result is enumerated.
            IEnumerable<ActivityProducts> activityProducts = ApiHandler.GetActivityProducts(GetLSActivityUrl(), GetLSActivityUsername(), GetLSActivityPassword(), GetLSActivityDomain()).Where(x=>x.ActivityType== type);
            return activityProducts;
        }
        
        /// <summary>
        /// method to get activity type
        /// </summary>
        /// <returns>fetch a list of Activity type </returns>
        public static ActivityTypes[] GetActivityTypes()
        {
            ActivityTypes[] activityTypes = ApiHandler.GetActivityTypes(GetLSActivityUrl(),GetLSActivityUsername(),GetLSActivityPassword(),GetLSActivityDomain());
            return activityTypes;
        }

        /// <summary>
        /// method to get Activity reservation
        /// </summary>
        /// <param name="clientNo"></param>
        /// <returns>A list of Activity reservations along activities objects</returns>
        public static IEnumerable<Activities> GetReservations(string clientNo)
        {
            IEnumerable<Activities> activityReservations = ApiHandler.GetReservations(GetLSActivityUrl(), GetLSActivityUsername(), GetLSActivityPassword(), GetLSActivityDomain(),clientNo);
            return activityReservations;
        }

        public static AvailabilityWork[] GetActivityAvailability(string locationNo, string productNo, DateTime activityDate,string clientNo,string optionalResource)
        {
            // This single-product overload returns an array. The overload below queries several
            // product numbers in one call and returns a list.
            var availabilityWork = ApiHandler.QueryAvailability(GetLSActivityUrl(), GetLSActivityUsername(), GetLSActivityPassword(), GetLSActivityDomain(), locationNo, productNo, activityDate, clientNo, optionalResource);
            return availabilityWork;
        }

        public static List<AvailabilityWork> GetActivityAvailability(string locationNo, string[] productNos, DateTime activityDate, string clientNo, string optionalResource)
        {
            var availabilityWork = ApiHandler.QueryAvailabilityForMultipleProducts(GetLSActivityUrl(), GetLSActivityUsername(), GetLSActivityPassword(), GetLSActivityDomain(), locationNo, productNos, activityDate, clientNo, optionalResource);
            return availabilityWork;
        }


        /// <summary>
        /// method to make a Reservation of a activity
        /// </summary>
        /// <param name="locationNo"></param>
        /// <param name="productNo"></param>
        /// <param name="activityDate"></param>
        /// <param name="activityTime"></param>
        /// <param name="clientNo"></param>
        /// <param name="optionalResource"></param>
        /// <param name="optionalComment"></param>
        /// <param name="quantity"></param>
        /// <param name="numberOfPeople"></param>
        /// <param name="paid"></param>
        /// <returns></returns>
        public static Reservation MakeReservation(string locationNo ,string productNo,DateTime activityDate,DateTime activityTime,string clientNo,string optionalResource,string optionalComment,decimal quantity,decimal numberOfPeople,bool paid)
        {
            // The caller's arguments are passed through unchanged, after the four connection
            // settings.
            Reservation response = ApiHandler.MakeReservation(GetLSActivityUrl(), GetLSActivityUsername(), GetLSActivityPassword(), GetLSActivityDomain(),locationNo,productNo, activityDate,activityTime,clientNo,optionalResource,optionalComment,quantity,numberOfPeople,paid);
            return response;
        }

        /// <summary>
        /// method to cancel a reservation
        /// </summary>
        /// <param name="clientNo"></param>
        /// <param name="activityNo"></param>
        /// <returns></returns>
        public static Cancellation CancelReservation(string clientNo,string activityNo)
        {
            // ApiHandler takes activityNo before clientNo, the reverse of this method's parameter
            // order.
            Cancellation cancelReservation= ApiHandler.CancelReservation(GetLSActivityUrl(), GetLSActivityUsername(), GetLSActivityPassword(), GetLSActivityDomain(), activityNo, clientNo);
            return cancelReservation;
        }

        public static string GetRecoveryToken(string userNameOrEmail)
        {
            // Starts empty, so a failed request (which is logged rather than thrown) returns an
            // empty string.
            string token = "";
            try
            {
                token = ApiHandler.RequestPasswordreset(userNameOrEmail, GetUrl());
            }
            catch (Exception ex)
            {
                Logger.Instance.Log(ErrorLevel.ResponseError, "no password recovery token generated for user \"" + userNameOrEmail + "\". Error: " + ex.Message);
            }
            return token;
        }

        public static bool ResetPassword(string username, string token, string newPassword)
        {
            // The token is passed before the user name in the ApiHandler call.
            return ApiHandler.ResetPassword(token, username, newPassword, GetUrl());
        }

        public static bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            return ApiHandler.ChangePassword(username, oldPassword, newPassword, GetUrl());
        }

        /// <summary>
        /// Writes one table element with an item per dictionary, and each entry becomes a column.
        /// Null or DBNull values get isNull="true" and no text. Example: table T with the row {A=1,
        /// B=null} gives table tableName=T, holding item table=T, holding column A with text 1 and
        /// column B with isNull=true.
        /// </summary>
        public static void WrapInXml(string tableName, List<Dictionary<string, object>> table, XmlWriter xml)
        {
            xml.WriteStartElement("table");
            xml.WriteAttributeString("tableName", tableName);

            foreach (Dictionary<string, object> item in table)
            {
                xml.WriteStartElement("item");
                xml.WriteAttributeString("table", tableName);

                foreach (var pair in item)
                {
                    if (pair.Value != DBNull.Value && pair.Value != null)
                    {
                        xml.WriteStartElement("column");
                        xml.WriteAttributeString("columnName", pair.Key);
                        // WriteValue writes the object's XML-typed text form, so values such as
                        // dates follow XML Schema formatting.
                        xml.WriteValue(pair.Value);
                        xml.WriteEndElement();
                    }
                    else
                    {
                        xml.WriteStartElement("column");
                        xml.WriteAttributeString("columnName", pair.Key);
                        xml.WriteAttributeString("isNull", "true");
                        xml.WriteEndElement();
                    }
                }

                xml.WriteEndElement();
            }
            xml.WriteEndElement();
        }

        public static string SerializeObject<T>(T toSerialize)
        {
            // Uses the runtime type rather than T, so a derived object is serialized with its own
            // members. A null argument throws at GetType.
            XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }

        #endregion

        #region Orders

        public static Order GetOrderByIntegrationId(string orderIntegrationId)
        {
            // Returns the first order whose OrderIntegrationOrderId matches, or null when no row
            // does.
            using (IDataReader reader = Database.CreateDataReader(CommandBuilder.Create("SELECT TOP(1) * FROM [EcomOrders] WHERE [OrderIntegrationOrderId] = {0}; ",
                Database.SqlEscapeInjection(orderIntegrationId, true))))
            {
                if (reader.Read())
                {
                    return new Order(reader);
                }
            }
            return null;
        }


        /// <summary>
        /// Gets the shop identifier from the cart.
        /// </summary>
        /// <returns></returns>
        public static string GetSelectedShopId()
        {
            // The session value wins. If there is none, the shop is taken from the current cart's
            // order fields, and the result is null when neither has one.
            string selectedShopId = (string)Dynamicweb.Context.Current?.Session?["SelectedShopId"];
            if (string.IsNullOrEmpty(selectedShopId))
            {
                selectedShopId = GetShopFromOrder(Context.Cart);
            }
            return selectedShopId;
        }

        public static string GetSelectedShopDescription()
        {
            string selectedShopId = GetSelectedShopId();
            if (!string.IsNullOrEmpty(selectedShopId))
            {
                // Looks the id up in the application-cached store list, ignoring case. Returns
                // null when no shop is selected or the id is not in the list.
                var store = GetStore(selectedShopId);
                if (store != null)
                {
                    return store.Description;
                }
            }
            return null;
        }

        private static void LoadStores()
        {
            // Fetched once per application and kept in state. If the fetch returns null, the entry
            // stays null and the next call fetches again.
            if (Dynamicweb.Context.Current?.Application != null && Dynamicweb.Context.Current.Application["LsStores"] == null)
            {
                Dynamicweb.Context.Current.Application["LsStores"] = ApiHandler.GetStores(Helpers.GetUrl());
            }
        }

        private static Store GetStore(string id)
        {
            if (Dynamicweb.Context.Current?.Application != null)
            {
                LoadStores();
                // The cached object is cast to List<Store>, so the LsStores entry must hold that
                // type.
                var stores = (List<Store>)Dynamicweb.Context.Current.Application["LsStores"];
                if (stores != null)
                {
                    return stores.FirstOrDefault(s => string.Equals(s.Id, id, StringComparison.OrdinalIgnoreCase));
                }
            }
            return null;
        }

        public static void SetSelectedShopId(string shopId)
        {
            // Without a session, the selection is not stored, and later reads fall back to the
            // cart.
            if (Dynamicweb.Context.Current?.Session != null)
                Dynamicweb.Context.Current.Session["SelectedShopId"] = shopId;
        }

        public static void ClearShopSelection()
        {
            if (Dynamicweb.Context.Current?.Session != null)
            {
                Dynamicweb.Context.Current.Session.Remove("SelectedShopId");
            }
        }

        /// <summary>
        /// Resolution order is session, then the cart's order fields, then the default store from
        /// settings. So a cart with a ClickAndCollectStore value overrides the configured default.
        /// </summary>
        public static string CurrentShop
        {
            get
            {
                // Get from session
                string currentShop = GetSelectedShopId();
                if (string.IsNullOrEmpty(currentShop))
                {
                    // Get from cart
                    currentShop = Helpers.GetShopFromOrder(Context.Cart);
                    if(string.IsNullOrEmpty(currentShop))
                    {
                        // Get default shop from settings
                        currentShop = Helpers.GetStore();
                    }
                }

                return currentShop;
            }
        }

        internal static string GetShopFromOrder(Order order)
        {
            if (order != null)
            {
                // ClickAndCollectStore is checked before ShipFromLocalStore. A field counts only
                // if it is present, not DBNull, and non-empty. Example: ClickAndCollectStore empty
                // and ShipFromLocalStore S12 returns S12.
                var orderOrderFieldValue = order.OrderFieldValues.FirstOrDefault(ofv => ofv.OrderField?.SystemName == "ClickAndCollectStore");
                if (orderOrderFieldValue != null && orderOrderFieldValue.Value != DBNull.Value && !string.IsNullOrEmpty((string)orderOrderFieldValue?.Value))
                {
                    return (string)orderOrderFieldValue.Value;
                }
                orderOrderFieldValue = order.OrderFieldValues.FirstOrDefault(ofv => ofv.OrderField?.SystemName == "ShipFromLocalStore");
                if (orderOrderFieldValue != null && orderOrderFieldValue.Value != DBNull.Value && !string.IsNullOrEmpty((string)orderOrderFieldValue?.Value))
                {
                    return (string)orderOrderFieldValue.Value;
                }
            }
            return null;
        }

        public static bool? IsWebShopCart => IsWebShopOrder(Context.Cart);

        /// <summary>
        /// True when GetShopFromOrder finds no store, false when it finds one, and null when the
        /// order is null.
        /// </summary>
        public static bool? IsWebShopOrder(Order order)
        {
            if (order != null)
            {
                var shop = GetShopFromOrder(order);
                return string.IsNullOrEmpty(shop);
            }
            return null;
        }

        /// <summary>
        /// Does nothing unless the order already has a field definition with this system name. If
        /// it does, this updates the existing value or adds a new OrderFieldValue. Nothing here
        /// saves the order.
        /// </summary>
        internal static void SetOrderFieldValue(Order order, string fieldSystemName, string value)
        {
            if (order != null)
            {
                var orderField = order.OrderFields.FirstOrDefault(f => f.SystemName == fieldSystemName);
                if (orderField != null)
                {
                    var orderOrderFieldValue = order.OrderFieldValues.FirstOrDefault(ofv => ofv.OrderField?.SystemName == fieldSystemName);

                    // modify existing
                    if (orderOrderFieldValue != null)
                    {
                        orderOrderFieldValue.Value = value;
                    }

                    // create new
                    else
                    {
                        orderOrderFieldValue = new OrderFieldValue(orderField, value);
                        order.OrderFieldValues.Add(orderOrderFieldValue);
                    }
                }
            }
        }

        #endregion
    }
}
