/*
 * Maps an address whose child elements are read without a namespace, and formats it as one line.
 * ToString appends each non-null part in the order address line, city, state, postal code,
 * country, with ", " between parts. City "Springfield" and CountryCode "US" give "Springfield,
 * US"; empty strings are kept, only null parts are skipped, and all-null gives "".
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;

namespace TrackingHelper.UPS.Tracking.ResponseComponents
{
	public class Address
	{
		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string AddressLine1;

		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string City;

		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string StateProvinceCode;

		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string PostalCode;

		[XmlElement(Form=XmlSchemaForm.Unqualified)]
		public string CountryCode;

		public override string ToString()
		{
			bool first=true;
			StringBuilder retVal = new StringBuilder();
			if(AddressLine1!=null)
			{
				retVal.Append(AddressLine1);
				first = false;
			}

			if(City!=null)
			{
				if(!first) retVal.Append(", ");
				retVal.Append(City);
				first = false;
			}

			if(StateProvinceCode!=null)
			{
				if(!first) retVal.Append(", ");
				retVal.Append(StateProvinceCode);
				first = false;
			}

			if(PostalCode!=null)
			{
				if(!first) retVal.Append(", ");
				retVal.Append(PostalCode);
				first = false;
			}

			if(CountryCode!=null)
			{
				if(!first) retVal.Append(", ");
				retVal.Append(CountryCode);
				first = false;
			}


			return retVal.ToString();
		}
	}
}
