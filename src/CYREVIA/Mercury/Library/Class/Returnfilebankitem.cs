/*
 * Loads, builds and updates single lines of a bank return file held in RETURNFILESDT. Each line is
 * keyed by file name, sequence number and line id, and RETURNFILESMT is the header that supplies
 * the bank id. The reading constructors fetch one row, copy its columns to the properties and then
 * call Build, which sets the properties again and writes the values into the inherited Row through
 * BuildRow. Static helpers work on the table directly: one lists lines with status 'E', one sets a
 * single line to 'V' and one reads return-code descriptions for a bank. Every database call opens
 * its connection through DataBase.Instance.CreateDatabase().
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class ReturnFileBankItem : CYREVIA.Mercury.Library.Base.Object
    {
        #region "Constants"

        /// <summary>
        /// Returns every return-code row for one bank whose external code equals the given code;
        /// GetRejectDesc binds the &gt;&gt;BK_ID and &gt;&gt;SPRC_EXTERNALCODE markers by name.
        /// </summary>
        public const string CONST_GetRejectDesc = @"SELECT SPRC.* 
                                                      FROM SCHEDULEDPAYMENTSRETURNCODES SPRC
                                                     WHERE SPRC.BK_ID = >>BK_ID
                                                       AND SPRC.SPRC_EXTERNALCODE = >>SPRC_EXTERNALCODE";

        public enum SelectType
        {
            GetInfo,
            GetInfo_By_RFD_NN
        }
        /// <summary>
        /// Joins each line to its header and, through the header's bank id and the line's RFD_NN,
        /// to the scheduled payment. The LEFT JOIN keeps lines with no payment, and for those
        /// SP_VALUE comes back NULL. SP_VALUE is the sum of the two payment columns, so 100 plus
        /// 2.50 gives 102.50. The {0} slot must be filled with string.Format before use, with an
        /// empty string or an extra AND clause; the text has no other braces, so formatting changes
        /// nothing else.
        /// </summary>
        public const string CONST_GetInfo = @"SELECT RFD.RFM_FILENAME, RFD.RFM_SEQNBR,
                                                     RFD.RFD_ID, RFD.RFD_NN, RFD.RFD_LINE, RFD.RFD_STATUS,
                                                     SP.SP_VALUE + SP.SP_VALORBOLETO SP_VALUE
                                                FROM RETURNFILESDT RFD
                                               INNER JOIN RETURNFILESMT RFM
                                                  ON RFM.RFM_FILENAME = RFD.RFM_FILENAME
                                                 AND RFM.RFM_SEQNBR   = RFD.RFM_SEQNBR
                                                LEFT JOIN SCHEDULEDPAYMENTS SP
                                                  ON SP.BK_ID = RFM.BK_ID
                                                 AND SP.SP_NN = RFD.RFD_NN
                                               WHERE RFD.RFM_FILENAME = >>RFM_FILENAME
                                                 AND RFD.RFM_SEQNBR = >>RFM_SEQNBR
                                                 {0}";

        /// <summary>
        /// Same line columns as CONST_GetInfo, read from RETURNFILESDT alone, so there is no
        /// payment value and no {0} slot.
        /// </summary>
        private const string QUERY_GetInfo = @"SELECT RFM_FILENAME, RFM_SEQNBR,
                                            RFD_ID, RFD_NN, RFD_LINE, RFD_STATUS
                                        FROM RETURNFILESDT
                                        WHERE RFM_FILENAME = >>RFM_FILENAME
                                            AND RFM_SEQNBR = >>RFM_SEQNBR";


        /// <summary>
        /// Differs from CONST_GetInfo in two ways: it also filters on RFD_NN, and the payment join
        /// is INNER. A line whose RFD_NN has no scheduled payment for the header's bank therefore
        /// returns no row at all.
        /// </summary>
        public const string CONST_GetInfo_By_RFD_NN = @"SELECT RFD.RFM_FILENAME, RFD.RFM_SEQNBR,
                                                               RFD.RFD_ID, RFD.RFD_NN, RFD.RFD_LINE, RFD.RFD_STATUS,
                                                               SP.SP_VALUE + SP.SP_VALORBOLETO SP_VALUE
                                                          FROM RETURNFILESDT RFD
                                                         INNER JOIN RETURNFILESMT RFM
                                                            ON RFM.RFM_FILENAME = RFD.RFM_FILENAME
                                                           AND RFM.RFM_SEQNBR   = RFD.RFM_SEQNBR
                                                         INNER JOIN SCHEDULEDPAYMENTS SP
                                                            ON SP.BK_ID = RFM.BK_ID
                                                           AND SP.SP_NN = RFD.RFD_NN
                                                         WHERE RFD.RFM_FILENAME = >>RFM_FILENAME
                                                           AND RFD.RFM_SEQNBR = >>RFM_SEQNBR
                                                           AND RFD.RFD_NN = >>RFD_NN 
                                                           {0}";

        private const string QUERY_GetInfo_By_RFD_NN = @"SELECT RFM_FILENAME, RFM_SEQNBR,
                                            RFD_ID, RFD_NN, RFD_LINE, RFD_STATUS
                                        FROM RETURNFILESDT
                                        WHERE RFM_FILENAME = >>RFM_FILENAME
                                            AND RFM_SEQNBR = >>RFM_SEQNBR
                                            AND RFD_NN = >>RFD_NN";

        /// <summary>
        /// Selects every line of one file and sequence number, together with the header's BK_ID and
        /// the line comment; the constructor that takes two keys uses it.
        /// </summary>
        private const string QUERYRETURNFILEBANK = @"SELECT RTF_DT.RFM_FILENAME, RTF_DT.RFM_SEQNBR, RTF_DT.RFD_ID, 
                                                            RTF_DT.RFD_NN,RFD_LINE, RTF_DT.RFD_STATUS,
                                                            RTF_MT.BK_ID, RFD_COMMENT
                                                          FROM RETURNFILESDT RTF_DT
                                                                INNER JOIN RETURNFILESMT RTF_MT
                                                                        ON RTF_DT.RFM_FILENAME = RTF_MT.RFM_FILENAME
                                                                            AND RTF_DT.RFM_SEQNBR = RTF_MT.RFM_SEQNBR
                                                          WHERE RTF_DT.RFM_FILENAME = >>RFM_FILENAME AND RTF_DT.RFM_SEQNBR = >>RFM_SEQNBR";

        /// <summary>
        /// Takes no parameters and returns all columns of every line whose status is 'E', across
        /// all files.
        /// </summary>
        private const string QUERYRETURNFILEBANKS = "select * from returnfilesdt where rfd_status = 'E'";

        /// <summary>
        /// Filters on file name, sequence number and line id, and also reads RFD_COMMENT, which the
        /// GetInfo queries leave out.
        /// </summary>
        private const string QUERYRETURNFILEBANKSDT = @"SELECT RFM_FILENAME, RFM_SEQNBR,
                                                               RFD_ID, RFD_NN, RFD_LINE, RFD_STATUS, RFD_COMMENT
                                                          FROM RETURNFILESDT
                                                         WHERE RFM_FILENAME = >>RFM_FILENAME
                                                           AND RFM_SEQNBR   = >>RFM_SEQNBR
                                                           AND RFD_ID       = >>RFD_ID";

        #endregion

        private string _FILENAME;
        private decimal _SEQNBR;
        private decimal _SequenceID;
        private decimal _NN;
        private string _LINE;
        private string _STATUS;
        private string _COMMENT;

        public ReturnFileBankItem()
        {

        }

        /// <summary>
        /// Reads one line by its three keys. FILENAME and SEQNBR come from the arguments and the
        /// other properties from the row; Build then repeats the assignments and fills Row.
        /// </summary>
        public ReturnFileBankItem(string pRFM_FILENAME, decimal pRFM_SEQNBR, decimal pRFD_ID)
        {
            SelectCommand cmdReturnFileBanks = new SelectCommand(QUERYRETURNFILEBANKSDT);
            cmdReturnFileBanks.Fields.Add("RFM_FILENAME", pRFM_FILENAME, ItemType.String);
            cmdReturnFileBanks.Fields.Add("RFM_SEQNBR", pRFM_SEQNBR);
            cmdReturnFileBanks.Fields.Add("RFD_ID", pRFD_ID);
            DataRow DR = cmdReturnFileBanks.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            FILENAME = pRFM_FILENAME;
            SEQNBR = pRFM_SEQNBR;
            // RFD_ID goes through Convert.ToInt32 before the cast, so 12 becomes 12m and a
            // fractional value would be rounded. A DBNull id throws InvalidCastException, and so
            // does a DBNull RFD_NN on the next line.
            SequenceID = (decimal)Convert.ToInt32(DR["RFD_ID"]);
            NN = Convert.ToDecimal(DR["RFD_NN"]);
            // Convert.ToString turns a DBNull column into an empty string, so LINE, STATUS and
            // COMMENT get "" rather than null.
            LINE = Convert.ToString(DR["RFD_LINE"]);
            STATUS = Convert.ToString(DR["RFD_STATUS"]);
            COMMENT = Convert.ToString(DR["RFD_COMMENT"]);

            Build(FILENAME, SEQNBR, SequenceID, NN, LINE,
                  STATUS, COMMENT);
        }

        /// <summary>
        /// Reads a line by file name and sequence number only. QUERYRETURNFILEBANK can match
        /// several lines, and this constructor takes whichever row ReturnDataRow hands back. BK_ID
        /// is selected but not stored.
        /// </summary>
        public ReturnFileBankItem(string pRFM_FILENAME, decimal pRFM_SEQNBR)
        {
            SelectCommand cmdReturnFileBanks = new SelectCommand(QUERYRETURNFILEBANK);
            cmdReturnFileBanks.Fields.Add("RFM_FILENAME", pRFM_FILENAME, ItemType.String);
            cmdReturnFileBanks.Fields.Add("RFM_SEQNBR", pRFM_SEQNBR);

            DataRow DR = cmdReturnFileBanks.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            FILENAME = pRFM_FILENAME;
            SEQNBR = pRFM_SEQNBR;
            SequenceID = (decimal)Convert.ToInt32(DR["RFD_ID"]);
            NN = Convert.ToDecimal(DR["RFD_NN"]);
            LINE = Convert.ToString(DR["RFD_LINE"]);
            STATUS = Convert.ToString(DR["RFD_STATUS"]);
            COMMENT = Convert.ToString(DR["RFD_COMMENT"]);

            Build(FILENAME, SEQNBR, SequenceID, NN, LINE,
                  STATUS, COMMENT);
        }

        /// <summary>
        /// Builds the item from values already in hand, with no database access.
        /// </summary>
        public ReturnFileBankItem(string pRFM_FILENAME, decimal pRFM_SEQNBR,
                                  decimal pRFD_ID, decimal pRFD_NN, string pRFD_LINE,
                                  string pRFD_STATUS, string pRFD_COMMENT)
        {
            Build(pRFM_FILENAME, pRFM_SEQNBR, pRFD_ID, pRFD_NN, pRFD_LINE,
                  pRFD_STATUS, pRFD_COMMENT);
        }



        public String FILENAME
        {
            get { return _FILENAME; }
            set { _FILENAME = value; }
        }

        public decimal SEQNBR
        {
            get { return _SEQNBR; }
            set { _SEQNBR = value; }
        }

        public decimal SequenceID
        {
            get { return _SequenceID; }
            set { _SequenceID = value; }
        }

        public decimal NN
        {
            get { return _NN; }
            set { _NN = value; }
        }

        public string LINE
        {
            get { return _LINE; }
            set { _LINE = value; }
        }

        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        public string COMMENT
        {
            get { return _COMMENT; }
            set { _COMMENT = value; }
        }

        /// <summary>
        /// Sets an item's values in one place: the properties first, then the inherited Row.
        /// </summary>
        public void Build(string pRFM_FILENAME, decimal pRFM_SEQNBR,
                          decimal pRFD_ID, decimal pRFD_NN, string pRFD_LINE,
                          string pRFD_STATUS, string pRFD_COMMENT)
        {

            FILENAME = pRFM_FILENAME;
            SEQNBR = pRFM_SEQNBR;
            SequenceID = pRFD_ID;
            NN = pRFD_NN;
            LINE = pRFD_LINE;
            STATUS = pRFD_STATUS;
            COMMENT = pRFD_COMMENT;

            // BuildRow receives six values in the order of the GetInfo columns; COMMENT is kept
            // only on the property.
            BuildRow(Row, pRFM_FILENAME, pRFM_SEQNBR, pRFD_ID, pRFD_NN, pRFD_LINE, pRFD_STATUS);
        }

        /// <summary>
        /// Returns the raw table from QUERYRETURNFILEBANKS rather than item objects. A line stays
        /// in this list until its status changes, for example through VerifyRegistry.
        /// </summary>
        public static DataTable GetRegistryWithErrors()
        {
            SelectCommand cmdReturnFileBanks = new SelectCommand(QUERYRETURNFILEBANKS);

            return cmdReturnFileBanks.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Sets the line to status 'V'. The filter uses the file name, sequence number and line
        /// id, so only that load's line is updated.
        /// </summary>
        public static void VerifyRegistry(string pRfm_filename, decimal pRfm_seqnbr, decimal pRfd_id)
        {
            UpdateCommand cmdReturnFileBankUPD = new UpdateCommand("returnfilesdt");
            cmdReturnFileBankUPD.Fields.Add("RFD_STATUS", "V", ItemType.String);
            // The three Conditions.Add calls below bind the <<-marked names in Condition by
            // matching name.
            cmdReturnFileBankUPD.Condition = " WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
            cmdReturnFileBankUPD.Conditions.Add("RFM_FILENAME", pRfm_filename, ItemType.String);
            cmdReturnFileBankUPD.Conditions.Add("RFM_SEQNBR", pRfm_seqnbr, ItemType.Decimal);
            cmdReturnFileBankUPD.Conditions.Add("RFD_ID", pRfd_id, ItemType.String);
            cmdReturnFileBankUPD.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Returns the whole matching table rather than one description, so the caller picks the
        /// column it needs.
        /// </summary>
        public static DataTable GetRejectDesc(decimal pBK_ID, string pSPRC_ExternalCode)
        {
            SelectCommand cmdGetReturnRejectDescription = new SelectCommand(CONST_GetRejectDesc);
            cmdGetReturnRejectDescription.Fields.Add("BK_ID", pBK_ID);
            cmdGetReturnRejectDescription.Fields.Add("SPRC_EXTERNALCODE", pSPRC_ExternalCode, ItemType.String);

            return cmdGetReturnRejectDescription.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

    }
}
