// Part of the back-office services' replacement: the activity booking service. Its data is the <activity>
// section: locations, activity types, products (type, location, price) with time slots and their capacity,
// clients and bookings. Availability is a slot's capacity less the quantity booked on it.
using System;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using SeldaBex.LsActivity;

namespace LsServices
{
    [ServiceContract(Name = "Activity_Port", Namespace = "urn:microsoft-dynamics-schemas/codeunit/Activity")]
    public interface IActivityService
    {
        [OperationContract(Action = "urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityLocations", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        UploadActivityLocations_Result UploadActivityLocations(UploadActivityLocations request);

        [OperationContract(Action = "urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityTypes", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        UploadActivityTypes_Result UploadActivityTypes(UploadActivityTypes request);

        [OperationContract(Action = "urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityProducts", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        UploadActivityProducts_Result UploadActivityProducts(UploadActivityProducts request);

        [OperationContract(Action = "urn:microsoft-dynamics-schemas/codeunit/Activity:UploadClientBookings", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        UploadClientBookings_Result UploadClientBookings(UploadClientBookings request);

        [OperationContract(Action = "urn:microsoft-dynamics-schemas/codeunit/Activity:GetAvailability", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetAvailability_Result GetAvailability(GetAvailability request);

        [OperationContract(Action = "urn:microsoft-dynamics-schemas/codeunit/Activity:ConfirmActivity", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        ConfirmActivity_Result ConfirmActivity(ConfirmActivity request);

        [OperationContract(Action = "urn:microsoft-dynamics-schemas/codeunit/Activity:CancelActivity", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        CancelActivity_Result CancelActivity(CancelActivity request);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ActivityService : IActivityService
    {
        private readonly ServiceData data;

        public ActivityService(ServiceData data) { this.data = data; }

        private XElement Activity => data.Activity;

        public UploadActivityLocations_Result UploadActivityLocations(UploadActivityLocations request)
        {
            lock (data.Document)
            {
                return new UploadActivityLocations_Result(new ActivityUploadLocations
                {
                    ActivityLocations = Activity.Elements("location").Select(l => new ActivityLocations { Code = (string)l.Attribute("code"), Description = (string)l.Attribute("description"), RetailStore = (string)l.Attribute("retailStore") }).ToArray()
                });
            }
        }

        public UploadActivityTypes_Result UploadActivityTypes(UploadActivityTypes request)
        {
            lock (data.Document)
            {
                return new UploadActivityTypes_Result(new ActivityUploadTypes
                {
                    ActivityTypes = Activity.Elements("type").Select(t => new ActivityTypes { ActivityCode = (string)t.Attribute("code"), Description = (string)t.Attribute("description") }).ToArray()
                });
            }
        }

        public UploadActivityProducts_Result UploadActivityProducts(UploadActivityProducts request)
        {
            lock (data.Document)
            {
                return new UploadActivityProducts_Result(new ActivityUploadProducts
                {
                    ActivityProducts = Activity.Elements("product").Select(p => new ActivityProducts { ProductNo = (string)p.Attribute("no"), ActivityType = (string)p.Attribute("type") }).ToArray()
                });
            }
        }

        /// <summary>The client's bookings in the order they were made.</summary>
        public UploadClientBookings_Result UploadClientBookings(UploadClientBookings request)
        {
            lock (data.Document)
            {
                return new UploadClientBookings_Result(new ActivityUploadReservations
                {
                    Activities = Activity.Elements("booking").Where(b => (string)b.Attribute("client") == request.clientNo)
                        .Select(b => new Activities { DateFrom = Date(b), TimeFrom = Date(b) + Time(b) }).ToArray()
                });
            }
        }

        /// <summary>The product's slots on the day (at the location, when one is given), each with its free places.</summary>
        public GetAvailability_Result GetAvailability(GetAvailability request)
        {
            lock (data.Document)
            {
                var product = Product(request.productNo);
                if (product == null)
                {
                    return new GetAvailability_Result(false, $"Activity product {request.productNo} does not exist", null);
                }
                var slots = product.Elements("slot").Where(s => Date(s) == request.activityDate.Date && AtLocation(product, request.locationNo));
                return new GetAvailability_Result(true, string.Empty, new ActivityAvailabilityResponse
                {
                    AvailabilityWork = slots.Select(s => new AvailabilityWork
                    {
                        ProductNo = (string)product.Attribute("no"),
                        AvailDate = Date(s),
                        WeekDay = Date(s).DayOfWeek.ToString(),
                        AvailTime = Date(s) + Time(s),
                        Availability = (int)Free(product, s),
                        TimeCaption = (string)s.Attribute("time"),
                        Location = (string)product.Attribute("location"),
                        Price = (decimal)product.Attribute("price"),
                        PriceCurrency = new[] { Currency(product) },
                    }).ToArray()
                });
            }
        }

        /// <summary>Books places on a slot; what goes wrong is told in the error string.</summary>
        public ConfirmActivity_Result ConfirmActivity(ConfirmActivity request)
        {
            lock (data.Document)
            {
                var product = Product(request.productNo);
                var slot = product?.Elements("slot").FirstOrDefault(s => Date(s) == request.activityDate.Date && Time(s) == new TimeSpan(request.activityTime.Hour, request.activityTime.Minute, 0) && AtLocation(product, request.locationNo));
                var error = product == null ? $"Activity product {request.productNo} does not exist"
                    : !Activity.Elements("client").Any(c => (string)c.Attribute("no") == request.clientID) ? $"Client {request.clientID} does not exist"
                    : slot == null ? $"{request.productNo} has no time slot at {request.activityDate:yyyy-MM-dd} {request.activityTime:HH:mm}"
                    : Free(product, slot) < request.setQuantity ? $"Only {Free(product, slot)} places are left at {request.activityDate:yyyy-MM-dd} {request.activityTime:HH:mm}"
                    : null;
                if (error != null)
                {
                    return new ConfirmActivity_Result(false, string.Empty, error, 0, 0, 0, string.Empty, string.Empty);
                }
                var number = Activity.Elements("booking").Select(b => int.Parse(((string)b.Attribute("no")).Substring(3))).DefaultIfEmpty().Max() + 1;
                var price = (decimal)product.Attribute("price");
                var booking = new XElement("booking", new XAttribute("no", $"ACT{number:D5}"), new XAttribute("ref", $"BK{number:D5}"),
                    new XAttribute("client", request.clientID), new XAttribute("product", request.productNo), new XAttribute("date", slot.Attribute("date").Value),
                    new XAttribute("time", slot.Attribute("time").Value), new XAttribute("quantity", request.setQuantity), new XAttribute("people", request.setNoOfPeople),
                    new XAttribute("price", price), new XAttribute("paid", request.paid), new XAttribute("comment", request.optionalComment ?? string.Empty));
                Activity.Add(booking);
                return new ConfirmActivity_Result(true, (string)booking.Attribute("no"), string.Empty, price, 0, price * request.setQuantity, Currency(product), (string)booking.Attribute("ref"));
            }
        }

        /// <summary>Removes the client's booking, freeing its places, and tells what it was.</summary>
        public CancelActivity_Result CancelActivity(CancelActivity request)
        {
            lock (data.Document)
            {
                var booking = Activity.Elements("booking").FirstOrDefault(b => (string)b.Attribute("no") == request.activityNo && (string)b.Attribute("client") == request.clientNo);
                if (booking == null)
                {
                    return new CancelActivity_Result(false, $"Client {request.clientNo} has no booking {request.activityNo}", string.Empty, 0, 0, 0, 0, string.Empty, string.Empty);
                }
                booking.Remove();
                var price = (decimal)booking.Attribute("price");
                var quantity = (decimal)booking.Attribute("quantity");
                return new CancelActivity_Result(true, string.Empty, (string)booking.Attribute("product"), price, quantity, 0, price * quantity,
                    Currency(Product((string)booking.Attribute("product"))), (string)booking.Attribute("ref"));
            }
        }

        private XElement Product(string no) => Activity.Elements("product").FirstOrDefault(p => (string)p.Attribute("no") == no);

        private static bool AtLocation(XElement product, string locationNo) => string.IsNullOrEmpty(locationNo) || (string)product.Attribute("location") == locationNo;

        private string Currency(XElement product) => (string)product?.Attribute("currency") ?? (string)Activity.Attribute("currency");

        private decimal Free(XElement product, XElement slot) => (decimal)slot.Attribute("capacity") - Activity.Elements("booking")
            .Where(b => (string)b.Attribute("product") == (string)product.Attribute("no") && Date(b) == Date(slot) && Time(b) == Time(slot)).Sum(b => (decimal)b.Attribute("quantity"));

        private static DateTime Date(XElement e) => DateTime.ParseExact((string)e.Attribute("date"), "yyyy-MM-dd", CultureInfo.InvariantCulture);

        private static TimeSpan Time(XElement e) => TimeSpan.ParseExact((string)e.Attribute("time"), @"hh\:mm", CultureInfo.InvariantCulture);
    }
}
