using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The abstract base type for KML features.
    /// </summary>
    internal abstract class KmlFeature : KmlObject
    {
        // The features a container holds, as FromXml reads them (a container picks its children by these names).
        internal static readonly List<String> KnownNames = new List<String>() { "Document", KmlFolder.FolderElement, "Placemark", "NetworkLink" };

        /// <summary>
        /// The XML tag of the element. Used for reading/ writing
        /// </summary>
        private const String KptI = "name";
        private const String KptJ = "visibility";
        private const String KptK = "open";
        private const String KptL = "address";
        private const String KptM = "AddressDetails";
        private const String KptN = "Snippet";
        private const String KptO = "description";
        private const String KptP = "styleUrl";
        private const Boolean KptQ = true;
        private const Boolean KptR = false;

        private String _Name;
        private Boolean _Visibility;
        private Boolean _Open;
        private String _Address;
        private String _AdressDetails;
        private String _Snippet;
        private String _Descripiton;
        private String _StyleUrl;

        /// <summary>
        /// Style selectors of the feature
        /// </summary>
        private List<StyleSelector> _StyleSelector;

        /// <summary>
        /// Time primitive of the feature
        /// </summary>
        private TimePrimitive _TimeStamp;

        /// <summary>
        /// The parent feature
        /// </summary>
        private KmlFeature _Parent;

        /// <summary>
        /// Schema that defines the custom fields of the feature
        /// </summary>
        private Schema _Region;

        /// <summary>
        /// List of custom field values of the feature
        /// </summary>
        private List<SimpleData> _Features;

        /// <summary>
        /// Extended data of the feature
        /// </summary>
        private ExtendedDataContainer _ExtendedData;

        private List<SimpleArrayData> _Elements;

        /// <summary>
        /// Protected constructor used for derived types
        /// </summary>
        protected KmlFeature()
        {
            this._Visibility = KptQ;
            this._Open = KptR;
        }

        /// <summary>
        /// Protected constructor used for deriving types
        /// </summary>
        /// <param name="inFeature"></param>
        protected KmlFeature(KmlFeature inFeature) : this()
        {
            // The reader (FromXml) hands a new feature the feature it belongs to: it becomes the parent.
            this._Parent = inFeature;
        }

        #region Public Properties

        /// <summary>
        /// User-supplied name of this feature. 
        /// </summary>
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Boolean value.  Specifies whether the feature is drawn in the 3D viewer when it is initially loaded.
        /// </summary>
        public Boolean Visibility
        {
            get
            {
                return this._Visibility;
            }
            set
            {
                this._Visibility = value;
            }
        }

        /// <summary>
        /// Boolean value.  Specifies whether a Document or Folder appears closed or open when first loaded into the Places panel.
        /// <para />
        /// 0=collapsed (the default), 1=expanded
        /// </summary>
        internal Boolean IsOpen
        {
            get
            {
                return _Open;
            }
            set
            {
                this._Open = value;
            }
        }

        /// <summary>
        /// An unstructured address written as a standard street, city, state address, and/or as a postal code. You can use this field to specify the location of a point instead of using latitude and longitude coordinates. (If a <Point> is provided, it takes precedence over the <address>.)
        /// </summary>
        public String Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
            }
        }

        /// <summary>
        /// String.  The address details of the feature.
        /// </summary>
        public String AddressDetails
        {
            get
            {
                return _AdressDetails;
            }
            set
            {
                _AdressDetails = value;
            }
        }

        /// <summary>
        /// String that comprises the <Snippet> tag. Absence of this tag indicates that no item has been specified.
        /// </summary>
        public String Snippet
        {
            get
            {
                return _Snippet;
            }
            set
            {
                _Snippet = value;
            }
        }

        /// <summary>
        /// User-supplied description of this feature. The description can contain HTML
        /// </summary>
        public String Description
        {
            get
            {
                return _Descripiton;
            }
            set
            {
                _Descripiton = value;
            }
        }

        /// <summary>
        /// Address of the shared style of this feature.
        /// </summary>
        public String StyleUrl
        {
            get
            {
                return _StyleUrl;
            }
            set
            {
                _StyleUrl = value;
            }
        }

        /// <summary>
        /// A list of style selectors of the feature. 
        /// </summary>
        public List<StyleSelector> Styles
        {
            get
            {
                return this._StyleSelector;
            }
            set
            {
                this._StyleSelector = value;
            }
        }

        /// <summary>
        /// Time primitive of the feature.
        /// </summary>
        public TimePrimitive Style
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                this._TimeStamp = value;
            }
        }

        /// <summary>
        /// The parent feature of this feature
        /// </summary>
        public KmlFeature Parent
        {
            get
            {
                return this._Parent;
            }
            set
            {
                this._Parent = value;
            }
        }

        public virtual String QualifiedName
        {
            get
            {
                String parentName = (this.Parent == null) ? null : this.Parent.QualifiedName;
                return (parentName == null) ? this.Name : parentName + " (" + this.Name;
            }
        }

        /// <summary>
        /// Schema that defines the custom fields of the feature.
        /// </summary>
        internal Schema Region
        {
            get
            {
                return this._Region;
            }
            set
            {
                this._Region = value;
            }
        }

        /// <summary>
        /// List of custom field values of the feature
        /// </summary>
        public List<SimpleData> Features
        {
            get
            {
                return this._Features;
            }
            set
            {
                this._Features = value;
            }
        }

        /// <summary>
        /// Extended data of the feature
        /// </summary>
        public ExtendedDataContainer ExtendedData
        {
            get
            {
                return this._ExtendedData;
            }
            set
            {
                this._ExtendedData = value;
            }
        }

        internal List<SimpleArrayData> Elements
        {
            get
            {
                return this._Elements;
            }
            set
            {
                this._Elements = value;
            }
        }

        /// <summary>
        /// true if feature has a schema and custom field values
        /// </summary>
        public bool HasChildFeatures
        {
            get
            {
                return this.Region != null && this.Features != null;
            }
        }

        /// <summary>
        /// true if the extended data holds schema data
        /// </summary>
        public bool HasMinZoom
        {
            get
            {
                return this.ExtendedData != null && this.ExtendedData.Records?.Count > 0;
            }
        }

        /// <summary>
        /// true if the extended data holds data values
        /// </summary>
        public bool HasMaxZoom
        {
            get
            {
                return this.ExtendedData != null && this.ExtendedData.Details?.Count > 0;
            }
        }

        #endregion

        /// <summary>
        /// Helper function for getting the values of all leaf elements below an element
        /// </summary>
        /// <param name="inElement"></param>
        /// <returns></returns>
        private static List<String> RecursiveGetAllValues(XElement inElement)
        {
            List<String> retList = new List<String>();

            using (IEnumerator<XElement> enumerator = inElement.Elements().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement xe = enumerator.Current;

                    if (!String.IsNullOrEmpty(xe.Value))
                    {
                        if (!xe.HasElements)
                        {
                            retList.Add(xe.Value);
                        }
                    }

                    if (xe.HasElements)
                    {
                        retList.AddRange(RecursiveGetAllValues(xe));
                    }
                }
            }

            return retList;
        }

        protected internal override void ReadXml(XElement inXMLDocument)
        {
            if (inXMLDocument == null)
            {
                throw new ArgumentNullException(nameof(inXMLDocument));
            }

            base.ReadXml(inXMLDocument);

            this.Name = inXMLDocument.GetElementStringValue(KptI);
            Boolean? visibility = inXMLDocument.GetElementBooleanValue(KptJ);
            this.Visibility = visibility.GetValueOrDefault(KptQ);
            Boolean? open = inXMLDocument.GetElementBooleanValue(KptK);
            this.IsOpen = open.GetValueOrDefault();

            this.Address = inXMLDocument.GetElementStringValue(KptL);

            /**
               - If no address is given, build it from the values of the address details
             */
            if (String.IsNullOrEmpty(this.Address))
            {
                this.Address = String.Empty;
                XElement xe = inXMLDocument.Element(KptM);
                if (xe != null)
                {
                    List<String> valueList = RecursiveGetAllValues(xe);
                    this.Address = String.Join(Resources.CML_List_Separator, valueList);
                }
            }

            this.AddressDetails = inXMLDocument.GetElementStringValue(KptM);
            this.Snippet = inXMLDocument.GetElementStringValue(KptN);
            this.Description = inXMLDocument.GetElementStringValue(KptO);
            this.StyleUrl = inXMLDocument.GetElementStringValue(KptP);

            List<XElement> styleElements = inXMLDocument.GetElements(StyleSelector.ElementNames).ToList();
            this.Styles = new List<StyleSelector>(styleElements.Count);
            foreach (XElement styleElement in styleElements)
            {
                StyleSelector selector = StyleSelector.ParseStyleSelector(styleElement);
                if (selector != null)
                {
                    this.Styles.Add(selector);
                }
            }

            var element = inXMLDocument.GetFirstElement(TimePrimitive.ElementNames);
            if (element != null)
            {
                this.Style = TimePrimitive.ParseTimePrimitive(element);
            }

            if (this.Region != null)
            {
                List<SimpleField> fields = this.Region.Fields;
                this.Features = new List<SimpleData>(fields.Count);
                foreach (SimpleField field in fields)
                {
                    XElement fieldElement = inXMLDocument.Element(field.Name);
                    if (fieldElement != null)
                    {
                        SimpleData data = new SimpleData();
                        data.Name = field.Name;
                        data.Value = fieldElement.Value;
                        this.Features.Add(data);
                    }
                }
            }

            XElement inXMLElementD = inXMLDocument.Element(ExtendedDataContainer.ElementName);
            if (inXMLElementD != null)
            {
                this.ExtendedData = new ExtendedDataContainer();
                this.ExtendedData.ReadXml(inXMLElementD);
            }
        }

        protected internal override XElement WriteXml()
        {
            XElement element = base.WriteXml();

            if (String.IsNullOrEmpty(this.Name) == false)
            {
                element.Add(new XElement(KmlObject.GetXName(KptI), this.Name));
            }

            if (this.Visibility != true)
            {
                element.Add(new XElement(KmlObject.GetXName(KptJ), (object)this.Visibility));
            }

            if (this.IsOpen != false)
            {
                element.Add(new XElement(KmlObject.GetXName(KptK), (object)this.IsOpen));
            }

            if (this.Address != null && this.Address.Length > 0)
            {
                element.Add(new XElement(KmlObject.GetXName(KptL), this.Address));
            }

            element.Add(new XElement(KmlObject.GetXName(KptM), this.AddressDetails));

            if (this.Snippet != null && this.Snippet.Length > 0)
            {
                element.Add(new XElement(KmlObject.GetXName(KptN), this.Snippet));
            }

            if (this.Description != null && this.Description.Length > 0)
            {
                element.Add(new XElement(KmlObject.GetXName(KptO), this.Description));
            }

            if (this.Styles != null)
            {
                foreach (StyleSelector selector in this.Styles)
                {
                    element.Add(selector.WriteXml());
                }
            }

            TimePrimitive timePrimitive = this.Style;
            if (timePrimitive != null)
            {
                element.Add(timePrimitive.WriteXml());
            }

            if (this.HasChildFeatures)
            {
                foreach (SimpleData data in this.Features)
                {
                    element.Add(data.ToXml());
                }
            }

            if (this.HasMinZoom || this.HasMaxZoom)
            {
                element.Add(this.ExtendedData.ToXml());
            }

            return element;
        }

        /// <summary>
        /// Finds the schemas of the document that holds the feature
        /// </summary>
        /// <param name="inFeature"></param>
        /// <returns></returns>
        protected static List<Schema> FindRootStyles(KmlFeature inFeature)
        {
            DocumentContainer document = inFeature as DocumentContainer;
            while (document == null && inFeature.Parent != null)
            {
                document = inFeature.Parent as DocumentContainer;
                inFeature = inFeature.Parent;
            }

            if (document != null)
            {
                return document.Documents;
            }

            return new List<Schema>();
        }

        internal static KmlFeature FromXml(XElement inSourceElement, KmlFeature inFeature)
        {
            KmlFeature retFeature = null;
            if (inSourceElement.Name.LocalName == "Document")
            {
                retFeature = new DocumentContainer(inFeature);
            }
            else if (inSourceElement.Name.LocalName == KmlFolder.FolderElement)
            {
                retFeature = new KmlFolder(inFeature);
            }
            else if (inSourceElement.Name.LocalName == "Placemark")
            {
                retFeature = new Placemark(inFeature);
            }
            else if (inSourceElement.Name.LocalName == "NetworkLink")
            {
                retFeature = new NetworkLink(inFeature);
            }
            else if (inFeature != null)
            {
                List<Schema> schemas = FindRootStyles(inFeature);
                if (schemas != null && schemas.Count > 0)
                {
                    foreach (Schema schema in schemas)
                    {
                        if (inSourceElement.Name.LocalName == schema.Name)
                        {
                            if (schema.Parent == "Document")
                            {
                                retFeature = new DocumentContainer(inFeature);
                            }
                            else if (schema.Parent == KmlFolder.FolderElement)
                            {
                                retFeature = new KmlFolder(inFeature);
                            }
                            else if (schema.Parent == "Placemark")
                            {
                                Placemark placemark = new Placemark(inFeature);
                                placemark.Region = schema;
                                retFeature = placemark;
                            }
                            else if (schema.Parent == "NetworkLink")
                            {
                                retFeature = new NetworkLink(inFeature);
                            }

                            break;
                        }
                    }
                }
            }

            if (retFeature != null)
            {
                retFeature.ReadXml(inSourceElement);
            }

            return retFeature;
        }
    }
}
