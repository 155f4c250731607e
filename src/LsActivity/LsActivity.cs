namespace SeldaBex.LsActivity {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/ActivityUploadLocationsXML")]
    public partial class ActivityUploadLocations : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ActivityLocations[] activityLocationsField;
        
        private string[] textField;

        [System.Xml.Serialization.XmlElementAttribute("ActivityLocations", Order=0)]
        public ActivityLocations[] ActivityLocations {
            get {
                return this.activityLocationsField;
            }
            set {
                this.activityLocationsField = value;
                this.RaisePropertyChanged("ActivityLocations");
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("Text");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/ActivityUploadLocationsXML")]
    public partial class ActivityLocations : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codeField;
        
        private string descriptionField;
        
        private string retailStoreField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RetailStore {
            get {
                return this.retailStoreField;
            }
            set {
                this.retailStoreField = value;
                this.RaisePropertyChanged("RetailStore");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/ActivityAvailabilityResponseXML")]
    public partial class AvailabilityWork : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string productNoField;
        
        private System.DateTime availDateField;
        
        private string weekDayField;
        
        private System.DateTime availTimeField;
        
        private int availabilityField;
        
        private string timeCaptionField;
        
        private string locationField;
        
        private decimal priceField;
        
        private string optionalResourceNoField;
        
        private string[] optionalResourceNameField;
        
        private string[] priceCurrencyField;
        
        public AvailabilityWork() {
            this.availDateField = new System.DateTime(0);
            this.availTimeField = new System.DateTime(0);
            this.availabilityField = 0;
            this.priceField = decimal.Parse("0", global::System.Globalization.CultureInfo.InvariantCulture);
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ProductNo {
            get {
                return this.productNoField;
            }
            set {
                this.productNoField = value;
                this.RaisePropertyChanged("ProductNo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime AvailDate {
            get {
                return this.availDateField;
            }
            set {
                this.availDateField = value;
                this.RaisePropertyChanged("AvailDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string WeekDay {
            get {
                return this.weekDayField;
            }
            set {
                this.weekDayField = value;
                this.RaisePropertyChanged("WeekDay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time", Order=3)]
        public System.DateTime AvailTime {
            get {
                return this.availTimeField;
            }
            set {
                this.availTimeField = value;
                this.RaisePropertyChanged("AvailTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int Availability {
            get {
                return this.availabilityField;
            }
            set {
                this.availabilityField = value;
                this.RaisePropertyChanged("Availability");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string TimeCaption {
            get {
                return this.timeCaptionField;
            }
            set {
                this.timeCaptionField = value;
                this.RaisePropertyChanged("TimeCaption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
                this.RaisePropertyChanged("Location");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
                this.RaisePropertyChanged("Price");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string OptionalResourceNo {
            get {
                return this.optionalResourceNoField;
            }
            set {
                this.optionalResourceNoField = value;
                this.RaisePropertyChanged("OptionalResourceNo");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("OptionalResourceName", Order=9)]
        public string[] OptionalResourceName {
            get {
                return this.optionalResourceNameField;
            }
            set {
                this.optionalResourceNameField = value;
                this.RaisePropertyChanged("OptionalResourceName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PriceCurrency", Order=10)]
        public string[] PriceCurrency {
            get {
                return this.priceCurrencyField;
            }
            set {
                this.priceCurrencyField = value;
                this.RaisePropertyChanged("PriceCurrency");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/ActivityAvailabilityResponseXML")]
    public partial class ActivityAvailabilityResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AvailabilityWork[] availabilityWorkField;
        
        private string[] textField;

        [System.Xml.Serialization.XmlElementAttribute("AvailabilityWork", Order=0)]
        public AvailabilityWork[] AvailabilityWork {
            get {
                return this.availabilityWorkField;
            }
            set {
                this.availabilityWorkField = value;
                this.RaisePropertyChanged("AvailabilityWork");
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("Text");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/ActivityPromotionsXML")]
    public partial class ActivityPromotions : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string productNoField;
        
        private System.DateTime dateFromField;
        
        private System.DateTime dateToField;
        
        private System.DateTime timeFromField;
        
        private System.DateTime timeToField;
        
        private string clubMembersOnlyField;
        
        private string isPriceorDiscountField;
        
        private decimal priceOrDiscountValueField;
        
        private string daySettingField;
        
        private string priceDescriptionField;
        
        private string locationField;
        
        private string productNameField;
        
        private string[] priceCurrencyField;
        
        public ActivityPromotions() {
            this.dateFromField = new System.DateTime(0);
            this.dateToField = new System.DateTime(0);
            this.timeFromField = new System.DateTime(0);
            this.timeToField = new System.DateTime(0);
            this.priceOrDiscountValueField = decimal.Parse("0", global::System.Globalization.CultureInfo.InvariantCulture);
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ProductNo {
            get {
                return this.productNoField;
            }
            set {
                this.productNoField = value;
                this.RaisePropertyChanged("ProductNo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime DateFrom {
            get {
                return this.dateFromField;
            }
            set {
                this.dateFromField = value;
                this.RaisePropertyChanged("DateFrom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime DateTo {
            get {
                return this.dateToField;
            }
            set {
                this.dateToField = value;
                this.RaisePropertyChanged("DateTo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time", Order=3)]
        public System.DateTime TimeFrom {
            get {
                return this.timeFromField;
            }
            set {
                this.timeFromField = value;
                this.RaisePropertyChanged("TimeFrom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time", Order=4)]
        public System.DateTime TimeTo {
            get {
                return this.timeToField;
            }
            set {
                this.timeToField = value;
                this.RaisePropertyChanged("TimeTo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ClubMembersOnly {
            get {
                return this.clubMembersOnlyField;
            }
            set {
                this.clubMembersOnlyField = value;
                this.RaisePropertyChanged("ClubMembersOnly");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string IsPriceorDiscount {
            get {
                return this.isPriceorDiscountField;
            }
            set {
                this.isPriceorDiscountField = value;
                this.RaisePropertyChanged("IsPriceorDiscount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal PriceOrDiscountValue {
            get {
                return this.priceOrDiscountValueField;
            }
            set {
                this.priceOrDiscountValueField = value;
                this.RaisePropertyChanged("PriceOrDiscountValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string DaySetting {
            get {
                return this.daySettingField;
            }
            set {
                this.daySettingField = value;
                this.RaisePropertyChanged("DaySetting");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string PriceDescription {
            get {
                return this.priceDescriptionField;
            }
            set {
                this.priceDescriptionField = value;
                this.RaisePropertyChanged("PriceDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
                this.RaisePropertyChanged("Location");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
                this.RaisePropertyChanged("ProductName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PriceCurrency", Order=12)]
        public string[] PriceCurrency {
            get {
                return this.priceCurrencyField;
            }
            set {
                this.priceCurrencyField = value;
                this.RaisePropertyChanged("PriceCurrency");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/ActivityPromotionsXML")]
    public partial class ActivityUploadPromotions : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ActivityPromotions[] activityPromotionsField;
        
        private string[] textField;

        [System.Xml.Serialization.XmlElementAttribute("ActivityPromotions", Order=0)]
        public ActivityPromotions[] ActivityPromotions {
            get {
                return this.activityPromotionsField;
            }
            set {
                this.activityPromotionsField = value;
                this.RaisePropertyChanged("ActivityPromotions");
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("Text");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
