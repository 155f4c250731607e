// Part of the back-office services' replacement: the retail eCommerce service (contract IUCService), only the operations
// the project calls. Every operation works on the <retail> section of the data file and on what earlier calls changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using SeldaBex.EcommerceService;

namespace LsServices
{
    internal static class Uc
    {
        public const string A = "http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/";
    }

    [ServiceContract(Name = "IUCService", Namespace = "http://melrivik.com/LSOmniService/EComm/2017/Service")]
    public interface IRetailService
    {
        [OperationContract(Action = Uc.A + "Ping", ReplyAction = Uc.A + "PingResponse")]
        string Ping();

        [OperationContract(Action = Uc.A + "StoresGetAll", ReplyAction = Uc.A + "StoresGetAllResponse")]
        Store[] StoresGetAll();

        [OperationContract(Action = Uc.A + "ItemsInStockGet", ReplyAction = Uc.A + "ItemsInStockGetResponse")]
        InventoryResponse[] ItemsInStockGet(string storeId, string itemId, string variantId, int arrivingInStockInDays);

        [OperationContract(Action = Uc.A + "ContactCreate", ReplyAction = Uc.A + "ContactCreateResponse")]
        MemberContact ContactCreate(MemberContact contact);

        [OperationContract(Action = Uc.A + "ContactUpdate", ReplyAction = Uc.A + "ContactUpdateResponse")]
        MemberContact ContactUpdate(MemberContact contact);

        [OperationContract(Action = Uc.A + "ContactSearch", ReplyAction = Uc.A + "ContactSearchResponse")]
        MemberContact[] ContactSearch(ContactSearchType searchType, string search, int maxNumberOfRowsReturned);

        [OperationContract(Action = Uc.A + "ContactGetByCardId", ReplyAction = Uc.A + "ContactGetByCardIdResponse")]
        MemberContact ContactGetByCardId(string cardId);

        [OperationContract(Action = Uc.A + "LoginWeb", ReplyAction = Uc.A + "LoginWebResponse")]
        MemberContact LoginWeb(string userName, string password);

        [OperationContract(Action = Uc.A + "ForgotPassword", ReplyAction = Uc.A + "ForgotPasswordResponse")]
        string ForgotPassword(string userNameOrEmail);

        [OperationContract(Action = Uc.A + "ResetPassword", ReplyAction = Uc.A + "ResetPasswordResponse")]
        bool ResetPassword(string userName, string resetCode, string newPassword);

        [OperationContract(Action = Uc.A + "ChangePassword", ReplyAction = Uc.A + "ChangePasswordResponse")]
        bool ChangePassword(string userName, string newPassword, string oldPassword);

        [OperationContract(Action = Uc.A + "CardGetPointBalance", ReplyAction = Uc.A + "CardGetPointBalanceResponse")]
        long CardGetPointBalance(string cardId);

        [OperationContract(Action = Uc.A + "GetPointRate", ReplyAction = Uc.A + "GetPointRateResponse")]
        decimal GetPointRate();

        [OperationContract(Action = Uc.A + "PublishedOffersGetByCardId", ReplyAction = Uc.A + "PublishedOffersGetByCardIdResponse")]
        PublishedOffer[] PublishedOffersGetByCardId(string cardId, string itemId);

        [OperationContract(Action = Uc.A + "DiscountsGet", ReplyAction = Uc.A + "DiscountsGetResponse")]
        ProactiveDiscount[] DiscountsGet(string storeId, string[] itemiIds, string loyaltySchemeCode);

        [OperationContract(Action = Uc.A + "OneListCalculate", ReplyAction = Uc.A + "OneListCalculateResponse")]
        Order OneListCalculate(OneList oneList);

        [OperationContract(Action = Uc.A + "OrderCreate", ReplyAction = Uc.A + "OrderCreateResponse")]
        SalesEntry OrderCreate(Order request);

        [OperationContract(Action = Uc.A + "SalesEntriesGetByCardId", ReplyAction = Uc.A + "SalesEntriesGetByCardIdResponse")]
        SalesEntry[] SalesEntriesGetByCardId(string cardId, int maxNumberOfEntries);

        [OperationContract(Action = Uc.A + "SalesEntryGet", ReplyAction = Uc.A + "SalesEntryGetResponse")]
        SalesEntry SalesEntryGet(string entryId, DocumentIdType type);

