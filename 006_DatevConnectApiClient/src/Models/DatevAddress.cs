using System.Runtime.Serialization;

namespace DatevConnectApiClient.Models
{
    /// <summary>
    /// An address of a business partner.
    /// </summary>
    [DataContract]
    public class DatevAddress
    {
        /// <summary>
        /// ID of the address
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Street
        /// </summary>
        [DataMember(Name="street", EmitDefaultValue=false)]
        public string Street { get; set; }

        /// <summary>
        /// Postal code
        /// </summary>
        [DataMember(Name="postal_code", EmitDefaultValue=false)]
        public string PostalCode { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember(Name="city", EmitDefaultValue=false)]
        public string City { get; set; }

        /// <summary>
        /// Country code
        /// </summary>
        [DataMember(Name="country_code", EmitDefaultValue=false)]
        public string CountryCode { get; set; }

        /// <summary>
        /// Post office box
        /// </summary>
        [DataMember(Name="post_office_box", EmitDefaultValue=false)]
        public string PostOfficeBox { get; set; }

        /// <summary>
        /// Additional correspondence title
        /// </summary>
        [DataMember(Name="additional_correspondence_title", EmitDefaultValue=false)]
        public string AdditionalCorrespondenceTitle { get; set; }

        /// <summary>
        /// Additional delivery text 1
        /// </summary>
        [DataMember(Name="additional_delivery_text1", EmitDefaultValue=false)]
        public string AdditionalDeliveryText1 { get; set; }

        /// <summary>
        /// Additional delivery text 2
        /// </summary>
        [DataMember(Name="additional_delivery_text2", EmitDefaultValue=false)]
        public string AdditionalDeliveryText2 { get; set; }

        /// <summary>
        /// Address appendix
        /// </summary>
        [DataMember(Name="address_appendix", EmitDefaultValue=false)]
        public string AddressAppendix { get; set; }

        /// <summary>
        /// Type of the address
        /// </summary>
        [DataMember(Name="address_type", EmitDefaultValue=false)]
        public string AddressType { get; set; }

        /// <summary>
        /// Usage type of the address
        /// </summary>
        [DataMember(Name="address_usage_type", EmitDefaultValue=false)]
        public string AddressUsageType { get; set; }
    }
}
