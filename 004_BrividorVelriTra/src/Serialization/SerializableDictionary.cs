/*
 * Makes a generic Dictionary writable and readable by XmlSerializer. Each entry becomes an item
 * element holding a key and a value element, whose contents come from an XmlSerializer for TKey or
 * TValue. ReadXml expects exactly the shape WriteXml produces.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace Brividor.VelriTra.Serialization
{
    [Serializable()]
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable

    {
        public SerializableDictionary()

        { }

        /// <summary>
        /// Used by binary (ISerializable) deserialization; passes the stored state to the
        /// Dictionary base.
        /// </summary>
        public SerializableDictionary(SerializationInfo info, StreamingContext context)

            : base(info, context)
        { }

        public XmlSchema GetSchema()

        {

            return (null);

        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty dictionary element has no end tag, so after Read moves past it, returning
            // skips the final ReadEndElement, which would otherwise consume a node of the parent.
            bool wasEmpty = reader.IsEmptyElement;

            reader.Read();
            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a repeated key, so a document listing one key twice fails to load.
                this.Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace so the loop test sees the next item or the closing element.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// The surrounding element is written by the caller; this writes only the items.
        /// </summary>
        public void WriteXml(XmlWriter writer)

        {

            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));

            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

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

    }
}
