/*
 * Three ways of handling passwords; each XML name equals its member name, and the zero default is
 * AskAndStore.
 */
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data.Enums
{
    public enum PasswordMode
    {

        [System.Xml.Serialization.XmlEnumAttribute("AskAndStore")]
        AskAndStore,

        [System.Xml.Serialization.XmlEnumAttribute("AskAlways")]
        AskAlways,

        [System.Xml.Serialization.XmlEnumAttribute("SkipPassworded")]
        SkipPassworded,
    }
}
