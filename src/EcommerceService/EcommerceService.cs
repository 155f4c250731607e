namespace SeldaBex.EcommerceService {

    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinkStatus", Namespace="http://melrivik.com/LSOmniService/Loy/2017")]
    public enum LinkStatus {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Requesting = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Blocked = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Remove = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ListType", Namespace="http://melrivik.com/LSOmniService/Loy/2017")]
    public enum ListType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Basket = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wish = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaritalStatus", Namespace="http://melrivik.com/LSOmniService/POS/2014/10")]
    public enum MaritalStatus {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Single = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Married = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Divorced = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Widowed = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NodeLineType", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum NodeLineType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Recipe = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Product = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deal = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductOrRecipe = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferType", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum OfferType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        General = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpecialMember = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PointOffer = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Club = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 100,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PaymentType", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum PaymentType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Payment = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreAuthorization = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Refund = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PeriodicDiscType", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum PeriodicDiscType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Multibuy = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MixMatch = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DiscOffer = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemPoint = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LineDiscount = 5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProfileDataType", Namespace="http://melrivik.com/LSOmniService/Loy/2017")]
    public enum ProfileDataType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Text = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Integer = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Number = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Boolean = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PushApplication", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum PushApplication {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Loyalty = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        HospLoy = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MPOS = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inventory = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PushPlatform", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum PushPlatform {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Apple = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Android = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Windows = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PushStatus", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum PushStatus {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReplDiscountType", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum ReplDiscountType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Multibuy = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MixAndMatch = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DiscOffer = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TotalDiscount = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TenderType = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemPoint = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LineDiscount = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 99,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesEntryStatus", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum SalesEntryStatus {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Created = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pending = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Processing = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Complete = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Canceled = 4,
    }
}
