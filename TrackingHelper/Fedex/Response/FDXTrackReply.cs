/*
 * Reply classes that XmlSerializer fills from an FDXTrackReply XML document with no namespace,
 * naming each element after its property. The root holds a header with a customer transaction
 * identifier, an optional Error, a MoreData flag and a TrackProfile. The profile holds package
 * details, a destination address, and repeated OtherIdentifier and Scan elements gathered into
 * arrays. Elements missing from the XML leave reference members null and value members at their
 * defaults, apart from the scan strings its constructor presets. Every class carries
 * DebuggerStepThrough, so the debugger steps over their accessors.
 */
using System.Xml.Serialization;

namespace TrackingHelper.Fedex.Response
{

/// <remarks/>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class FDXTrackReply {
    
    private FDXTrackReplyReplyHeader replyHeaderField;
    
    /// <summary>
    /// This is read from the &lt;Error&gt; element, because XmlSerializer names elements after the
    /// Error property and not this field. It stays null when the reply has no such element.
    /// </summary>
    private FDXTrackReplyError replyErrorField;
    
    /// <summary>
    /// Parsed as an XML boolean; an absent element leaves it false.
    /// </summary>
    private bool moreDataField;
    
    /// <summary>
    /// Null when the reply carries no TrackProfile element, so the profile needs a null check
    /// before its package data is read.
    /// </summary>
    private FDXTrackReplyTrackProfile trackProfileField;
    
    /// <remarks/>
	public FDXTrackReplyReplyHeader ReplyHeader 
	{
		get 
		{
			return this.replyHeaderField;
		}
		set 
		{
			this.replyHeaderField = value;
		}
	}
    
    /// <remarks/>
	public FDXTrackReplyError Error 
	{
		get 
		{
			return this.replyErrorField;
		}
		set 
		{
			this.replyErrorField = value;
		}
	}
    
    /// <remarks/>
	public bool MoreData 
	{
		get 
		{
			return this.moreDataField;
		}
		set 
		{
			this.moreDataField = value;
		}
	}
    
    /// <remarks/>
	public FDXTrackReplyTrackProfile TrackProfile 
	{
		get 
		{
			return this.trackProfileField;
		}
		set 
		{
			this.trackProfileField = value;
		}
	}
}

/// <remarks/>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class FDXTrackReplyReplyHeader {
    
    private string customerTransactionIdentifierField;
    
    /// <remarks/>
	public string CustomerTransactionIdentifier 
	{
		get 
		{
			return this.customerTransactionIdentifierField;
		}
		set 
		{
			this.customerTransactionIdentifierField = value;
		}
	}
}

