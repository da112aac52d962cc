/*
 * Defines the object graph that XmlSerializer turns into the tracking request XML: a root document
 * element holding credentials, a request type and a TRACK_DATA block whose string arrays become
 * repeated sibling elements. A caller builds a TNTTrackingRequest, usually through the constructor
 * that sizes the arrays, fills the array slots by index and then serializes it. Elements are
 * written in property declaration order. Both classes keep a public parameterless constructor,
 * which XmlSerializer requires.
 */
using System.Xml.Serialization;

namespace TrackingHelper.TNT.Request {
    /// <summary>
    /// Serialized as a root element named document in no namespace; each string property becomes a
    /// child element named exactly as the property, so renaming a property changes the XML that is
    /// sent.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="document", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TNTTrackingRequest {
        private string aPPLICATIONField;
        private string vERSIONField;
        private string uSER_NAMEField;
        private string pASSWORDField;
        private string tRACK_TYPEField;
        private TRACK_DATA tRACK_DATAField;

        public TNTTrackingRequest()
        {
            this.aPPLICATIONField = "Tr";
            this.vERSIONField = "1.0";
            this.uSER_NAMEField = "";
            this.pASSWORDField = "";
            this.tRACK_TYPEField = "Consignment";
            this.tRACK_DATAField = new TRACK_DATA();
        }

        /// <summary>
        /// trackingCount and extrasCount become the exact lengths of the Tdata and ExtraDetails
        /// arrays, so every slot must be filled by index afterwards; for example (..., 1, 0) yields
        /// one Tdata slot and an empty ExtraDetails array, and a negative count makes the
        /// allocation throw OverflowException.
        /// </summary>
        public TNTTrackingRequest(string username, string password, string tracktype, int trackingCount, int extrasCount)
        {
            this.aPPLICATIONField = "Tr";
            this.vERSIONField = "1.0";
            this.uSER_NAMEField = username;
            this.pASSWORDField = password;
            this.tRACK_TYPEField = tracktype;
            this.tRACK_DATAField = new TRACK_DATA(trackingCount, extrasCount);
        }

        public string APPLICATION {
            get {
                return this.aPPLICATIONField;
            }
            set {
                this.aPPLICATIONField = value;
            }
        }
        
        public string VERSION {
            get {
                return this.vERSIONField;
            }
            set {
                this.vERSIONField = value;
            }
        }
        
        public string USER_NAME {
            get {
                return this.uSER_NAMEField;
            }
            set {
                this.uSER_NAMEField = value;
            }
        }
        
        public string PASSWORD {
            get {
                return this.pASSWORDField;
            }
            set {
                this.pASSWORDField = value;
            }
        }
        
        public string TRACK_TYPE {
            get {
                return this.tRACK_TYPEField;
            }
            set {
                this.tRACK_TYPEField = value;
            }
        }
        
        public TRACK_DATA TRACK_DATA {
            get {
                return this.tRACK_DATAField;
            }
            set {
                this.tRACK_DATAField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TRACK_DATA {
        
        private string[] extraDetailsField;
        private string[] tdataField;

        /// <summary>
        /// Default sizes are one Tdata slot and six ExtraDetails slots, all null until assigned.
        /// </summary>
        public TRACK_DATA()
        {
            this.tdataField = new string[1];
            this.extraDetailsField = new string[6];
        }

        public TRACK_DATA(int tdata_count, int extras_count)
        {
            this.tdataField = new string[tdata_count];
            this.extraDetailsField = new string[extras_count];
        }

        /// <summary>
        /// XmlElement on an array writes each item as its own ExtraDetails element with no wrapper,
        /// so a length-3 array gives three siblings; because this property is declared first, these
        /// come before the Tdata elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtraDetails")]
        public string[] ExtraDetails {
            get {
                return this.extraDetailsField;
            }
            set {
                this.extraDetailsField = value;
            }
        }
        
        /// <summary>
        /// Each entry becomes one Tdata element, and the array length set by the constructor fixes
        /// how many keys fit.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Tdata")]
        public string[] Tdata {
            get {
                return this.tdataField;
            }
            set {
                this.tdataField = value;
            }
        }
    }
}
