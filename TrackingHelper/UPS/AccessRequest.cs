/*
 * Holds the license number, user ID and password that the carrier's tracking service expects, and
 * turns them into an AccessRequest XML document. XmlSerializer maps the three properties to the
 * AccessLicenseNumber, UserId and Password elements. It needs the public parameterless constructor
 * to build the type.
 */
using System.Xml.Serialization;
using System.Text;
using System.IO;

namespace TrackingHelper.UPS {
	/// <summary>
	/// Represents the UPS authentication information for the Tracking service
	/// of the UPS XML Tools release, which can be found online at:
	/// http://www.ec.ups.com/ecommerce/gtd/index.html
	/// </summary>
	[XmlRoot("AccessRequest")]
	public class AccessRequest {
		private string _licenseNumber;
		private string _userName;
		private string _password;

		/// <summary>
		/// xml-serializable constructor
		/// </summary>
		public AccessRequest() {}

		/// <summary>
		/// Constructs a new AccessRequest instance
		/// </summary>
		public AccessRequest(string licenseNumber, string userName, string password) {
			_licenseNumber = licenseNumber;
			_userName = userName;
			_password = password;
		}

		/// <summary>
		/// Gets or sets the GroundDesk UPS LicenseNumber value
		/// </summary>
		[XmlElement("AccessLicenseNumber")]
		public string LicenseNumber {
			get { return _licenseNumber;  }
			set { _licenseNumber = value; }
		}

		/// <summary>
		/// Gets or sets the GroundDesk UPS UserName value
		/// </summary>
		[XmlElement("UserId")]
		public string UserName {
			get { return _userName;  }
			set { _userName = value; }
		}

		/// <summary>
		/// Gets or sets the GroundDesk UPS Password value
		/// </summary>
		[XmlElement("Password")]
		public string Password {
			get { return _password;  }
			set { _password = value; }
		}

		/// <summary>
		/// Serializes this instance of AccessRequest to an XML string
		/// </summary>
		/// <returns></returns>
		public string Serialize() {

			// Writes through a StringWriter into a StringBuilder, so the result is the XML text
			// itself. Because a StringWriter reports UTF-16, the XML declaration names that
			// encoding.
			XmlSerializer serializer = new XmlSerializer(typeof(AccessRequest));
			StringWriter stringWriter;
			StringBuilder stringBuilder = new StringBuilder();
			stringWriter = new StringWriter(stringBuilder);
			serializer.Serialize(stringWriter, this);
			stringWriter.Close();

			return stringBuilder.ToString();
		}
	}
}
