using System;
using System.Xml.Serialization;

namespace Beldevia.Mercury.Common.Xml
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable]
    public enum CarnetOrderType
    {
        Original,

        Duplicata,

        Replacement,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable]
    public enum CarnetType
    {
        ATA,

        CPD,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable]
    public enum ContactType
    {
        individual,

        company,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable]
    public enum DocumentKind
    {
        poa,

        list,

        image,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [Serializable]
    public enum IntendedUseOfGoods
    {
        ProfessionalEquipment,

        Samples,

        Fairs,

        Other,
    }
}
