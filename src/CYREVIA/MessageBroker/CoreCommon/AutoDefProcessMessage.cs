/*
 * Turns a raw request byte array into a reply, driven by an XML layout file. The protocol header
 * and request fields are cut from the bytes, stored-procedure parameters are built from those
 * fields, the procedure runs, and response fields are assembled into a byte array with a corrected
 * header. LoadSettings must succeed before ProcessMessage, because each Set step queries the
 * shared XmlDocument. Field parsing shares CurrentData and CurrentOffset: each GetFieldFromNode
 * call that reads the buffer advances the offset, so fields are consumed in document order. A
 * field can instead copy a value from another public DataStructs member, named by its "orig"
 * attribute and resolved by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using CYREVIA.MessageBroker.ProtocolAdapterStructs;
using System.Diagnostics;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public class AutoDefProcessMessage
    {
        /// <summary>
        /// Raw Header
        /// </summary>
        private ProtocolHeader lHeaderObject;

        /// <summary>
        /// Header
        /// </summary>
        public DataStructs ProtocolHeader;

        /// <summary>
        /// Request Message
        /// </summary>
        public DataStructs RequestStruct;

        /// <summary>
        /// Response Message
        /// </summary>
        public DataStructs ResponseStruct;

        /// <summary>
        /// DB Rules
        /// </summary>
        public DataStructs DBProcessRules;

        /// <summary>
        /// Current Data Array
        /// </summary>
        private byte[] CurrentData;

        /// <summary>
        /// Current XmlDocument
        /// </summary>
        private XmlDocument lXMLDoc;

        /// <summary>
        /// Current Offset in 
        /// </summary>
        public int CurrentOffset { get; set; }

        /// <summary>
        /// Config File Name
        /// </summary>
        public string ConfigFileName { get; set; }

        /// <summary>
        /// Database Type
        /// </summary>
        public string DatabaseType { get; set; }

        /// <summary>
        /// Connection String
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Parametrizable Constructor
        /// </summary>
        /// <param name="pDataBaseType">Database Type</param>
        /// <param name="pConnectionString">Connection String</param>
        /// <param name="pConfigFileName">Config File Name</param>
        public AutoDefProcessMessage(string pDataBaseType, string pConnectionString, string pConfigFileName)
        {
            // Only stores the values. The XML file is not read until LoadSettings, and the
            // database settings are used only when Exec_DBProcedure creates the stored procedure.
            DatabaseType = pDataBaseType;
            ConnectionString = pConnectionString;
            ConfigFileName = pConfigFileName;
        }

        /// <summary>
        /// Loads XML settings
        /// </summary>
        /// <returns>True on success, false otherwise.</returns>
        public bool LoadSettings()
        {
            try
            {
                //Load configuration
                lXMLDoc = new XmlDocument();
                // With no resolver, external resources that the document refers to, such as DTDs
                // or external entities, are not fetched while loading.
                lXMLDoc.XmlResolver = null;
                lXMLDoc.Load(ConfigFileName);
                return true;
            }
            catch (Exception)
            {

                // Any failure, such as a missing file or malformed XML, is reported only as false,
                // and the exception is discarded.
                return false;
            }
        }

        /// <summary>
        /// Process Request
        /// </summary>
        /// <param name="pData">Request Data</param>
        /// <param name="pReplyData">Reply Data</param>
        /// <returns>True on success, false otherwise.</returns>
        public bool ProcessMessage(byte[] pData, out byte[] pReplyData)
        {
            //Reply
            pReplyData = null;

            // Must be set before the Set* steps, because GetFieldFromNode reads field values from
            // CurrentData at CurrentOffset, which starts at 0 for each message.
            CurrentData = pData;
            CurrentOffset = 0;

            // The header must come first. It creates lHeaderObject, whose ContentVersion selects
            // the request and response layouts, and it leaves CurrentOffset at the first request
            // byte.
            if (!SetProtocolHeader(pData))
                return false;

            if (!SetRequestStruct(pData))
                return false;

            // Parameter rules are built after the request, because a rule with an "orig" attribute
            // copies its value from RequestStruct or ProtocolHeader at parse time, so those must
            // already be filled.
            if (!SetDBProcessRules())
                return false;

            // The procedure writes its output and inputoutput values back into
            // DBProcessRules.Fields, which is what lets response fields use orig="DBProcessRules".
            if (!Exec_DBProcedure())
                return false;

            if (!SetResponseStruct(pData))
                return false;

            // The reply is only set on full success; on any earlier false it stays null.
            pReplyData = ResponseStruct.Data;

            return true;
        }

        /// <summary>
        /// Sets Protocol Header
        /// </summary>
        /// <param name="pData">Request data</param>
        /// <returns>True on success, false otherwise.</returns>
        private bool SetProtocolHeader(byte[] pData)
        {
            try
            {
                //Load Protocol Header
                XmlNodeList lNodes = lXMLDoc.SelectNodes("/MessageConfiguration/Messages/ProtocolHeader");

                if (lNodes == null)
                    return false;

                // The raw header parsed from the request supplies Version, used here to choose the
                // header layout, and ContentVersion, used later for the request and response
                // layouts.
                lHeaderObject = new ProtocolHeader(pData);
                var lVersion = lHeaderObject.Version;
                ProtocolHeader = new DataStructs();

                // The start offset is kept because each GetFieldFromNode call below moves
                // CurrentOffset past the field it reads.
                var lCurrentOffset = CurrentOffset;
                var lIndex = 0;
                XmlNode lNode = null;

                // With several ProtocolHeader layouts, the one whose "version" attribute equals
                // the header's Version is used. A single layout is used without checking its
                // version.
                if (lNodes.Count > 1)
                    lNode = GetNodeFromVersion(lNodes, lVersion);
                else
                    lNode = lNodes[0];

                if (lNode == null)
                    return false;

                // As in the request layout, comment nodes are skipped. A child without a "name"
                // attribute throws, and the step returns false.
                foreach (XmlNode node in lNode.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Comment)
                        continue;

                    var lField = GetFieldFromNode(node);
                    // DataIndex is the field's byte position inside ProtocolHeader.Data, a running
                    // sum of the earlier lengths. For example, fields of length 1, 2 and 4 get
                    // indices 0, 1 and 3.
                    lField.DataIndex = lIndex;

                    lIndex += lField.FieldLength;

                    ProtocolHeader.Fields.Add(lField.FieldName, lField);
                    ProtocolHeader.TotalLength += lField.FieldLength;
                }

                // The buffer size is the sum of the field lengths. For string and StringHEX
                // fields, that length was taken from the parsed value, so it can differ from the
                // "size" attribute.
                ProtocolHeader.Data = new byte[ProtocolHeader.TotalLength];
                ProtocolHeader.Version = lVersion;

                // The raw header bytes are copied unchanged from the remembered start. If the
                // request is shorter than TotalLength, BlockCopy throws and the step returns
                // false.
                Buffer.BlockCopy(pData, lCurrentOffset, ProtocolHeader.Data, 0, ProtocolHeader.Data.Length);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        ///   Given an xml node and a version, returns the corresponding node.
        /// </summary>
        /// <param name="pNodes">XML nodes</param>
        /// <param name="pVersion">Package version</param>
        /// <returns>Xml node or null</returns>
        private XmlNode GetNodeFromVersion(XmlNodeList pNodes, int pVersion)
        {
            XmlNode lReturnNode = null;

            foreach (XmlNode node in pNodes)
            {
                // The "version" attribute text is compared as a string with the decimal form of
                // the number, so "01" does not match 1. A node without the attribute throws, and
                // the calling step returns false. If nothing matches, null is returned and the
                // caller returns false.
                if (node.Attributes["version"].Value == pVersion.ToString())
                {
                    lReturnNode = node;
                    break;
                }
            }

            return lReturnNode;
        }

        /// <summary>
        /// Sets request struct
        /// </summary>
        /// <param name="pData">Request data</param>
        /// <returns>True on success otherwise, false.</returns>
        private bool SetRequestStruct(byte[] pData)
        {
            try
            {
                RequestStruct = new DataStructs();
                // Only the first MessageCode element is used, and its "name" attribute is
                // required.
                XmlNode lNode = lXMLDoc.SelectSingleNode("/MessageConfiguration/Messages/MessageCode");

                if (lNode == null)
                    return false;

                RequestStruct.Name = lNode.Attributes["name"].Value.Trim();
                // The XPath begins with "/", so it searches the whole document rather than only
                // below lNode, matching RequestStruct elements under every MessageCode.
                XmlNodeList lNodes = lNode.SelectNodes("/MessageConfiguration/Messages/MessageCode/RequestStruct");

                if (lNodes.Count > 1)
                    lNode = GetNodeFromVersion(lNodes, lHeaderObject.ContentVersion);
                else
                    lNode = lNodes[0];

                if (lNode == null)
                    return false;

                // Request fields continue at the offset where the header fields ended, so the
                // request layout must describe the bytes that immediately follow the header.
                var lCurrentOffset = CurrentOffset;

                foreach (XmlNode node in lNode.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Comment)
                    {
                        continue;
                    }

                    var lField = GetFieldFromNode(node);

                    RequestStruct.Fields.Add(lField.FieldName, lField);
                    RequestStruct.TotalLength += lField.FieldLength;
                }

                RequestStruct.Data = new byte[RequestStruct.TotalLength];
                RequestStruct.Version = lHeaderObject.ContentVersion;

                // The raw request bytes are copied as they are. A layout longer than the remaining
                // data makes BlockCopy throw, and the step returns false.
                Buffer.BlockCopy(pData, lCurrentOffset, RequestStruct.Data, 0, RequestStruct.Data.Length);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets DB Process Rules
        /// </summary>
        /// <returns>True on success otherwise false.</returns>
        private bool SetDBProcessRules()
        {
            try
            {
                DBProcessRules = new DataStructs();
                // The element's "name" attribute becomes the stored procedure name used in
                // Exec_DBProcedure.
                XmlNode lNode = lXMLDoc.SelectSingleNode("/MessageConfiguration/Messages/MessageCode/DBProcessRules");

                if (lNode == null)
                    return false;

                DBProcessRules.Name = lNode.Attributes["name"].Value.Trim();

                // Unlike the header and request loops, comment nodes are not skipped here. A
                // comment child has no attributes, so reading its name throws and the step returns
                // false.
                foreach (XmlNode node in lNode.ChildNodes)
                {
                    // Each child also needs a "direction" attribute, because GetDBFieldFromNode
                    // reads it without a null check.
                    var lField = GetDBFieldFromNode(node);
                    DBProcessRules.Fields.Add(lField.FieldName, lField);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Executes DB Procedure
        /// </summary>
        /// <returns>True on success otherwise, false.</returns>
        private bool Exec_DBProcedure()
        {
            try
            {
                // Disposal at the end of the using block happens on both the success and the
                // exception path.
                using (var lStoredProcedure = new StoredProcedure(DBProcessRules.Name, DatabaseType, ConnectionString))
                {
                    foreach (DictionaryEntry field in DBProcessRules.Fields)
                    {
                        //for blob fields. this is an special case because in this case parameter value is not a expected value,           
                        //it cointais a [] string
                        if (((DBParameterField)field.Value).ParameterDirection == ParameterDirection.Output 
                            &&  ((string)((DBParameterField)field.Value).FieldValue) =="[]")
                        {
                            // An output parameter configured with the literal value "[]" is
                            // registered as a blob output, and its result is later read from
                            // gBlobFields.
                            lStoredProcedure.AddOutputBlob(field.Key.ToString(), null);
                        }
                        else
                        { 
                            // Every other parameter is added with its configured direction, the
                            // value parsed for it, and a size of 4000. The field key is used as
                            // the parameter name.
                            lStoredProcedure.AddParameter(field.Key.ToString(), ((DBParameterField)field.Value).FieldValue, ((DBParameterField)field.Value).ParameterDirection, 4000);
                        }
                    }

                    lStoredProcedure.ExecuteNonQuery();

                    // Every parameter is written to Trace after execution. Only output and
                    // inputoutput values are written back, into the rule whose key equals the
                    // parameter name.
                    foreach (var sqlParameter in lStoredProcedure._InnerCommand.Parameters) 
                    {
                        var item  =   ((System.Data.Common.DbParameter)sqlParameter);
                        Trace.WriteLine(string.Format("{0} = {1} ",  item.ParameterName, item.Value));
                        if ((item.Direction == ParameterDirection.InputOutput) || (item.Direction == ParameterDirection.Output))
                        {                            

                            // Blob results come from the procedure's gBlobFields map when it holds
                            // the name. Otherwise the value is the command parameter's own Value.
                            if (  lStoredProcedure.gBlobFields != null && lStoredProcedure.gBlobFields.ContainsKey(item.ParameterName))
                            {
                                ((DBParameterField)DBProcessRules.Fields[item.ParameterName]).FieldValue = lStoredProcedure.gBlobFields[item.ParameterName];
                            }
                            else ((DBParameterField)DBProcessRules.Fields[item.ParameterName]).FieldValue = item.Value;
                        }
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Conditional Fields
        /// </summary>
        /// <param name="pConditionalRules">Conditional Rules</param>
        /// <returns>Valid on the values of a field in the structure</returns>
        private bool ConditionalRuleFromField(string pConditionalRules)
        {
            // A field with no rule is always included.
            if (pConditionalRules == null)
                return true;

            // The rule format is "Object.Field op value". For example, "RequestStruct.Status != 0"
            // gives lObjeto "RequestStruct" and lCampo "Status", the text between the first dot
            // and the first space. The field name must therefore be followed by a space. A rule
            // without a dot throws, and SetResponseStruct returns false.
            string lObjeto = pConditionalRules.Trim().Split('.')[0];
            string lCampo = pConditionalRules.Trim().Split('.')[1].Split(' ')[0];
            string lValor;

            // "!=" is tested first because it also contains "=". In the example, the value is " 0"
            // trimmed to "0". The check then compares the stored value's trimmed text with it,
            // case-sensitively. A rule with neither operator counts as true.
            if (pConditionalRules.Contains("!="))
            {
                lValor = pConditionalRules.Remove(0, pConditionalRules.IndexOf("!=") + 2);
                return GetValueFromInnerObject(lObjeto, lCampo).ToString().Trim() != lValor.Trim();
            }
            else if (pConditionalRules.Contains("="))
            {
                lValor = pConditionalRules.Remove(0, pConditionalRules.IndexOf('=') + 1);
                return GetValueFromInnerObject(lObjeto, lCampo).ToString().Trim() == lValor.Trim();
            }
            else
                return true;
        }

        /// <summary>
        /// Sets response struct.  Update response header if needed.
        /// </summary>
        /// <param name="pData">Request data</param>
        /// <returns>True on success otherwise, false.</returns>
        private bool SetResponseStruct(byte[] pData)
        {
            try
            {
                ResponseStruct = new DataStructs();
                XmlNode lNode = null;

                // Responses are selected by ContentVersion in the same way as requests, again from
                // every MessageCode in the document.
                XmlNodeList lNodes = lXMLDoc.SelectNodes("/MessageConfiguration/Messages/MessageCode/ResponseStruct");

                if (lNodes == null)
                    return false;

                if (lNodes.Count > 1)
                    lNode = GetNodeFromVersion(lNodes, lHeaderObject.ContentVersion);
                else
                    lNode = lNodes[0];

                if (lNode == null)
                    return false;

                // lIndex is the byte position of the next field within the response data.
                var lIndex = 0;

                foreach (XmlNode node in lNode.ChildNodes)
                {
                    if (node.Name == "ResponseHeader")
                    {
                        // A ResponseHeader without "orig" adds nothing. With "orig", it takes the
                        // Fields collection and TotalLength of the public struct it names, such as
                        // ProtocolHeader, and then overrides selected values.
                        if (node.Attributes["orig"] != null)
                        {
                            var lObject = GetType().GetField(node.Attributes["orig"].Value.Trim()).GetValue(this);

                            ResponseStruct.Fields = ((DataStructs)lObject).Fields;
                            ResponseStruct.TotalLength = ((DataStructs)lObject).TotalLength;

                            foreach (XmlNode field in node.ChildNodes)
                            {
                                // Each override is applied only if its rule passes. With a source
                                // struct, the inner text names the field to copy. Otherwise, the
                                // trimmed inner text is stored as a string, whatever the field's
                                // type.
                                if ((field.Attributes["conditionalrules"] != null) && (!ConditionalRuleFromField(field.Attributes["conditionalrules"].Value.Trim())))
                                    continue;

                                if ((field.Attributes["orig"] != null) && (field.Attributes["orig"].Value.Trim().ToLower() != "none"))
                                    ((FieldDefs)ResponseStruct.Fields[field.Attributes["name"].Value.Trim()]).FieldValue = GetValueFromInnerObject(field.Attributes["orig"].Value.Trim(), field.InnerText);
                                else
                                    ((FieldDefs)ResponseStruct.Fields[field.Attributes["name"].Value.Trim()]).FieldValue = field.InnerText.Trim();
                            }

                            // Fields after the header are indexed from the byte length the copied
                            // header serializes to.
                            lIndex = ResponseStruct.GetRefreshData().Length;
                        }
                    }
                    else
                    {
                        // Ordinary response fields are parsed like request fields. Those without a
                        // source struct take bytes from CurrentData at the current offset, which
                        // is past everything parsed so far, or take their inner text when orig is
                        // "none".
                        if ((node.Attributes["conditionalrules"] != null) && (!ConditionalRuleFromField(node.Attributes["conditionalrules"].Value.Trim())))
                            continue;

                        var lField = GetFieldFromNode(node);

                        lField.DataIndex = lIndex;
                        lIndex += lField.FieldLength;

                        ResponseStruct.Fields.Add(lField.FieldName, lField);
                        ResponseStruct.TotalLength += lField.FieldLength;
                    }
                }

                //Refreshdata
                ResponseStruct.GetRefreshData();

                //Update Header
                var lReceivedProtocolHeader = new ProtocolHeader(ResponseStruct.Data);
                // The header is re-read from the start of the response, so the response layout
                // must begin with the header bytes. ContentLength becomes everything after it. For
                // example, 40 bytes of data with a 16-byte header gives 24.
                lReceivedProtocolHeader.ContentLength = Convert.ToUInt32(ResponseStruct.Data.Length - lReceivedProtocolHeader.GetSize());

                // The updated header structure is serialized and written over the first GetSize()
                // bytes of the response, leaving the body unchanged.
                Buffer.BlockCopy(StructureMarshal.FromStructure(lReceivedProtocolHeader.Structure, lReceivedProtocolHeader.GetSize()), 0,
                                ResponseStruct.Data, 0, lReceivedProtocolHeader.GetSize());

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Convert a byteData in C# Type
        /// </summary>
        /// <param name="pBuffer">byte data Buffer</param>
        /// <param name="pType">C# Type</param>
        /// <param name="pStartIndex">Start Index</param>
        /// <param name="pLength">Buffer Length</param>
        /// <returns>New object</returns>
        private object ConvertBufferToType(byte[] pBuffer, Type pType, int pStartIndex, int pLength)
        {
            // Numeric types are read with BitConverter in the machine's byte order, and their
            // width comes from the type, not from pLength. Any type not listed, including a null
            // type, yields the boxed value true.
            if (pType == typeof(byte))
                return pBuffer[pStartIndex];

            if (pType == typeof(ushort))
                return BitConverter.ToUInt16(pBuffer, pStartIndex);

            if (pType == typeof(uint))
                return BitConverter.ToUInt32(pBuffer, pStartIndex);

            if (pType == typeof(short))
                return BitConverter.ToInt16(pBuffer, pStartIndex);

            if (pType == typeof(int))
                return BitConverter.ToInt32(pBuffer, pStartIndex);

            if (pType == typeof(Int64))
                return BitConverter.ToInt64(pBuffer, pStartIndex);

            if (pType == typeof(UInt64))
                return BitConverter.ToUInt64(pBuffer, pStartIndex);

            // ASCII decoding turns any byte above 0x7F into '?'. A length of 0 gives an empty
            // string.
            if (pType == typeof(string))
                return System.Text.Encoding.ASCII.GetString(pBuffer, pStartIndex, pLength);

            // StringHEX values are hex text, two characters per byte.
            if (pType == typeof(StringHEX))
                return BitConverter.ToString(pBuffer, pStartIndex, pLength).Replace("-", "");

            return true;
        }

        /// <summary>
        /// Convert a byteData in C# Type
        /// </summary>
        /// <param name="pBuffer">byte data Buffer</param>
        /// <param name="pType">C# Type</param>
        /// <param name="pStartIndex">Start Index</param>
        /// <returns>New object</returns>
        private object ConvertBufferToType(byte[] pBuffer, Type pType, int pStartIndex)
        {
            // Length 0 means string and StringHEX values come back empty. Only the fixed-size
            // numeric types are read meaningfully through this overload.
            return ConvertBufferToType(pBuffer, pType, pStartIndex, 0);
        }

        /// <summary>
        /// Gets DBParameterField collection from XmlNode
        /// </summary>
        /// <param name="lNode">Node having the parameter definition</param>
        /// <returns>Parameters as DBParameterField</returns>
        private DBParameterField GetDBFieldFromNode(XmlNode lNode)
        {
            // The shared parser is used, so a parameter without a source struct also consumes
            // bytes from CurrentData at the current offset, which is past the request at this
            // point.
            DBParameterField lDBField = new DBParameterField();
            var lField = GetFieldFromNode(lNode);

            lDBField.FieldLength = lField.FieldLength;
            lDBField.FieldName = lField.FieldName;
            lDBField.FieldType = lField.FieldType;
            lDBField.FieldValue = lField.FieldValue;

            // When the value is copied from another struct and the source field is a byte array,
            // it is turned into a string by casting each byte to a char. For example, bytes 0x41
            // and 0x42 give "AB".
            if (lField.OrigObject != null)
            {
                FieldDefs lNewField = (FieldDefs)((DataStructs)lField.OrigObject).Fields[lNode.InnerText];
                if (lNewField != null)
                    if (lNewField.FieldType == Type.GetType("System.Byte[]"))
                        lDBField.FieldValue = StringHEX.CastByteArrayToString((byte[])lField.FieldValue);
            }

            lDBField.OrigFieldName = lField.OrigFieldName;
            lDBField.OrigObject = lField.OrigObject;

            // The match is case-sensitive. Blank or unknown text leaves ParameterDirection at its
            // default value.
            var lDirection = lNode.Attributes["direction"].Value.Trim();

            if  (!string.IsNullOrWhiteSpace(lDirection))
                switch (lDirection)
                {
                    case "input":
                        lDBField.ParameterDirection = ParameterDirection.Input;
                        break;
                    case "output":
                        lDBField.ParameterDirection = ParameterDirection.Output;
                        break;
                    case "inputoutput":
                        lDBField.ParameterDirection = ParameterDirection.InputOutput;
                        break;
                    case "returnvalue":
                        lDBField.ParameterDirection = ParameterDirection.ReturnValue;
                        break;
                }

            return lDBField;
        }

        /// <summary>
        /// Gets the value
        /// </summary>
        /// <param name="pObjectName">Object Name</param>
        /// <param name="pFieldName">Field Name</param>
        /// <returns>Object</returns>
        private object GetValueFromInnerObject(string pObjectName, string pFieldName)
        {
            // Type.GetField without binding flags finds only public fields, so the name must be
            // one of the public DataStructs fields, such as RequestStruct. Private fields and
            // properties are not found, and the call then throws.
            var lObject = GetType().GetField(pObjectName).GetValue(this);
            return ((FieldDefs)((DataStructs)(lObject)).Fields[pFieldName]).FieldValue;
        }

        /// <summary>
        /// Converts XmlNode to FieldDefs object
        /// </summary>
        /// <param name="lNode">Xml Node</param>
        /// <returns>Converted FiledDef object</returns>
        private FieldDefs GetFieldFromNode(XmlNode lNode)
        {
            var lField = new FieldDefs();
            // The "name" attribute is required for every field, and it becomes the key in the
            // owning struct.
            lField.FieldName = lNode.Attributes["name"].Value.Trim();

            if (lNode.Attributes["type"] != null)
            {
                // Other type names go to Type.GetType, which returns null for a name it cannot
                // resolve. The field then has no type and takes the fallback branches below.
                if (string.Equals( lNode.Attributes["type"].Value.Trim(), "StringHEX"))
                    lField.FieldType = System.Type.GetType("CYREVIA.MessageBroker.CoreCommon.StringHEX");
                else
                     lField.FieldType = System.Type.GetType(lNode.Attributes["type"].Value.Trim());
            }


            if (lNode.Attributes["orig"] != null)
            {
                if (lNode.Attributes["orig"].Value.Trim().ToLower() != "none")
                {
                    // The source struct's current value is taken at parse time, so it must already
                    // be built. For example, a response field can copy from DBProcessRules only
                    // after Exec_DBProcedure.
                    lField.OrigObject = GetType().GetField(lNode.Attributes["orig"].Value.Trim()).GetValue(this);
                }
            }

            // For fields with a source struct, the inner text is the name of the field to copy.
            lField.OrigFieldName = lNode.InnerText;

            // A ParseInDb="true" field takes its length from the header's ContentLength value, so
            // ContentLength 120 gives 120 bytes. Text other than true or false makes
            // Convert.ToBoolean throw.
            if (lNode.Attributes["ParseInDb"] != null && Convert.ToBoolean(lNode.Attributes["ParseInDb"].Value))
            {
                var lProtocolHeader = GetType().GetField("ProtocolHeader").GetValue(this);

                if (((DataStructs)(lProtocolHeader)).Fields.Contains("ContentLength"))
                {
                    var lContentLength = ((FieldDefs)((DataStructs)(lProtocolHeader)).Fields["ContentLength"]).FieldValue;
                    lField.FieldLength = Convert.ToInt32(lContentLength);
                }
            }
            else
            {
                // Strings and StringHEX start at length 0. Other types use their marshalled size
                // unless "size" is given, so System.UInt32 gives 4.
                if (lField.FieldType != null)
                {
                    if ((lField.FieldType.FullName == "System.String") || (lField.FieldType.FullName == "CYREVIA.MessageBroker.CoreCommon.StringHEX"))
                    {
                        lField.FieldLength = 0;
                    }
                    else
                    {
                        if (lNode.Attributes["size"] == null)
                            lField.FieldLength = Marshal.SizeOf(lField.FieldType);
                    }
                }
            }

            // An explicit size overrides every length chosen above, including one from ParseInDb.
            if (lNode.Attributes["size"] != null)
                lField.FieldLength = Convert.ToInt32(lNode.Attributes["size"].Value);


            // Only fields without a source struct consume buffer bytes. With orig="none", the
            // inner text becomes the value, yet the offset still advances by FieldLength. For
            // example, a byte field followed by a ushort field reads at offsets 0 and 1 and leaves
            // the offset at 3.
            if (lField.OrigObject == null)
            {
                if (lField.FieldType != null && lField.FieldType.FullName == "System.Byte[]")
                {
                    var lFieldValue = new byte[lField.FieldLength];
                    Buffer.BlockCopy(CurrentData, CurrentOffset, lFieldValue, 0, lField.FieldLength);

                    lField.FieldValue = lFieldValue;
                }
                else
                {
                    if ((lNode.Attributes["orig"] == null) || (lNode.Attributes["orig"].Value.Trim().ToLower() != "none"))
                    {
                        lField.FieldValue = ConvertBufferToType(CurrentData, lField.FieldType, CurrentOffset, lField.FieldLength);
                    }
                    else
                    {
                        lField.FieldValue = lNode.InnerText.Trim();
                    }
                }

                CurrentOffset += lField.FieldLength;
            }
            else
            {
                // A source field that cannot be found becomes DBNull.Value, which reaches a stored
                // procedure as a database null.
                if (((DataStructs)lField.OrigObject).Fields.Contains(lNode.InnerText))
                    lField.FieldValue = ((FieldDefs)((DataStructs)lField.OrigObject).Fields[lNode.InnerText]).FieldValue;
                else
                    lField.FieldValue = DBNull.Value;
            }

            // The final length follows the value: a string's character count, or half the hex text
            // for StringHEX. For example, "0A1B2C" gives 3. Struct totals and DataIndex use this
            // length.
            if (lField.FieldType != null)
            {
                if (lField.FieldType.FullName == "System.String")
                    lField.FieldLength = Convert.ToString(lField.FieldValue).Length;
                else if (lField.FieldType.FullName == "CYREVIA.MessageBroker.CoreCommon.StringHEX")
                    lField.FieldLength = Convert.ToString(lField.FieldValue).Length /2;

            }

            return lField;
        }
    }

    /// <summary>
    /// FieldDefs to create a field
    /// </summary>
    public class FieldDefs
    {
        /// <summary>
        /// Gets or set Field's name
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets Field's type.
        /// </summary>
        public Type FieldType { get; set; }

        /// <summary>
        /// Gets or sets the Field's value
        /// </summary>
        public object FieldValue { get; set; }

        /// <summary>
        /// Gets or sets The original structure
        /// </summary>
        public object OrigObject { get; set; }

        /// <summary>
        /// Gets or sets the original field name
        /// </summary>
        public string OrigFieldName { get; set; }

        /// <summary>
        /// Gets or sets the field's length
        /// </summary>
        public int FieldLength { get; set; }

        // Gets or sets Index
        public int DataIndex { get; set; }
    }


    /// <summary>
    /// Adds the direction used when Exec_DBProcedure registers the field as a stored-procedure
    /// parameter. GetDBFieldFromNode sets it from the "direction" attribute.
    /// </summary>
    public class DBParameterField : FieldDefs
    {
        public ParameterDirection ParameterDirection { get; set; }
    }

}