/// <remarks/>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class FDXTrackReplyError {
    
    /// <summary>
    /// Code and Message are both plain strings; nothing here checks a code against known values or
    /// converts it to a number.
    /// </summary>
    private string codeField;
    
    private string messageField;
    
    /// <remarks/>
	public string Code 
	{
		get 
		{
			return this.codeField;
		}
		set 
		{
			this.codeField = value;
		}
	}
    
    /// <remarks/>
	public string Message 
	{
		get 
		{
			return this.messageField;
		}
		set 
		{
			this.messageField = value;
		}
	}
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class FDXTrackReplyTrackProfile {
    
    private string trackingNumberField;
    
    /// <summary>
    /// Holds a per-profile error with its own Type, Code and Message, separate from the root-level
    /// Error; null when the profile carries none.
    /// </summary>
    private FDXTrackReplyTrackProfileSoftError softErrorField;
    
    private string carrierCodeField;
    
    /// <summary>
    /// Read with DataType "date", so only the day is kept and the time of day is zero. When the
    /// element is absent, the value stays DateTime.MinValue rather than becoming null.
    /// </summary>
    private System.DateTime estimatedDeliveryDateField;
    
    /// <summary>
    /// Read from its own element; nothing ties it to the length of the OtherIdentifier array, so
    /// the two can disagree.
    /// </summary>
    private int otherIdentifierCountField;
    
    /// <summary>
    /// XmlElement("OtherIdentifier") on an array makes each repeated OtherIdentifier element an
    /// item directly under TrackProfile, with no wrapper element. For example, three such elements
    /// give an array of length three.
    /// </summary>
    private FDXTrackReplyTrackProfileOtherIdentifier[] otherIdentifierField;
    
    /// <summary>
    /// Follows the same date-only rule and MinValue default as EstimatedDeliveryDate.
    /// </summary>
    private System.DateTime shipDateField;
    
    /// <summary>
    /// Null when absent. Its four strings are also null when their elements are missing, since that
    /// class sets no defaults.
    /// </summary>
    private FDXTrackReplyTrackProfileDestinationAddress destinationAddressField;
    
    /// <summary>
    /// Date-only; the time of delivery comes separately as the DeliveredTime string, and combining
    /// the two is left to callers.
    /// </summary>
    private System.DateTime deliveredDateField;
    
    private string deliveredTimeField;
    
    private string signedForByField;
    
    /// <summary>
    /// Parsed as an int, so non-numeric text in this element makes deserialization throw instead of
    /// yielding a value.
    /// </summary>
    private int deliveredLocationCodeField;
    
    private string deliveredLocationDescriptionField;

    private string serviceField;
    
    /// <summary>
    /// A decimal keeps the text's digits exactly. The unit lives only in WeightUnits, so a weight
    /// has no meaning without it.
    /// </summary>
    private decimal weightField;
    
    private string weightUnitsField;

    /// <summary>
    /// Kept as the raw string from the reply; it is not parsed or checked as a URI.
    /// </summary>
    private string fedExURLField;
    
    /// <summary>
    /// Like OtherIdentifierCount, this is an independent value that need not match the Scan array's
    /// length.
    /// </summary>
    private int scanCountField;
    
    /// <summary>
    /// Filled in document order from repeated Scan elements under TrackProfile, with no wrapper
    /// element.
    /// </summary>
    private FDXTrackReplyTrackProfileScan[] scanField;
    
    /// <remarks/>
	public string TrackingNumber 
	{
		get 
		{
			return this.trackingNumberField;
		}
		set 
		{
			this.trackingNumberField = value;
		}
	}
    
    /// <remarks/>
	public FDXTrackReplyTrackProfileSoftError SoftError 
	{
		get 
		{
			return this.softErrorField;
		}
		set 
		{
			this.softErrorField = value;
		}
	}
    
    /// <remarks/>
	public string CarrierCode 
	{
		get 
		{
			return this.carrierCodeField;
		}
		set 
		{
			this.carrierCodeField = value;
		}
	}
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
	public System.DateTime EstimatedDeliveryDate 
	{
		get 
		{
			return this.estimatedDeliveryDateField;
		}
		set 
		{
			this.estimatedDeliveryDateField = value;
		}
	}
    
    /// <remarks/>
	public int OtherIdentifierCount 
	{
		get 
		{
			return this.otherIdentifierCountField;
		}
		set 
		{
			this.otherIdentifierCountField = value;
		}
	}
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("OtherIdentifier")]
	public FDXTrackReplyTrackProfileOtherIdentifier[] OtherIdentifier 
	{
		get 
		{
			return this.otherIdentifierField;
		}
		set 
		{
			this.otherIdentifierField = value;
		}
	}
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
	public System.DateTime ShipDate 
	{
		get 
		{
			return this.shipDateField;
		}
		set 
		{
			this.shipDateField = value;
		}
	}
    
    /// <remarks/>
	public FDXTrackReplyTrackProfileDestinationAddress DestinationAddress 
	{
		get 
		{
			return this.destinationAddressField;
		}
		set 
		{
			this.destinationAddressField = value;
		}
	}
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
	public System.DateTime DeliveredDate 
	{
		get 
		{
			return this.deliveredDateField;
		}
		set 
		{
			this.deliveredDateField = value;
		}
	}
    
    /// <remarks/>
	public string DeliveredTime {
		get {
			return this.deliveredTimeField;
		}
		set {
			this.deliveredTimeField = value;
		}
	}
    
    /// <remarks/>
	public string SignedForBy {
		get {
			return this.signedForByField;
		}
		set {
			this.signedForByField = value;
		}
	}
    
    /// <remarks/>
	public int DeliveredLocationCode {
		get {
			return this.deliveredLocationCodeField;
		}
		set {
			this.deliveredLocationCodeField = value;
		}
	}
    
    /// <remarks/>
	public string DeliveredLocationDescription {
		get {
			return this.deliveredLocationDescriptionField;
		}
		set {
			this.deliveredLocationDescriptionField = value;
		}
	}

	/// <remarks/>
	public string Service {
		get {
			return this.serviceField;
		}
		set {
			this.serviceField = value;
		}
	}
    
    /// <remarks/>
	public decimal Weight {
		get {
			return this.weightField;
		}
		set {
			this.weightField = value;
		}
	}
    
    /// <remarks/>
	public string WeightUnits {
		get {
			return this.weightUnitsField;
		}
		set {
			this.weightUnitsField = value;
		}
	}

    /// <remarks/>
	public string FedExURL {
		get {
			return this.fedExURLField;
		}
		set {
			this.fedExURLField = value;
		}
	}
    
    /// <remarks/>
	public int ScanCount {
		get {
			return this.scanCountField;
		}
		set {
			this.scanCountField = value;
		}
	}
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Scan")]
	public FDXTrackReplyTrackProfileScan[] Scan 
	{
		get 
		{
			return this.scanField;
		}
		set 
		{
			this.scanField = value;
		}
	}
}

