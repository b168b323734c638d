using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;

namespace SoltaNor.Common.SpbClient.Data
{
	/// <summary>
	///		A structure holds the FolderToBackup element and subelements
	/// </summary>
	/// <remarks>Used for XML deserialization</remarks>
    [Serializable]
    public class FolderToBackup : IXmlSerializable 
    {
		/// <summary>
		///		default constructor
		/// </summary>
        public FolderToBackup()
        {
            // The list starts empty so ReadXml can add to it without a null check.
            FoldersToBackup = new List<string>();
        }

		/// <summary>
		///		List of folders to be backed up
		/// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, ElementName = "Folder")]
        public List<string> FoldersToBackup { get; set; }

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
		///		Reads the FolderToBackup xml element
		/// </summary>
		/// <param name="reader">XML reader</param>
        public void ReadXml(XmlReader reader)
        {
            // Steps over the wrapper element when the reader is positioned on it, so the loop
            // below sees the Folder children; an empty element has no children and no closing
            // tag, so stepping over it ends the read.
            while (reader.MoveToContent() == XmlNodeType.Element
                && reader.LocalName == "FolderToBackup")
            {
                bool isEmptyElement = reader.IsEmptyElement;
                reader.Read();
                if (isEmptyElement) return;
            }
            // Each ReadElementContentAsString moves past its element, so only consecutive Folder
            // entries are collected.
            while (reader.MoveToContent() == XmlNodeType.Element
                && reader.LocalName == "Folder") FoldersToBackup.Add(reader.ReadElementContentAsString());
            while (reader.MoveToContent() == XmlNodeType.Text) reader.Read();
            // Consumes the closing wrapper tag so the outer serializer resumes at the next
            // sibling.
            reader.Read();
        }

		/// <summary>
		///		Writes the FolderToBackup xml element
		/// </summary>
		/// <param name="writer">XML writer</param>
        public void WriteXml(XmlWriter writer)
        {
			// A null or empty list is written as the text "*" instead of Folder elements.
			if (FoldersToBackup != null && FoldersToBackup.Any())
			{
                foreach (string fld in FoldersToBackup)
                {
                    writer.WriteElementString("Folder", fld);
                }
            }
			else
			{
				writer.WriteString("*");
			}
        }
    }
}
