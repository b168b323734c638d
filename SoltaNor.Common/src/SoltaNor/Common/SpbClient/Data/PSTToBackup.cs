using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data
{
    /// <summary>
    /// Файл для бэкапа и его размер
    /// </summary>
    [System.Serializable]
    public class PSTToBackup : System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// Файлы, размер которых необходимо узнать
        /// </summary>
        [XmlElement("PST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<string> PSTs { get; set; }

        /// <summary>
        /// Starts with an empty list, so ReadXml can add to it directly.
        /// </summary>
        public PSTToBackup()
        {
            PSTs = new List<string>();
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Steps into the wrapper element when the reader is still on it; an empty element has
            // no content and no closing tag, so stepping over it ends the read.
            while (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "PSTToBackup")
            {
                bool isEmptyElement = reader.IsEmptyElement;
                reader.Read();
                if (isEmptyElement) return;
            }

            while (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "PST")
                this.PSTs.Add(reader.ReadElementContentAsString());

            // Skips text content, such as the "*" that WriteXml emits for an empty list.
            while (reader.MoveToContent() == System.Xml.XmlNodeType.Text)
                reader.Read();

            // Consumes the closing element so the reader stands on whatever follows this object.
            reader.Read();// this skips the end tag to prepare for next object.
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (PSTs != null && PSTs.Count > 0)
            {
                foreach (var pst in PSTs)
                {
                    writer.WriteElementString("PST", pst);
                }
            }
            else
            {
                // An empty or null list is written as the text "*" instead of no content.
                writer.WriteString("*");
            }
        }
        #endregion
    }
}