        [OperationContract(Action = Uc.A + "OrderStatusCheck", ReplyAction = Uc.A + "OrderStatusCheckResponse")]
        OrderStatusResponse OrderStatusCheck(string orderId);

        [OperationContract(Action = Uc.A + "ReplEcommItems", ReplyAction = Uc.A + "ReplEcommItemsResponse")]
        ReplItemResponse ReplEcommItems(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommItemVariantRegistrations", ReplyAction = Uc.A + "ReplEcommItemVariantRegistrationsResponse")]
        ReplItemVariantRegistrationResponse ReplEcommItemVariantRegistrations(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommExtendedVariants", ReplyAction = Uc.A + "ReplEcommExtendedVariantsResponse")]
        ReplExtendedVariantValuesResponse ReplEcommExtendedVariants(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommBasePrices", ReplyAction = Uc.A + "ReplEcommBasePricesResponse")]
        ReplPriceResponse ReplEcommBasePrices(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommProductGroups", ReplyAction = Uc.A + "ReplEcommProductGroupsResponse")]
        ReplProductGroupResponse ReplEcommProductGroups(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommAttribute", ReplyAction = Uc.A + "ReplEcommAttributeResponse")]
        ReplAttributeResponse ReplEcommAttribute(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommAttributeValue", ReplyAction = Uc.A + "ReplEcommAttributeValueResponse")]
        ReplAttributeValueResponse ReplEcommAttributeValue(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommAttributeOptionValue", ReplyAction = Uc.A + "ReplEcommAttributeOptionValueResponse")]
        ReplAttributeOptionValueResponse ReplEcommAttributeOptionValue(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommHierarchy", ReplyAction = Uc.A + "ReplEcommHierarchyResponse")]
        ReplHierarchyResponse ReplEcommHierarchy(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommHierarchyNode", ReplyAction = Uc.A + "ReplEcommHierarchyNodeResponse")]
        ReplHierarchyNodeResponse ReplEcommHierarchyNode(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommHierarchyLeaf", ReplyAction = Uc.A + "ReplEcommHierarchyLeafResponse")]
        ReplHierarchyLeafResponse ReplEcommHierarchyLeaf(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommImages", ReplyAction = Uc.A + "ReplEcommImagesResponse")]
        ReplImageResponse ReplEcommImages(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommImageLinks", ReplyAction = Uc.A + "ReplEcommImageLinksResponse")]
        ReplImageLinkResponse ReplEcommImageLinks(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommCurrency", ReplyAction = Uc.A + "ReplEcommCurrencyResponse")]
        ReplCurrencyResponse ReplEcommCurrency(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommCurrencyRate", ReplyAction = Uc.A + "ReplEcommCurrencyRateResponse")]
        ReplCurrencyExchRateResponse ReplEcommCurrencyRate(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommDiscounts", ReplyAction = Uc.A + "ReplEcommDiscountsResponse")]
        ReplDiscountResponse ReplEcommDiscounts(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommMixAndMatch", ReplyAction = Uc.A + "ReplEcommMixAndMatchResponse")]
        ReplDiscountResponse ReplEcommMixAndMatch(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommDiscountValidations", ReplyAction = Uc.A + "ReplEcommDiscountValidationsResponse")]
        ReplDiscountValidationResponse ReplEcommDiscountValidations(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommDataTranslation", ReplyAction = Uc.A + "ReplEcommDataTranslationResponse")]
        ReplDataTranslationResponse ReplEcommDataTranslation(ReplRequest replRequest);

        [OperationContract(Action = Uc.A + "ReplEcommMember", ReplyAction = Uc.A + "ReplEcommMemberResponse")]
        ReplCustomerResponse ReplEcommMember(ReplRequest replRequest);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class RetailService : IRetailService
    {
        private readonly ServiceData data;

        public RetailService(ServiceData data) { this.data = data; }

        private XElement Retail => data.Retail;

        /// <summary>The value of one point in the local currency.</summary>
        private decimal Rate => (decimal)Retail.Attribute("pointRate");

        /// <summary>Points earned per unit of the local currency paid in cash.</summary>
        private decimal PerAmount => (decimal)Retail.Attribute("pointsPerAmount");

        public string Ping() => "PONG";

        public Store[] StoresGetAll() => Locked(() => Retail.Elements("store").Select(ServiceData.Read<Store>).ToArray());

        /// <summary>One entry per store (all stores when none is given); without a variant, the item's variants are summed.</summary>
        public InventoryResponse[] ItemsInStockGet(string storeId, string itemId, string variantId, int arrivingInStockInDays) => Locked(() =>
            Record("item", "id", itemId) == null ? new InventoryResponse[0] : Retail.Elements("store").Select(s => A(s, "id"))
                .Where(s => string.IsNullOrEmpty(storeId) || s == storeId)
                .Select(s => new InventoryResponse
                {
                    StoreId = s,
                    QtyInventory = Retail.Elements("stock").Where(q => A(q, "storeId") == s && A(q, "itemId") == itemId && (string.IsNullOrEmpty(variantId) || A(q, "variantId") == variantId))
                        .Sum(q => (decimal)q.Attribute("qtyInventory")),
                }).ToArray());

        /// <summary>A new contact gets the next contact id, a new card, the first scheme and no points; user names are unique.</summary>
        public MemberContact ContactCreate(MemberContact contact) => Locked(() =>
        {
            if (string.IsNullOrEmpty(contact.UserName) || ByUserName(contact.UserName) != null)
            {
                throw new FaultException("User name '" + contact.UserName + "' is not available");
            }
            var number = Retail.Elements("contact").Count() + 1;
            contact.Id = "MO" + number.ToString("D6");
            var card = Retail.Elements("contact").SelectMany(c => c.Elements("cards")).Select(c => (long)c.Attribute("id")).DefaultIfEmpty(10000).Max() + 1;
            contact.Cards = new[] { new Card { Id = card.ToString() } };
            contact.BirthDay = contact.BirthDay < ServiceData.BlankDate ? ServiceData.BlankDate : contact.BirthDay;
            contact.Account = null;
            contact.Profiles = null;
            contact.PublishedOffers = null;
            contact.Notifications = null;
            var record = ServiceData.Write(contact, "contact");
            record.SetAttributeValue("accountNumber", "MA" + number.ToString("D6"));
            record.SetAttributeValue("schemeCode", A(Retail.Element("scheme"), "id"));
            record.SetAttributeValue("points", 0);
            Retail.Add(record);
            return Contact(record, true);
        });

        /// <summary>Changes the contact's personal data and addresses; user name, password, cards and points stay.</summary>
        public MemberContact ContactUpdate(MemberContact contact) => Locked(() =>
        {
            var record = Record("contact", "id", contact.Id) ?? throw new FaultException("Contact '" + contact.Id + "' not found");
            var changed = ServiceData.Write(contact, "contact");
            foreach (var name in new[] { "name", "email", "phone", "mobilePhone", "birthDay", "gender", "maritalStatus" })
            {
                record.SetAttributeValue(name, (string)changed.Attribute(name));
            }
            if (contact.Addresses != null)
            {
                record.Elements("addresses").Remove();
                record.Add(changed.Elements("addresses"));
            }
            return Contact(record, true);
        });

        public MemberContact[] ContactSearch(ContactSearchType searchType, string search, int maxNumberOfRowsReturned) => Locked(() =>
            Retail.Elements("contact").Where(c => Matches(c, searchType, search ?? "")).Take(maxNumberOfRowsReturned).Select(c => Contact(c, false)).ToArray());

        public MemberContact ContactGetByCardId(string cardId) => Locked(() =>
        {
            var record = ByCard(cardId);
            return record == null ? null : Contact(record, true);
        });

        /// <summary>Null for an unknown user name or a wrong password.</summary>
        public MemberContact LoginWeb(string userName, string password) => Locked(() =>
        {
            var record = ByUserName(userName);
            return record != null && A(record, "password") == password ? Contact(record, true) : null;
        });

        /// <summary>Gives a reset code for the user (found by user name or e-mail); an unknown user is a fault.</summary>
        public string ForgotPassword(string userNameOrEmail) => Locked(() =>
        {
            var record = ByUserName(userNameOrEmail)
                ?? Retail.Elements("contact").FirstOrDefault(c => !string.IsNullOrEmpty(userNameOrEmail) && string.Equals(A(c, "email"), userNameOrEmail, StringComparison.OrdinalIgnoreCase))
                ?? throw new FaultException("User '" + userNameOrEmail + "' not found");
            var code = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            record.SetAttributeValue("resetCode", code);
            return code;
        });

        /// <summary>False unless the code is the one last given to that user; a code works once.</summary>
        public bool ResetPassword(string userName, string resetCode, string newPassword) => Locked(() =>
        {
            var record = ByUserName(userName);
            if (record == null || string.IsNullOrEmpty(resetCode) || A(record, "resetCode") != resetCode || string.IsNullOrEmpty(newPassword))
            {
                return false;
            }
            record.SetAttributeValue("resetCode", null);
            record.SetAttributeValue("password", newPassword);
            return true;
        });

        public bool ChangePassword(string userName, string newPassword, string oldPassword) => Locked(() =>
        {
            var record = ByUserName(userName);
            if (record == null || A(record, "password") != oldPassword || string.IsNullOrEmpty(newPassword))
            {
                return false;
            }
            record.SetAttributeValue("password", newPassword);
            return true;
        });

        public long CardGetPointBalance(string cardId) => Locked(() => (long)(ByCard(cardId) ?? throw new FaultException("Card '" + cardId + "' not found")).Attribute("points"));

        public decimal GetPointRate() => Locked(() => Rate);

        /// <summary>The card's offers; with an item, only those for that item or for any item.</summary>
        public PublishedOffer[] PublishedOffersGetByCardId(string cardId, string itemId) => Locked(() =>
            (ByCard(cardId)?.Elements("publishedOffers") ?? Enumerable.Empty<XElement>())
                .Where(o => string.IsNullOrEmpty(itemId) || A(o, "itemId") == "" || A(o, "itemId") == itemId).Select(ServiceData.Read<PublishedOffer>).ToArray());

        /// <summary>One entry per valid discount record for the items in the store, open to everyone or to the scheme.</summary>
        public ProactiveDiscount[] DiscountsGet(string storeId, string[] itemiIds, string loyaltySchemeCode) => Locked(() =>
            Offers(storeId, loyaltySchemeCode ?? "").Where(d => itemiIds == null || itemiIds.Contains(A(d, "itemId"))).Select(ServiceData.Read<ProactiveDiscount>).ToArray());

        public Order OneListCalculate(OneList oneList) => Locked(() => Calculate(oneList.CardId, oneList.StoreId,
            oneList.Items.Select(i => new OrderLine { ItemId = i.ItemId, VariantId = i.VariantId ?? i.VariantRegistration?.Id, Quantity = i.Quantity }), new List<Priced>()));

        /// <summary>
        /// Prices the order's lines again, takes the points of its "LOY" payments from the card (a fault when they are not
        /// there), adds the points earned on the rest and keeps the sale as a new sales entry.
        /// </summary>
        public SalesEntry OrderCreate(Order request) => Locked(() =>
        {
            var priced = new List<Priced>();
            var order = Calculate(request.CardId, request.StoreId, request.OrderLines.Select(l => new OrderLine { ItemId = l.ItemId, VariantId = l.VariantId, Quantity = l.Quantity }), priced);
            var payments = request.OrderPayments ?? new OrderPayment[0];
            var contact = string.IsNullOrEmpty(request.CardId) ? null : ByCard(request.CardId);
            var points = contact == null ? 0 : (long)contact.Attribute("points");
            var pointsUsed = Math.Ceiling(payments.Where(p => p.CurrencyCode == "LOY").Sum(p => p.Amount));
            if (pointsUsed > points)
            {
                throw new FaultException("Card '" + request.CardId + "' has " + points + " points, the order uses " + pointsUsed);
            }
            var rewarded = contact == null ? 0 : Math.Floor(Math.Max(0, order.TotalAmount - Math.Round(pointsUsed * Rate, 2)) * PerAmount);
            contact?.SetAttributeValue("points", points - (long)pointsUsed + (long)rewarded);
            var store = Record("store", "id", request.StoreId);
            var entry = new SalesEntry
            {
                Id = "CO" + (Retail.Elements("salesEntry").Count() + 1).ToString("D6"),
                CardId = request.CardId,
                Status = SalesEntryStatus.Created,
                DocumentRegTime = DateTime.Now,
                StoreId = request.StoreId,
                ClickAndCollectOrder = request.OrderType == OrderType.ClickAndCollect,
                ShipToName = request.ShipToName,
                ShipToAddress = request.ShipToAddress ?? (store == null ? new Address() : ServiceData.Read<Store>(store).Address),
                TotalAmount = order.TotalAmount,
                TotalNetAmount = order.TotalNetAmount,
                TotalDiscount = priced.Sum(p => p.Line.DiscountAmount),
                PointsRewarded = rewarded,
                PointsUsedInOrder = pointsUsed,
                Lines = priced.Select(p => new SalesEntryLine
                {
                    LineType = LineType.Item, ItemId = p.Line.ItemId, ItemDescription = A(p.Item, "description"), VariantId = p.Line.VariantId,
                    VariantDescription = string.Join("/", new[] { "1", "2", "3" }.Select(n => A(p.Variant, "variantDimension" + n)).Where(v => v != "")),
                    Quantity = p.Line.Quantity, Price = p.Line.Price, NetPrice = p.Line.NetPrice, Amount = p.Amount, NetAmount = p.NetAmount,
                    TaxAmount = p.Amount - p.NetAmount, DiscountAmount = p.Line.DiscountAmount, DiscountPercent = p.Percent,
                }).ToArray(),
                DiscountLines = priced.Where(p => p.Offer != null).Select(p => new SalesEntryDiscountLine
                {
                    Description = A(p.Offer, "description"), OfferNumber = A(p.Offer, "offerNo"), PeriodicDiscGroup = A(p.Offer, "offerNo"),
                    PeriodicDiscType = A(p.Offer, "type") == "MixAndMatch" ? PeriodicDiscType.MixMatch : (PeriodicDiscType)Enum.Parse(typeof(PeriodicDiscType), A(p.Offer, "type")),
                    DiscountAmount = p.Line.DiscountAmount, DiscountPercent = p.Percent,
                }).ToArray(),
                Payments = payments.Select(p => new SalesEntryPayment { TenderType = p.TenderType, CardNo = p.CardNumber, CurrencyCode = p.CurrencyCode, CurrencyFactor = p.CurrencyFactor, Amount = p.Amount }).ToArray(),
            };
            entry.ShipToPhoneNumber = entry.ShipToAddress.PhoneNumber;
            Retail.Add(ServiceData.Write(entry, "salesEntry"));
            return entry;
        });

        /// <summary>The card's sales entries, oldest first; the newest ones when there are more than asked for.</summary>
        public SalesEntry[] SalesEntriesGetByCardId(string cardId, int maxNumberOfEntries) => Locked(() =>
        {
            var entries = Retail.Elements("salesEntry").Where(e => !string.IsNullOrEmpty(cardId) && A(e, "cardId") == cardId).ToList();
            return entries.Skip(Math.Max(0, entries.Count - maxNumberOfEntries)).Select(ServiceData.Read<SalesEntry>).ToArray();
        });

        public SalesEntry SalesEntryGet(string entryId, DocumentIdType type) => Locked(() =>
        {
            var record = Record("salesEntry", "id", entryId);
            return record == null ? null : ServiceData.Read<SalesEntry>(record);
        });

        public OrderStatusResponse OrderStatusCheck(string orderId) => Locked(() =>
        {
            var record = Record("salesEntry", "id", orderId);
            return record == null ? null : new OrderStatusResponse { DocumentId = A(record, "id"), Status = ServiceData.Read<SalesEntry>(record).Status };
        });

        public ReplItemResponse ReplEcommItems(ReplRequest replRequest) => Repl<ReplItemResponse>(replRequest, "item");

        public ReplItemVariantRegistrationResponse ReplEcommItemVariantRegistrations(ReplRequest replRequest) => Repl<ReplItemVariantRegistrationResponse>(replRequest, "variant");

        public ReplExtendedVariantValuesResponse ReplEcommExtendedVariants(ReplRequest replRequest) => Repl<ReplExtendedVariantValuesResponse>(replRequest, "variantValue");

        public ReplPriceResponse ReplEcommBasePrices(ReplRequest replRequest) => Repl<ReplPriceResponse>(replRequest, "price");

        public ReplProductGroupResponse ReplEcommProductGroups(ReplRequest replRequest) => Repl<ReplProductGroupResponse>(replRequest, "productGroup");

        public ReplAttributeResponse ReplEcommAttribute(ReplRequest replRequest) => Repl<ReplAttributeResponse>(replRequest, "attribute");

        public ReplAttributeValueResponse ReplEcommAttributeValue(ReplRequest replRequest) => Repl<ReplAttributeValueResponse>(replRequest, "attributeValue");

        public ReplAttributeOptionValueResponse ReplEcommAttributeOptionValue(ReplRequest replRequest) => Repl<ReplAttributeOptionValueResponse>(replRequest, "attributeOption");

        public ReplHierarchyResponse ReplEcommHierarchy(ReplRequest replRequest) => Repl<ReplHierarchyResponse>(replRequest, "hierarchy");

        public ReplHierarchyNodeResponse ReplEcommHierarchyNode(ReplRequest replRequest) => Repl<ReplHierarchyNodeResponse>(replRequest, "hierarchyNode");

        public ReplHierarchyLeafResponse ReplEcommHierarchyLeaf(ReplRequest replRequest) => Repl<ReplHierarchyLeafResponse>(replRequest, "hierarchyLeaf");

        public ReplImageResponse ReplEcommImages(ReplRequest replRequest) => Repl<ReplImageResponse>(replRequest, "image");

        public ReplImageLinkResponse ReplEcommImageLinks(ReplRequest replRequest) => Repl<ReplImageLinkResponse>(replRequest, "imageLink");

        public ReplCurrencyResponse ReplEcommCurrency(ReplRequest replRequest) => Repl<ReplCurrencyResponse>(replRequest, "currency");

        public ReplCurrencyExchRateResponse ReplEcommCurrencyRate(ReplRequest replRequest) => Repl<ReplCurrencyExchRateResponse>(replRequest, "currencyRate");

        public ReplDiscountResponse ReplEcommDiscounts(ReplRequest replRequest) => Repl<ReplDiscountResponse>(replRequest, "discount", d => A(d, "type") != "MixAndMatch");

        public ReplDiscountResponse ReplEcommMixAndMatch(ReplRequest replRequest) => Repl<ReplDiscountResponse>(replRequest, "discount", d => A(d, "type") == "MixAndMatch");

        public ReplDiscountValidationResponse ReplEcommDiscountValidations(ReplRequest replRequest) => Repl<ReplDiscountValidationResponse>(replRequest, "discountValidation");

        public ReplDataTranslationResponse ReplEcommDataTranslation(ReplRequest replRequest) => Repl<ReplDataTranslationResponse>(replRequest, "translation");

        public ReplCustomerResponse ReplEcommMember(ReplRequest replRequest) => Repl<ReplCustomerResponse>(replRequest, "contact", read: Customer);

        private T Locked<T>(Func<T> operation)
        {
            lock (data.Document)
            {
                return operation();
            }
        }

        /// <summary>
        /// One page of the records for the request's store: keys are record positions, LastKey is where the page
        /// starts (empty: the first record), MaxKey caps the set seen on the first page, BatchSize 0 or less takes all.
        /// </summary>
        private TR Repl<TR>(ReplRequest request, string name, Func<XElement, bool> where = null, Func<XElement, object> read = null) where TR : new() => Locked(() =>
        {
            var array = typeof(TR).GetProperties().Single(p => p.PropertyType.IsArray);
            var type = array.PropertyType.GetElementType();
            var records = Retail.Elements(name).Where(e => (where == null || where(e)) && InStore(e, request.StoreId)).ToList();
            var max = int.TryParse(request.MaxKey, out var maxKey) ? Math.Min(maxKey, records.Count) : records.Count;
            var start = int.TryParse(request.LastKey, out var lastKey) ? Math.Min(lastKey, max) : 0;
            var end = request.BatchSize > 0 ? Math.Min(start + request.BatchSize, max) : max;
            var page = records.Skip(start).Take(end - start).Select(e => read != null ? read(e) : ServiceData.Read(type, e)).ToArray();
            var items = Array.CreateInstance(type, page.Length);
            Array.Copy(page, items, page.Length);
            var response = new TR();
            array.SetValue(response, items);
            typeof(TR).GetProperty("LastKey").SetValue(response, end.ToString());
            typeof(TR).GetProperty("MaxKey").SetValue(response, max.ToString());
            typeof(TR).GetProperty("RecordsRemaining").SetValue(response, max - end);
            return response;
        });

        /// <summary>A priced line with what the sales entry needs besides the order line.</summary>
        private class Priced
        {
            public OrderLine Line;
            public XElement Item, Variant, Offer;
            public decimal Percent, Amount, NetAmount;
        }

        /// <summary>
        /// Prices the lines for the store and the card's scheme: the lowest of the item's price and the price-list
        /// prices for the item or variant whose minimum quantity is met; the best valid discount whose minimum quantity
        /// the basket's lines of that offer meet; net amounts by the item's VAT; the points the card could pay with.
        /// </summary>
        private Order Calculate(string cardId, string storeId, IEnumerable<OrderLine> lines, List<Priced> priced)
        {
            var contact = string.IsNullOrEmpty(cardId) ? null : ByCard(cardId) ?? throw new FaultException("Card '" + cardId + "' not found");
            if (!string.IsNullOrEmpty(storeId) && Record("store", "id", storeId) == null)
            {
                throw new FaultException("Store '" + storeId + "' not found");
            }
            var scheme = A(contact, "schemeCode");
            var order = new Order { CardId = cardId, StoreId = storeId, OrderLines = lines.ToArray() };
            foreach (var line in order.OrderLines)
            {
                line.LineNumber = priced.Count + 1;
                line.VariantId = line.VariantId ?? "";
                var item = Record("item", "id", line.ItemId);
                var variant = Retail.Elements("variant").FirstOrDefault(v => A(v, "itemId") == line.ItemId && A(v, "variantId") == line.VariantId);
                if (item == null || A(item, "isDeleted") == "true" || line.VariantId != "" && variant == null)
                {
                    throw new FaultException("Item '" + line.ItemId + "' variant '" + line.VariantId + "' not found");
                }
                line.Price = Retail.Elements("price").Where(p => Matches(p, line) && InStore(p, storeId) && (A(p, "loyaltySchemeCode") == "" || A(p, "loyaltySchemeCode") == scheme)
                        && ((decimal?)p.Attribute("minimumQuantity") ?? 0) <= line.Quantity)
                    .Select(p => (decimal)p.Attribute("unitPrice")).Concat(new[] { (decimal)item.Attribute("unitPrice") }).Min();
                var offer = Offers(storeId, scheme).Where(d => Matches(d, line)
                        && ((decimal?)d.Attribute("minimumQuantity") ?? 0) <= order.OrderLines.Where(l => Offers(storeId, scheme).Any(o => A(o, "offerNo") == A(d, "offerNo") && Matches(o, l))).Sum(l => l.Quantity))
                    .OrderByDescending(d => (decimal)d.Attribute("discountValue")).FirstOrDefault();
                var vat = (decimal)item.Attribute("vat");
                var p0 = new Priced { Line = line, Item = item, Variant = variant, Offer = offer, Percent = offer == null ? 0 : (decimal)offer.Attribute("discountValue") };
                line.NetPrice = Math.Round(line.Price * 100 / (100 + vat), 2);
                line.DiscountAmount = Math.Round(line.Price * line.Quantity * p0.Percent / 100, 2);
                p0.Amount = line.Price * line.Quantity - line.DiscountAmount;
                p0.NetAmount = Math.Round(p0.Amount * 100 / (100 + vat), 2);
                priced.Add(p0);
            }
            order.OrderDiscountLines = priced.Where(p => p.Offer != null).Select(p => new OrderDiscountLine { LineNumber = p.Line.LineNumber, Description = A(p.Offer, "description") }).ToArray();
            order.TotalAmount = priced.Sum(p => p.Amount);
            order.TotalNetAmount = priced.Sum(p => p.NetAmount);
            if (contact != null)
            {
                order.PointsRewarded = Math.Floor(order.TotalAmount * PerAmount);
                order.PointAmount = Math.Min(Math.Round((long)contact.Attribute("points") * Rate, 2), order.TotalAmount);
                order.PointsUsedInOrder = Math.Ceiling(order.PointAmount / Rate);
            }
            order.PointCashAmountNeeded = order.TotalAmount - order.PointAmount;
            return order;
        }

        /// <summary>The valid discount records for the store that are open to everyone or to the scheme.</summary>
        private IEnumerable<XElement> Offers(string storeId, string scheme) => Retail.Elements("discount").Where(d => InStore(d, storeId)
            && (A(d, "loyaltySchemeCode") == "" || A(d, "loyaltySchemeCode") == scheme)
            && ((DateTime?)d.Attribute("fromDate") ?? DateTime.MinValue) <= DateTime.Now && ((DateTime?)d.Attribute("toDate") ?? DateTime.MaxValue) >= DateTime.Today);

        private static bool Matches(XElement record, OrderLine line) => A(record, "itemId") == line.ItemId && (A(record, "variantId") == "" || A(record, "variantId") == (line.VariantId ?? ""));

        private static bool InStore(XElement record, string storeId) => string.IsNullOrEmpty(storeId) || A(record, "store") == "" || A(record, "store") == storeId;

        private XElement Record(string name, string key, string value) => value == null ? null : Retail.Elements(name).FirstOrDefault(e => A(e, key) == value);

        private XElement ByCard(string cardId) => Retail.Elements("contact").FirstOrDefault(c => c.Elements("cards").Any(k => A(k, "id") == cardId));

        private XElement ByUserName(string userName) => string.IsNullOrEmpty(userName) ? null
            : Retail.Elements("contact").FirstOrDefault(c => string.Equals(A(c, "userName"), userName, StringComparison.OrdinalIgnoreCase));

        private static string A(XElement record, string name) => (string)record?.Attribute(name) ?? "";

        private static bool Contains(string value, string part) => value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;

        private static bool Matches(XElement contact, ContactSearchType type, string search)
        {
            switch (type)
            {
                case ContactSearchType.CardId: return contact.Elements("cards").Any(c => A(c, "id") == search);
                case ContactSearchType.ContactNumber: return A(contact, "id") == search;
                case ContactSearchType.UserName: return string.Equals(A(contact, "userName"), search, StringComparison.OrdinalIgnoreCase);
                case ContactSearchType.PhoneNumber: return Contains(A(contact, "phone"), search) || Contains(A(contact, "mobilePhone"), search);
                case ContactSearchType.Email: return Contains(A(contact, "email"), search);
                default: return Contains(A(contact, "name"), search);
            }
        }

        /// <summary>The contact without its password, with its account (points, scheme) and, if asked, its published offers.</summary>
        private MemberContact Contact(XElement record, bool offers)
        {
            var contact = ServiceData.Read<MemberContact>(record);
            contact.Password = null;
            contact.Account = new Account { PointBalance = (long)record.Attribute("points"), Scheme = Scheme(A(record, "schemeCode"), true) };
            if (!offers)
            {
                contact.PublishedOffers = new PublishedOffer[0];
            }
            return contact;
        }

        private Scheme Scheme(string id, bool withNext)
        {
            var record = Record("scheme", "id", id);
            if (record == null)
            {
                return null;
            }
            var scheme = ServiceData.Read<Scheme>(record);
            scheme.Club = new Club { Name = A(record, "club") };
            scheme.NextScheme = withNext ? Scheme(A(record, "nextScheme"), false) : null;
            return scheme;
        }

        /// <summary>A contact as a replicated customer: names split, phones and the first address.</summary>
        private static object Customer(XElement record)
        {
            var customer = ServiceData.Read<ReplCustomer>(record);
            var names = (customer.Name ?? "").Split(' ');
            customer.FirstName = names[0];
            customer.MiddleName = string.Join(" ", names.Skip(1).Take(names.Length - 2));
            customer.LastName = names.Length > 1 ? names.Last() : "";
            customer.PhoneLocal = A(record, "phone");
            customer.CellularPhone = A(record, "mobilePhone");
            var address = ServiceData.Read<Address>(record.Element("addresses") ?? new XElement("addresses"));
            customer.Street = address.Address1;
            customer.City = address.City;
            customer.ZipCode = address.PostCode;
            customer.State = address.StateProvinceRegion;
            customer.Country = address.Country;
            return customer;
        }
    }
}