/// <remarks/>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class FDXTrackReplyTrackProfileOtherIdentifier {
    
    /// <summary>
    /// Same Value and Type pair as the request's package identifier, but with no defaults, so
    /// either may be null.
    /// </summary>
    private string valueField;
    
    private string typeField;
    
    /// <remarks/>
	public string Value {
		get {
			return this.valueField;
		}
		set {
			this.valueField = value;
		}
	}
    
    /// <remarks/>
	public string Type {
		get {
			return this.typeField;
		}
		set {
			this.typeField = value;
		}
	}
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class FDXTrackReplyTrackProfileSoftError {
    
    private string typeField;
    
    private string codeField;
    
    private string messageField;
    
    /// <remarks/>
	public string Type {
		get {
			return this.typeField;
		}
		set {
			this.typeField = value;
		}
	}
    
    /// <remarks/>
	public string Code {
		get {
			return this.codeField;
		}
		set {
			this.codeField = value;
		}
	}
    
    /// <remarks/>
	public string Message {
		get {
			return this.messageField;
		}
		set {
			this.messageField = value;
		}
	}
}

/// <remarks/>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class FDXTrackReplyTrackProfileDestinationAddress {
    
    /// <summary>
    /// No constructor sets these, unlike the scan's location strings, so a missing element reads as
    /// null here and as an empty string there.
    /// </summary>
    private string cityField;
    
    private string stateOrProvinceCodeField;
    
    private string postalCodeField;
    
    private string countryCodeField;
    
    /// <remarks/>
	public string City 
	{
		get 
		{
			return this.cityField;
		}
		set 
		{
			this.cityField = value;
		}
	}
    
    /// <remarks/>
	public string StateOrProvinceCode 
	{
		get 
		{
			return this.stateOrProvinceCodeField;
		}
		set 
		{
			this.stateOrProvinceCodeField = value;
		}
	}
    
    /// <remarks/>
	public string PostalCode 
	{
		get 
		{
			return this.postalCodeField;
		}
		set 
		{
			this.postalCodeField = value;
		}
	}
    
    /// <remarks/>
	public string CountryCode 
	{
		get 
		{
			return this.countryCodeField;
		}
		set 
		{
			this.countryCodeField = value;
		}
	}
}

/// <remarks/>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class FDXTrackReplyTrackProfileScan {
    
    /// <summary>
    /// Date-only like the profile dates; the scan's time of day arrives separately in the Time
    /// string.
    /// </summary>
    private System.DateTime dateField;
    
    private string timeField;
    
    private string scanTypeField;
    
    private string scanDescriptionField;
    
    /// <summary>
    /// The constructor does not initialize these two, so unlike the other scan strings they stay
    /// null when the element is absent.
    /// </summary>
    private string statusExceptionCode;
    
    private string statusExceptionDescription;
    
    private string cityField;
    
    private string stateOrProvinceCodeField;
    
    private string countryCodeField;

	/// <summary>
	/// Sets six strings to empty, so a scan missing those elements still yields "" rather than
	/// null. XmlSerializer calls this constructor before assigning the values it finds.
	/// </summary>
	public FDXTrackReplyTrackProfileScan() 
	{
		this.timeField = "";
		this.scanTypeField = "";
		this.scanDescriptionField = "";
		this.cityField = "";
		this.stateOrProvinceCodeField = "";
		this.countryCodeField = "";
	}
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
	public System.DateTime Date 
	{
		get 
		{
			return this.dateField;
		}
		set 
		{
			this.dateField = value;
		}
	}
    
    /// <remarks/>
	public string Time 
	{
		get 
		{
			return this.timeField;
		}
		set 
		{
			this.timeField = value;
		}
	}
    
    /// <remarks/>
	public string ScanType 
	{
		get 
		{
			return this.scanTypeField;
		}
		set 
		{
			this.scanTypeField = value;
		}
	}
    
    /// <remarks/>
	public string ScanDescription 
	{
		get 
		{
			return this.scanDescriptionField;
		}
		set 
		{
			this.scanDescriptionField = value;
		}
	}
    
    /// <remarks/>
	public string StatusExceptionCode 
	{
		get 
		{
			return this.statusExceptionCode;
		}
		set 
		{
			this.statusExceptionCode = value;
		}
	}
    
    /// <remarks/>
	public string StatusExceptionDescription 
	{
		get 
		{
			return this.statusExceptionDescription;
		}
		set 
		{
			this.statusExceptionDescription = value;
		}
	}
    
    /// <remarks/>
	public string City 
	{
		get 
		{
			return this.cityField;
		}
		set 
		{
			this.cityField = value;
		}
	}
    
    /// <remarks/>
	public string StateOrProvinceCode 
	{
		get 
		{
			return this.stateOrProvinceCodeField;
		}
		set 
		{
			this.stateOrProvinceCodeField = value;
		}
	}
    
    /// <remarks/>
	public string CountryCode 
	{
		get 
		{
			return this.countryCodeField;
		}
		set 
		{
			this.countryCodeField = value;
		}
	}
}
}
