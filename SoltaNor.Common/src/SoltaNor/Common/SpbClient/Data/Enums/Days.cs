/*
 * Weekday bit flags starting with Sunday at 0x2, so a set of days is an OR of members, for example
 * Mon|Wed is 0x14.
 */
using System;
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data.Enums
{
    [Flags]
    public enum Days
    {

        /// <summary>
        /// None takes bit 0x1 instead of zero, so a value of 0 matches no member and None can be
        /// ORed with days.
        /// </summary>
        None = 0x1,

        [System.Xml.Serialization.XmlEnumAttribute("Sun")]
        Sun = 0x2,

        [System.Xml.Serialization.XmlEnumAttribute("Mon")]
        Mon = 0x4,

        [System.Xml.Serialization.XmlEnumAttribute("Tue")]
        Tue = 0x8,

        [System.Xml.Serialization.XmlEnumAttribute("Wed")]
        Wed = 0x10,

        [System.Xml.Serialization.XmlEnumAttribute("Thu")]
        Thu = 0x20,

        [System.Xml.Serialization.XmlEnumAttribute("Fri")]
        Fri = 0x40,

        [System.Xml.Serialization.XmlEnumAttribute("Sat")]
        Sat = 0x80,
    }
}
