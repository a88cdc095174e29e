namespace RenlaNo.SKRSSistemler {
    using System;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.esaglik.surat.com.tr/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.36366")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class kodDegerleriResponse {
        
        private hata hataField;

        private kodDegeriKolonu[][] kodDegerleriField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public hata hata {
            get {
                return this.hataField;
            }
            set {
                this.hataField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("kodDegeriSatirlari", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("kodDegeriKolonlari", NestingLevel=1, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public kodDegeriKolonu[][] kodDegerleri {
            get {
                return this.kodDegerleriField;
            }
            set {
                this.kodDegerleriField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.esaglik.surat.com.tr/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.36366")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class kodDegeriKolonu {
        
        private kodDegeriKolonIcerigi kolonIcerigiField;
        
        private string kolonAdiField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public kodDegeriKolonIcerigi kolonIcerigi {
            get {
                return this.kolonIcerigiField;
            }
            set {
                this.kolonIcerigiField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string kolonAdi {
            get {
                return this.kolonAdiField;
            }
            set {
                this.kolonAdiField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.esaglik.surat.com.tr/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.36366")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class kodDegeriKolonIcerigi {
        
        private kodDegeriKolonIcerigiTipi kodDegeriKolonIcerigiTipiField;
        
        private bool kodDegeriKolonIcerigiTipiFieldSpecified;
        
        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public kodDegeriKolonIcerigiTipi kodDegeriKolonIcerigiTipi {
            get {
                return this.kodDegeriKolonIcerigiTipiField;
            }
            set {
                this.kodDegeriKolonIcerigiTipiField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kodDegeriKolonIcerigiTipiSpecified {
            get {
                return this.kodDegeriKolonIcerigiTipiFieldSpecified;
            }
            set {
                this.kodDegeriKolonIcerigiTipiFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
