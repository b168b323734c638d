/*
 * Connection kinds whose XML text differs from the member name only in case, so IPRANGE is written
 * and read as "IPRange" and LAN as "Lan".
 */
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data.Enums
{
    public enum ConnectionType
    {

        [System.Xml.Serialization.XmlEnumAttribute("IPRange")]
        IPRANGE,

        [System.Xml.Serialization.XmlEnumAttribute("Lan")]
        LAN,

        [System.Xml.Serialization.XmlEnumAttribute("Wan")]
        WAN,

        [System.Xml.Serialization.XmlEnumAttribute("Other")]
        Other,

        [System.Xml.Serialization.XmlEnumAttribute("Any")]
        Any
    }
}
