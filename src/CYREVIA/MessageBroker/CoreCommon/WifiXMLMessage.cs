/*
 * Parses a binary request into named fields as laid out in an XML configuration file, runs a
 * stored procedure whose parameters are drawn from those fields, and builds a binary reply from
 * the configuration's response layout. LoadSettings must run first; ProcessMessage then builds the
 * header, request, procedure rules, procedure call and response in that order, while ReadMessage
 * stops after the request. Each step fills one public DataStructs field, and later steps reach
 * earlier ones by name through reflection, via 'orig' attributes and 'Object.Field = value'
 * conditional rules. A shared cursor, CurrentOffset, moves through the incoming bytes as fields
 * are read, so fields must be configured in the order they appear on the wire.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Net.Sockets;
using System.Xml.Serialization;
using CYREVIA.MessageBroker.WifiStructs;
using System.Data.OracleClient;

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Each call keeps its buffer, cursor and parsed structs in instance state, so concurrent calls
    /// on one instance would overwrite each other's state.
    /// </summary>
    public class WifiXMLMessage
    {
        /// <summary>
        /// Typed view of the incoming header, built in SetProtocolHeader; its ContentVersion
        /// chooses which versioned header, request and response layouts apply, so every later step
        /// depends on it being set.
        /// </summary>
        ProtocolHeader lHeaderObject;
        /// <summary>
        /// The four public DataStructs fields are found by name through reflection from 'orig'
        /// attributes and conditional rules, so renaming any of them breaks configuration files
        /// that refer to it.
        /// </summary>
        public DataStructs ProtocolHeader;
        public DataStructs RequestStruct;
        public DataStructs ResponseStruct;
        public DataStructs DBProcessRules;
        /// <summary>
        /// Buffer being parsed; GetFieldFromNode reads raw field values from it at CurrentOffset.
        /// </summary>
        byte[] CurrentData;

        /// <summary>
        /// Null until LoadSettings succeeds; every parsing step queries it, so calling
        /// ProcessMessage or ReadMessage before that throws NullReferenceException.
        /// </summary>
        XmlDocument lXMLDoc;
        /// <summary>
        /// Read cursor into CurrentData. Each field read from the buffer moves it forward by the
        /// field's length, and each Set method takes its value on entry as the start of the bytes
        /// it copies.
        /// </summary>
        public int CurrentOffset { get; set; }
        public string ConfigFileName { get; set; }
        public string DatabaseType { get; set; }
        public string ConnectionString { get; set; }

        public WifiXMLMessage(string pDataBaseType, string pConnectionString, string pConfigFileName)
        {
            this.DatabaseType = pDataBaseType;
            this.ConnectionString = pConnectionString;
            this.ConfigFileName = pConfigFileName;
        }
        /// <summary>
        /// Returns true on success; any load or parse failure is rethrown rather than reported as
        /// false.
        /// </summary>
        public bool LoadSettings()
        {
            try
            {
                lXMLDoc = new XmlDocument();
                // With no resolver, external resources referenced by the file are not resolved
                // while loading.
                lXMLDoc.XmlResolver = null;
                lXMLDoc.Load(ConfigFileName);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// The reply is set only when every step succeeds; a false return leaves it null, and
        /// exceptions from any step reach the caller.
        /// </summary>
        public bool ProcessMessage(byte[] pData, out byte[] pReplyData)
        {
            pReplyData = null;
            CurrentData = pData;
            // Resetting the cursor makes each call parse the new buffer from its first byte,
            // wherever the previous message stopped.
            CurrentOffset = 0;

            //Le o protocol header
            if (!SetProtocolHeader(pData))
                return false;

            // Request parsing continues from where the header left the cursor, so request bytes
            // are taken immediately after the header bytes.
            if (!SetRequestStruct(pData))
                return false;

            //Regras para consulta no banco de dados que atendera a mensagem
            if (!SetDBProcessRules() || !Exec_DBProcedure())
                return false;

            // Response fields may read procedure results, so this must follow Exec_DBProcedure,
            // which writes output parameter values back into DBProcessRules.
            if (!SetResponseStruct(pData))
                return false;

            pReplyData = ResponseStruct.Data;
            return true;
        }
        /// <summary>
        /// Parses only the header and request, with no database work, leaving the results in
        /// ProtocolHeader and RequestStruct.
        /// </summary>
        public bool ReadMessage(byte[] pData)
        {
            CurrentData = pData;
            CurrentOffset = 0;
            if (!SetProtocolHeader(pData))
                return false;

            if (!SetRequestStruct(pData))
                return false;

            return true;
        }


        #region Analise Methods
        /***********************************************/
        /*    ANALISE E MONTA O PROTOCOL HEADER        */
        /***********************************************/
        private bool SetProtocolHeader(byte[] pData)
        {
            try
            {
                // When nothing matches, lNodes[0] below yields null, so the method returns false
                // instead of throwing.
                XmlNodeList lNodes = lXMLDoc.SelectNodes("/MessageConfiguration/Messages/ProtocolHeader");
                XmlNode lNode;

                if (lNodes == null)
                    return false;

                //Cria a estrutura do header do protocolo
                this.lHeaderObject = new ProtocolHeader(pData);

                // ContentVersion selects among several ProtocolHeader nodes by their version
                // attribute.
                byte lVersion = this.lHeaderObject.ContentVersion;

                ProtocolHeader = new DataStructs();

                // Saved before field reading moves the cursor, so it marks where the header bytes
                // start in pData.
                int lCurrentOffset = this.CurrentOffset;
                // Offset of each field inside the header's own Data, not in the whole message:
                // fields of 2, 1 and 4 bytes get DataIndex 0, 2 and 3 and a TotalLength of 7.
                int lCurrentOffsetFromMessage = 0;

                lNode = null;
                if (lNodes.Count > 1)
                    lNode = GetNodeFromVersion(lNodes, lVersion);
                else
                    lNode = lNodes[0];

                if (lNode == null)
                    return false;

                //Associa os fields descritos no arquivo de configuracao ao Protocol Header 
                foreach (XmlNode lRequestHeader in lNode.ChildNodes)
                {
                    // Any child that is not a comment is parsed as a field and must carry a name
                    // attribute.
                    if (lRequestHeader.NodeType == XmlNodeType.Comment)
                        continue;

                    FieldDefs lFieldDef = GetFieldFromNode(lRequestHeader);
                    lFieldDef.DataIndex = lCurrentOffsetFromMessage;
                    lCurrentOffsetFromMessage += lFieldDef.FieldLength;
                    ProtocolHeader.Fields.Add(lFieldDef.FieldName, lFieldDef);
                    ProtocolHeader.TotalLength += lFieldDef.FieldLength;
                }

                ProtocolHeader.Data = new byte[ProtocolHeader.TotalLength];
                ProtocolHeader.Version = lVersion;

                // Copies TotalLength bytes from the header's start position; a pData shorter than
                // that makes BlockCopy throw ArgumentException.
                Buffer.BlockCopy(pData, lCurrentOffset, ProtocolHeader.Data, 0, ProtocolHeader.Data.Length);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// Returns the first node whose version attribute equals the decimal text of pVersion, or
        /// null if none does. Version 3 matches version="3" but not "03"; a node without a version
        /// attribute throws NullReferenceException.
        /// </summary>
        private XmlNode GetNodeFromVersion(XmlNodeList pNodes, int pVersion)
        {
            XmlNode lNode = null;

            foreach (XmlNode lVersionNode in pNodes)
            {
                if (lVersionNode.Attributes["version"].Value == pVersion.ToString())
                {
                    lNode = lVersionNode;
                    break;
                }
            }

            return lNode;
        }

        /***********************************************/
        /*        ANALISE E MONTA A REQUEST STRUCT     */
        /***********************************************/
        private bool SetRequestStruct(byte[] pData)
        {
            try
            {
                RequestStruct = new DataStructs();

                int lCurrentOffsetFromMessage = 0;
                FieldDefs lFieldDef;
                // Only the first MessageCode node supplies the request name.
                XmlNode lNode = lXMLDoc.SelectSingleNode("/MessageConfiguration/Messages/MessageCode");

                if (lNode == null)
                    return false;

                RequestStruct.Name = lNode.Attributes["name"].Value.Trim();

                // The path is absolute, so although it is called on lNode it collects
                // RequestStruct nodes under every MessageCode in the document.
                XmlNodeList vNodes = lNode.SelectNodes("/MessageConfiguration/Messages/MessageCode/RequestStruct");

                // Choosing by version reads lHeaderObject, so SetProtocolHeader must already have
                // run.
                if (vNodes.Count > 1)
                    lNode = GetNodeFromVersion(vNodes, lHeaderObject.ContentVersion);
                else
                    lNode = vNodes[0];

                // Null when no RequestStruct exists or none has a matching version.
                if (lNode == null)
                    return false;

                // Request bytes start wherever header parsing left the cursor.
                int lCurrentOffset = this.CurrentOffset;

                //Associa os fields descritos no arquivo de configuracao ao Request Struct 
                foreach (XmlNode lRequestHeader in lNode.ChildNodes)
                {

                    if (lRequestHeader.NodeType == XmlNodeType.Comment)
                        continue;

                    lFieldDef = GetFieldFromNode(lRequestHeader);
                    lFieldDef.DataIndex = lCurrentOffsetFromMessage;
                    lCurrentOffsetFromMessage += lFieldDef.FieldLength;
                    RequestStruct.Fields.Add(lFieldDef.FieldName, lFieldDef);
                    RequestStruct.TotalLength += lFieldDef.FieldLength;
                }

                RequestStruct.Data = new byte[RequestStruct.TotalLength];
                RequestStruct.Version = lHeaderObject.ContentVersion;
                Buffer.BlockCopy(pData, lCurrentOffset, RequestStruct.Data, 0, RequestStruct.Data.Length);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /***********************************************/
        /*             ANALISE AS DB RULES             */
        /*    Analisa as procedures que serão rodadas  */
        /*    para alimentar os dados do response      */
        /***********************************************/
        private bool SetDBProcessRules()
        {
            try
            {
                DBProcessRules = new DataStructs();

                // Only the first DBProcessRules node is read; its name attribute becomes the
                // stored procedure name used by Exec_DBProcedure.
                XmlNode lNode = lXMLDoc.SelectSingleNode("/MessageConfiguration/Messages/MessageCode/DBProcessRules");
                DBParameterField lDBField;

                if (lNode == null)
                    return false;

                DBProcessRules.Name = lNode.Attributes["name"].Value.Trim();

                foreach (XmlNode lProcRules in lNode.ChildNodes)
                {
                    if (lProcRules.NodeType == XmlNodeType.Comment)
                        continue;

                    // A rule node without an orig source reads its value from the incoming buffer
                    // and advances the cursor, the same as a message field.
                    lDBField = GetDBFieldFromNode(lProcRules);
                    DBProcessRules.Fields.Add(lDBField.FieldName, lDBField);
                }

                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /***********************************************/
        /*              EXECUTA O STRORED PROCEDURE    */
        /*       Roda a procedure de acordo            */
        /*       com as regras salvas no arquivo em    */
        /*       DBProcessRules                        */
        /***********************************************/
        private bool Exec_DBProcedure()
        {
            try
            {
                // Each rule field becomes one parameter, named by its key and given the field's
                // value and direction.
                using (StoredProcedure lCommand = new StoredProcedure(DBProcessRules.Name, DatabaseType, ConnectionString))
                {
                    //Cria e adiciona os parametros de acordo com as configuracoes realizadas no DBProcessRules
                    foreach (DictionaryEntry lItem in DBProcessRules.Fields)
                        lCommand.AddParameter(lItem.Key.ToString(), ((DBParameterField)lItem.Value).FieldValue, ((DBParameterField)lItem.Value).ParameterDirection, 4000);

                    // After execution the loop below copies each Output and InputOutput parameter
                    // back into the rule field with the same key, so response fields can then read
                    // procedure results; ReturnValue parameters are traced but not copied.
                    lCommand.ExecuteNonQuery();

                    //Preenche os valores dos campos com os valores retornados nos parametros
                    foreach (DbParameter lParameter in lCommand._InnerCommand.Parameters)
                    {
                        // Every parameter and its value, inputs included, goes to the Trace
                        // listeners.
                        Trace.WriteLine(String.Format("{0} = {1} ", lParameter.ParameterName, lParameter.Value));

                        // The lookup below depends on each ParameterName being the same text as
                        // the key passed to AddParameter.
                        if (lParameter.Direction == ParameterDirection.InputOutput || lParameter.Direction == ParameterDirection.Output)
                        {
                            ((DBParameterField)DBProcessRules.Fields[lParameter.ParameterName]).FieldValue = lParameter.Value;
                        }
                    }

                    // The connection and inner command are disposed here, before the using block
                    // disposes the StoredProcedure wrapper.
                    lCommand._InnerCommand.Connection.Dispose();
                    lCommand._InnerCommand.Dispose();
                }

                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Evaluates a rule 'Object.Field = value' or 'Object.Field != value' against a field of
        /// one of the public DataStructs fields, comparing trimmed text. A null rule, or one with
        /// neither operator, passes. For example 'RequestStruct.Mode != 0' passes when the Mode
        /// value, as text, is anything other than '0'.
        /// </summary>
        private bool ConditionalRuleFromField(string pConditionalRules)
        {
            if (pConditionalRules == null)
                return true;

            string lObjectName, lFieldName, lValue;

            lObjectName = pConditionalRules.Trim().Split('.')[0];
            // The field name runs from the first dot to the first space, so a space must separate
            // it from the operator: 'RequestStruct.Mode=0' would look up a field called 'Mode=0'.
            lFieldName = pConditionalRules.Trim().Split('.')[1].Split(' ')[0];

            // '!=' is tested first because every '!=' rule also contains '='.
            if (pConditionalRules.Contains("!="))
            {
                // Everything after the operator is the expected value, so ' 0' is trimmed to '0'
                // before comparing.
                lValue = pConditionalRules.Remove(0, pConditionalRules.IndexOf("!=") + 2);
                // A field whose value is null throws NullReferenceException at ToString.
                return (GetValueFromInnerObject(lObjectName, lFieldName).ToString().Trim() != lValue.Trim());
            }
            else if (pConditionalRules.Contains("="))
            {
                lValue = pConditionalRules.Remove(0, pConditionalRules.IndexOf('=') + 1);
                return (GetValueFromInnerObject(lObjectName, lFieldName).ToString().Trim() == lValue.Trim());
            }

            return true;
        }
        /***********************************************/
        /*        ANALISE E MONTA O RESPONSE STRUCT    */
        /***********************************************/
        private bool SetResponseStruct(byte[] pData)
        {
            try
            {
                ResponseStruct = new DataStructs();

                int lCurrentOffsetFromMessage = 0;
                FieldDefs lFieldDef;

                XmlNode lResponseHeaderNode = null;
                // The absolute path gathers ResponseStruct nodes under every MessageCode; more
                // than one is narrowed by version.
                XmlNodeList vNodes = lXMLDoc.SelectNodes("/MessageConfiguration/Messages/MessageCode/ResponseStruct");

                if (vNodes == null)
                    return false;

                if (vNodes.Count > 1)
                    lResponseHeaderNode = GetNodeFromVersion(vNodes, lHeaderObject.ContentVersion);
                else
                    lResponseHeaderNode = vNodes[0];

                if (lResponseHeaderNode == null)
                    return false;

                //Associa os fields descritos no arquivo de configuracao ao Response Struct 
                foreach (XmlNode lItem in lResponseHeaderNode.ChildNodes)
                {
                    //Pesquisa o header do request e coloca dentro da "memoria" do response
                    if (lItem.Name == "ResponseHeader")
                    {

                        // A ResponseHeader with orig starts the response from the fields and total
                        // length of the named struct; one without orig adds nothing.
                        if (lItem.Attributes["orig"] != null)
                        {
                            // GetField with default binding finds only public fields, so orig must
                            // name ProtocolHeader, RequestStruct, ResponseStruct or
                            // DBProcessRules.
                            object lValue = this.GetType().GetField(lItem.Attributes["orig"].Value.Trim()).GetValue(this);

                            ResponseStruct.Fields = ((DataStructs)lValue).Fields;
                            ResponseStruct.TotalLength = ((DataStructs)lValue).TotalLength;

                            foreach (XmlNode lFieldValue in lItem.ChildNodes)
                            {
                                // Each child overrides one inherited field by name: it is skipped
                                // when its rule fails, copied from another struct's field when
                                // orig names one, and otherwise set to the child's trimmed text.
                                if ((lFieldValue.Attributes["conditionalrules"] != null) && (!ConditionalRuleFromField(lFieldValue.Attributes["conditionalrules"].Value.Trim())))
                                {
                                    continue;
                                }
                                else if (lFieldValue.Attributes["orig"] != null && lFieldValue.Attributes["orig"].Value.Trim().ToLower() != "none")
                                    ((FieldDefs)ResponseStruct.Fields[lFieldValue.Attributes["name"].Value.Trim()]).FieldValue = this.GetValueFromInnerObject(lFieldValue.Attributes["orig"].Value.Trim(), lFieldValue.InnerText);
                                else
                                    ((FieldDefs)ResponseStruct.Fields[lFieldValue.Attributes["name"].Value.Trim()]).FieldValue = lFieldValue.InnerText.Trim();
                            }

                            // Body fields that follow get DataIndex values starting after the
                            // refreshed header data.
                            lCurrentOffsetFromMessage = ResponseStruct.GetRefreshData().Length;
                        }

                        // Keeps a ResponseHeader node from ever being parsed as an ordinary field.
                        continue;
                    }


                    //Avalia as regras condicionais, para não montar o objeto do ResponseStruct.
                    if ((lItem.Attributes["conditionalrules"] != null) && (!ConditionalRuleFromField(lItem.Attributes["conditionalrules"].Value.Trim())))
                    {
                        continue;
                    }

                    // Body fields with no orig read from the incoming buffer at the cursor, which
                    // has already moved past the header, the request and any procedure fields read
                    // from the buffer.
                    lFieldDef = GetFieldFromNode(lItem);
                    lFieldDef.DataIndex = lCurrentOffsetFromMessage;

                    lCurrentOffsetFromMessage += lFieldDef.FieldLength;
                    ResponseStruct.Fields.Add(lFieldDef.FieldName, lFieldDef);
                    ResponseStruct.TotalLength += lFieldDef.FieldLength;
                }

                //Recalcula o tamanho da mensagem para colocar no header antes de montar o DATA (byte[])
                ResponseStruct.GetRefreshData();

                // A ProtocolHeader is laid over the start of the rebuilt data so its size field
                // can be set.
                ProtocolHeader lHeader = new ProtocolHeader(ResponseStruct.Data);
                // The size excludes the header itself: 40 bytes of data with a 12-byte header
                // gives 28. Convert.ToUInt16 throws OverflowException when the result is negative
                // or above 65535.
                lHeader.ContentDataSize = Convert.ToUInt16(ResponseStruct.Data.Length - lHeader.GetSize());

                // The updated header is marshalled back to bytes and overwrites the start of Data,
                // which becomes the reply.
                Buffer.BlockCopy(StructureMarshal.FromStructure(lHeader.GetStructure(), lHeader.GetSize()), 0, ResponseStruct.Data, 0, lHeader.GetSize());
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Integer types read their fixed width with BitConverter in the machine's byte order and
        /// ignore pLength; String reads pLength ASCII bytes and trims NUL characters at both ends;
        /// StringHEX renders pLength bytes as uppercase hex, so 0x0A 0xFF becomes '0AFF'. Any other
        /// type, including null, yields the boolean true.
        /// </summary>
        private object ConvertBufferToType(byte[] pBuffer, Type pType, int pStartIndex, int pLength)
        {
            if (pType == typeof(byte))
                return (pBuffer[pStartIndex]);
            else if (pType == typeof(UInt16))
                return (BitConverter.ToUInt16(pBuffer, pStartIndex));
            else if (pType == typeof(UInt32))
                return (BitConverter.ToUInt32(pBuffer, pStartIndex));
            else if (pType == typeof(Int16))
                return (BitConverter.ToInt16(pBuffer, pStartIndex));
            else if (pType == typeof(Int32))
                return (BitConverter.ToInt32(pBuffer, pStartIndex));
            else if (pType == typeof(Int64))
                return (BitConverter.ToInt64(pBuffer, pStartIndex));
            else if (pType == typeof(UInt64))
                return (BitConverter.ToUInt64(pBuffer, pStartIndex));
            else if (pType == typeof(String))
            {
                string s = System.Text.Encoding.ASCII.GetString(pBuffer, pStartIndex, pLength);
                return s.Trim('\0');
            }
            else if (pType == typeof(StringHEX))
                return (BitConverter.ToString(pBuffer, pStartIndex, pLength).Replace("-", ""));
            else
                return (true);
        }
        /// <summary>
        /// Passes a length of zero, so String and StringHEX produce an empty string while
        /// fixed-size types are unaffected.
        /// </summary>
        private object ConvertBufferToType(byte[] pBuffer, Type pType, int pStartIndex)
        {
            return (ConvertBufferToType(pBuffer, pType, pStartIndex, 0));
        }

        /// <summary>
        /// Parses the rule node as an ordinary field, then adds a direction. The direction
        /// attribute is required and matched exactly after trimming against input, output,
        /// inputoutput or returnvalue; any other text leaves ParameterDirection unset by this
        /// method.
        /// </summary>
        private DBParameterField GetDBFieldFromNode(XmlNode lNode)
        {
            DBParameterField lDBParameter = new DBParameterField();
            FieldDefs lfield = GetFieldFromNode(lNode);

            lDBParameter.FieldLength = lfield.FieldLength;
            lDBParameter.FieldName = lfield.FieldName;
            lDBParameter.FieldType = lfield.FieldType;
            lDBParameter.FieldValue = lfield.FieldValue;

            // When the value comes from another struct and that source field is a byte array, it
            // is passed to the procedure as text through StringHEX.CastByteArrayToString.
            if (lfield.OrigObject != null)
            {
                FieldDefs lOrigField = (FieldDefs)((DataStructs)lfield.OrigObject).Fields[lNode.InnerText];
                if (lOrigField != null)
                    if (lOrigField.FieldType == Type.GetType("System.Byte[]"))
                        lDBParameter.FieldValue = CYREVIA.MessageBroker.CoreCommon.StringHEX.CastByteArrayToString((byte[])lfield.FieldValue);
            }

            //Transmite o objeto a qual pertence, para usado na hora de colocar o resultado
            lDBParameter.OrigFieldName = lfield.OrigFieldName;
            lDBParameter.OrigObject = lfield.OrigObject;

            switch (lNode.Attributes["direction"].Value.Trim())
            {
                case "input":
                    lDBParameter.ParameterDirection = ParameterDirection.Input;
                    break;
                case "output":
                    lDBParameter.ParameterDirection = ParameterDirection.Output;
                    break;
                case "inputoutput":
                    lDBParameter.ParameterDirection = ParameterDirection.InputOutput;
                    break;
                case "returnvalue":
                    lDBParameter.ParameterDirection = ParameterDirection.ReturnValue;
                    break;
            }

            return lDBParameter;

        }
        /// <summary>
        /// Returns the value of field pFieldName in the public DataStructs field named pObjectName.
        /// A name matching no public field makes GetField return null and throws
        /// NullReferenceException.
        /// </summary>
        private object GetValueFromInnerObject(string pObjectName, string pFieldName)
        {
            object lInnerObject = this.GetType().GetField(pObjectName).GetValue(this);
            return ((FieldDefs)((DataStructs)lInnerObject).Fields[pFieldName]).FieldValue;
        }
        /// <summary>
        /// Converte um Node do XML para um Campo das Message Structs
        /// </summary>
        /// <param name="lNode"></param>
        /// <returns></returns>
        private FieldDefs GetFieldFromNode(XmlNode lNode)
        {
            FieldDefs lField = new FieldDefs();
            // A node without a name attribute throws NullReferenceException.
            lField.FieldName = lNode.Attributes["name"].Value.Trim();

            if (lNode.Attributes["type"] != null)
            {
                // Type.GetType yields null for a name it cannot resolve, leaving the field
                // untyped; 'StringHEX' is expanded to its full name.
                if (!String.Equals(lNode.Attributes["type"].Value.Trim(), "StringHEX"))
                    lField.FieldType = Type.GetType(lNode.Attributes["type"].Value.Trim());
                else
                    lField.FieldType = Type.GetType("CYREVIA.MessageBroker.CoreCommon.StringHEX");
            }

            // The source struct is captured now, so it must already be built; 'none' in any letter
            // case marks a literal value.
            if ((lNode.Attributes["orig"] != null) && (lNode.Attributes["orig"].Value.Trim().ToLower() != "none"))
            {
                lField.OrigObject = this.GetType().GetField(lNode.Attributes["orig"].Value.Trim()).GetValue(this);
            }

            // The node text names the source field when orig is set, or is the literal value when
            // orig is none; as a key it is used untrimmed.
            lField.OrigFieldName = lNode.InnerText;

            if (lField.FieldType != null)
            {
                if (lField.FieldType.FullName == "System.String" || lField.FieldType.FullName == "CYREVIA.MessageBroker.CoreCommon.StringHEX")
                {
                    // String and StringHEX lengths start at zero, to be replaced by the length of
                    // their value, unless size sets how many bytes to read.
                    lField.FieldLength = 0;
                }
                else
                {
                    // Fixed-size types default to their unmanaged size, so UInt16 gives 2 and
                    // Int32 gives 4; Marshal.SizeOf rejects array types, so a byte[] field needs a
                    // size attribute.
                    if (lNode.Attributes["size"] == null)
                        lField.FieldLength = Marshal.SizeOf(lField.FieldType);
                }
            }

            // An explicit size always overrides the computed length.
            if (lNode.Attributes["size"] != null)
                lField.FieldLength = Convert.ToInt32(lNode.Attributes["size"].Value);

            if (lField.OrigObject == null)
            {
                if (lField.FieldType != null && lField.FieldType.FullName == "System.Byte[]")
                {
                    byte[] lBuffData = new byte[lField.FieldLength];
                    // A size beyond the remaining buffer makes BlockCopy throw ArgumentException.
                    Buffer.BlockCopy(CurrentData, CurrentOffset, lBuffData, 0, lField.FieldLength);
                    lField.FieldValue = lBuffData;
                }
                else
                {
                    // In this branch the condition fails only for orig="none", since any other
                    // orig would have set OrigObject.
                    if (lNode.Attributes["orig"] == null || lNode.Attributes["orig"].Value.Trim().ToLower() != "none")
                    {
                        lField.FieldValue = ConvertBufferToType(CurrentData, lField.FieldType, CurrentOffset, lField.FieldLength);
                    }
                    else
                    {
                        // The trimmed node text is stored as a string whatever the declared type.
                        lField.FieldValue = lNode.InnerText.Trim();
                    }
                }
                // The cursor advances even for orig="none" literals, by FieldLength, which is
                // nonzero for fixed-size types. An Int32 read at offset 6 takes bytes 6 to 9 and
                // leaves the cursor at 10.
                CurrentOffset = CurrentOffset + lField.FieldLength;
            }
            else
            {
                //pega o objeto que é passado como descricao da origem do campo
                if (((DataStructs)lField.OrigObject).Fields.Contains(lNode.InnerText))
                    lField.FieldValue = ((FieldDefs)((DataStructs)lField.OrigObject).Fields[lNode.InnerText]).FieldValue;
                else
                    lField.FieldValue = DBNull.Value;
            }

            //Muda o tamanho do campo para campos do tipo STRING!
            if (lField.FieldType != null)
            {
                // A String field read with size 10 as 'AB' plus NULs ends with length 2 although
                // the cursor moved 10; a DBNull value converts to an empty string and length 0.
                if (lField.FieldType.FullName == "System.String")
                    lField.FieldLength = Convert.ToString(lField.FieldValue).Length;
                else if (lField.FieldType.FullName == "CYREVIA.MessageBroker.CoreCommon.StringHEX")
                    lField.FieldLength = Convert.ToString(lField.FieldValue).Length / 2;
            }


            return lField;
        }
        #endregion
    }
}
