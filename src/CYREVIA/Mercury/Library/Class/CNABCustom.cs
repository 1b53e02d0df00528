/*
 * Reads a bank field-change template XML into a flat list of positioned field definitions, one
 * entry per field node, each tagged with the section it came from. The constructor runs the load,
 * so FieldData is filled as soon as the object exists. Any failure while reading or parsing comes
 * out as a single Exception carrying the inner message. The nested types give raw fixed-width
 * lines a base class with out-of-range-tolerant substring extraction. They also hold each template
 * field's id, start, length, value, optional first character and group.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BoletoNet;
using System.Xml;
using System.Web;

namespace CYREVIA.Mercury.Library.Class
{
    public class CNABCustom
    {
        #region ExternalFields

        /// <summary>
        /// Starts empty, and the constructor does not add to it.
        /// </summary>
        public List<CNAB240Line> Lines = new List<CNAB240Line>();
        /// <summary>
        /// LoadFieldChange replaces this list. Entries keep XML document order within a group, and
        /// groups follow the fixed order of the loops: HeaderArquivo, HeaderLote, InicioLote,
        /// DetailP, DetailQ, DetailR, FinalLote, TrailerLote, TrailerArquivo.
        /// </summary>
        public List<DeliveryFields> FieldData = new List<DeliveryFields>();

        #endregion ExternalFields

        #region Constructors
        /// <summary>
        /// Passa o arquivo modelo e o Arquivo de Envio com seus dados modificados
        /// </summary>
        /// <param name="pFilename"></param>
        /// <param name="pTemplatefile"></param>
        public CNABCustom(string pFilename, string pTemplatefile)
        {
            // Because loading happens here, a missing or malformed template makes construction
            // itself throw.
            LoadFieldChange(pTemplatefile);
        }

        #endregion Constructors

        #region InternalMethods
        /// <summary>
        /// Builds the path by plain concatenation, so pTemplatefile must be a bare file name:
        /// "banco.xml" gives BaseDirectory + "Config\BankTemplate\FieldChange\banco.xml". A section
        /// with no field nodes adds nothing, and an empty template leaves FieldData empty.
        /// </summary>
        private void LoadFieldChange(string pTemplatefile)
        {
            try
            {
                XmlDocument lXmlDoc = new XmlDocument();
                // A null resolver stops the loader from fetching external resources, such as DTDs
                // or entities referenced by the template.
                lXmlDoc.XmlResolver = null;

                lXmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "Config\\BankTemplate\\FieldChange\\" + pTemplatefile);

                // Reassigning the list discards entries from any earlier load, so FieldData
                // reflects only this template.
                FieldData = new List<DeliveryFields>();

                // HeaderArquivo
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/HeaderArquivo/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    // Ids are lower-cased, so any lookup against FieldData must use lower-case
                    // ids. A missing id, start, length or value attribute throws a
                    // NullReferenceException on .Value, and the catch below turns it into the
                    // template error.
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    // Non-numeric start or length text makes Convert.ToInt32 throw
                    // FormatException, which is caught and rethrown below.
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "HeaderArquivo";
                    FieldData.Add(lDeliveryFieldsCS);
                }

                // HeaderLote
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/HeaderLote/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "HeaderLote";
                    FieldData.Add(lDeliveryFieldsCS);
                }

                // InicioLote
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/InicioLote/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "InicioLote";
                    FieldData.Add(lDeliveryFieldsCS);
                }

                // DetailP
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/DetailP/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    // Only the three detail sections read firstchar. When the attribute is absent,
                    // FirstChar becomes null instead of throwing, unlike the required attributes.
                    lDeliveryFieldsCS.FirstChar = (child.Attributes["firstchar"] != null) ? child.Attributes["firstchar"].Value : null;
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "DetailP";
                    FieldData.Add(lDeliveryFieldsCS);
                }

                // DetailQ
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/DetailQ/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    lDeliveryFieldsCS.FirstChar = (child.Attributes["firstchar"] != null) ? child.Attributes["firstchar"].Value : null;
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "DetailQ";
                    FieldData.Add(lDeliveryFieldsCS);
                }

                // DetailR
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/DetailR/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    lDeliveryFieldsCS.FirstChar = (child.Attributes["firstchar"] != null) ? child.Attributes["firstchar"].Value : null;
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "DetailR";
                    FieldData.Add(lDeliveryFieldsCS);
                }

                // FinalLote
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/FinalLote/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "FinalLote";
                    FieldData.Add(lDeliveryFieldsCS);
                }

                // TrailerLote
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/TrailerLote/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "TrailerLote";
                    FieldData.Add(lDeliveryFieldsCS);
                }

                // TrailerArquivo
                foreach (XmlNode child in lXmlDoc.SelectNodes("//format/TrailerArquivo/field"))
                {
                    DeliveryFields lDeliveryFieldsCS = new DeliveryFields();
                    lDeliveryFieldsCS.Id = child.Attributes["id"].Value.ToLower();
                    lDeliveryFieldsCS.Start = Convert.ToInt32(child.Attributes["start"].Value);
                    lDeliveryFieldsCS.Length = Convert.ToInt32(child.Attributes["length"].Value);
                    lDeliveryFieldsCS.Value = child.Attributes["value"].Value;
                    lDeliveryFieldsCS.Group = "TrailerArquivo";
                    FieldData.Add(lDeliveryFieldsCS);
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is carried over, so callers receive a plain Exception without
                // the original as InnerException.
                throw new Exception("Xml de template ou não encontrado: " + ex.Message);
            }
        }
        #endregion InternalMethods

        #region Classes
        /// <summary>
        /// Pairs one raw text line with the return file that owns it, so the base class's SafeParse
        /// can slice fields out of it.
        /// </summary>
        public class CNAB240Line : _base240Line
        {
            public CNAB240Line(string pRawline, CNAB240ReturnFile pParentFile)
            {
                this.RawLine = pRawline;
                this.ParentFile = pParentFile;
            }
        }

        public abstract class _base240Line
        {
            #region Fields

            /// <summary>
            /// Defaults to empty, so SafeParse on an unset line returns an empty string for any
            /// request.
            /// </summary>
            public string RawLine = string.Empty;
            protected CNAB240ReturnFile ParentFile = null;

            #endregion Fields

            #region Constructors
            protected _base240Line()
            {
            }
            #endregion Constructors

            #region InternalMethods
            /// <summary>
            /// Takes a zero-based start and a length. For RawLine "ABCDEF", SafeParse(2, 3) gives
            /// "CDE", while SafeParse(4, 5) gives "" because only two characters remain. A negative
            /// argument or a null RawLine also ends in the catch and returns "".
            /// </summary>
            protected string SafeParse(int pStart, int pLenght)
            {
                try
                {
                    return RawLine.Substring(pStart, pLenght);
                }
                catch
                {
                    return string.Empty;
                }
            }
            #endregion InternalMethods
        }
        /// <summary>
        /// One template field: Start and Length locate its slice, Value holds the text read from
        /// the template, Group names its section, and FirstChar is set only for detail segments.
        /// </summary>
        public class DeliveryFields
        {
            #region Properties
            private string _Id;
            private string _FirstChar;
            private int _Start;
            private int _Length;
            private string _Value;
            private string _Group;

            public string Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            public string FirstChar
            {
                get { return _FirstChar; }
                set { _FirstChar = value; }
            }
            public int Start
            {
                get { return _Start; }
                set { _Start = value; }
            }
            public int Length
            {
                get { return _Length; }
                set { _Length = value; }
            }
            public string Value
            {
                get { return _Value; }
                set { _Value = value; }
            }
            public string Group
            {
                get { return _Group; }
                set { _Group = value; }
            }
            #endregion Properties
        }
        /// <summary>
        /// Carries the same data as DeliveryFields minus FirstChar. As a struct, each assignment
        /// produces an independent copy.
        /// </summary>
        public struct FieldInformation
        {
            public string Id;
            public int Start;
            public int Length;
            public string Value;
            public string Group;
        }
        #endregion Classes
    }
}
