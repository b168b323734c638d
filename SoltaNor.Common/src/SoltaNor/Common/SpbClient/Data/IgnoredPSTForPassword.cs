using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;

namespace SoltaNor.Common.SpbClient.Data
{
	/// <summary>
	///		A structure to hold the IgnoredPSTForPassword elements and subelements of the profile
	/// </summary>
	/// <remarks>Used for deserializing profile</remarks>
    [Serializable]
    public class IgnoredPSTForPassword: IXmlSerializable
    {
		/// <summary>
		///		default constructor
		/// </summary>
        public IgnoredPSTForPassword()
        {
            // The list starts empty so ReadXml can add to it without a null check.
            PSTs = new List<string>();
        }

		/// <summary>
		///		List of PST to be ignored when backing up
		/// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, ElementName = "PST")]
        public List<string> PSTs { get; set; }

		/// <summary>
		///		Always returns NULL
		/// </summary>
		/// <returns>Always returns NULL</returns>
        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects null from GetSchema.
            return null;
        }

		/// <summary>
		///		Reads the BackupPasswordIgnore xml element
		/// </summary>
		/// <param name="reader">XML reader</param>
        public void ReadXml(XmlReader reader)
        {
            // Steps over the BackupPasswordIgnore wrapper element when the reader is on it; an
            // empty element has no content and no closing tag, so stepping over it ends the read.
            while (reader.MoveToContent() == XmlNodeType.Element
                && reader.LocalName == "BackupPasswordIgnore")
            {
                bool isEmptyElement = reader.IsEmptyElement;
                reader.Read();
                if (isEmptyElement) return;
            }
            // Each ReadElementContentAsString moves past its element, so only consecutive PST
            // entries are collected.
            while (reader.MoveToContent() == XmlNodeType.Element
                && reader.LocalName == "PST") PSTs.Add(reader.ReadElementContentAsString());
            while (reader.MoveToContent() == XmlNodeType.Text) reader.Read();
            // Consumes the closing wrapper tag so the outer serializer resumes at the next
            // sibling.
            reader.Read();
        }

		/// <summary>
		///		Writes the BackupPasswordIgnore xml element
		/// </summary>
		/// <param name="writer">XML writer</param>
        public void WriteXml(XmlWriter writer)
        {
			// A null or empty list is written as the text "*" instead of PST elements.
			if (PSTs != null && PSTs.Any())
			{
				foreach (string pst in PSTs)
				{
					writer.WriteElementString("PST", pst);
				}
			}
			else
			{
				writer.WriteString("*");
			}
        }
    }
}
