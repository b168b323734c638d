/*
 * Three-way choice written to XML as Prompt, Yes or No; the zero default is Prompt.
 */
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data.Enums
{
    public enum SkipBackup
    {

        [System.Xml.Serialization.XmlEnumAttribute("Prompt")]
        Prompt,

        [System.Xml.Serialization.XmlEnumAttribute("Yes")]
        Yes,

        [System.Xml.Serialization.XmlEnumAttribute("No")]
        No,
    }
}
