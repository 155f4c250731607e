namespace SeldaBex.LsActivity {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", ConfigurationName="LsActivity.Activity_Port")]
    public interface Activity_Port {

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityLocations", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UploadActivityLocations_Result UploadActivityLocations(UploadActivityLocations request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityLocations", ReplyAction="*")]
        System.Threading.Tasks.Task<UploadActivityLocations_Result> UploadActivityLocationsAsync(UploadActivityLocations request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityTypes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UploadActivityTypes_Result UploadActivityTypes(UploadActivityTypes request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityTypes", ReplyAction="*")]
        System.Threading.Tasks.Task<UploadActivityTypes_Result> UploadActivityTypesAsync(UploadActivityTypes request);    
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityProducts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UploadActivityProducts_Result UploadActivityProducts(UploadActivityProducts request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadActivityProducts", ReplyAction="*")]
        System.Threading.Tasks.Task<UploadActivityProducts_Result> UploadActivityProductsAsync(UploadActivityProducts request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadPurchasedAllowances", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UploadPurchasedAllowances_Result UploadPurchasedAllowances(UploadPurchasedAllowances request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadPurchasedAllowances", ReplyAction="*")]
        System.Threading.Tasks.Task<UploadPurchasedAllowances_Result> UploadPurchasedAllowancesAsync(UploadPurchasedAllowances request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadClientBookings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UploadClientBookings_Result UploadClientBookings(UploadClientBookings request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadClientBookings", ReplyAction="*")]
        System.Threading.Tasks.Task<UploadClientBookings_Result> UploadClientBookingsAsync(UploadClientBookings request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadPromotions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UploadPromotions_Result UploadPromotions(UploadPromotions request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:UploadPromotions", ReplyAction="*")]
        System.Threading.Tasks.Task<UploadPromotions_Result> UploadPromotionsAsync(UploadPromotions request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:GetAvailability", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAvailability_Result GetAvailability(GetAvailability request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:GetAvailability", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAvailability_Result> GetAvailabilityAsync(GetAvailability request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:ConfirmActivity", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConfirmActivity_Result ConfirmActivity(ConfirmActivity request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:ConfirmActivity", ReplyAction="*")]
        System.Threading.Tasks.Task<ConfirmActivity_Result> ConfirmActivityAsync(ConfirmActivity request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:CancelActivity", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CancelActivity_Result CancelActivity(CancelActivity request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/Activity:CancelActivity", ReplyAction="*")]
        System.Threading.Tasks.Task<CancelActivity_Result> CancelActivityAsync(CancelActivity request);
    }
}
