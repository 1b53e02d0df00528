/*
 * Reads a fixed-width text file that links providers to ZIP codes and number ranges, and pulls
 * typed fields out of each line on demand. The field layout comes from an XML file under the
 * application's Config folder. Every constructor loads that layout into FieldData, keyed by field
 * id. Each non-blank input line becomes a line object that keeps its raw text and a reference back
 * to its parent file, so all lines share one layout table. Nothing is parsed while loading: a
 * property getter looks up its field, cuts the substring and converts it by the declared type, so
 * a bad value only surfaces when that property is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    public class ProviderNearZIPsImportFile
    {
        /// <summary>
        /// Filled only by the constructor that takes a reader, in file order and without blank
        /// lines.
        /// </summary>
        public List<ProviderNearZIPsImportFileLine> Lines = new List<ProviderNearZIPsImportFileLine>();

        /// <summary>
        /// Maps each XML field id to a boxed FieldInformation; both constructors replace this empty
        /// table when the definitions load.
        /// </summary>
        public Hashtable FieldData = new Hashtable();

        /// <summary>
        /// Layout of one field: Start is a zero-based character offset and Length a character
        /// count, both passed straight to Substring; Type is stored lowercased and picks the
        /// conversion in Process.
        /// </summary>
        public struct FieldInformation
        {
            public string Type;
            public int Start;
            public int Length;
            public int Required;
            public string Desc;
            public string Comment;
        }

        /// <summary>
        /// Holds no parsed values, so every property read parses again from RawLine.
        /// </summary>
        public class ProviderNearZIPsImportFileLine
        {
            /// <summary>
            /// Process throws on a bad or missing field, so the error reaches the caller rather
            /// than reading as 0.
            /// </summary>
            public int PRV_ID
            {
                get
                {
                    return Convert.ToInt32(this.Process("PRV_ID"));
                }
            }

            /// <summary>
            /// A field past the end of the line gives an empty string here, and a missing
            /// key throws.
            /// </summary>
            public string PNZ_ZIP
            {
                get
                {
                    return Convert.ToString(this.Process("PNZ_ZIP"));
                }
            }

            /// <summary>
            /// Whatever Process returns for the field's XML type goes through Convert.ToInt32, so a
            /// digit string works as well as an int field, and a decimal would be rounded to a
            /// whole number.
            /// </summary>
            public int PNZ_STARTNUMBER
            {
                get
                {
                    return Convert.ToInt32(this.Process("PNZ_STARTNUMBER"));
                }
            }

            public int PNZ_ENDNUMBER
            {
                get
                {
                    return Convert.ToInt32(this.Process("PNZ_ENDNUMBER"));
                }
            }

            /// <summary>
            /// Kept untrimmed, so field offsets count from the first character of the line, leading
            /// spaces included.
            /// </summary>
            public string RawLine = string.Empty;

            /// <summary>
            /// Supplies the FieldData layout used by every property read on this line.
            /// </summary>
            protected ProviderNearZIPsImportFile ParentFile = null;

            public ProviderNearZIPsImportFileLine(string pRawline, ProviderNearZIPsImportFile pParentFile)
            {
                this.RawLine = pRawline;
                this.ParentFile = pParentFile;
            }

            /// <summary>
            /// Every exception inside, including the key check and the format errors, is passed
            /// on by the outer handler, so the messages below reach the caller.
            /// </summary>
            protected object Process(string pKey)
            {
                try
                {
                    // Hashtable returns null for a missing key instead of throwing, so this check
                    // turns an absent XML entry or a mistyped key into a clear message.
                    if (this.ParentFile.FieldData[pKey] == null)
                        throw new Exception("Chave do valor não encontrada na coleção: Processando arquivo de Restrição de CEPs");

                    FieldInformation lFieldInformation = (FieldInformation)this.ParentFile.FieldData[pKey];

                    if (lFieldInformation.Type == "string")
                    {
                        // Returned without trimming, so padding spaces inside the field are kept.
                        return this.SafeParse(lFieldInformation.Start, lFieldInformation.Length);
                    }
                    else if (lFieldInformation.Type == "decimal")
                    {
                        // An empty cut, as from a field lying past the line end, reads as zero
                        // rather than failing.
                        if (this.SafeParse(lFieldInformation.Start, lFieldInformation.Length) == string.Empty)
                            return new decimal();
                        else
                        {
                            try
                            {
                                string lDataValue = this.SafeParse(lFieldInformation.Start, lFieldInformation.Length);
                                // Two implied decimal places: the digits 12345 give 123.45. The
                                // text is parsed with the current culture, and surrounding spaces
                                // are accepted.
                                decimal lTotal = Convert.ToDecimal(this.SafeParse(lFieldInformation.Start, lFieldInformation.Length));
                                return lTotal / 100M;
                            }
                            catch
                            {
                                throw new Exception("Não foi possivel converter valor em numérico");
                            }
                        }
                    }
                    else if (lFieldInformation.Type == "date")
                    {
                        // ddMMyy
                        try
                        {

                            string lDataValue = this.SafeParse(lFieldInformation.Start, lFieldInformation.Length);

                            // Characters 0-1 are the day, 2-3 the month and 4-5 the year, which
                            // gets a leading 20. A cut shorter than six characters, or an
                            // impossible day or month, throws and becomes the message below.
                            return new DateTime(Convert.ToInt32("20" + lDataValue.Substring(4, 2)), Convert.ToInt32(lDataValue.Substring(2, 2)), Convert.ToInt32(lDataValue.Substring(0, 2)));
                        }
                        catch
                        {
                            throw new Exception("Erro no formato da data");
                        }
                    }
                    else if (lFieldInformation.Type == "date_ddmmyyyy")
                    {
                        // ddmmyyyy
                        try
                        {
                            string lDataValue = this.SafeParse(lFieldInformation.Start, lFieldInformation.Length);

                            // Characters 0-1 are the day, 2-3 the month and 4-7 the full year.
                            return new DateTime(Convert.ToInt32(lDataValue.Substring(4, 4)), Convert.ToInt32(lDataValue.Substring(2, 2)), Convert.ToInt32(lDataValue.Substring(0, 2)));
                        }
                        catch
                        {
                            throw new Exception("Erro no formato da data");
                        }
                    }
                    else if (lFieldInformation.Type == "date_yymmdd")
                    {
                        // YyMMdd
                        try
                        {

                            string lDataValue = this.SafeParse(lFieldInformation.Start, lFieldInformation.Length);

                            // The year digits come first and get a leading 20, then the month at
                            // 2-3 and the day at 4-5.
                            return new DateTime(Convert.ToInt32("20" + lDataValue.Substring(0, 2)), Convert.ToInt32(lDataValue.Substring(2, 2)), Convert.ToInt32(lDataValue.Substring(4, 2)));
                        }
                        catch
                        {
                            throw new Exception("Erro no formato da data");
                        }
                    }
                    else if (lFieldInformation.Type == "date_yyyymmdd")
                    {
                        // yyyyMMdd
                        try
                        {

                            string lDataValue = this.SafeParse(lFieldInformation.Start, lFieldInformation.Length);

                            // Characters 0-3 are the year, 4-5 the month and 6-7 the day. An empty
                            // cut makes Substring throw, so a missing date is an error here,
                            // unlike a missing decimal.
                            return new DateTime(Convert.ToInt32(lDataValue.Substring(0, 4)), Convert.ToInt32(lDataValue.Substring(4, 2)), Convert.ToInt32(lDataValue.Substring(6, 2)));
                        }
                        catch
                        {
                            throw new Exception("Erro no formato da data");
                        }
                    }
                    else if (lFieldInformation.Type == "int")
                    {
                        try
                        {
                            // An empty cut fails to parse, so an absent int field raises the
                            // message below rather than giving 0.
                            return Convert.ToInt32(this.SafeParse(lFieldInformation.Start, lFieldInformation.Length));
                        }
                        catch
                        {
                            throw new Exception("Erro no formato de inteiro ");
                        }
                    }

                    // Reached for a type that none of the branches names; Type is lowercased at
                    // load, so the case used in the XML does not matter.
                    return null;
                }
                catch (Exception)
                {
                    throw;
                }
            }

            /// <summary>
            /// An out-of-range start or length makes Substring throw, and the catch turns that into
            /// an empty string. A field that only partly overlaps the line is therefore dropped
            /// whole: on a 10-character line, start 8 with length 5 gives empty, not the last two
            /// characters.
            /// </summary>
            protected string SafeParse(int pStart, int pLenght)
            {
                try
                {
                    return this.RawLine.Substring(pStart, pLenght);
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Loads only the layout; Lines stays empty.
        /// </summary>
        public ProviderNearZIPsImportFile()
        {
            this.LoadFieldDefinitions();
        }

        public ProviderNearZIPsImportFile(FileReader pFileReader)
        {
            this.LoadFieldDefinitions();
            // The layout loads first, though lines only need it when a property is read.
            this.LoadFileLines(pFileReader);
        }

        private void LoadFileLines(FileReader pFileReader)
        {
            try
            {
                foreach (string lLine in pFileReader.Lines)
                {
                    // Skips lines made only of whitespace; other lines keep their spaces.
                    if (lLine.Trim().Length == 0)
                        continue;

                    this.Lines.Add(new ProviderNearZIPsImportFileLine(lLine, this));
                }
            }
            catch (Exception lException)
            {
                // Wraps any failure from the reader in a new exception that keeps only the
                // original message.
                throw new Exception("Falha ao carregar as linhas do arquivo. " + lException.Message);
            }
        }

        private void LoadFieldDefinitions()
        {
            try
            {
                XmlDocument lXmlDocument = new XmlDocument();
                // The path is the application base directory plus a fixed relative path, with no
                // separator added between them.
                lXmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "Config\\ProviderNearZIPs.xml");

                this.FieldData = new Hashtable();
                // Selects every field element whose parent is an ImportData element anywhere in
                // the document.
                XmlNodeList lFieldNodes = lXmlDocument.SelectNodes("//ImportData/field");

                FieldInformation lFieldInformation;
                foreach (XmlNode lFieldNode in lFieldNodes)
                {
                    lFieldInformation = new FieldInformation();
                    // A missing attribute makes the indexer return null, so .Value throws and the
                    // whole load fails.
                    lFieldInformation.Type = lFieldNode.Attributes["type"].Value.ToLower();
                    // The start, length and required attributes must hold integer text, or Convert
                    // throws.
                    lFieldInformation.Start = Convert.ToInt32(lFieldNode.Attributes["start"].Value);
                    lFieldInformation.Length = Convert.ToInt32(lFieldNode.Attributes["length"].Value);
                    lFieldInformation.Required = Convert.ToInt32(lFieldNode.Attributes["required"].Value);
                    lFieldInformation.Desc = lFieldNode.Attributes["desc"].Value;
                    lFieldInformation.Comment = lFieldNode.Attributes["comment"].Value;

                    // Hashtable.Add throws on a repeated id, so each field id must be unique in
                    // the XML.
                    this.FieldData.Add(lFieldNode.Attributes["id"].Value, lFieldInformation);
                }
            }
            catch (Exception lException)
            {
                // Every load failure, from a missing file to a bad attribute, comes out under this
                // one message with the original text appended.
                throw new Exception("Xml de template de CEP ou não encontrado: " + lException.Message);
            }
        }
    }
}
