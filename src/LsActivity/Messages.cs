namespace SeldaBex.LsActivity {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadActivityLocations", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadActivityLocations {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadLocations uploadLocations;
        
        public UploadActivityLocations() {
        }
        
        public UploadActivityLocations(SeldaBex.LsActivity.ActivityUploadLocations uploadLocations) {
            this.uploadLocations = uploadLocations;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadActivityLocations_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadActivityLocations_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadLocations uploadLocations;
        
        public UploadActivityLocations_Result() {
        }
        
        public UploadActivityLocations_Result(SeldaBex.LsActivity.ActivityUploadLocations uploadLocations) {
            this.uploadLocations = uploadLocations;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadActivityTypes", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadActivityTypes {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadTypes uploadTypes;
        
        public UploadActivityTypes() {
        }
        
        public UploadActivityTypes(SeldaBex.LsActivity.ActivityUploadTypes uploadTypes) {
            this.uploadTypes = uploadTypes;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadActivityTypes_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadActivityTypes_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadTypes uploadTypes;
        
        public UploadActivityTypes_Result() {
        }
        
        public UploadActivityTypes_Result(SeldaBex.LsActivity.ActivityUploadTypes uploadTypes) {
            this.uploadTypes = uploadTypes;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadActivityProducts", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadActivityProducts {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadProducts uploadProducts;
        
        public UploadActivityProducts() {
        }
        
        public UploadActivityProducts(SeldaBex.LsActivity.ActivityUploadProducts uploadProducts) {
            this.uploadProducts = uploadProducts;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadActivityProducts_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadActivityProducts_Result {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public SeldaBex.LsActivity.ActivityUploadProducts uploadProducts;
        
        public UploadActivityProducts_Result() {
        }
        
        public UploadActivityProducts_Result(SeldaBex.LsActivity.ActivityUploadProducts uploadProducts) {
            this.uploadProducts = uploadProducts;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadPurchasedAllowances", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/Activity", IsWrapped=true)]
    public class UploadPurchasedAllowances {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=0)]
        public string clientNo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/Activity", Order=1)]
        public SeldaBex.LsActivity.ActivityUploadAllowance activityIssuedAllowance;
        
        public UploadPurchasedAllowances() {
        }
        
        public UploadPurchasedAllowances(string clientNo, SeldaBex.LsActivity.ActivityUploadAllowance activityIssuedAllowance) {
            this.clientNo = clientNo;
            this.activityIssuedAllowance = activityIssuedAllowance;
        }
    }
}
