/*
 * A Dictionary that converts itself to and from XML through IXmlSerializable. WriteXml emits one
 * "item" element per entry, with a "key" and a "value" child that are filled by XmlSerializer
 * instances built for TKey and TValue. ReadXml expects that same layout and adds each pair back
 * into the dictionary. Both types must be serializable by XmlSerializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace TransferFormat.Tools
{
    /// <summary>
    /// Implements methods to serialize a Dictionary.
    /// </summary>
    /// <typeparam name="TKey">Any base type.</typeparam>
    /// <typeparam name="TValue">Any base type.</typeparam>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SerializableDictionary&lt;TKey, TValue&gt;"/> class.
        /// </summary>
		public SerializableDictionary()
        {
        }
        #endregion Constructors

        #region IXmlSerializable

        /// <summary>
        /// Gets the schema.
        /// </summary>
        /// <returns>Null.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Derserialization of Dictionary.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // A self-closing wrapper such as <dictionary/> has no end tag, so the method reads
            // past it and returns before the final ReadEndElement.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
            {
                return;
            }

            // The loop stops at the wrapper's end tag, after the last item.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a duplicate key, so XML that repeats a key fails to load.
                this.Add(key, value);

                reader.ReadEndElement();
                // MoveToContent skips whitespace between items so the NodeType check sees the next
                // element or the end tag.
                reader.MoveToContent();

            }
            reader.ReadEndElement();
        }
        /// <summary>
        /// Serialization of Dictionary.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Only the items are written here, because the caller writes the wrapper element.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
				TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
        #endregion IXmlSerializable
    }
}
