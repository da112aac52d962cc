/*
 * Request classes that XmlSerializer writes as an FDXTrackRequest XML document with no namespace.
 * Element names come from the property names, so renaming a property changes the XML. The root
 * bundles a header, a package identifier, a ship-date window, an optional destination country and
 * a detail-scans flag. Its constructor fills in every part except the identifier value, the
 * destination country and the header's account, meter and transaction fields, which callers set
 * before serializing.
 */
using System.Xml.Serialization;

namespace TrackingHelper.Fedex.Request
{

/// <remarks/>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class FDXTrackRequest {
    
    private FDXTrackRequestRequestHeader requestHeaderField;
    
    private FDXTrackRequestPackageIdentifier packageIdentifierField;
    
    /// <summary>
    /// Both window fields are written with DataType "date", so only the date part goes out and any
    /// time of day, such as that of UtcNow, is dropped.
    /// </summary>
    private System.DateTime shipDateRangeBeginField;
    
    private System.DateTime shipDateRangeEndField;
    
    /// <summary>
    /// The constructor does not set this, so it stays null, and XmlSerializer leaves the element
    /// out unless a caller assigns it.
    /// </summary>
    private string destinationCountryCodeField;
    
    private byte detailScansField;

	/// <summary>
	/// The defaults are: identifier Type TRACKING_NUMBER_OR_DOORTAG, DetailScans 1, and a window
	/// covering the six months that end now in UTC. AddMonths clamps the day, so a start on day 31
	/// lands on the last day of a shorter month.
	/// </summary>
	public FDXTrackRequest() 
	{
		this.requestHeaderField = new FDXTrackRequestRequestHeader();
		this.packageIdentifierField = new FDXTrackRequestPackageIdentifier();
		this.packageIdentifierField.Type = "TRACKING_NUMBER_OR_DOORTAG";
		this.detailScansField = 1;
		this.shipDateRangeBeginField = System.DateTime.UtcNow.AddMonths(-6);
		this.shipDateRangeEndField = System.DateTime.UtcNow;
	} 
    
    /// <remarks/>
	public FDXTrackRequestRequestHeader RequestHeader 
	{
		get 
		{
			return this.requestHeaderField;
		}
		set 
		{
			this.requestHeaderField = value;
		}
	}
    
    /// <remarks/>
	public FDXTrackRequestPackageIdentifier PackageIdentifier 
	{
		get 
		{
			return this.packageIdentifierField;
		}
		set 
		{
			this.packageIdentifierField = value;
		}
	}
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
	public System.DateTime ShipDateRangeBegin 
	{
		get 
		{
			return this.shipDateRangeBeginField;
		}
		set 
		{
			this.shipDateRangeBeginField = value;
		}
	}
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
	public System.DateTime ShipDateRangeEnd 
	{
		get 
		{
			return this.shipDateRangeEndField;
		}
		set 
		{
			this.shipDateRangeEndField = value;
		}
	}
    
    /// <remarks/>
	public string DestinationCountryCode 
	{
		get 
		{
			return this.destinationCountryCodeField;
		}
		set 
		{
			this.destinationCountryCodeField = value;
		}
	}
    
    /// <remarks/>
	public byte DetailScans 
	{
		get 
		{
			return this.detailScansField;
		}
		set 
		{
			this.detailScansField = value;
		}
	}
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class FDXTrackRequestRequestHeader {
    
    private string customerTransactionIdentifierField;
    
    private string accountNumberField;
    
    private string meterNumberField;
    
    private string carrierCodeField;

	/// <summary>
	/// Only the carrier code gets a default and the other three header strings stay null. A header
	/// passed to the RequestHeader setter replaces this one, along with its default.
	/// </summary>
	public FDXTrackRequestRequestHeader() 
	{
		this.carrierCodeField = "FDXG";
	}
    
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
    
    /// <remarks/>
	public string AccountNumber 
	{
		get 
		{
			return this.accountNumberField;
		}
		set 
		{
			this.accountNumberField = value;
		}
	}
    
    /// <remarks/>
	public string MeterNumber 
	{
		get 
		{
			return this.meterNumberField;
		}
		set 
		{
			this.meterNumberField = value;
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
}

/// <remarks/>
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class FDXTrackRequestPackageIdentifier {

    private string valueField;
    
    private string typeField;

	/// <remarks/>
	public string Value {
		get 
		{
			return this.valueField;
		}
		set 
		{
			this.valueField = value;
		}
	}
    
    /// <remarks/>
	public string Type {
		get 
		{
			return this.typeField;
		}
		set 
		{
			this.typeField = value;
		}
	}
}
}
