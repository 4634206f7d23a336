namespace Beldevia.Mercury.Common.Xml
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class carnetPages
    {
        private int exportreimportField;
        
        private int importreexportField;
        
        private int transitField;
        
        [System.Xml.Serialization.XmlElementAttribute("export-reimport", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int exportreimport
        {
            get
            {
                return this.exportreimportField;
            }
            set
            {
                this.exportreimportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("import-reexport", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int importreexport
        {
            get
            {
                return this.importreexportField;
            }
            set
            {
                this.importreexportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int transit
        {
            get
            {
                return this.transitField;
            }
            set
            {
                this.transitField = value;
            }
        }
    }
}
