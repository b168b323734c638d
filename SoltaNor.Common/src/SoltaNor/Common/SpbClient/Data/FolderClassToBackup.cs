using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;

namespace SoltaNor.Common.SpbClient.Data
{
	/// <summary>
	///		A structure holds the FolderClass element and subelements
	/// </summary>
	/// <remarks>Used for XML deserialization</remarks>
	[Serializable]
	public class FolderClassToBackup : IXmlSerializable
	{
		/// <summary>
		///		default constructor
		/// </summary>
		public FolderClassToBackup()
		{
			// The list starts empty so ReadXml can add to it without a null check.
			FolderClassesToBackup = new List<string>();
		}		

		/// <summary>
		///		List of FolderClasses to backup
		/// </summary>
		[XmlElement(Form = XmlSchemaForm.Unqualified, ElementName = "FolderClass")]
		public List<string> FolderClassesToBackup { get; set; }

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
		///		Reads the FolderClassToBackup xml element
		/// </summary>
		/// <param name="reader">XML reader</param>
		public void ReadXml(XmlReader reader)
		{
			// Steps over the wrapper element when the reader is positioned on it, so the loop
			// below sees the FolderClass children; an empty element has no children and no
			// closing tag, so stepping over it ends the read.
			while (reader.MoveToContent() == XmlNodeType.Element
			&& reader.LocalName == "FolderClassToBackup")
			{
				bool isEmptyElement = reader.IsEmptyElement;
				reader.Read();
				if (isEmptyElement) return;
			}
			// Each ReadElementContentAsString moves past its element, so this loop collects
			// consecutive FolderClass entries only.
			while (reader.MoveToContent() == XmlNodeType.Element
				&& reader.LocalName == "FolderClass") FolderClassesToBackup.Add(reader.ReadElementContentAsString());
			while (reader.MoveToContent() == XmlNodeType.Text) reader.Read();
			// Consumes the closing wrapper tag.
			reader.Read();
		}

		/// <summary>
		///		Writes the FolderClassToBackup xml element
		/// </summary>
		/// <param name="writer">XML writer</param>
		public void WriteXml(XmlWriter writer)
		{
			// A null or empty list is written as the text "*" instead of child elements.
			if (FolderClassesToBackup != null && FolderClassesToBackup.Any())
			{
				foreach (string fld in FolderClassesToBackup)
				{
					writer.WriteElementString("FolderClass", fld);
				}
			}
			else
			{
				writer.WriteString("*");
			}
		}
	}
}
