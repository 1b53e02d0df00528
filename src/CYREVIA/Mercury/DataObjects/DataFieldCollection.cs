/*
 * A dictionary from DataField to value that can be written to XML, turned into a one-table
 * DataSet, or dumped as text. WriteXml writes each entry as an item element holding a key element
 * and a value element, and ReadXml reads exactly that shape, so the two must change together. Keys
 * go through a DataField serializer and values through an object serializer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

namespace CYREVIA.Mercury.DataObjects
{
    [Serializable]
    [XmlRoot("DataFieldCollection")]
    public class DataFieldCollection : Dictionary<DataField, object>, IXmlSerializable
    {
        #region Construtor
        public DataFieldCollection()
        {

        }

        /// <summary>
        /// Serialization constructor; it hands the stored entries to the Dictionary base so
        /// binary-serialized collections can be rebuilt.
        /// </summary>
        public DataFieldCollection(SerializationInfo info, StreamingContext context) : base(info,context)
        {

        }
        #endregion

        #region Serializacao

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader pReader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(DataField));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(Object));

            // An empty wrapper element has nothing to read after Read, so the method returns at
            // once.
            bool WasEmpty = pReader.IsEmptyElement;
            pReader.Read();

            if (WasEmpty)
                return;

            // Each pass reads one item. The loop stops at the end tag of the wrapper.
            while (pReader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                pReader.ReadStartElement("item");

                pReader.ReadStartElement("key");
                DataField key = (DataField)keySerializer.Deserialize(pReader);
                pReader.ReadEndElement();

                pReader.ReadStartElement("value");
                object value = valueSerializer.Deserialize(pReader);
                pReader.ReadEndElement();

                // Add throws on a key that is already present, so XML that repeats a key fails
                // partway through the read.
                this.Add(key, value);

                pReader.ReadEndElement();
                // MoveToContent skips whitespace so that the NodeType check sees the next item or
                // the closing tag.
                pReader.MoveToContent();
            }
            // Consumes the wrapper's end tag so the reader is left just past this element.
            pReader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter pWriter)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(DataField));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(Object));

            // Only the items are written here; the surrounding element is written by the caller,
            // such as XmlSerializer.
            foreach (DataField key in this.Keys)
            {
                pWriter.WriteStartElement("item");

                pWriter.WriteStartElement("key");
                keySerializer.Serialize(pWriter, key);
                pWriter.WriteEndElement();

                pWriter.WriteStartElement("value");
                object value = this[key];
                valueSerializer.Serialize(pWriter,value);
                pWriter.WriteEndElement();

                pWriter.WriteEndElement();
            }
        }

        #endregion
        /// <summary>
        /// Converte a coleção em um dataset.
        /// Será formado por uma tabela, contendo dois campos, Key (que é um DataField) e o Value
        /// </summary>
        public DataSet ToDataSet()
        {
            // One row per entry, with the DataField itself in the Key column and the raw value in
            // the Value column.
            DataSet lDataSet = new DataSet();
            DataTable lDataTable = new DataTable();
            lDataTable.Columns.Add("Key", typeof(DataField));
            lDataTable.Columns.Add("Value", typeof(Object));

            DataRow lDataRow;
            foreach (DataField key in this.Keys)
            {
                lDataRow = lDataTable.NewRow();
                lDataRow["Key"] = key;
                lDataRow["Value"] = this[key];
                lDataTable.Rows.Add(lDataRow);
            }

            lDataSet.Tables.Add(lDataTable);
            return lDataSet;
        }

        public string ToDumpString()
        {
            StringBuilder sb = new StringBuilder();
            string str = "[{0}][{1}][{2}]";
            foreach (DataField key in this.Keys)
            {
                // One line per entry with the name padded to 20 characters. Example: a key NAME
                // with value 5 gives "[type][NAME followed by 16 spaces][5]".
                sb.AppendLine(string.Format(str, key.DBType, key.Name.PadRight(20, ' '), this[key].ToString()));
            }
            return sb.ToString();
        }

    }
}
