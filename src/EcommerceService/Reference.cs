using System;
using System.Runtime.Serialization;

namespace SeldaBex.EcommerceService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContactSearchType", Namespace="http://melrivik.com/LSOmniService/Loy/2017")]
    public enum ContactSearchType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CardId = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContactNumber = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PhoneNumber = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Email = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Name = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserName = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdvertisementType", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    [System.FlagsAttribute()]
    public enum AdvertisementType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemId = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Url = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuNodeId = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deal = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HierarchyLeafType", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum HierarchyLeafType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deal = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Store = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StoreGroup = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarehouseLocation = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Customer = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CustomerGroup = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CardStatus", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum CardStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Free = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Allocated = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Blocked = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddressType", Namespace="http://melrivik.com/LSOmniService/Base/2017")]
    public enum AddressType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Residential = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Commercial = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Store = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Shipping = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Billing = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Work = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeLinkType", Namespace="http://melrivik.com/LSOmniService/Loy/2017")]
    public enum AttributeLinkType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Item = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Variant = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DimBaseValue = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Customer = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Store = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deal = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 100,
    }
}
