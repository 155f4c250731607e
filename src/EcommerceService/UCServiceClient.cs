namespace SeldaBex.EcommerceService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UCServiceClient : System.ServiceModel.ClientBase<SeldaBex.EcommerceService.IUCService>, SeldaBex.EcommerceService.IUCService {
        
        public UCServiceClient() {
        }
        
        public UCServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UCServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UCServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UCServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Ping() {
            return base.Channel.Ping();
        }
        
        public System.Threading.Tasks.Task<string> PingAsync() {
            return base.Channel.PingAsync();
        }
        
        public SeldaBex.EcommerceService.PublishedOffer[] PublishedOffersGetByCardId(string cardId, string itemId) {
            return base.Channel.PublishedOffersGetByCardId(cardId, itemId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.PublishedOffer[]> PublishedOffersGetByCardIdAsync(string cardId, string itemId) {
            return base.Channel.PublishedOffersGetByCardIdAsync(cardId, itemId);
        }
        
        public SeldaBex.EcommerceService.LoyItem[] ItemsGetByPublishedOfferId(string pubOfferId, int numberOfItems) {
            return base.Channel.ItemsGetByPublishedOfferId(pubOfferId, numberOfItems);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.LoyItem[]> ItemsGetByPublishedOfferIdAsync(string pubOfferId, int numberOfItems) {
            return base.Channel.ItemsGetByPublishedOfferIdAsync(pubOfferId, numberOfItems);
        }
        
        public SeldaBex.EcommerceService.ProactiveDiscount[] DiscountsGet(string storeId, string[] itemiIds, string loyaltySchemeCode) {
            return base.Channel.DiscountsGet(storeId, itemiIds, loyaltySchemeCode);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ProactiveDiscount[]> DiscountsGetAsync(string storeId, string[] itemiIds, string loyaltySchemeCode) {
            return base.Channel.DiscountsGetAsync(storeId, itemiIds, loyaltySchemeCode);
        }
        
        public SeldaBex.EcommerceService.GiftCard GiftCardGetBalance(string cardNo) {
            return base.Channel.GiftCardGetBalance(cardNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.GiftCard> GiftCardGetBalanceAsync(string cardNo) {
            return base.Channel.GiftCardGetBalanceAsync(cardNo);
        }
        
        public SeldaBex.EcommerceService.Advertisement[] AdvertisementsGetById(string id, string contactId) {
            return base.Channel.AdvertisementsGetById(id, contactId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Advertisement[]> AdvertisementsGetByIdAsync(string id, string contactId) {
            return base.Channel.AdvertisementsGetByIdAsync(id, contactId);
        }
        
        public SeldaBex.EcommerceService.Notification[] NotificationsGetByCardId(string cardId, int numberOfNotifications) {
            return base.Channel.NotificationsGetByCardId(cardId, numberOfNotifications);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Notification[]> NotificationsGetByCardIdAsync(string cardId, int numberOfNotifications) {
            return base.Channel.NotificationsGetByCardIdAsync(cardId, numberOfNotifications);
        }
        
        public bool NotificationsUpdateStatus(string cardId, string[] notificationIds, SeldaBex.EcommerceService.NotificationStatus notificationStatus) {
            return base.Channel.NotificationsUpdateStatus(cardId, notificationIds, notificationStatus);
        }
        
        public System.Threading.Tasks.Task<bool> NotificationsUpdateStatusAsync(string cardId, string[] notificationIds, SeldaBex.EcommerceService.NotificationStatus notificationStatus) {
            return base.Channel.NotificationsUpdateStatusAsync(cardId, notificationIds, notificationStatus);
        }
        
        public SeldaBex.EcommerceService.Notification NotificationGetById(string notificationId) {
            return base.Channel.NotificationGetById(notificationId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Notification> NotificationGetByIdAsync(string notificationId) {
            return base.Channel.NotificationGetByIdAsync(notificationId);
        }
        
        public bool PushNotificationSave(SeldaBex.EcommerceService.PushNotificationRequest pushNotificationRequest) {
            return base.Channel.PushNotificationSave(pushNotificationRequest);
        }
        
        public System.Threading.Tasks.Task<bool> PushNotificationSaveAsync(SeldaBex.EcommerceService.PushNotificationRequest pushNotificationRequest) {
            return base.Channel.PushNotificationSaveAsync(pushNotificationRequest);
        }
        
        public bool OneListDeleteById(string oneListId) {
            return base.Channel.OneListDeleteById(oneListId);
        }
        
        public System.Threading.Tasks.Task<bool> OneListDeleteByIdAsync(string oneListId) {
            return base.Channel.OneListDeleteByIdAsync(oneListId);
        }
        
        public SeldaBex.EcommerceService.OneList[] OneListGetByCardId(string cardId, SeldaBex.EcommerceService.ListType listType, bool includeLines) {
            return base.Channel.OneListGetByCardId(cardId, listType, includeLines);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.OneList[]> OneListGetByCardIdAsync(string cardId, SeldaBex.EcommerceService.ListType listType, bool includeLines) {
            return base.Channel.OneListGetByCardIdAsync(cardId, listType, includeLines);
        }
        
        public SeldaBex.EcommerceService.OneList OneListGetById(string id, bool includeLines) {
            return base.Channel.OneListGetById(id, includeLines);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.OneList> OneListGetByIdAsync(string id, bool includeLines) {
            return base.Channel.OneListGetByIdAsync(id, includeLines);
        }
        
        public SeldaBex.EcommerceService.OneList OneListSave(SeldaBex.EcommerceService.OneList oneList, bool calculate) {
            return base.Channel.OneListSave(oneList, calculate);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.OneList> OneListSaveAsync(SeldaBex.EcommerceService.OneList oneList, bool calculate) {
            return base.Channel.OneListSaveAsync(oneList, calculate);
        }
        
        public SeldaBex.EcommerceService.Order OneListCalculate(SeldaBex.EcommerceService.OneList oneList) {
            return base.Channel.OneListCalculate(oneList);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Order> OneListCalculateAsync(SeldaBex.EcommerceService.OneList oneList) {
            return base.Channel.OneListCalculateAsync(oneList);
        }
        
        public SeldaBex.EcommerceService.OneList OneListItemModify(string onelistId, SeldaBex.EcommerceService.OneListItem item, bool remove, bool calculate) {
            return base.Channel.OneListItemModify(onelistId, item, remove, calculate);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.OneList> OneListItemModifyAsync(string onelistId, SeldaBex.EcommerceService.OneListItem item, bool remove, bool calculate) {
            return base.Channel.OneListItemModifyAsync(onelistId, item, remove, calculate);
        }
        
        public bool OneListLinking(string oneListId, string cardId, string email, SeldaBex.EcommerceService.LinkStatus status) {
            return base.Channel.OneListLinking(oneListId, cardId, email, status);
        }
        
        public System.Threading.Tasks.Task<bool> OneListLinkingAsync(string oneListId, string cardId, string email, SeldaBex.EcommerceService.LinkStatus status) {
            return base.Channel.OneListLinkingAsync(oneListId, cardId, email, status);
        }
        
        public SeldaBex.EcommerceService.OrderAvailabilityResponse OrderCheckAvailability(SeldaBex.EcommerceService.OneList request) {
            return base.Channel.OrderCheckAvailability(request);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.OrderAvailabilityResponse> OrderCheckAvailabilityAsync(SeldaBex.EcommerceService.OneList request) {
            return base.Channel.OrderCheckAvailabilityAsync(request);
        }
        
        public SeldaBex.EcommerceService.SalesEntry OrderCreate(SeldaBex.EcommerceService.Order request) {
            return base.Channel.OrderCreate(request);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.SalesEntry> OrderCreateAsync(SeldaBex.EcommerceService.Order request) {
            return base.Channel.OrderCreateAsync(request);
        }
        
        public SeldaBex.EcommerceService.OrderStatusResponse OrderStatusCheck(string orderId) {
            return base.Channel.OrderStatusCheck(orderId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.OrderStatusResponse> OrderStatusCheckAsync(string orderId) {
            return base.Channel.OrderStatusCheckAsync(orderId);
        }
        
        public string OrderCancel(string orderId, string storeId, string userId) {
            return base.Channel.OrderCancel(orderId, storeId, userId);
        }
        
        public System.Threading.Tasks.Task<string> OrderCancelAsync(string orderId, string storeId, string userId) {
            return base.Channel.OrderCancelAsync(orderId, storeId, userId);
        }
        
        public SeldaBex.EcommerceService.SalesEntry[] SalesEntriesGetByCardId(string cardId, int maxNumberOfEntries) {
            return base.Channel.SalesEntriesGetByCardId(cardId, maxNumberOfEntries);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.SalesEntry[]> SalesEntriesGetByCardIdAsync(string cardId, int maxNumberOfEntries) {
            return base.Channel.SalesEntriesGetByCardIdAsync(cardId, maxNumberOfEntries);
        }
        
        public SeldaBex.EcommerceService.SalesEntry SalesEntryGet(string entryId, SeldaBex.EcommerceService.DocumentIdType type) {
            return base.Channel.SalesEntryGet(entryId, type);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.SalesEntry> SalesEntryGetAsync(string entryId, SeldaBex.EcommerceService.DocumentIdType type) {
            return base.Channel.SalesEntryGetAsync(entryId, type);
        }
        
        public SeldaBex.EcommerceService.MemberContact ContactCreate(SeldaBex.EcommerceService.MemberContact contact) {
            return base.Channel.ContactCreate(contact);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberContact> ContactCreateAsync(SeldaBex.EcommerceService.MemberContact contact) {
            return base.Channel.ContactCreateAsync(contact);
        }
        
        public SeldaBex.EcommerceService.MemberContact ContactUpdate(SeldaBex.EcommerceService.MemberContact contact) {
            return base.Channel.ContactUpdate(contact);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberContact> ContactUpdateAsync(SeldaBex.EcommerceService.MemberContact contact) {
            return base.Channel.ContactUpdateAsync(contact);
        }
        
        public SeldaBex.EcommerceService.MemberContact ContactGetByCardId(string cardId) {
            return base.Channel.ContactGetByCardId(cardId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberContact> ContactGetByCardIdAsync(string cardId) {
            return base.Channel.ContactGetByCardIdAsync(cardId);
        }
        
        public SeldaBex.EcommerceService.MemberContact[] ContactSearch(SeldaBex.EcommerceService.ContactSearchType searchType, string search, int maxNumberOfRowsReturned) {
            return base.Channel.ContactSearch(searchType, search, maxNumberOfRowsReturned);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberContact[]> ContactSearchAsync(SeldaBex.EcommerceService.ContactSearchType searchType, string search, int maxNumberOfRowsReturned) {
            return base.Channel.ContactSearchAsync(searchType, search, maxNumberOfRowsReturned);
        }
        
        public double ContactAddCard(string contactId, string cardId, string accountId) {
            return base.Channel.ContactAddCard(contactId, cardId, accountId);
        }
        
        public System.Threading.Tasks.Task<double> ContactAddCardAsync(string contactId, string cardId, string accountId) {
            return base.Channel.ContactAddCardAsync(contactId, cardId, accountId);
        }
        
        public long CardGetPointBalance(string cardId) {
            return base.Channel.CardGetPointBalance(cardId);
        }
        
        public System.Threading.Tasks.Task<long> CardGetPointBalanceAsync(string cardId) {
            return base.Channel.CardGetPointBalanceAsync(cardId);
        }
        
        public decimal GetPointRate() {
            return base.Channel.GetPointRate();
        }
        
        public System.Threading.Tasks.Task<decimal> GetPointRateAsync() {
            return base.Channel.GetPointRateAsync();
        }
        
        public bool DeviceSave(string deviceId, string deviceFriendlyName, string platform, string osVersion, string manufacturer, string model) {
            return base.Channel.DeviceSave(deviceId, deviceFriendlyName, platform, osVersion, manufacturer, model);
        }
        
        public System.Threading.Tasks.Task<bool> DeviceSaveAsync(string deviceId, string deviceFriendlyName, string platform, string osVersion, string manufacturer, string model) {
            return base.Channel.DeviceSaveAsync(deviceId, deviceFriendlyName, platform, osVersion, manufacturer, model);
        }
        
        public bool ChangePassword(string userName, string newPassword, string oldPassword) {
            return base.Channel.ChangePassword(userName, newPassword, oldPassword);
        }
        
        public System.Threading.Tasks.Task<bool> ChangePasswordAsync(string userName, string newPassword, string oldPassword) {
            return base.Channel.ChangePasswordAsync(userName, newPassword, oldPassword);
        }
        
        public string ForgotPassword(string userNameOrEmail) {
            return base.Channel.ForgotPassword(userNameOrEmail);
        }
        
        public System.Threading.Tasks.Task<string> ForgotPasswordAsync(string userNameOrEmail) {
            return base.Channel.ForgotPasswordAsync(userNameOrEmail);
        }
        
        public bool ResetPassword(string userName, string resetCode, string newPassword) {
            return base.Channel.ResetPassword(userName, resetCode, newPassword);
        }
        
        public System.Threading.Tasks.Task<bool> ResetPasswordAsync(string userName, string resetCode, string newPassword) {
            return base.Channel.ResetPasswordAsync(userName, resetCode, newPassword);
        }
        
        public SeldaBex.EcommerceService.MemberContact Login(string userName, string password, string deviceId) {
            return base.Channel.Login(userName, password, deviceId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberContact> LoginAsync(string userName, string password, string deviceId) {
            return base.Channel.LoginAsync(userName, password, deviceId);
        }
        
        public SeldaBex.EcommerceService.MemberContact LoginWeb(string userName, string password) {
            return base.Channel.LoginWeb(userName, password);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberContact> LoginWebAsync(string userName, string password) {
            return base.Channel.LoginWebAsync(userName, password);
        }
        
        public SeldaBex.EcommerceService.InventoryResponse[] ItemsInStockGet(string storeId, string itemId, string variantId, int arrivingInStockInDays) {
            return base.Channel.ItemsInStockGet(storeId, itemId, variantId, arrivingInStockInDays);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.InventoryResponse[]> ItemsInStockGetAsync(string storeId, string itemId, string variantId, int arrivingInStockInDays) {
            return base.Channel.ItemsInStockGetAsync(storeId, itemId, variantId, arrivingInStockInDays);
        }
        
        public SeldaBex.EcommerceService.InventoryResponse[] ItemsInStoreGet(SeldaBex.EcommerceService.InventoryRequest[] items, string storeId) {
            return base.Channel.ItemsInStoreGet(items, storeId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.InventoryResponse[]> ItemsInStoreGetAsync(SeldaBex.EcommerceService.InventoryRequest[] items, string storeId) {
            return base.Channel.ItemsInStoreGetAsync(items, storeId);
        }
        
        public SeldaBex.EcommerceService.LoyItem[] ItemsSearch(string search, int maxNumberOfItems, bool includeDetails) {
            return base.Channel.ItemsSearch(search, maxNumberOfItems, includeDetails);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.LoyItem[]> ItemsSearchAsync(string search, int maxNumberOfItems, bool includeDetails) {
            return base.Channel.ItemsSearchAsync(search, maxNumberOfItems, includeDetails);
        }
        
        public SeldaBex.EcommerceService.LoyItem ItemGetById(string itemId, string storeId) {
            return base.Channel.ItemGetById(itemId, storeId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.LoyItem> ItemGetByIdAsync(string itemId, string storeId) {
            return base.Channel.ItemGetByIdAsync(itemId, storeId);
        }
        
        public SeldaBex.EcommerceService.LoyItem ItemGetByBarcode(string barcode, string storeId) {
            return base.Channel.ItemGetByBarcode(barcode, storeId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.LoyItem> ItemGetByBarcodeAsync(string barcode, string storeId) {
            return base.Channel.ItemGetByBarcodeAsync(barcode, storeId);
        }
        
        public SeldaBex.EcommerceService.LoyItem[] ItemsPage(int pageSize, int pageNumber, string itemCategoryId, string productGroupId, string search, bool includeDetails) {
            return base.Channel.ItemsPage(pageSize, pageNumber, itemCategoryId, productGroupId, search, includeDetails);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.LoyItem[]> ItemsPageAsync(int pageSize, int pageNumber, string itemCategoryId, string productGroupId, string search, bool includeDetails) {
            return base.Channel.ItemsPageAsync(pageSize, pageNumber, itemCategoryId, productGroupId, search, includeDetails);
        }
        
        public SeldaBex.EcommerceService.ItemCategory[] ItemCategoriesGetAll() {
            return base.Channel.ItemCategoriesGetAll();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ItemCategory[]> ItemCategoriesGetAllAsync() {
            return base.Channel.ItemCategoriesGetAllAsync();
        }
        
        public SeldaBex.EcommerceService.ItemCategory ItemCategoriesGetById(string itemCategoryId) {
            return base.Channel.ItemCategoriesGetById(itemCategoryId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ItemCategory> ItemCategoriesGetByIdAsync(string itemCategoryId) {
            return base.Channel.ItemCategoriesGetByIdAsync(itemCategoryId);
        }
        
        public SeldaBex.EcommerceService.ProductGroup ProductGroupGetById(string productGroupId, bool includeDetails) {
            return base.Channel.ProductGroupGetById(productGroupId, includeDetails);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ProductGroup> ProductGroupGetByIdAsync(string productGroupId, bool includeDetails) {
            return base.Channel.ProductGroupGetByIdAsync(productGroupId, includeDetails);
        }
        
        public SeldaBex.EcommerceService.Hierarchy[] HierarchyGet(string storeId) {
            return base.Channel.HierarchyGet(storeId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Hierarchy[]> HierarchyGetAsync(string storeId) {
            return base.Channel.HierarchyGetAsync(storeId);
        }
        
        public SeldaBex.EcommerceService.MobileMenu MenuGet(string storeId, string salesType, bool loadDetails, SeldaBex.EcommerceService.ImageSize imageSize) {
            return base.Channel.MenuGet(storeId, salesType, loadDetails, imageSize);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MobileMenu> MenuGetAsync(string storeId, string salesType, bool loadDetails, SeldaBex.EcommerceService.ImageSize imageSize) {
            return base.Channel.MenuGetAsync(storeId, salesType, loadDetails, imageSize);
        }
        
        public SeldaBex.EcommerceService.Profile[] ProfilesGetAll() {
            return base.Channel.ProfilesGetAll();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Profile[]> ProfilesGetAllAsync() {
            return base.Channel.ProfilesGetAllAsync();
        }
        
        public SeldaBex.EcommerceService.Profile[] ProfilesGetByCardId(string cardId) {
            return base.Channel.ProfilesGetByCardId(cardId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Profile[]> ProfilesGetByCardIdAsync(string cardId) {
            return base.Channel.ProfilesGetByCardIdAsync(cardId);
        }
        
        public SeldaBex.EcommerceService.ImageView ImageGetById(string id, SeldaBex.EcommerceService.ImageSize imageSize) {
            return base.Channel.ImageGetById(id, imageSize);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ImageView> ImageGetByIdAsync(string id, SeldaBex.EcommerceService.ImageSize imageSize) {
            return base.Channel.ImageGetByIdAsync(id, imageSize);
        }
        
        public System.IO.Stream ImageStreamGetById(string id, int width, int height) {
            return base.Channel.ImageStreamGetById(id, width, height);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ImageStreamGetByIdAsync(string id, int width, int height) {
            return base.Channel.ImageStreamGetByIdAsync(id, width, height);
        }
        
        public SeldaBex.EcommerceService.Scheme[] SchemesGetAll() {
            return base.Channel.SchemesGetAll();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Scheme[]> SchemesGetAllAsync() {
            return base.Channel.SchemesGetAllAsync();
        }
        
        public SeldaBex.EcommerceService.Store StoreGetById(string storeId) {
            return base.Channel.StoreGetById(storeId);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Store> StoreGetByIdAsync(string storeId) {
            return base.Channel.StoreGetByIdAsync(storeId);
        }
        
        public SeldaBex.EcommerceService.Store[] StoresGetAll() {
            return base.Channel.StoresGetAll();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Store[]> StoresGetAllAsync() {
            return base.Channel.StoresGetAllAsync();
        }
        
        public SeldaBex.EcommerceService.Store[] StoresGetByCoordinates(double latitude, double longitude, double maxDistance, int maxNumberOfStores) {
            return base.Channel.StoresGetByCoordinates(latitude, longitude, maxDistance, maxNumberOfStores);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Store[]> StoresGetByCoordinatesAsync(double latitude, double longitude, double maxDistance, int maxNumberOfStores) {
            return base.Channel.StoresGetByCoordinatesAsync(latitude, longitude, maxDistance, maxNumberOfStores);
        }
        
        public SeldaBex.EcommerceService.Store[] StoresGetbyItemInStock(string itemId, string variantId, double latitude, double longitude, double maxDistance, int maxNumberOfStores) {
            return base.Channel.StoresGetbyItemInStock(itemId, variantId, latitude, longitude, maxDistance, maxNumberOfStores);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Store[]> StoresGetbyItemInStockAsync(string itemId, string variantId, double latitude, double longitude, double maxDistance, int maxNumberOfStores) {
            return base.Channel.StoresGetbyItemInStockAsync(itemId, variantId, latitude, longitude, maxDistance, maxNumberOfStores);
        }
        
        public SeldaBex.EcommerceService.ReplBarcodeResponse ReplEcommBarcodes(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommBarcodes(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplBarcodeResponse> ReplEcommBarcodesAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommBarcodesAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplCurrencyResponse ReplEcommCurrency(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommCurrency(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplCurrencyResponse> ReplEcommCurrencyAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommCurrencyAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplCurrencyExchRateResponse ReplEcommCurrencyRate(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommCurrencyRate(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplCurrencyExchRateResponse> ReplEcommCurrencyRateAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommCurrencyRateAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplExtendedVariantValuesResponse ReplEcommExtendedVariants(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommExtendedVariants(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplExtendedVariantValuesResponse> ReplEcommExtendedVariantsAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommExtendedVariantsAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplImageLinkResponse ReplEcommImageLinks(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommImageLinks(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplImageLinkResponse> ReplEcommImageLinksAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommImageLinksAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplImageResponse ReplEcommImages(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommImages(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplImageResponse> ReplEcommImagesAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommImagesAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplItemCategoryResponse ReplEcommItemCategories(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommItemCategories(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplItemCategoryResponse> ReplEcommItemCategoriesAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommItemCategoriesAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplItemResponse ReplEcommItems(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommItems(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplItemResponse> ReplEcommItemsAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommItemsAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplItemUnitOfMeasureResponse ReplEcommItemUnitOfMeasures(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommItemUnitOfMeasures(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplItemUnitOfMeasureResponse> ReplEcommItemUnitOfMeasuresAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommItemUnitOfMeasuresAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplItemVariantRegistrationResponse ReplEcommItemVariantRegistrations(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommItemVariantRegistrations(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplItemVariantRegistrationResponse> ReplEcommItemVariantRegistrationsAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommItemVariantRegistrationsAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplPriceResponse ReplEcommPrices(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommPrices(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplPriceResponse> ReplEcommPricesAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommPricesAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplPriceResponse ReplEcommBasePrices(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommBasePrices(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplPriceResponse> ReplEcommBasePricesAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommBasePricesAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplProductGroupResponse ReplEcommProductGroups(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommProductGroups(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplProductGroupResponse> ReplEcommProductGroupsAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommProductGroupsAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplStoreResponse ReplEcommStores(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommStores(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplStoreResponse> ReplEcommStoresAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommStoresAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplUnitOfMeasureResponse ReplEcommUnitOfMeasures(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommUnitOfMeasures(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplUnitOfMeasureResponse> ReplEcommUnitOfMeasuresAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommUnitOfMeasuresAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplVendorResponse ReplEcommVendor(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommVendor(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplVendorResponse> ReplEcommVendorAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommVendorAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplLoyVendorItemMappingResponse ReplEcommVendorItemMapping(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommVendorItemMapping(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplLoyVendorItemMappingResponse> ReplEcommVendorItemMappingAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommVendorItemMappingAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplAttributeResponse ReplEcommAttribute(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommAttribute(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplAttributeResponse> ReplEcommAttributeAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommAttributeAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplAttributeValueResponse ReplEcommAttributeValue(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommAttributeValue(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplAttributeValueResponse> ReplEcommAttributeValueAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommAttributeValueAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplAttributeOptionValueResponse ReplEcommAttributeOptionValue(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommAttributeOptionValue(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplAttributeOptionValueResponse> ReplEcommAttributeOptionValueAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommAttributeOptionValueAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplDataTranslationResponse ReplEcommDataTranslation(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommDataTranslation(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplDataTranslationResponse> ReplEcommDataTranslationAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommDataTranslationAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplHierarchyResponse ReplEcommHierarchy(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommHierarchy(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplHierarchyResponse> ReplEcommHierarchyAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommHierarchyAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplHierarchyNodeResponse ReplEcommHierarchyNode(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommHierarchyNode(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplHierarchyNodeResponse> ReplEcommHierarchyNodeAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommHierarchyNodeAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplHierarchyLeafResponse ReplEcommHierarchyLeaf(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommHierarchyLeaf(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplHierarchyLeafResponse> ReplEcommHierarchyLeafAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommHierarchyLeafAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplFullItemResponse ReplEcommFullItem(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommFullItem(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplFullItemResponse> ReplEcommFullItemAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommFullItemAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplDiscountResponse ReplEcommDiscounts(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommDiscounts(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplDiscountResponse> ReplEcommDiscountsAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommDiscountsAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplDiscountResponse ReplEcommMixAndMatch(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommMixAndMatch(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplDiscountResponse> ReplEcommMixAndMatchAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommMixAndMatchAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplDiscountValidationResponse ReplEcommDiscountValidations(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommDiscountValidations(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplDiscountValidationResponse> ReplEcommDiscountValidationsAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommDiscountValidationsAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplShippingAgentResponse ReplEcommShippingAgent(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommShippingAgent(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplShippingAgentResponse> ReplEcommShippingAgentAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommShippingAgentAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplCustomerResponse ReplEcommMember(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommMember(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplCustomerResponse> ReplEcommMemberAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommMemberAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplCountryCodeResponse ReplEcommCountryCode(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommCountryCode(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplCountryCodeResponse> ReplEcommCountryCodeAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommCountryCodeAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplStoreTenderTypeResponse ReplEcommStoreTenderTypes(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommStoreTenderTypes(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplStoreTenderTypeResponse> ReplEcommStoreTenderTypesAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommStoreTenderTypesAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplTaxSetupResponse ReplEcommTaxSetup(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommTaxSetup(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplTaxSetupResponse> ReplEcommTaxSetupAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommTaxSetupAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.ReplInvStatusResponse ReplEcommInventoryStatus(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommInventoryStatus(replRequest);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ReplInvStatusResponse> ReplEcommInventoryStatusAsync(SeldaBex.EcommerceService.ReplRequest replRequest) {
            return base.Channel.ReplEcommInventoryStatusAsync(replRequest);
        }
        
        public SeldaBex.EcommerceService.SearchRs Search(string cardId, string search1, SeldaBex.EcommerceService.SearchType searchTypes) {
            return base.Channel.Search(cardId, search1, searchTypes);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.SearchRs> SearchAsync(string cardId, string search, SeldaBex.EcommerceService.SearchType searchTypes) {
            return base.Channel.SearchAsync(cardId, search, searchTypes);
        }
        
        public bool RecommendedActive() {
            return base.Channel.RecommendedActive();
        }
        
        public System.Threading.Tasks.Task<bool> RecommendedActiveAsync() {
            return base.Channel.RecommendedActiveAsync();
        }
        
        public SeldaBex.EcommerceService.RecommendedItem[] RecommendedItemsGetByUserId(string userId, SeldaBex.EcommerceService.LoyItem[] items, int maxNumberOfItems) {
            return base.Channel.RecommendedItemsGetByUserId(userId, items, maxNumberOfItems);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.RecommendedItem[]> RecommendedItemsGetByUserIdAsync(string userId, SeldaBex.EcommerceService.LoyItem[] items, int maxNumberOfItems) {
            return base.Channel.RecommendedItemsGetByUserIdAsync(userId, items, maxNumberOfItems);
        }
        
        public SeldaBex.EcommerceService.RecommendedItem[] RecommendedItemsGet(string userId, string storeId, string items) {
            return base.Channel.RecommendedItemsGet(userId, storeId, items);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.RecommendedItem[]> RecommendedItemsGetAsync(string userId, string storeId, string items) {
            return base.Channel.RecommendedItemsGetAsync(userId, storeId, items);
        }
        
        public SeldaBex.EcommerceService.ActivityResponse ActivityConfirm(SeldaBex.EcommerceService.ActivityRequest request) {
            return base.Channel.ActivityConfirm(request);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ActivityResponse> ActivityConfirmAsync(SeldaBex.EcommerceService.ActivityRequest request) {
            return base.Channel.ActivityConfirmAsync(request);
        }
        
        public SeldaBex.EcommerceService.ActivityResponse ActivityCancel(string activityNo) {
            return base.Channel.ActivityCancel(activityNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ActivityResponse> ActivityCancelAsync(string activityNo) {
            return base.Channel.ActivityCancelAsync(activityNo);
        }
        
        public SeldaBex.EcommerceService.AvailabilityResponse ActivityAvailabilityGet(string locationNo, string itemNo, System.DateTime activityDate, string contactNo, string optionalResource, string promoCode) {
            return base.Channel.ActivityAvailabilityGet(locationNo, itemNo, activityDate, contactNo, optionalResource, promoCode);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.AvailabilityResponse> ActivityAvailabilityGetAsync(string locationNo, string itemNo, System.DateTime activityDate, string contactNo, string optionalResource, string promoCode) {
            return base.Channel.ActivityAvailabilityGetAsync(locationNo, itemNo, activityDate, contactNo, optionalResource, promoCode);
        }
        
        public SeldaBex.EcommerceService.AdditionalCharge ActivityAdditionalChargesGet(string activityNo) {
            return base.Channel.ActivityAdditionalChargesGet(activityNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.AdditionalCharge> ActivityAdditionalChargesGetAsync(string activityNo) {
            return base.Channel.ActivityAdditionalChargesGetAsync(activityNo);
        }
        
        public bool ActivityAdditionalChargesSet(SeldaBex.EcommerceService.AdditionalCharge request) {
            return base.Channel.ActivityAdditionalChargesSet(request);
        }
        
        public System.Threading.Tasks.Task<bool> ActivityAdditionalChargesSetAsync(SeldaBex.EcommerceService.AdditionalCharge request) {
            return base.Channel.ActivityAdditionalChargesSetAsync(request);
        }
        
        public SeldaBex.EcommerceService.AttributeResponse ActivityAttributesGet(SeldaBex.EcommerceService.AttributeType type, string linkNo) {
            return base.Channel.ActivityAttributesGet(type, linkNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.AttributeResponse> ActivityAttributesGetAsync(SeldaBex.EcommerceService.AttributeType type, string linkNo) {
            return base.Channel.ActivityAttributesGetAsync(type, linkNo);
        }
        
        public int ActivityAttributeSet(SeldaBex.EcommerceService.AttributeType type, string linkNo, string attributeCode, string attributeValue) {
            return base.Channel.ActivityAttributeSet(type, linkNo, attributeCode, attributeValue);
        }
        
        public System.Threading.Tasks.Task<int> ActivityAttributeSetAsync(SeldaBex.EcommerceService.AttributeType type, string linkNo, string attributeCode, string attributeValue) {
            return base.Channel.ActivityAttributeSetAsync(type, linkNo, attributeCode, attributeValue);
        }
        
        public string ActivityReservationInsert(SeldaBex.EcommerceService.Reservation request) {
            return base.Channel.ActivityReservationInsert(request);
        }
        
        public System.Threading.Tasks.Task<string> ActivityReservationInsertAsync(SeldaBex.EcommerceService.Reservation request) {
            return base.Channel.ActivityReservationInsertAsync(request);
        }
        
        public string ActivityReservationUpdate(SeldaBex.EcommerceService.Reservation request) {
            return base.Channel.ActivityReservationUpdate(request);
        }
        
        public System.Threading.Tasks.Task<string> ActivityReservationUpdateAsync(SeldaBex.EcommerceService.Reservation request) {
            return base.Channel.ActivityReservationUpdateAsync(request);
        }
        
        public SeldaBex.EcommerceService.MembershipResponse ActivityMembershipSell(string contactNo, string membersShipType) {
            return base.Channel.ActivityMembershipSell(contactNo, membersShipType);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MembershipResponse> ActivityMembershipSellAsync(string contactNo, string membersShipType) {
            return base.Channel.ActivityMembershipSellAsync(contactNo, membersShipType);
        }
        
        public bool ActivityMembershipCancel(string contactNo, string memberShipNo, string comment) {
            return base.Channel.ActivityMembershipCancel(contactNo, memberShipNo, comment);
        }
        
        public System.Threading.Tasks.Task<bool> ActivityMembershipCancelAsync(string contactNo, string memberShipNo, string comment) {
            return base.Channel.ActivityMembershipCancelAsync(contactNo, memberShipNo, comment);
        }
        
        public SeldaBex.EcommerceService.ActivityProduct[] ActivityProductsGet() {
            return base.Channel.ActivityProductsGet();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ActivityProduct[]> ActivityProductsGetAsync() {
            return base.Channel.ActivityProductsGetAsync();
        }
        
        public SeldaBex.EcommerceService.ActivityType[] ActivityTypesGet() {
            return base.Channel.ActivityTypesGet();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ActivityType[]> ActivityTypesGetAsync() {
            return base.Channel.ActivityTypesGetAsync();
        }
        
        public SeldaBex.EcommerceService.ActivityLocation[] ActivityLocationsGet() {
            return base.Channel.ActivityLocationsGet();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.ActivityLocation[]> ActivityLocationsGetAsync() {
            return base.Channel.ActivityLocationsGetAsync();
        }
        
        public SeldaBex.EcommerceService.Booking[] ActivityReservationsGet(string reservationNo, string contactNo, string activityType) {
            return base.Channel.ActivityReservationsGet(reservationNo, contactNo, activityType);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Booking[]> ActivityReservationsGetAsync(string reservationNo, string contactNo, string activityType) {
            return base.Channel.ActivityReservationsGetAsync(reservationNo, contactNo, activityType);
        }
        
        public SeldaBex.EcommerceService.Promotion[] ActivityPromotionsGet() {
            return base.Channel.ActivityPromotionsGet();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Promotion[]> ActivityPromotionsGetAsync() {
            return base.Channel.ActivityPromotionsGetAsync();
        }
        
        public SeldaBex.EcommerceService.Allowance[] ActivityAllowancesGet(string contactNo) {
            return base.Channel.ActivityAllowancesGet(contactNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Allowance[]> ActivityAllowancesGetAsync(string contactNo) {
            return base.Channel.ActivityAllowancesGetAsync(contactNo);
        }
        
        public SeldaBex.EcommerceService.CustomerEntry[] ActivityCustomerEntriesGet(string contactNo, string customerNo) {
            return base.Channel.ActivityCustomerEntriesGet(contactNo, customerNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.CustomerEntry[]> ActivityCustomerEntriesGetAsync(string contactNo, string customerNo) {
            return base.Channel.ActivityCustomerEntriesGetAsync(contactNo, customerNo);
        }
        
        public SeldaBex.EcommerceService.MemberProduct[] ActivityMembershipProductsGet() {
            return base.Channel.ActivityMembershipProductsGet();
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberProduct[]> ActivityMembershipProductsGetAsync() {
            return base.Channel.ActivityMembershipProductsGetAsync();
        }
        
        public SeldaBex.EcommerceService.SubscriptionEntry[] ActivitySubscriptionChargesGet(string contactNo) {
            return base.Channel.ActivitySubscriptionChargesGet(contactNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.SubscriptionEntry[]> ActivitySubscriptionChargesGetAsync(string contactNo) {
            return base.Channel.ActivitySubscriptionChargesGetAsync(contactNo);
        }
        
        public SeldaBex.EcommerceService.AdmissionEntry[] ActivityAdmissionEntriesGet(string contactNo) {
            return base.Channel.ActivityAdmissionEntriesGet(contactNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.AdmissionEntry[]> ActivityAdmissionEntriesGetAsync(string contactNo) {
            return base.Channel.ActivityAdmissionEntriesGetAsync(contactNo);
        }
        
        public SeldaBex.EcommerceService.Membership[] ActivityMembershipsGet(string contactNo) {
            return base.Channel.ActivityMembershipsGet(contactNo);
        }
        
        public System.Threading.Tasks.Task<SeldaBex.EcommerceService.Membership[]> ActivityMembershipsGetAsync(string contactNo) {
            return base.Channel.ActivityMembershipsGetAsync(contactNo);
        }
    }
}
