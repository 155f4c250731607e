namespace SeldaBex.LsActivity {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadPurchasedAllowances_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadPurchasedAllowances_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadAllowance activityIssuedAllowance;
        
        public UploadPurchasedAllowances_Result() {
        }
        
        public UploadPurchasedAllowances_Result(SeldaBex.LsActivity.ActivityUploadAllowance activityIssuedAllowance) {
            this.activityIssuedAllowance = activityIssuedAllowance;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadClientBookings", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadClientBookings {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public string clientNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=1)]
        public SeldaBex.LsActivity.ActivityUploadReservations activityReservations;
        
        public UploadClientBookings() {
        }
        
        public UploadClientBookings(string clientNo, SeldaBex.LsActivity.ActivityUploadReservations activityReservations) {
            this.clientNo = clientNo;
            this.activityReservations = activityReservations;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadClientBookings_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadClientBookings_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadReservations activityReservations;
        
        public UploadClientBookings_Result() {
        }
        
        public UploadClientBookings_Result(SeldaBex.LsActivity.ActivityUploadReservations activityReservations) {
            this.activityReservations = activityReservations;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadPromotions", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadPromotions {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadPromotions activityPromotions;
        
        public UploadPromotions() {
        }
        
        public UploadPromotions(SeldaBex.LsActivity.ActivityUploadPromotions activityPromotions) {
            this.activityPromotions = activityPromotions;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadPromotions_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadPromotions_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadPromotions activityPromotions;
        
        public UploadPromotions_Result() {
        }
        
        public UploadPromotions_Result(SeldaBex.LsActivity.ActivityUploadPromotions activityPromotions) {
            this.activityPromotions = activityPromotions;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAvailability", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class GetAvailability {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public string locationNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=1)]
        public string productNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime activityDate;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=3)]
        public string clientNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=4)]
        public string optionalResource;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=5)]
        public string errorString;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=6)]
        public SeldaBex.LsActivity.ActivityAvailabilityResponse getAvailabilityResponse;
        
        public GetAvailability() {
        }
        
        public GetAvailability(string locationNo, string productNo, System.DateTime activityDate, string clientNo, string optionalResource, string errorString, SeldaBex.LsActivity.ActivityAvailabilityResponse getAvailabilityResponse) {
            this.locationNo = locationNo;
            this.productNo = productNo;
            this.activityDate = activityDate;
            this.clientNo = clientNo;
            this.optionalResource = optionalResource;
            this.errorString = errorString;
            this.getAvailabilityResponse = getAvailabilityResponse;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAvailability_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class GetAvailability_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public bool return_value;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=1)]
        public string errorString;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=2)]
        public SeldaBex.LsActivity.ActivityAvailabilityResponse getAvailabilityResponse;
        
        public GetAvailability_Result() {
        }
        
        public GetAvailability_Result(bool return_value, string errorString, SeldaBex.LsActivity.ActivityAvailabilityResponse getAvailabilityResponse) {
            this.return_value = return_value;
            this.errorString = errorString;
            this.getAvailabilityResponse = getAvailabilityResponse;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ConfirmActivity", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class ConfirmActivity {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public string locationNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=1)]
        public string productNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime activityDate;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime activityTime;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=4)]
        public string clientID;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=5)]
        public string optionalResource;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=6)]
        public string optionalComment;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=7)]
        public decimal setQuantity;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=8)]
        public decimal setNoOfPeople;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=9)]
        public bool paid;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=10)]
        public string returnActivityNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=11)]
        public string errorString;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=12)]
        public decimal returnUnitPrice;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=13)]
        public decimal returnLineDiscount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=14)]
        public decimal returnTotalAmount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=15)]
        public string returnCurrency;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=16)]
        public string returnBookingRef;
        
        public ConfirmActivity() {
        }
        
        public ConfirmActivity(string locationNo, string productNo, System.DateTime activityDate, System.DateTime activityTime, string clientID, string optionalResource, string optionalComment, decimal setQuantity, decimal setNoOfPeople, bool paid, string returnActivityNo, string errorString, decimal returnUnitPrice, decimal returnLineDiscount, decimal returnTotalAmount, string returnCurrency, string returnBookingRef) {
            this.locationNo = locationNo;
            this.productNo = productNo;
            this.activityDate = activityDate;
            this.activityTime = activityTime;
            this.clientID = clientID;
            this.optionalResource = optionalResource;
            this.optionalComment = optionalComment;
            this.setQuantity = setQuantity;
            this.setNoOfPeople = setNoOfPeople;
            this.paid = paid;
            this.returnActivityNo = returnActivityNo;
            this.errorString = errorString;
            this.returnUnitPrice = returnUnitPrice;
            this.returnLineDiscount = returnLineDiscount;
            this.returnTotalAmount = returnTotalAmount;
            this.returnCurrency = returnCurrency;
            this.returnBookingRef = returnBookingRef;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ConfirmActivity_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class ConfirmActivity_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public bool return_value;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=1)]
        public string returnActivityNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=2)]
        public string errorString;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=3)]
        public decimal returnUnitPrice;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=4)]
        public decimal returnLineDiscount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=5)]
        public decimal returnTotalAmount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=6)]
        public string returnCurrency;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=7)]
        public string returnBookingRef;
        
        public ConfirmActivity_Result() {
        }
        
        public ConfirmActivity_Result(bool return_value, string returnActivityNo, string errorString, decimal returnUnitPrice, decimal returnLineDiscount, decimal returnTotalAmount, string returnCurrency, string returnBookingRef) {
            this.return_value = return_value;
            this.returnActivityNo = returnActivityNo;
            this.errorString = errorString;
            this.returnUnitPrice = returnUnitPrice;
            this.returnLineDiscount = returnLineDiscount;
            this.returnTotalAmount = returnTotalAmount;
            this.returnCurrency = returnCurrency;
            this.returnBookingRef = returnBookingRef;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CancelActivity", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class CancelActivity {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public string activityNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=1)]
        public string clientNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=2)]
        public string errorString;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=3)]
        public string returnProductNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=4)]
        public decimal returnUnitPrice;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=5)]
        public decimal returnQty;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=6)]
        public decimal returnLineDiscount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=7)]
        public decimal returnTotalAmount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=8)]
        public string returnCurrency;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=9)]
        public string returnBookingRef;
        
        public CancelActivity() {
        }
        
        public CancelActivity(string activityNo, string clientNo, string errorString, string returnProductNo, decimal returnUnitPrice, decimal returnQty, decimal returnLineDiscount, decimal returnTotalAmount, string returnCurrency, string returnBookingRef) {
            this.activityNo = activityNo;
            this.clientNo = clientNo;
            this.errorString = errorString;
            this.returnProductNo = returnProductNo;
            this.returnUnitPrice = returnUnitPrice;
            this.returnQty = returnQty;
            this.returnLineDiscount = returnLineDiscount;
            this.returnTotalAmount = returnTotalAmount;
            this.returnCurrency = returnCurrency;
            this.returnBookingRef = returnBookingRef;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CancelActivity_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class CancelActivity_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public bool return_value;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=1)]
        public string errorString;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=2)]
        public string returnProductNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=3)]
        public decimal returnUnitPrice;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=4)]
        public decimal returnQty;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=5)]
        public decimal returnLineDiscount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=6)]
        public decimal returnTotalAmount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=7)]
        public string returnCurrency;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=8)]
        public string returnBookingRef;
        
        public CancelActivity_Result() {
        }
        
        public CancelActivity_Result(bool return_value, string errorString, string returnProductNo, decimal returnUnitPrice, decimal returnQty, decimal returnLineDiscount, decimal returnTotalAmount, string returnCurrency, string returnBookingRef) {
            this.return_value = return_value;
            this.errorString = errorString;
            this.returnProductNo = returnProductNo;
            this.returnUnitPrice = returnUnitPrice;
            this.returnQty = returnQty;
            this.returnLineDiscount = returnLineDiscount;
            this.returnTotalAmount = returnTotalAmount;
            this.returnCurrency = returnCurrency;
            this.returnBookingRef = returnBookingRef;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Activity_PortClient : System.ServiceModel.ClientBase<Activity_Port>, Activity_Port {
        
        /// <remarks/>
        public Activity_PortClient() {
        }
        
        /// <remarks/>
        public Activity_PortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public Activity_PortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public Activity_PortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public Activity_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.UploadActivityLocations_Result Activity_Port.UploadActivityLocations(SeldaBex.LsActivity.UploadActivityLocations request) {
            return base.Channel.UploadActivityLocations(request);
        }
        
        /// <remarks/>
        public void UploadActivityLocations(ref SeldaBex.LsActivity.ActivityUploadLocations uploadLocations) {
            SeldaBex.LsActivity.UploadActivityLocations inValue = new SeldaBex.LsActivity.UploadActivityLocations();
            inValue.uploadLocations = uploadLocations;
            SeldaBex.LsActivity.UploadActivityLocations_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).UploadActivityLocations(inValue);
            uploadLocations = retVal.uploadLocations;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.UploadActivityLocations_Result> UploadActivityLocationsAsync(SeldaBex.LsActivity.UploadActivityLocations request) {
            return base.Channel.UploadActivityLocationsAsync(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.UploadActivityTypes_Result Activity_Port.UploadActivityTypes(SeldaBex.LsActivity.UploadActivityTypes request) {
            return base.Channel.UploadActivityTypes(request);
        }
        
        /// <remarks/>
        public void UploadActivityTypes(ref SeldaBex.LsActivity.ActivityUploadTypes uploadTypes) {
            SeldaBex.LsActivity.UploadActivityTypes inValue = new SeldaBex.LsActivity.UploadActivityTypes();
            inValue.uploadTypes = uploadTypes;
            SeldaBex.LsActivity.UploadActivityTypes_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).UploadActivityTypes(inValue);
            uploadTypes = retVal.uploadTypes;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.UploadActivityTypes_Result> UploadActivityTypesAsync(SeldaBex.LsActivity.UploadActivityTypes request) {
            return base.Channel.UploadActivityTypesAsync(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.UploadActivityProducts_Result Activity_Port.UploadActivityProducts(SeldaBex.LsActivity.UploadActivityProducts request) {
            return base.Channel.UploadActivityProducts(request);
        }
        
        /// <remarks/>
        public void UploadActivityProducts(ref SeldaBex.LsActivity.ActivityUploadProducts uploadProducts) {
            SeldaBex.LsActivity.UploadActivityProducts inValue = new SeldaBex.LsActivity.UploadActivityProducts();
            inValue.uploadProducts = uploadProducts;
            SeldaBex.LsActivity.UploadActivityProducts_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).UploadActivityProducts(inValue);
            uploadProducts = retVal.uploadProducts;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.UploadActivityProducts_Result> UploadActivityProductsAsync(SeldaBex.LsActivity.UploadActivityProducts request) {
            return base.Channel.UploadActivityProductsAsync(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.UploadPurchasedAllowances_Result Activity_Port.UploadPurchasedAllowances(SeldaBex.LsActivity.UploadPurchasedAllowances request) {
            return base.Channel.UploadPurchasedAllowances(request);
        }
        
        /// <remarks/>
        public void UploadPurchasedAllowances(string clientNo, ref SeldaBex.LsActivity.ActivityUploadAllowance activityIssuedAllowance) {
            SeldaBex.LsActivity.UploadPurchasedAllowances inValue = new SeldaBex.LsActivity.UploadPurchasedAllowances();
            inValue.clientNo = clientNo;
            inValue.activityIssuedAllowance = activityIssuedAllowance;
            SeldaBex.LsActivity.UploadPurchasedAllowances_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).UploadPurchasedAllowances(inValue);
            activityIssuedAllowance = retVal.activityIssuedAllowance;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.UploadPurchasedAllowances_Result> UploadPurchasedAllowancesAsync(SeldaBex.LsActivity.UploadPurchasedAllowances request) {
            return base.Channel.UploadPurchasedAllowancesAsync(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.UploadClientBookings_Result Activity_Port.UploadClientBookings(SeldaBex.LsActivity.UploadClientBookings request) {
            return base.Channel.UploadClientBookings(request);
        }
        
        /// <remarks/>
        public void UploadClientBookings(string clientNo, ref SeldaBex.LsActivity.ActivityUploadReservations activityReservations) {
            SeldaBex.LsActivity.UploadClientBookings inValue = new SeldaBex.LsActivity.UploadClientBookings();
            inValue.clientNo = clientNo;
            inValue.activityReservations = activityReservations;
            SeldaBex.LsActivity.UploadClientBookings_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).UploadClientBookings(inValue);
            activityReservations = retVal.activityReservations;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.UploadClientBookings_Result> UploadClientBookingsAsync(SeldaBex.LsActivity.UploadClientBookings request) {
            return base.Channel.UploadClientBookingsAsync(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.UploadPromotions_Result Activity_Port.UploadPromotions(SeldaBex.LsActivity.UploadPromotions request) {
            return base.Channel.UploadPromotions(request);
        }
        
        /// <remarks/>
        public void UploadPromotions(ref SeldaBex.LsActivity.ActivityUploadPromotions activityPromotions) {
            SeldaBex.LsActivity.UploadPromotions inValue = new SeldaBex.LsActivity.UploadPromotions();
            inValue.activityPromotions = activityPromotions;
            SeldaBex.LsActivity.UploadPromotions_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).UploadPromotions(inValue);
            activityPromotions = retVal.activityPromotions;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.UploadPromotions_Result> UploadPromotionsAsync(SeldaBex.LsActivity.UploadPromotions request) {
            return base.Channel.UploadPromotionsAsync(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.GetAvailability_Result Activity_Port.GetAvailability(SeldaBex.LsActivity.GetAvailability request) {
            return base.Channel.GetAvailability(request);
        }
        
        /// <remarks/>
        public bool GetAvailability(string locationNo, string productNo, System.DateTime activityDate, string clientNo, string optionalResource, ref string errorString, ref SeldaBex.LsActivity.ActivityAvailabilityResponse getAvailabilityResponse) {
            SeldaBex.LsActivity.GetAvailability inValue = new SeldaBex.LsActivity.GetAvailability();
            inValue.locationNo = locationNo;
            inValue.productNo = productNo;
            inValue.activityDate = activityDate;
            inValue.clientNo = clientNo;
            inValue.optionalResource = optionalResource;
            inValue.errorString = errorString;
            inValue.getAvailabilityResponse = getAvailabilityResponse;
            SeldaBex.LsActivity.GetAvailability_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).GetAvailability(inValue);
            errorString = retVal.errorString;
            getAvailabilityResponse = retVal.getAvailabilityResponse;
            return retVal.return_value;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.GetAvailability_Result> GetAvailabilityAsync(SeldaBex.LsActivity.GetAvailability request) {
            return base.Channel.GetAvailabilityAsync(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.ConfirmActivity_Result Activity_Port.ConfirmActivity(SeldaBex.LsActivity.ConfirmActivity request) {
            return base.Channel.ConfirmActivity(request);
        }
        
        /// <remarks/>
        public bool ConfirmActivity(string locationNo, string productNo, System.DateTime activityDate, System.DateTime activityTime, string clientID, string optionalResource, string optionalComment, decimal setQuantity, decimal setNoOfPeople, bool paid, ref string returnActivityNo, ref string errorString, ref decimal returnUnitPrice, ref decimal returnLineDiscount, ref decimal returnTotalAmount, ref string returnCurrency, ref string returnBookingRef) {
            SeldaBex.LsActivity.ConfirmActivity inValue = new SeldaBex.LsActivity.ConfirmActivity();
            inValue.locationNo = locationNo;
            inValue.productNo = productNo;
            inValue.activityDate = activityDate;
            inValue.activityTime = activityTime;
            inValue.clientID = clientID;
            inValue.optionalResource = optionalResource;
            inValue.optionalComment = optionalComment;
            inValue.setQuantity = setQuantity;
            inValue.setNoOfPeople = setNoOfPeople;
            inValue.paid = paid;
            inValue.returnActivityNo = returnActivityNo;
            inValue.errorString = errorString;
            inValue.returnUnitPrice = returnUnitPrice;
            inValue.returnLineDiscount = returnLineDiscount;
            inValue.returnTotalAmount = returnTotalAmount;
            inValue.returnCurrency = returnCurrency;
            inValue.returnBookingRef = returnBookingRef;
            SeldaBex.LsActivity.ConfirmActivity_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).ConfirmActivity(inValue);
            returnActivityNo = retVal.returnActivityNo;
            errorString = retVal.errorString;
            returnUnitPrice = retVal.returnUnitPrice;
            returnLineDiscount = retVal.returnLineDiscount;
            returnTotalAmount = retVal.returnTotalAmount;
            returnCurrency = retVal.returnCurrency;
            returnBookingRef = retVal.returnBookingRef;
            return retVal.return_value;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.ConfirmActivity_Result> ConfirmActivityAsync(SeldaBex.LsActivity.ConfirmActivity request) {
            return base.Channel.ConfirmActivityAsync(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SeldaBex.LsActivity.CancelActivity_Result Activity_Port.CancelActivity(SeldaBex.LsActivity.CancelActivity request) {
            return base.Channel.CancelActivity(request);
        }
        
        /// <remarks/>
        public bool CancelActivity(string activityNo, string clientNo, ref string errorString, ref string returnProductNo, ref decimal returnUnitPrice, ref decimal returnQty, ref decimal returnLineDiscount, ref decimal returnTotalAmount, ref string returnCurrency, ref string returnBookingRef) {
            SeldaBex.LsActivity.CancelActivity inValue = new SeldaBex.LsActivity.CancelActivity();
            inValue.activityNo = activityNo;
            inValue.clientNo = clientNo;
            inValue.errorString = errorString;
            inValue.returnProductNo = returnProductNo;
            inValue.returnUnitPrice = returnUnitPrice;
            inValue.returnQty = returnQty;
            inValue.returnLineDiscount = returnLineDiscount;
            inValue.returnTotalAmount = returnTotalAmount;
            inValue.returnCurrency = returnCurrency;
            inValue.returnBookingRef = returnBookingRef;
            SeldaBex.LsActivity.CancelActivity_Result retVal = ((SeldaBex.LsActivity.Activity_Port)(this)).CancelActivity(inValue);
            errorString = retVal.errorString;
            returnProductNo = retVal.returnProductNo;
            returnUnitPrice = retVal.returnUnitPrice;
            returnQty = retVal.returnQty;
            returnLineDiscount = retVal.returnLineDiscount;
            returnTotalAmount = retVal.returnTotalAmount;
            returnCurrency = retVal.returnCurrency;
            returnBookingRef = retVal.returnBookingRef;
            return retVal.return_value;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SeldaBex.LsActivity.CancelActivity_Result> CancelActivityAsync(SeldaBex.LsActivity.CancelActivity request) {
            return base.Channel.CancelActivityAsync(request);
        }
    }
}
