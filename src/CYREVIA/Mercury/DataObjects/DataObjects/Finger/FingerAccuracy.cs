/*
 * Reads fingerprint accuracy settings as FingerAccuracy objects and writes them out as XML.
 * ListFingerMtByUserId picks the source: a database query by user when connected, or otherwise a
 * file whose first line is decrypted and deserialized into the Serialize.Finger model, keeping
 * only the requested card design. GetFingerAccuracyOffLine and GetFingerAccuracyOnLine append to
 * the list the caller passes in and also set that list as the ReturnObject of their
 * OperationResult. GenerateFingerAccuracyXML goes the other way: it groups database rows by card
 * design into the same Serialize.Finger model and returns an XmlDocument. Problems are reported
 * through OperationResult error messages or its exception field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjects.Finger
{
    /// <summary>
    /// One accuracy entry, filled either from a database row or from a deserialized XML entry.
    /// </summary>
    public class FingerAccuracy
    {
        /// <summary>
        /// Holds the accuracy entry's id, FPAM_ID in the database and FpamId in the XML.
        /// </summary>
        private decimal _Id;
        /// <summary>
        /// Holds the detail id from the FPAD_ID column or the FpadId attribute, kept as text in
        /// both paths.
        /// </summary>
        private string _fpadId;
        private string _Description;
        /// <summary>
        /// Text form of a number, either the FPAD_REGISTERACCURACY column or the Percent value from
        /// the XML.
        /// </summary>
        private string _Percent;
        /// <summary>
        /// Comes from FPAM_QTYMINRETRY online and from the Min value offline.
        /// </summary>
        private decimal _QtyMinRetry;
        /// <summary>
        /// Is always true for entries read from the file, while online it is taken from the
        /// database column.
        /// </summary>
        private bool _AllowSystemUpdate;

        public decimal Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string FpadId
        {
            get { return _fpadId; }
            set { _fpadId = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string Percent //Acuracidade do registro
        {
            get { return _Percent; }
            set { _Percent = value; }
        }

        public decimal QtyMinRetry
        {
            get { return _QtyMinRetry; }
            set { _QtyMinRetry = value; }
        }

        public bool AllowSystemUpdate
        {
            get { return _AllowSystemUpdate; }
            set { _AllowSystemUpdate = value; }
        }

        /// <summary>
        /// UserId is used only on the connected path, and pPathXML and pCardDesign only on the
        /// offline path. Either way a fresh list is filled, and on success the returned result
        /// carries that list.
        /// </summary>
        public static OperationResult ListFingerMtByUserId(decimal UserId, bool pConnected, ConnectionInfo pConnInfo, string pPathXML, decimal pCardDesign)
        {
            OperationResult lResult = new OperationResult();
            List<FingerAccuracy> lListFingers = new List<FingerAccuracy>();

            if (pConnected)
            {
                lResult = FingerAccuracy.GetFingerAccuracyOnLine(UserId, pConnInfo, lListFingers);
                if (lResult.IsValid)
                {
                    lListFingers = (List<FingerAccuracy>)lResult.ReturnObject;
                    lResult.ReturnObject = lListFingers; ;
                }

            }
            else
            {
                lResult = FingerAccuracy.GetFingerAccuracyOffLine(pPathXML, pCardDesign, lListFingers);
                if (lResult.IsValid)
                {
                    lListFingers = (List<FingerAccuracy>)lResult.ReturnObject;
                    lResult.ReturnObject = lListFingers;
                }
            }
            return lResult;
        }

        /// <summary>
        /// The list passed in is appended to, not cleared, so earlier entries in it are kept. A
        /// null or empty path, or a path to a missing file, is thrown as an exception and caught
        /// below, so it ends up as the error message "Caminho do arquivo inválido.".
        /// </summary>
        public static OperationResult GetFingerAccuracyOffLine(string pPathXML, decimal pCardDesign, List<FingerAccuracy> lListFingers)
        {
            OperationResult lResult = new OperationResult();

            try
            {
                if (!string.IsNullOrEmpty(pPathXML) && File.Exists(pPathXML))
                {
                    StreamReader sr = new StreamReader(pPathXML);
                    XmlDocument Doc = new XmlDocument();
                    string _data;

                    // Only the first line of the file is read and decrypted, so the whole
                    // encrypted XML payload must sit on that single line.
                    _data = sr.ReadLine();
                    _data = CYREVIA.Mercury.Utility.Crypto.Decrypt(_data);

                    Doc.LoadXml(_data);

                    // The decrypted text is parsed into an XmlDocument first, so malformed XML
                    // fails here before deserialization starts.
                    XmlReader reader = XmlReader.Create(new StringReader(Doc.InnerXml));
                    XmlSerializer ser = new XmlSerializer(typeof(CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.Finger));
                    CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.Finger _FPAM = ser.Deserialize(reader) as CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.Finger;

                    foreach (CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.CardDesign lcarddesign in _FPAM.CardDesign)
                    {
                        // Card design values are stored as strings in the XML and compared
                        // numerically here. A file with designs "3" and "5" and pCardDesign 5
                        // yields only the entries under design 5. If no design matches, the result
                        // is valid but the list is unchanged.
                        if (lcarddesign.value.DBToDecimal() == pCardDesign)
                        {
                            foreach (CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.FingerAccuracy lfpamt in lcarddesign.FingerAccuracy)
                            {
                                FingerAccuracy fpam = new FingerAccuracy();

                                fpam.Id = lfpamt.FpamId.DBToDecimal();
                                fpam.Description = lfpamt.Description;
                                fpam.Percent = lfpamt.Percent.ToString();
                                fpam.QtyMinRetry = lfpamt.Min.DBToDecimal();
                                // The file format carries no update flag, so every entry loaded
                                // from it is marked as updatable.
                                fpam.AllowSystemUpdate = true;
                                fpam.FpadId = lfpamt.FpadId;

                                lListFingers.Add(fpam);
                            }
                        }
                    }

                    lResult.ReturnObject = lListFingers;
                }
                else
                    throw new Exception("Caminho do arquivo inválido.");
                        
            }
            catch (Exception ex)
            {
                lResult.AddErrorMessage(ex.Message);
            }

            return lResult;
        }

        /// <summary>
        /// The query result replaces lResult, so a failure from ListByUserId is returned as is and
        /// the list is left untouched.
        /// </summary>
        public static OperationResult GetFingerAccuracyOnLine(decimal UserId, ConnectionInfo pConnInfo, List<FingerAccuracy> lListFingers)
        {
            OperationResult lResult = new OperationResult();

            DataFieldCollection lData = new DataFieldCollection();
            lData.Add(FingerPrintAccuracyMtTd._FPAM_STATUS, "A");

            lResult = FingerPrintAccuracyMt.ListByUserId(UserId, pConnInfo, null);
            if (lResult.IsValid)
            {
                DataTable lTableFinger = (DataTable)lResult.ReturnObject;

                // An empty table is treated as an error ("Não há registros") rather than as a
                // valid empty list, unlike the offline path.
                if (lTableFinger.Rows.Count > 0)
                {
                    foreach (DataRow lrowFing in lTableFinger.Rows)
                    {
                        FingerAccuracy lFinger = new FingerAccuracy();
                        lFinger.Id = lrowFing[FingerPrintAccuracyMtTd._FPAM_ID.Name].DBToDecimal();
                        lFinger.Description = lrowFing[FingerPrintAccuracyMtTd._FPAM_DESC.Name].ToString();
                        // Percent and FpadId are read from the FingerPrintAccuracyDtTd columns of
                        // the same row as the FingerPrintAccuracyMtTd fields.
                        lFinger.Percent = lrowFing[FingerPrintAccuracyDtTd._FPAD_REGISTERACCURACY.Name].ToString();
                        lFinger.QtyMinRetry = (lrowFing[FingerPrintAccuracyMtTd._FPAM_QTYMINRETRY.Name]).DBToDecimal();
                        // The column is read as a decimal and turned into a bool, so any non-zero
                        // value such as 1 gives true and 0 gives false.
                        lFinger.AllowSystemUpdate = Convert.ToBoolean((lrowFing[FingerPrintAccuracyMtTd._FPAM_ALLOWSYSTEMUPDATE.Name]).DBToDecimal());
                        lFinger.FpadId = lrowFing[FingerPrintAccuracyDtTd._FPAD_ID.Name].ToString();

                        lListFingers.Add(lFinger);
                    }
                    lResult.ReturnObject = lListFingers;
                }
                else
                    lResult.AddErrorMessage("Não há registros");

            }

            return lResult;
        }

        /// <summary>
        /// pXmlPath is not used here. The caller receives the XmlDocument in ReturnObject, not a
        /// written file, and progress messages are recorded with Trace.
        /// </summary>
        public static OperationResult GenerateFingerAccuracyXML(string pXmlPath, ConnectionInfo pConnInfo)
        {
            CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.Finger Fpam = new CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.Finger();
            
            OperationResult lResult = new OperationResult(5);
            lResult.UseTicksOnTrace = false;

            lResult.Trace("Buscando dados para geração do arquivo...");
            OperationResult lRes = FingerPrintAccuracyMt.ReturnDataToCreateXML(pConnInfo, null);

            if (lRes.IsValid)
            {
                try
                {
                    DataTable dtFingerPrintAccuracyMt = (DataTable)lRes.ReturnObject;

                    if (dtFingerPrintAccuracyMt.Rows.Count > 0)
                    {
                        lResult.Trace("Processando dados que serão exportados...");

                        foreach (DataRow drFPAM in dtFingerPrintAccuracyMt.Rows)
                        {
                            // Each row goes under the card design node whose value equals its
                            // CD_ID, and a new node is created when none matches. For rows with
                            // CD_ID 7, 7, 9, the first row creates node "7", the second is added
                            // to it, and the third creates node "9".
                            bool _EncontrouCard = false;
                            foreach (CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.CardDesign _CardDesignExistente in Fpam.CardDesign)
                            {
                                CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.CardDesign _CardDesign = _CardDesignExistente;

                                // The loop does not stop at the first match, so a row is added to
                                // every existing node whose value equals its CD_ID.
                                if (_CardDesign.value == drFPAM["CD_ID"].DBToDecimal().ToString())
                                {
                                    CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.FingerAccuracy _FingerAccuracy = new CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.FingerAccuracy();

                                    _FingerAccuracy.FpamId = drFPAM[FingerPrintAccuracyMtTd._FPAM_ID.Name].DBToDecimal().ToString();
                                    _FingerAccuracy.Description = drFPAM[FingerPrintAccuracyMtTd._FPAM_DESC.Name].ToString();
                                    _FingerAccuracy.Min = drFPAM[FingerPrintAccuracyMtTd._FPAM_QTYMINRETRY.Name].DBToDecimal().ToString();
                                    // Here Percent is written as the decimal string of the column,
                                    // while a new card design node below stores the column's raw
                                    // ToString.
                                    _FingerAccuracy.Percent = drFPAM[FingerPrintAccuracyDtTd._FPAD_REGISTERACCURACY.Name].DBToDecimal().ToString();
                                    _FingerAccuracy.FpadId = drFPAM[FingerPrintAccuracyDtTd._FPAD_ID.Name].ToString();

                                    _CardDesign.FingerAccuracy.Add(_FingerAccuracy);
                                    _EncontrouCard = true;
                                }
                            }

                            if (!_EncontrouCard)
                            {
                                CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.CardDesign _CardDesign = new CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.CardDesign();

                                // A new node's value is written from the raw column text, and
                                // later rows are compared against it using the decimal-converted
                                // text.
                                _CardDesign.value = drFPAM["CD_ID"].ToString();

                                CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.FingerAccuracy _FingerAccuracy = new CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.FingerAccuracy();

                                _FingerAccuracy.FpamId = drFPAM[FingerPrintAccuracyMtTd._FPAM_ID.Name].DBToDecimal().ToString();
                                _FingerAccuracy.Description = drFPAM[FingerPrintAccuracyMtTd._FPAM_DESC.Name].ToString();
                                _FingerAccuracy.Min = drFPAM[FingerPrintAccuracyMtTd._FPAM_QTYMINRETRY.Name].DBToDecimal().ToString();
                                _FingerAccuracy.Percent = drFPAM[FingerPrintAccuracyDtTd._FPAD_REGISTERACCURACY.Name].ToString();
                                _FingerAccuracy.FpadId = drFPAM[FingerPrintAccuracyDtTd._FPAD_ID.Name].ToString();

                                _CardDesign.FingerAccuracy.Add(_FingerAccuracy);

                                Fpam.CardDesign.Add(_CardDesign);
                            }
                        }
                        lResult.Trace("Criando arquivo...");

                        XmlDocument doc = new XmlDocument();
                        StringBuilder _result = new StringBuilder();
                        XmlSerializer _ser = new XmlSerializer(typeof(CYREVIA.Mercury.DataObjects.DataObjects.Finger.Serialize.Finger));

                        // Serializing into a StringBuilder and loading that into an XmlDocument
                        // hands the caller a parsed document. Nothing here encrypts it, whereas
                        // GetFingerAccuracyOffLine expects the file's first line to be encrypted.
                        XmlWriter writer = XmlWriter.Create(new StringWriter(_result));
                        _ser.Serialize(writer, Fpam);
                        doc.LoadXml(_result.ToString());
                        lResult.ReturnObject = doc;
                    }
                    else
                    {
                        // With no rows, only a trace message is recorded and no document is put on
                        // the result.
                        lResult.Trace("Nenhum dado encontrado para ser exportado...");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions raised while building or serializing are stored on the result,
                    // not rethrown. A failure from the data query is returned to the caller as
                    // that query's own result.
                    lResult.OperationException = new SerializableException(ex); ;
                }
            }
            else
                return lRes;
            return lResult;
        }
    }
}
