namespace SeldaBex.EcommerceService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://melrivik.com/LSOmniService/EComm/2017/Service", ConfigurationName="EcommerceService.IUCService")]
    public interface IUCService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Ping", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PingResponse")]
        string Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Ping", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PingResponse")]
        System.Threading.Tasks.Task<string> PingAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PublishedOffersGetB" +
            "yCardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PublishedOffersGetByCardIdRespo" +
            "nse")]
        PublishedOffer[] PublishedOffersGetByCardId(string cardId, string itemId);

        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PublishedOffersGetB" +
            "yCardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PublishedOffersGetByCardIdRespo" +
            "nse")]
        System.Threading.Tasks.Task<PublishedOffer[]> PublishedOffersGetByCardIdAsync(string cardId, string itemId);

        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsGetByPublishedO" +
            "fferId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsGetByPublishedOfferIdRespon" +
            "se")]
        LoyItem[] ItemsGetByPublishedOfferId(string pubOfferId, int numberOfItems);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsGetByPublishedO" +
            "fferId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsGetByPublishedOfferIdRespon" +
            "se")]
        System.Threading.Tasks.Task<LoyItem[]> ItemsGetByPublishedOfferIdAsync(string pubOfferId, int numberOfItems);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/DiscountsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/DiscountsGetResponse")]
        ProactiveDiscount[] DiscountsGet(string storeId, string[] itemiIds, string loyaltySchemeCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/DiscountsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/DiscountsGetResponse")]
        System.Threading.Tasks.Task<ProactiveDiscount[]> DiscountsGetAsync(string storeId, string[] itemiIds, string loyaltySchemeCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/GiftCardGetBalance", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/GiftCardGetBalanceRespon" +
            "se")]
        GiftCard GiftCardGetBalance(string cardNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/GiftCardGetBalance", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/GiftCardGetBalanceRespon" +
            "se")]
        System.Threading.Tasks.Task<GiftCard> GiftCardGetBalanceAsync(string cardNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Advertisements" +
            "GetById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/AdvertisementsGetByIdRespons" +
            "e")]
        Advertisement[] AdvertisementsGetById(string id, string contactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Advertisements" +
            "GetById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/AdvertisementsGetByIdRespons" +
            "e")]
        System.Threading.Tasks.Task<Advertisement[]> AdvertisementsGetByIdAsync(string id, string contactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Notifications" +
            "GetByCardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/NotificationsGetByCardIdR" +
            "esponse")]
        Notification[] NotificationsGetByCardId(string cardId, int numberOfNotifications);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Notifications" +
            "GetByCardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/NotificationsGetByCardIdR" +
            "esponse")]
        System.Threading.Tasks.Task<Notification[]> NotificationsGetByCardIdAsync(string cardId, int numberOfNotifications);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Notifications" +
            "UpdateStatus", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/NotificationsUpdateStatu" +
            "sResponse")]
        bool NotificationsUpdateStatus(string cardId, string[] notificationIds, NotificationStatus notificationStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Notifications" +
            "UpdateStatus", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/NotificationsUpdateStatu" +
            "sResponse")]
        System.Threading.Tasks.Task<bool> NotificationsUpdateStatusAsync(string cardId, string[] notificationIds, NotificationStatus notificationStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Notification" +
            "GetById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/NotificationGetByIdResponse")]
        Notification NotificationGetById(string notificationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Notification" +
            "GetById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/NotificationGetByIdResponse")]
        System.Threading.Tasks.Task<Notification> NotificationGetByIdAsync(string notificationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PushNotificat" +
            "ionSave", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PushNotificationSaveRespons" +
            "e")]
        bool PushNotificationSave(PushNotificationRequest pushNotificationRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PushNotificat" +
            "ionSave", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/PushNotificationSaveRespons" +
            "e")]
        System.Threading.Tasks.Task<bool> PushNotificationSaveAsync(PushNotificationRequest pushNotificationRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListDelet" +
            "eById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListDeleteByIdResponse")]
        bool OneListDeleteById(string oneListId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListDelet" +
            "eById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListDeleteByIdResponse")]
        System.Threading.Tasks.Task<bool> OneListDeleteByIdAsync(string oneListId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListGetBy" +
            "CardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListGetByCardIdResponse")]
        OneList[] OneListGetByCardId(string cardId, ListType listType, bool includeLines);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListGetBy" +
            "CardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListGetByCardIdResponse")]
        System.Threading.Tasks.Task<OneList[]> OneListGetByCardIdAsync(string cardId, ListType listType, bool includeLines);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListGetBy" +
            "Id", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListGetByIdResponse")]
        OneList OneListGetById(string id, bool includeLines);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListGetBy" +
            "Id", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListGetByIdResponse")]
        System.Threading.Tasks.Task<OneList> OneListGetByIdAsync(string id, bool includeLines);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListSave", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListSaveResponse")]
        OneList OneListSave(OneList oneList, bool calculate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListSave", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListSaveResponse")]
        System.Threading.Tasks.Task<OneList> OneListSaveAsync(OneList oneList, bool calculate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListCalcul" +
            "ate", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListCalculateResponse")]
        Order OneListCalculate(OneList oneList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListCalcul" +
            "ate", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListCalculateResponse")]
        System.Threading.Tasks.Task<Order> OneListCalculateAsync(OneList oneList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListItemMod" +
            "ify", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListItemModifyResponse")]
        OneList OneListItemModify(string onelistId, OneListItem item, bool remove, bool calculate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListItemMod" +
            "ify", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListItemModifyResponse")]
        System.Threading.Tasks.Task<OneList> OneListItemModifyAsync(string onelistId, OneListItem item, bool remove, bool calculate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListLinking", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListLinkingResponse")]
        bool OneListLinking(string oneListId, string cardId, string email, LinkStatus status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListLinking", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OneListLinkingResponse")]
        System.Threading.Tasks.Task<bool> OneListLinkingAsync(string oneListId, string cardId, string email, LinkStatus status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCheckAvai" +
            "lability", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCheckAvailabilityRespon" +
            "se")]
        OrderAvailabilityResponse OrderCheckAvailability(OneList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCheckAvai" +
            "lability", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCheckAvailabilityRespon" +
            "se")]
        System.Threading.Tasks.Task<OrderAvailabilityResponse> OrderCheckAvailabilityAsync(OneList request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCreate", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCreateResponse")]
        SalesEntry OrderCreate(Order request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCreate", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCreateResponse")]
        System.Threading.Tasks.Task<SalesEntry> OrderCreateAsync(Order request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderStatusChe" +
            "ck", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderStatusCheckResponse")]
        OrderStatusResponse OrderStatusCheck(string orderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderStatusChe" +
            "ck", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderStatusCheckResponse")]
        System.Threading.Tasks.Task<OrderStatusResponse> OrderStatusCheckAsync(string orderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCancel", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCancelResponse")]
        string OrderCancel(string orderId, string storeId, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCancel", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/OrderCancelResponse")]
        System.Threading.Tasks.Task<string> OrderCancelAsync(string orderId, string storeId, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SalesEntriesGe" +
            "tByCardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SalesEntriesGetByCardIdResp" +
            "onse")]
        SalesEntry[] SalesEntriesGetByCardId(string cardId, int maxNumberOfEntries);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SalesEntriesGe" +
            "tByCardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SalesEntriesGetByCardIdResp" +
            "onse")]
        System.Threading.Tasks.Task<SalesEntry[]> SalesEntriesGetByCardIdAsync(string cardId, int maxNumberOfEntries);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SalesEntryGet" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SalesEntryGetResponse")]
        SalesEntry SalesEntryGet(string entryId, DocumentIdType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SalesEntryGet" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SalesEntryGetResponse")]
        System.Threading.Tasks.Task<SalesEntry> SalesEntryGetAsync(string entryId, DocumentIdType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactCreate" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactCreateResponse")]
        SeldaBex.EcommerceService.MemberContact ContactCreate(SeldaBex.EcommerceService.MemberContact contact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactCreate" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactCreateResponse")]
        System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberContact> ContactCreateAsync(SeldaBex.EcommerceService.MemberContact contact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactUpdate" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactUpdateResponse")]
        SeldaBex.EcommerceService.MemberContact ContactUpdate(SeldaBex.EcommerceService.MemberContact contact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactUpdate" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactUpdateResponse")]
        System.Threading.Tasks.Task<SeldaBex.EcommerceService.MemberContact> ContactUpdateAsync(SeldaBex.EcommerceService.MemberContact contact);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactGetBy" +
            "CardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactGetByCardIdResponse")]
        MemberContact ContactGetByCardId(string cardId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactGetBy" +
            "CardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactGetByCardIdResponse")]
        System.Threading.Tasks.Task<MemberContact> ContactGetByCardIdAsync(string cardId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactSearch", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactSearchRespons" +
            "e")]
        MemberContact[] ContactSearch(ContactSearchType searchType, string search, int maxNumberOfRowsReturned);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactSearch", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactSearchRespons" +
            "e")]
        System.Threading.Tasks.Task<MemberContact[]> ContactSearchAsync(ContactSearchType searchType, string search, int maxNumberOfRowsReturned);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactAddCa" +
            "rd", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactAddCardResponse")]
        double ContactAddCard(string contactId, string cardId, string accountId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactAddCa" +
            "rd", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ContactAddCardResponse")]
        System.Threading.Tasks.Task<double> ContactAddCardAsync(string contactId, string cardId, string accountId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/CardGetPoint" +
            "Balance", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/CardGetPointBalanceRespons" +
            "e")]
        long CardGetPointBalance(string cardId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/CardGetPoint" +
            "Balance", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/CardGetPointBalanceRespons" +
            "e")]
        System.Threading.Tasks.Task<long> CardGetPointBalanceAsync(string cardId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/GetPointRate" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/GetPointRateResponse")]
        decimal GetPointRate();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/GetPointRate" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/GetPointRateResponse")]
        System.Threading.Tasks.Task<decimal> GetPointRateAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/DeviceSave", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/DeviceSaveResponse")]
        bool DeviceSave(string deviceId, string deviceFriendlyName, string platform, string osVersion, string manufacturer, string model);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/DeviceSave", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/DeviceSaveResponse")]
        System.Threading.Tasks.Task<bool> DeviceSaveAsync(string deviceId, string deviceFriendlyName, string platform, string osVersion, string manufacturer, string model);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ChangePasswor" +
            "d", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ChangePasswordResponse")]
        bool ChangePassword(string userName, string newPassword, string oldPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ChangePasswor" +
            "d", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ChangePasswordResponse")]
        System.Threading.Tasks.Task<bool> ChangePasswordAsync(string userName, string newPassword, string oldPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ForgotPasswo" +
            "rd", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ForgotPasswordResponse")]
        string ForgotPassword(string userNameOrEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ForgotPasswo" +
            "rd", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ForgotPasswordResponse")]
        System.Threading.Tasks.Task<string> ForgotPasswordAsync(string userNameOrEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ResetPasswor" +
            "d", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ResetPasswordResponse")]
        bool ResetPassword(string userName, string resetCode, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ResetPasswor" +
            "d", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ResetPasswordResponse")]
        System.Threading.Tasks.Task<bool> ResetPasswordAsync(string userName, string resetCode, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Login", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/LoginResponse")]
        MemberContact Login(string userName, string password, string deviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Login", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/LoginResponse")]
        System.Threading.Tasks.Task<MemberContact> LoginAsync(string userName, string password, string deviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/LoginWeb", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/LoginWebResponse")]
        MemberContact LoginWeb(string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/LoginWeb", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/LoginWebResponse")]
        System.Threading.Tasks.Task<MemberContact> LoginWebAsync(string userName, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsInStock" +
            "Get", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsInStockGetResponse")]
        InventoryResponse[] ItemsInStockGet(string storeId, string itemId, string variantId, int arrivingInStockInDays);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsInStock" +
            "Get", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsInStockGetResponse")]
        System.Threading.Tasks.Task<InventoryResponse[]> ItemsInStockGetAsync(string storeId, string itemId, string variantId, int arrivingInStockInDays);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsInStoreG" +
            "et", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsInStoreGetResponse")]
        InventoryResponse[] ItemsInStoreGet(InventoryRequest[] items, string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsInStoreG" +
            "et", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsInStoreGetResponse")]
        System.Threading.Tasks.Task<InventoryResponse[]> ItemsInStoreGetAsync(InventoryRequest[] items, string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsSearch", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsSearchRespons" +
            "e")]
        LoyItem[] ItemsSearch(string search, int maxNumberOfItems, bool includeDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsSearch", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsSearchRespons" +
            "e")]
        System.Threading.Tasks.Task<LoyItem[]> ItemsSearchAsync(string search, int maxNumberOfItems, bool includeDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemGetById" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemGetByIdResponse")]
        LoyItem ItemGetById(string itemId, string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemGetById" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemGetByIdResponse")]
        System.Threading.Tasks.Task<LoyItem> ItemGetByIdAsync(string itemId, string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemGetByBarco" +
            "de", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemGetByBarcodeResponse")]
        LoyItem ItemGetByBarcode(string barcode, string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemGetByBarco" +
            "de", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemGetByBarcodeResponse")]
        System.Threading.Tasks.Task<LoyItem> ItemGetByBarcodeAsync(string barcode, string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsPage", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsPageResponse")]
        LoyItem[] ItemsPage(int pageSize, int pageNumber, string itemCategoryId, string productGroupId, string search, bool includeDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsPage", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemsPageResponse")]
        System.Threading.Tasks.Task<LoyItem[]> ItemsPageAsync(int pageSize, int pageNumber, string itemCategoryId, string productGroupId, string search, bool includeDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemCategoriesG" +
            "etAll", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemCategoriesGetAllResponse")]
        ItemCategory[] ItemCategoriesGetAll();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemCategoriesG" +
            "etAll", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemCategoriesGetAllResponse")]
        System.Threading.Tasks.Task<ItemCategory[]> ItemCategoriesGetAllAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemCategoriesG" +
            "etById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemCategoriesGetByIdResponse")]
        ItemCategory ItemCategoriesGetById(string itemCategoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemCategoriesG" +
            "etById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ItemCategoriesGetByIdResponse")]
        System.Threading.Tasks.Task<ItemCategory> ItemCategoriesGetByIdAsync(string itemCategoryId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProductGroup" +
            "GetById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProductGroupGetByIdResponse")]
        ProductGroup ProductGroupGetById(string productGroupId, bool includeDetails);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProductGroup" +
            "GetById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProductGroupGetByIdResponse")]
        System.Threading.Tasks.Task<ProductGroup> ProductGroupGetByIdAsync(string productGroupId, bool includeDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/HierarchyGet",
                                                        ReplyAction= "http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/HierarchyGetResponse")]
        Hierarchy[] HierarchyGet(string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/HierarchyGet",
                                                        ReplyAction= "http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/HierarchyGetResponse")]
        System.Threading.Tasks.Task<Hierarchy[]> HierarchyGetAsync(string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/MenuGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/MenuGetResponse")]
        MobileMenu MenuGet(string storeId, string salesType, bool loadDetails, ImageSize imageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/MenuGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/MenuGetResponse")]
        System.Threading.Tasks.Task<MobileMenu> MenuGetAsync(string storeId, string salesType, bool loadDetails, ImageSize imageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProfilesGet" +
            "All", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProfilesGetAllResponse")]
        Profile[] ProfilesGetAll();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProfilesGet" +
            "All", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProfilesGetAllResponse")]
        System.Threading.Tasks.Task<Profile[]> ProfilesGetAllAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProfilesGet" +
            "ByCardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProfilesGetByCardIdRespons" +
            "e")]
        Profile[] ProfilesGetByCardId(string cardId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProfilesGet" +
            "ByCardId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ProfilesGetByCardIdRespons" +
            "e")]
        System.Threading.Tasks.Task<Profile[]> ProfilesGetByCardIdAsync(string cardId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ImageGetById" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ImageGetByIdResponse")]
        ImageView ImageGetById(string id, ImageSize imageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ImageGetById" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ImageGetByIdResponse")]
        System.Threading.Tasks.Task<ImageView> ImageGetByIdAsync(string id, ImageSize imageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ImageStreamGe" +
            "tById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ImageStreamGetByIdResponse")]
        System.IO.Stream ImageStreamGetById(string id, int width, int height);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ImageStreamGe" +
            "tById", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ImageStreamGetByIdResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ImageStreamGetByIdAsync(string id, int width, int height);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SchemesGetA" +
            "ll", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SchemesGetAllResponse")]
        Scheme[] SchemesGetAll();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SchemesGetA" +
            "ll", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SchemesGetAllResponse")]
        System.Threading.Tasks.Task<Scheme[]> SchemesGetAllAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoreGetById" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoreGetByIdResponse")]
        Store StoreGetById(string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoreGetById" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoreGetByIdResponse")]
        System.Threading.Tasks.Task<Store> StoreGetByIdAsync(string storeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetAll" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetAllResponse")]
        Store[] StoresGetAll();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetAll" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetAllResponse")]
        System.Threading.Tasks.Task<Store[]> StoresGetAllAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetByCo" +
            "ordinates", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetByCoordinatesRespo" +
            "nse")]
        Store[] StoresGetByCoordinates(double latitude, double longitude, double maxDistance, int maxNumberOfStores);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetByCo" +
            "ordinates", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetByCoordinatesRespo" +
            "nse")]
        System.Threading.Tasks.Task<Store[]> StoresGetByCoordinatesAsync(double latitude, double longitude, double maxDistance, int maxNumberOfStores);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetbyI" +
            "temInStock", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetbyItemInStockResp" +
            "onse")]
        Store[] StoresGetbyItemInStock(string itemId, string variantId, double latitude, double longitude, double maxDistance, int maxNumberOfStores);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetbyI" +
            "temInStock", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/StoresGetbyItemInStockResp" +
            "onse")]
        System.Threading.Tasks.Task<Store[]> StoresGetbyItemInStockAsync(string itemId, string variantId, double latitude, double longitude, double maxDistance, int maxNumberOfStores);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommBar" +
            "codes", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommBarcodesResponse")]
        ReplBarcodeResponse ReplEcommBarcodes(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommBar" +
            "codes", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommBarcodesResponse")]
        System.Threading.Tasks.Task<ReplBarcodeResponse> ReplEcommBarcodesAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCur" +
            "rency", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCurrencyResponse")]
        ReplCurrencyResponse ReplEcommCurrency(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCur" +
            "rency", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCurrencyResponse")]
        System.Threading.Tasks.Task<ReplCurrencyResponse> ReplEcommCurrencyAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCur" +
            "rencyRate", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCurrencyRateRespons" +
            "e")]
        ReplCurrencyExchRateResponse ReplEcommCurrencyRate(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCur" +
            "rencyRate", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCurrencyRateRespons" +
            "e")]
        System.Threading.Tasks.Task<ReplCurrencyExchRateResponse> ReplEcommCurrencyRateAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommExt" +
            "endedVariants", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommExtendedVariants" +
            "Response")]
        ReplExtendedVariantValuesResponse ReplEcommExtendedVariants(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommExt" +
            "endedVariants", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommExtendedVariants" +
            "Response")]
        System.Threading.Tasks.Task<ReplExtendedVariantValuesResponse> ReplEcommExtendedVariantsAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIma" +
            "geLinks", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommImageLinksRespons" +
            "e")]
        ReplImageLinkResponse ReplEcommImageLinks(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIma" +
            "geLinks", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommImageLinksRespons" +
            "e")]
        System.Threading.Tasks.Task<ReplImageLinkResponse> ReplEcommImageLinksAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIma" +
            "ges", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommImagesResponse")]
        ReplImageResponse ReplEcommImages(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIma" +
            "ges", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommImagesResponse")]
        System.Threading.Tasks.Task<ReplImageResponse> ReplEcommImagesAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIte" +
            "mCategories", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommItemCategoriesR" +
            "esponse")]
        ReplItemCategoryResponse ReplEcommItemCategories(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIte" +
            "mCategories", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommItemCategoriesR" +
            "esponse")]
        System.Threading.Tasks.Task<ReplItemCategoryResponse> ReplEcommItemCategoriesAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIte" +
            "ms", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommItemsResponse")]
        ReplItemResponse ReplEcommItems(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIte" +
            "ms", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommItemsResponse")]
        System.Threading.Tasks.Task<ReplItemResponse> ReplEcommItemsAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIte" +
            "mUnitOfMeasures", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommItemUnitOfMe" +
            "asuresResponse")]
        ReplItemUnitOfMeasureResponse ReplEcommItemUnitOfMeasures(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIte" +
            "mUnitOfMeasures", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommItemUnitOfMe" +
            "asuresResponse")]
        System.Threading.Tasks.Task<ReplItemUnitOfMeasureResponse> ReplEcommItemUnitOfMeasuresAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIte" +
            "mVariantRegistrations", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommItemVa" +
            "riantRegistrationsResponse")]
        ReplItemVariantRegistrationResponse ReplEcommItemVariantRegistrations(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommIte" +
            "mVariantRegistrations", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommItemVa" +
            "riantRegistrationsResponse")]
        System.Threading.Tasks.Task<ReplItemVariantRegistrationResponse> ReplEcommItemVariantRegistrationsAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommPri" +
            "ces", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommPricesResponse")]
        ReplPriceResponse ReplEcommPrices(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommPri" +
            "ces", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommPricesResponse")]
        System.Threading.Tasks.Task<ReplPriceResponse> ReplEcommPricesAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommBas" +
            "ePrices", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommBasePricesResponse")]
        ReplPriceResponse ReplEcommBasePrices(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommBas" +
            "ePrices", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommBasePricesResponse")]
        System.Threading.Tasks.Task<ReplPriceResponse> ReplEcommBasePricesAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommPro" +
            "ductGroups", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommProductGroupsRes" +
            "ponse")]
        ReplProductGroupResponse ReplEcommProductGroups(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommPro" +
            "ductGroups", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommProductGroupsRes" +
            "ponse")]
        System.Threading.Tasks.Task<ReplProductGroupResponse> ReplEcommProductGroupsAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommSto" +
            "res", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommStoresResponse")]
        ReplStoreResponse ReplEcommStores(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommSto" +
            "res", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommStoresResponse")]
        System.Threading.Tasks.Task<ReplStoreResponse> ReplEcommStoresAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommUni" +
            "tOfMeasures", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommUnitOfMeasuresR" +
            "esponse")]
        ReplUnitOfMeasureResponse ReplEcommUnitOfMeasures(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommUni" +
            "tOfMeasures", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommUnitOfMeasuresR" +
            "esponse")]
        System.Threading.Tasks.Task<ReplUnitOfMeasureResponse> ReplEcommUnitOfMeasuresAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommVen" +
            "dor", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommVendorResponse")]
        ReplVendorResponse ReplEcommVendor(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommVen" +
            "dor", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommVendorResponse")]
        System.Threading.Tasks.Task<ReplVendorResponse> ReplEcommVendorAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommVen" +
            "dorItemMapping", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommVendorItemMap" +
            "pingResponse")]
        ReplLoyVendorItemMappingResponse ReplEcommVendorItemMapping(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommVen" +
            "dorItemMapping", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommVendorItemMap" +
            "pingResponse")]
        System.Threading.Tasks.Task<ReplLoyVendorItemMappingResponse> ReplEcommVendorItemMappingAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAtt" +
            "ribute", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttributeResponse")]
        ReplAttributeResponse ReplEcommAttribute(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAtt" +
            "ribute", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttributeResponse")]
        System.Threading.Tasks.Task<ReplAttributeResponse> ReplEcommAttributeAsync(ReplRequest replRequest);

        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttrib" +
            "uteValue", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttributeValueResp" +
            "onse")]
        ReplAttributeValueResponse ReplEcommAttributeValue(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttrib" +
            "uteValue", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttributeValueResp" +
            "onse")]
        System.Threading.Tasks.Task<ReplAttributeValueResponse> ReplEcommAttributeValueAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttr" +
            "ibuteOptionValue", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttributeOp" +
            "tionValueResponse")]
        ReplAttributeOptionValueResponse ReplEcommAttributeOptionValue(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttr" +
            "ibuteOptionValue", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommAttributeOp" +
            "tionValueResponse")]
        System.Threading.Tasks.Task<ReplAttributeOptionValueResponse> ReplEcommAttributeOptionValueAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDat" +
            "aTranslation", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDataTranslation" +
            "Response")]
        ReplDataTranslationResponse ReplEcommDataTranslation(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDat" +
            "aTranslation", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDataTranslation" +
            "Response")]
        System.Threading.Tasks.Task<ReplDataTranslationResponse> ReplEcommDataTranslationAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHie" +
            "rarchy", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHierarchyResponse")]
        ReplHierarchyResponse ReplEcommHierarchy(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHie" +
            "rarchy", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHierarchyResponse")]
        System.Threading.Tasks.Task<ReplHierarchyResponse> ReplEcommHierarchyAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHie" +
            "rarchyNode", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHierarchyNodeRes" +
            "ponse")]
        ReplHierarchyNodeResponse ReplEcommHierarchyNode(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHie" +
            "rarchyNode", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHierarchyNodeRes" +
            "ponse")]
        System.Threading.Tasks.Task<ReplHierarchyNodeResponse> ReplEcommHierarchyNodeAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHie" +
            "rarchyLeaf", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHierarchyLeafRes" +
            "ponse")]
        ReplHierarchyLeafResponse ReplEcommHierarchyLeaf(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHie" +
            "rarchyLeaf", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommHierarchyLeafRes" +
            "ponse")]
        System.Threading.Tasks.Task<ReplHierarchyLeafResponse> ReplEcommHierarchyLeafAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommFull" +
            "Item", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommFullItemResponse")]
        ReplFullItemResponse ReplEcommFullItem(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommFull" +
            "Item", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommFullItemResponse")]
        System.Threading.Tasks.Task<ReplFullItemResponse> ReplEcommFullItemAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDis" +
            "counts", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDiscountsResponse")]
        ReplDiscountResponse ReplEcommDiscounts(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDis" +
            "counts", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDiscountsResponse")]
        System.Threading.Tasks.Task<ReplDiscountResponse> ReplEcommDiscountsAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommMix" +
            "AndMatch", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommMixAndMatchRespons" +
            "e")]
        ReplDiscountResponse ReplEcommMixAndMatch(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommMix" +
            "AndMatch", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommMixAndMatchRespons" +
            "e")]
        System.Threading.Tasks.Task<ReplDiscountResponse> ReplEcommMixAndMatchAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDis" +
            "countValidations", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDiscountVal" +
            "idationsResponse")]
        ReplDiscountValidationResponse ReplEcommDiscountValidations(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDis" +
            "countValidations", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommDiscountVal" +
            "idationsResponse")]
        System.Threading.Tasks.Task<ReplDiscountValidationResponse> ReplEcommDiscountValidationsAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommShi" +
            "ppingAgent", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommShippingAgentResp" +
            "onse")]
        ReplShippingAgentResponse ReplEcommShippingAgent(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommShi" +
            "ppingAgent", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommShippingAgentResp" +
            "onse")]
        System.Threading.Tasks.Task<ReplShippingAgentResponse> ReplEcommShippingAgentAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommMem" +
            "ber", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommMemberResponse")]
        ReplCustomerResponse ReplEcommMember(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommMem" +
            "ber", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommMemberResponse")]
        System.Threading.Tasks.Task<ReplCustomerResponse> ReplEcommMemberAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCou" +
            "ntryCode", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCountryCodeRespon" +
            "se")]
        ReplCountryCodeResponse ReplEcommCountryCode(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCou" +
            "ntryCode", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommCountryCodeRespon" +
            "se")]
        System.Threading.Tasks.Task<ReplCountryCodeResponse> ReplEcommCountryCodeAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommSto" +
            "reTenderTypes", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommStoreTenderTyp" +
            "esResponse")]
        ReplStoreTenderTypeResponse ReplEcommStoreTenderTypes(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommSto" +
            "reTenderTypes", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommStoreTenderTyp" +
            "esResponse")]
        System.Threading.Tasks.Task<ReplStoreTenderTypeResponse> ReplEcommStoreTenderTypesAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommTax" +
            "Setup", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommTaxSetupResponse")]
        ReplTaxSetupResponse ReplEcommTaxSetup(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommTax" +
            "Setup", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommTaxSetupResponse")]
        System.Threading.Tasks.Task<ReplTaxSetupResponse> ReplEcommTaxSetupAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommInv" +
            "entoryStatus", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommInventoryStatus" +
            "Response")]
        ReplInvStatusResponse ReplEcommInventoryStatus(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommInv" +
            "entoryStatus", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ReplEcommInventoryStatus" +
            "Response")]
        System.Threading.Tasks.Task<ReplInvStatusResponse> ReplEcommInventoryStatusAsync(ReplRequest replRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Search", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SearchResponse")]
        SearchRs Search(string cardId, [System.ServiceModel.MessageParameterAttribute(Name="search")] string search1, SearchType searchTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Search", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/SearchResponse")]
        System.Threading.Tasks.Task<SearchRs> SearchAsync(string cardId, string search, SearchType searchTypes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/RecommendedA" +
            "ctive", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/RecommendedActiveResponse")]
        bool RecommendedActive();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/RecommendedA" +
            "ctive", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/RecommendedActiveResponse")]
        System.Threading.Tasks.Task<bool> RecommendedActiveAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Recommended" +
            "ItemsGetByUserId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/RecommendedItemsGetB" +
            "yUserIdResponse")]
        RecommendedItem[] RecommendedItemsGetByUserId(string userId, LoyItem[] items, int maxNumberOfItems);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Recommended" +
            "ItemsGetByUserId", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/RecommendedItemsGetB" +
            "yUserIdResponse")]
        System.Threading.Tasks.Task<RecommendedItem[]> RecommendedItemsGetByUserIdAsync(string userId, LoyItem[] items, int maxNumberOfItems);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Recommended" +
            "ItemsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/RecommendedItemsGetResponse")]
        RecommendedItem[] RecommendedItemsGet(string userId, string storeId, string items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/Recommended" +
            "ItemsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/RecommendedItemsGetResponse")]
        System.Threading.Tasks.Task<RecommendedItem[]> RecommendedItemsGetAsync(string userId, string storeId, string items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityConfir" +
            "m", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityConfirmResponse")]
        SeldaBex.EcommerceService.ActivityResponse ActivityConfirm(SeldaBex.EcommerceService.ActivityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityConfir" +
            "m", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityConfirmResponse")]
        System.Threading.Tasks.Task<SeldaBex.EcommerceService.ActivityResponse> ActivityConfirmAsync(SeldaBex.EcommerceService.ActivityRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityCancel" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityCancelResponse")]
        ActivityResponse ActivityCancel(string activityNo);


        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityCancel" +
            "", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityCancelResponse")]
        System.Threading.Tasks.Task<ActivityResponse> ActivityCancelAsync(string activityNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAvaila" +
            "bilityGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAvailabilityGetResp" +
            "onse")]
        AvailabilityResponse ActivityAvailabilityGet(string locationNo, string itemNo, System.DateTime activityDate, string contactNo, string optionalResource, string promoCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAvaila" +
            "bilityGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAvailabilityGetResp" +
            "onse")]
        System.Threading.Tasks.Task<AvailabilityResponse> ActivityAvailabilityGetAsync(string locationNo, string itemNo, System.DateTime activityDate, string contactNo, string optionalResource, string promoCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdditi" +
            "onalChargesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdditionalCharg" +
            "esGetResponse")]
        AdditionalCharge ActivityAdditionalChargesGet(string activityNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdditi" +
            "onalChargesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdditionalCharg" +
            "esGetResponse")]
        System.Threading.Tasks.Task<AdditionalCharge> ActivityAdditionalChargesGetAsync(string activityNo);

        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdditi" +
            "onalChargesSet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdditionalCharg" +
            "esSetResponse")]
        bool ActivityAdditionalChargesSet(AdditionalCharge request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdditi" +
            "onalChargesSet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdditionalCharg" +
            "esSetResponse")]
        System.Threading.Tasks.Task<bool> ActivityAdditionalChargesSetAsync(AdditionalCharge request);

        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAttrib" +
            "utesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAttributesGetRespons" +
            "e")]
        AttributeResponse ActivityAttributesGet(AttributeType type, string linkNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAttrib" +
            "utesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAttributesGetRespons" +
            "e")]
        System.Threading.Tasks.Task<AttributeResponse> ActivityAttributesGetAsync(AttributeType type, string linkNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAttrib" +
            "uteSet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAttributeSetResponse")]
        int ActivityAttributeSet(AttributeType type, string linkNo, string attributeCode, string attributeValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAttrib" +
            "uteSet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAttributeSetResponse")]
        System.Threading.Tasks.Task<int> ActivityAttributeSetAsync(AttributeType type, string linkNo, string attributeCode, string attributeValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReser" +
            "vationInsert", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReservationInser" +
            "tResponse")]
        string ActivityReservationInsert(Reservation request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReser" +
            "vationInsert", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReservationInser" +
            "tResponse")]
        System.Threading.Tasks.Task<string> ActivityReservationInsertAsync(Reservation request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReser" +
            "vationUpdate", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReservationUpdat" +
            "eResponse")]
        string ActivityReservationUpdate(Reservation request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReser" +
            "vationUpdate", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReservationUpdat" +
            "eResponse")]
        System.Threading.Tasks.Task<string> ActivityReservationUpdateAsync(Reservation request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembe" +
            "rshipSell", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembershipSellRes" +
            "ponse")]
        MembershipResponse ActivityMembershipSell(string contactNo, string membersShipType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembe" +
            "rshipSell", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembershipSellRes" +
            "ponse")]
        System.Threading.Tasks.Task<MembershipResponse> ActivityMembershipSellAsync(string contactNo, string membersShipType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembe" +
            "rshipCancel", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembershipCancelR" +
            "esponse")]
        bool ActivityMembershipCancel(string contactNo, string memberShipNo, string comment);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembe" +
            "rshipCancel", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembershipCancelR" +
            "esponse")]
        System.Threading.Tasks.Task<bool> ActivityMembershipCancelAsync(string contactNo, string memberShipNo, string comment);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityProdu" +
            "ctsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityProductsGetResponse")]
        ActivityProduct[] ActivityProductsGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityProdu" +
            "ctsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityProductsGetResponse")]
        System.Threading.Tasks.Task<ActivityProduct[]> ActivityProductsGetAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityTypesG" +
            "et", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityTypesGetResponse")]
        ActivityType[] ActivityTypesGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityTypesG" +
            "et", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityTypesGetResponse")]
        System.Threading.Tasks.Task<ActivityType[]> ActivityTypesGetAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityLocat" +
            "ionsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityLocationsGetRespons" +
            "e")]
        ActivityLocation[] ActivityLocationsGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityLocat" +
            "ionsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityLocationsGetRespons" +
            "e")]
        System.Threading.Tasks.Task<ActivityLocation[]> ActivityLocationsGetAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReser" +
            "vationsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReservationsGetRes" +
            "ponse")]
        Booking[] ActivityReservationsGet(string reservationNo, string contactNo, string activityType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReser" +
            "vationsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityReservationsGetRes" +
            "ponse")]
        System.Threading.Tasks.Task<Booking[]> ActivityReservationsGetAsync(string reservationNo, string contactNo, string activityType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityPromo" +
            "tionsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityPromotionsGetRespon" +
            "se")]
        Promotion[] ActivityPromotionsGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityPromo" +
            "tionsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityPromotionsGetRespon" +
            "se")]
        System.Threading.Tasks.Task<Promotion[]> ActivityPromotionsGetAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAllow" +
            "ancesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAllowancesGetRespons" +
            "e")]
        Allowance[] ActivityAllowancesGet(string contactNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAllow" +
            "ancesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAllowancesGetRespons" +
            "e")]
        System.Threading.Tasks.Task<Allowance[]> ActivityAllowancesGetAsync(string contactNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityCusto" +
            "merEntriesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityCustomerEntries" +
            "GetResponse")]
        CustomerEntry[] ActivityCustomerEntriesGet(string contactNo, string customerNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityCusto" +
            "merEntriesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityCustomerEntries" +
            "GetResponse")]
        System.Threading.Tasks.Task<CustomerEntry[]> ActivityCustomerEntriesGetAsync(string contactNo, string customerNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembe" +
            "rshipProductsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembershipPr" +
            "oductsGetResponse")]
        MemberProduct[] ActivityMembershipProductsGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembe" +
            "rshipProductsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembershipPr" +
            "oductsGetResponse")]
        System.Threading.Tasks.Task<MemberProduct[]> ActivityMembershipProductsGetAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivitySubsc" +
            "riptionChargesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivitySubscripti" +
            "onChargesGetResponse")]
        SubscriptionEntry[] ActivitySubscriptionChargesGet(string contactNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivitySubsc" +
            "riptionChargesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivitySubscripti" +
            "onChargesGetResponse")]
        System.Threading.Tasks.Task<SubscriptionEntry[]> ActivitySubscriptionChargesGetAsync(string contactNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdmis" +
            "sionEntriesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdmissionEntri" +
            "esGetResponse")]
        AdmissionEntry[] ActivityAdmissionEntriesGet(string contactNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdmis" +
            "sionEntriesGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityAdmissionEntri" +
            "esGetResponse")]
        System.Threading.Tasks.Task<AdmissionEntry[]> ActivityAdmissionEntriesGetAsync(string contactNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembe" +
            "rshipsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembershipsGetResp" +
            "onse")]
        Membership[] ActivityMembershipsGet(string contactNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembe" +
            "rshipsGet", ReplyAction="http://melrivik.com/LSOmniService/EComm/2017/Service/IUCService/ActivityMembershipsGetResp" +
            "onse")]
        System.Threading.Tasks.Task<Membership[]> ActivityMembershipsGetAsync(string contactNo);
    }
}
