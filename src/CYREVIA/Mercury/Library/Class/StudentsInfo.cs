/*
 * Holds one STUDENTSINFO row, keyed by student and sequence number, which ties a student to a
 * document number, a batch number, a payment code and, optionally, an IMP_FILES import file.
 * Objects are filled through Build, which turns database nulls for the file id and file name into
 * 0 and an empty string. A static lookup finds the sequence number from the identifying values,
 * and the finance query lists a student's active rows with the file name joined in.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>    
    /// Table: STUDENTSINFO    
    /// Primary Key: (STU_ID, STUINF_SEQNBR)
    /// </summary>
    [Serializable()]
    [ClassDetails("Descrição para Studentsinfo ")]
    public sealed class StudentsInfo : Base.Object
    {
        #region Constants

        /// <summary>
        /// Selects the active rows for one student. The LEFT JOIN keeps rows with no import file;
        /// their IMPFIL_NAME comes back null, which Build turns into "".
        /// </summary>
        public const string CONST_StudentsFinance = @"SELECT STUDENTSINFO.IMPFIL_ID, STUINF_DOCNBR, STUINF_BATCHNBR, STUINF_PAYMENTCODE, IMPFIL_NAME
                                        FROM STUDENTSINFO
                                            LEFT JOIN IMP_FILES 
                                                ON STUDENTSINFO.IMPFIL_ID = IMP_FILES.IMPFIL_ID 
                                        WHERE STU_ID = >>STU_ID 
                                            AND STUINF_STATUS = 'A'";

        #endregion

        #region Atributes

        private decimal _STU_ID;
        private decimal _STUINF_SEQNBR;
        private decimal _IMPFIL_ID;
        private decimal _STUINF_DOCNBR;
        private decimal _STUINF_BATCHNBR;
        private string _STUINF_PAYMENTCODE;
        private string _STUINF_STATUS;
        private DateTime _STUINF_REGDATE;
        private string _STUINF_REGUSER;
        private string _IMPFIL_NAME;

        #endregion

        #region Query Constructor

        /// <summary>
        /// Same text as CONST_StudentsFinance, but private.
        /// </summary>
        private const string QUERY_StudentsFinance = @"SELECT STUDENTSINFO.IMPFIL_ID, STUINF_DOCNBR, STUINF_BATCHNBR, STUINF_PAYMENTCODE, IMPFIL_NAME
                                        FROM STUDENTSINFO
                                            LEFT JOIN IMP_FILES 
                                                ON STUDENTSINFO.IMPFIL_ID = IMP_FILES.IMPFIL_ID 
                                        WHERE STU_ID = >>STU_ID 
                                            AND STUINF_STATUS = 'A'";

        /// <summary>
        /// Base lookup for an active row by student, document, batch and payment code;
        /// ReturnSTUINF_SEQNBR may append a file filter to it.
        /// </summary>
        private const string QUERYSTUDENTSINFO = @"SELECT STUINF_SEQNBR FROM STUDENTSINFO WHERE STU_ID = >>STU_ID AND STUINF_STATUS = 'A' AND STUINF_DOCNBR = >>STUINF_DOCNBR AND STUINF_BATCHNBR = >>STUINF_BATCHNBR AND STUINF_PAYMENTCODE = >>STUINF_PAYMENTCODE ";
        #endregion

        #region Methods


        public StudentsInfo(decimal pStu_id, decimal pStuinf_seqnbr, object pImpfil_id, decimal pStuinf_docnbr, decimal pStuinf_batchnbr, string pStuinf_paymentcode, string pStuinf_status, DateTime pStuinf_regdate, string pStuinf_reguser, object pImpfil_name)
        {
            Build(pStu_id, pStuinf_seqnbr, pImpfil_id, pStuinf_docnbr, pStuinf_batchnbr, pStuinf_paymentcode, pStuinf_status, pStuinf_regdate, pStuinf_reguser, pImpfil_name);
        }

        public StudentsInfo()
        {
        }

        public void Build(decimal pStu_id, decimal pStuinf_seqnbr, object pImpfil_id, decimal pStuinf_docnbr, decimal pStuinf_batchnbr, string pStuinf_paymentcode, string pStuinf_status, DateTime pStuinf_regdate, string pStuinf_reguser, object pImpfil_name)
        {

            // Assigns through the properties, which only store the values.
            STU_ID = pStu_id;
            STUINF_SEQNBR = pStuinf_seqnbr;
            // DBNull becomes 0, the same value ReturnSTUINF_SEQNBR takes to mean "no import file
            // filter".
            IMPFIL_ID = pImpfil_id == DBNull.Value ? 0 : Convert.ToDecimal(pImpfil_id);
            STUINF_DOCNBR = pStuinf_docnbr;
            STUINF_BATCHNBR = pStuinf_batchnbr;
            STUINF_PAYMENTCODE = pStuinf_paymentcode;
            STUINF_STATUS = pStuinf_status;
            STUINF_REGDATE = pStuinf_regdate;
            STUINF_REGUSER = pStuinf_reguser;
            // A DBNull file name, as produced by the LEFT JOIN, becomes an empty string; any other
            // value is converted with ToString.
            IMPFIL_NAME = pImpfil_name == DBNull.Value ? "" : pImpfil_name.ToString();

            // BuildRow receives the raw arguments, so DBNull reaches the row unchanged even though
            // the fields hold 0 and "".
            BuildRow(Row, new object[] { pStu_id, pStuinf_seqnbr, pImpfil_id, pStuinf_docnbr, pStuinf_batchnbr, pStuinf_paymentcode, pStuinf_status, pStuinf_regdate, pStuinf_reguser, pImpfil_name });
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Finds the STUINF_SEQNBR of the active row that matches student, document, batch and
        /// payment code. The search is narrowed to one import file only when pIMPFIL_ID is
        /// non-zero. The added clause and its parameter are guarded by the same test, so every
        /// &gt;&gt; placeholder in the text gets a value.
        /// </summary>
        public static decimal ReturnSTUINF_SEQNBR(decimal pSTUINF_DOCNBR, decimal pSTUINF_BATCHNBR, string pSTUINF_PAYMENTCODE, decimal pIMPFIL_ID, decimal pSTU_ID)
        {
            string strQuery = QUERYSTUDENTSINFO;
            if (pIMPFIL_ID != 0)
                strQuery += " AND IMPFIL_ID = >>IMPFIL_ID ";

            Framework.DataBase.SelectCommand oCommand = new Framework.DataBase.SelectCommand(strQuery);
            oCommand.Fields.Add("STU_ID", pSTU_ID);
            oCommand.Fields.Add("STUINF_DOCNBR", pSTUINF_DOCNBR);
            oCommand.Fields.Add("STUINF_BATCHNBR", pSTUINF_BATCHNBR);
            oCommand.Fields.Add("STUINF_PAYMENTCODE", pSTUINF_PAYMENTCODE);
            if (pIMPFIL_ID != 0)
                oCommand.Fields.Add("IMPFIL_ID", pIMPFIL_ID);

            // Converts the single value returned by the query to decimal.
            return Convert.ToDecimal(oCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));
        }

        #endregion


        #region Properties
        public decimal STU_ID { get { return _STU_ID; } set { _STU_ID = value; } }
        public decimal STUINF_SEQNBR { get { return _STUINF_SEQNBR; } set { _STUINF_SEQNBR = value; } }
        public decimal IMPFIL_ID { get { return _IMPFIL_ID; } set { _IMPFIL_ID = value; } }
        public decimal STUINF_DOCNBR { get { return _STUINF_DOCNBR; } set { _STUINF_DOCNBR = value; } }
        public decimal STUINF_BATCHNBR { get { return _STUINF_BATCHNBR; } set { _STUINF_BATCHNBR = value; } }
        public string STUINF_PAYMENTCODE { get { return _STUINF_PAYMENTCODE; } set { _STUINF_PAYMENTCODE = value; } }
        public string STUINF_STATUS { get { return _STUINF_STATUS; } set { _STUINF_STATUS = value; } }
        public DateTime STUINF_REGDATE { get { return _STUINF_REGDATE; } set { _STUINF_REGDATE = value; } }
        public string STUINF_REGUSER { get { return _STUINF_REGUSER; } set { _STUINF_REGUSER = value; } }
        public string IMPFIL_NAME { get { return _IMPFIL_NAME; } set { _IMPFIL_NAME = value; } }
        #endregion
        #region SelectType Enum Class
        /// <summary>
        /// Has a single member, StudentsFinance.
        /// </summary>
        public enum SelectType
        {
            StudentsFinance
        }
        #endregion

    }
}
