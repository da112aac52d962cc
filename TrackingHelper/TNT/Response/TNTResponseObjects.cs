/*
 * Maps the XML reply from the tracking service onto classes for XmlSerializer to fill: a root
 * document element holding repeated Consignment elements, each with text fields and repeated
 * StatusData entries. Every element is unqualified, so names are matched in no namespace and
 * case-sensitively against the property names, or against the names given in the attributes. Every
 * value, including dates and times, stays a string, and nothing here parses or validates it. The
 * classes hold data only; all of their behaviour comes from the serializer reading the attributes.
 */
namespace TrackingHelper.TNT.Response {
    
    
    /// <summary>
    /// The reply's root must be an element named document in no namespace, the same root name the
    /// request uses; with any other root, Deserialize throws InvalidOperationException.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="document", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TNTTrackingResponse {
        /// <summary>
        /// This field has no initializer, so it is null until deserialization assigns it, and
        /// callers should check for null before iterating.
        /// </summary>
        private documentConsignment[] itemsField;

        /// <summary>
        /// Each Consignment child becomes one array entry, in document order; the name Items never
        /// appears in the XML, so renaming the property changes nothing in the reply mapping, while
        /// changing the attribute's name would.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Consignment", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public documentConsignment[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    /// <summary>
    /// Holds one tracked shipment. Elements in the reply with no matching property are skipped by
    /// XmlSerializer, and properties with no matching element keep their null default, so any field
    /// here may be null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class documentConsignment {
        
        private string consignmentNumberField;
        
        private string originDepotNameField;
        
        private string customerReferenceField;
        
        /// <summary>
        /// CollectionDate and DeliveryDate keep the raw text from the reply, so any conversion to
        /// DateTime is left to the caller, who must know the format.
        /// </summary>
        private string collectionDateField;
        
        private string deliveryTownField;
        
        private string deliveryDateField;
        
        private string signatoryField;
        
        private string summaryCodeField;
        
        /// <summary>
        /// These are backing fields for the hyphenated Cou-Id-Dest and Cou-Id-Orig elements; the
        /// XML names differ from the C# names and are supplied by the attributes on the properties.
        /// </summary>
        private string couIdDestField;
        
        private string couIdOrigField;
        
        private string searchTypeField;
        
        private string searchKeyField;
        
        private string tOPaccountNoField;
        
        private string tOPaccountCouIDField;
        
        private string senderaccountNoField;
        
        private string senderCouIDField;
        
        private documentConsignmentStatusData[] statusDataField;

        /// <summary>
        /// With no name in the attribute, the element name is the property name, so the reply must
        /// contain ConsignmentNumber with this exact spelling and case.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ConsignmentNumber {
            get {
                return this.consignmentNumberField;
            }
            set {
                this.consignmentNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OriginDepotName {
            get {
                return this.originDepotNameField;
            }
            set {
                this.originDepotNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CustomerReference {
            get {
                return this.customerReferenceField;
            }
            set {
                this.customerReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CollectionDate {
            get {
                return this.collectionDateField;
            }
            set {
                this.collectionDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeliveryTown {
            get {
                return this.deliveryTownField;
            }
            set {
                this.deliveryTownField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeliveryDate {
            get {
                return this.deliveryDateField;
            }
            set {
                this.deliveryDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Signatory {
            get {
                return this.signatoryField;
            }
            set {
                this.signatoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SummaryCode {
            get {
                return this.summaryCodeField;
            }
            set {
                this.summaryCodeField = value;
            }
        }
        
        /// <summary>
        /// A hyphen cannot appear in a C# identifier, so the attribute gives the XML name
        /// explicitly; without it the serializer would look for an element named CouIdDest and
        /// leave this property null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Cou-Id-Dest", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CouIdDest {
            get {
                return this.couIdDestField;
            }
            set {
                this.couIdDestField = value;
            }
        }
        
        /// <summary>
        /// This follows the same rule as CouIdDest: only the attribute name Cou-Id-Orig links this
        /// property to the reply.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Cou-Id-Orig", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CouIdOrig {
            get {
                return this.couIdOrigField;
            }
            set {
                this.couIdOrigField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SearchType {
            get {
                return this.searchTypeField;
            }
            set {
                this.searchTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SearchKey {
            get {
                return this.searchKeyField;
            }
            set {
                this.searchKeyField = value;
            }
        }
        
        /// <summary>
        /// Here too the property name is the element name, so the mixed capitalisation of
        /// TOPaccountNo must match the reply character for character.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOPaccountNo {
            get {
                return this.tOPaccountNoField;
            }
            set {
                this.tOPaccountNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOPaccountCouID {
            get {
                return this.tOPaccountCouIDField;
            }
            set {
                this.tOPaccountCouIDField = value;
            }
        }
        
        /// <summary>
        /// Matching is case-sensitive, so the lowercase a in SenderaccountNo has to match the reply
        /// exactly; changing its capitalisation here would leave this field null after
        /// deserialization without any error.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SenderaccountNo {
            get {
                return this.senderaccountNoField;
            }
            set {
                this.senderaccountNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SenderCouID {
            get {
                return this.senderCouIDField;
            }
            set {
                this.senderCouIDField = value;
            }
        }
        
        /// <summary>
        /// Repeated StatusData children, with no wrapper element, fill this array in document
        /// order; nothing initializes it, so callers should allow for null when a consignment has
        /// no status entries.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("StatusData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public documentConsignmentStatusData[] StatusData {
            get {
                return this.statusDataField;
            }
            set {
                this.statusDataField = value;
            }
        }
    }

    /// <summary>
    /// Holds one status event, with every value as unparsed text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class documentConsignmentStatusData {
        private string statusField;

        private string localEventDateField;

        private string localEventTimeField;

        private string depotField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <summary>
        /// The event date and time arrive as two separate strings, so building a single point in
        /// time from them, and choosing how to read them, is up to the caller.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LocalEventDate {
            get {
                return this.localEventDateField;
            }
            set {
                this.localEventDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LocalEventTime {
            get {
                return this.localEventTimeField;
            }
            set {
                this.localEventTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Depot {
            get {
                return this.depotField;
            }
            set {
                this.depotField = value;
            }
        }
    }
}
