/*
 * Maps a user's documents between the USERDOCUMENTS and DOCUMENTTYPES tables and an object that
 * holds one document's fields. The query text lives in constants: the private ones feed the
 * methods here, while the public CONST_ ones differ in columns, filters or ordering. Each method
 * builds a SelectCommand and adds values whose names match the >>NAME markers in its query. It
 * then runs the command on a database from DataBase.Instance.CreateDatabase().
 * GetNewCriptographicKey combines a per-user sequence value with two settings to compute a key
 * string.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using System;
using System.Collections.Generic;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// An instance carries one document row, and its properties are plain get/set pairs over the
    /// fields. The query methods neither read nor write instance state, so any instance, even an
    /// empty one, can call them.
    /// </summary>
    public sealed class UserDocuments
    {
        #region Constructors

        /// <summary>
        /// Leaves every field at its default: DT_ID is 0, the strings are null and the emission
        /// date is null.
        /// </summary>
        public UserDocuments()
        {
        }

        /// <summary>
        /// Sets only type, name and number, so the detail strings stay null. The row constructor
        /// below turns database nulls into empty strings instead.
        /// </summary>
        public UserDocuments(decimal pDT_ID,
                             string pDT_NAME,
                             string pUSRDOC_NUMBER)
        {
            DT_ID          = pDT_ID;
            USRDOC_NUMBER  = pUSRDOC_NUMBER;
            DT_NAME        = pDT_NAME;
        }

        /// <summary>
        /// Builds an instance from raw column values. An object argument of DBNull.Value becomes an
        /// empty string, or no emission date. Any other value goes through ToString, so a plain C#
        /// null throws NullReferenceException. The first three arguments are typed and never
        /// checked for DBNull, so the caller must convert them first. The arguments are positional
        /// and their order differs from QUERY_Get_Doc_With_Details' column order, so match them by
        /// name.
        /// </summary>
        public UserDocuments (decimal pDt_id,
                              string pDt_desc,
                              string usrdoc_number,
                              object usrdoc_institution,
                              object st_code,
                              object usrdoc_emissiondate,
                              object usrdoc_livro,
                              object usrdoc_complement,
                              object usrdoc_folha,
                              object usrdoc_termo,
                              object usrdoc_circ,
                              object usrdoc_city,
                              object usrdoc_subdistrict)
        {
            _DT_ID               = pDt_id;
            _DT_NAME             = pDt_desc;
            _USRDOC_NUMBER       = usrdoc_number;
            _ST_CODE             = st_code == DBNull.Value ? "" : st_code.ToString();
            _USRDOC_INSTITUTION  = usrdoc_institution == DBNull.Value ? "" : usrdoc_institution.ToString();
            _USRDOC_LIVRO        = usrdoc_livro == DBNull.Value ? "" : usrdoc_livro.ToString();
            _USRDOC_COMPLEMENT   = usrdoc_complement == DBNull.Value ? "" : usrdoc_complement.ToString();
            _USRDOC_FOLHA        = usrdoc_folha == DBNull.Value ? "" : usrdoc_folha.ToString();
            _USRDOC_TERMO        = usrdoc_termo == DBNull.Value ? "" : usrdoc_termo.ToString();
            _USRDOC_CIRC         = usrdoc_circ == DBNull.Value ? "" : usrdoc_circ.ToString();
            _USRDOC_CITY         = usrdoc_city == DBNull.Value ? "" : usrdoc_city.ToString();
            _USRDOC_SUBDISTRICT  = usrdoc_subdistrict == DBNull.Value ? "" : usrdoc_subdistrict.ToString();

            // The date is the one field kept nullable, so DBNull gives null rather than a default
            // date. Otherwise Convert.ToDateTime returns a DateTime as is, or parses a string with
            // the current culture and throws FormatException when it can't.
            if (usrdoc_emissiondate == DBNull.Value)
                _USRDOC_EMISSIONDATE = null;
            else
                _USRDOC_EMISSIONDATE = Convert.ToDateTime(usrdoc_emissiondate);
        }

        #endregion

        #region Querys

        /// <summary>
        /// Returns id and description pairs of active document types, sorted by description.
        /// </summary>
        private const string QUERY_PopulateCombo_DocumentType = @"SELECT DT_ID, DT_DESC 
                                                                  FROM DOCUMENTTYPES 
                                                                  WHERE DT_STATUS = 'A'
                                                                  ORDER BY DT_DESC";

        /// <summary>
        /// Returns type and number of each active document of the user. CONST_Get_Docs also returns
        /// the sequence number, the detail columns and the status.
        /// </summary>
        private const string QUERY_Get_Docs = @"SELECT DT_ID, 
                                                       USRDOC_NUMBER
                                                  FROM USERDOCUMENTS
			                                     WHERE USR_ID = >>USR_ID
                                                   AND USRDOC_STATUS = 'A'";

        /// <summary>
        /// If several active rows share the type, each one comes back as its own row.
        /// </summary>
        private const string QUERY_Get_Doc_Number = @"SELECT USRDOC_NUMBER 
                                                      FROM USERDOCUMENTS
			                                          WHERE USR_ID = >>USR_ID
                                                            AND DT_ID = >>DT_ID
                                                            AND USRDOC_STATUS = 'A'";

        /// <summary>
        /// Used by GetDocuments. The inner JOIN drops any document whose DT_ID has no DOCUMENTTYPES
        /// row, and rows come back in DT_PRINTPRIORITY order. CONST_Get_Doc_With_Details adds
        /// DT_DUPALLOWED but has no ORDER BY.
        /// </summary>
        private const string QUERY_Get_Doc_With_Details = @"SELECT USRD.DT_ID, USRDOC_NUMBER, DT_DESC,USRDOC_INSTITUTION,
                                                                USRDOC_EMISSIONDATE,USRDOC_LIVRO, USRDOC_FOLHA, USRDOC_CIRC,
                                                                USRDOC_TERMO, USRDOC_CITY, ST_CODE,USRDOC_SUBDISTRICT, 
                                                                USRDOC_COMPLEMENT
                                                            FROM USERDOCUMENTS USRD
                                                            JOIN DOCUMENTTYPES DT ON USRD.DT_ID = DT.DT_ID
                                                            WHERE USR_ID = >>USR_ID
                                                                AND USRDOC_STATUS = 'A'
                                                            ORDER BY DT.DT_PRINTPRIORITY";

        /// <summary>
        /// Used by DocumentExists; only whether any row comes back matters, so selecting USR_ID
        /// alone is enough.
        /// </summary>
        private const string gQueryGetUserDocumentByType = @"SELECT USRDOC.USR_ID
                                                               FROM USERDOCUMENTS USRDOC
                                                              WHERE USRDOC.USR_ID = >>USR_ID                                          
                                                                AND USRDOC.DT_ID  = >>DT_ID
                                                                AND USRDOC.USRDOC_STATUS = 'A'";

        // Constantes

        #region CONST_PopulateCombo_DocumentType

        public const string CONST_PopulateCombo_DocumentType = @"SELECT DT_ID, DT_DESC 
                                                                  FROM DOCUMENTTYPES 
                                                                  WHERE DT_STATUS = 'A'
                                                                  ORDER BY DT_DESC";

        #endregion

        #region CONST_Get_Docs

        public const string CONST_Get_Docs = @"SELECT DT_ID, 
                                                      USRDOC_NUMBER,
                                                      USRDOC_SEQNBR,
                                                      ST_CODE, 
                                                      USRDOC_EMISSIONDATE,
                                                      USRDOC_INSTITUTION,
                                                      USRDOC_LIVRO,
                                                      USRDOC_COMPLEMENT,
                                                      USRDOC_FOLHA,
                                                      USRDOC_TERMO,
                                                      USRDOC_CIRC,
                                                      USRDOC_CITY,
                                                      USRDOC_SUBDISTRICT,
                                                      USRDOC_STATUS 
                                                 FROM USERDOCUMENTS
			                                    WHERE USR_ID = >>USR_ID
                                                  AND USRDOC_STATUS = 'A'";
        #endregion

        #region CONST_Get_Doc_Number

        public const string CONST_Get_Doc_Number = @"SELECT USRDOC_NUMBER 
                                                      FROM USERDOCUMENTS
			                                          WHERE USR_ID = >>USR_ID
                                                            AND DT_ID = >>DT_ID
                                                            AND USRDOC_STATUS = 'A'";
        #endregion

        #region CONST_Get_Doc_With_Details

        public const string CONST_Get_Doc_With_Details = @"SELECT USRD.DT_ID, USRDOC_NUMBER, DT_DESC,USRDOC_INSTITUTION,
                                                                USRDOC_EMISSIONDATE,USRDOC_LIVRO, USRDOC_FOLHA, USRDOC_CIRC,
                                                                USRDOC_TERMO, USRDOC_CITY, ST_CODE,USRDOC_SUBDISTRICT, 
                                                                USRDOC_COMPLEMENT,DT_DUPALLOWED
                                                            FROM USERDOCUMENTS USRD
                                                            JOIN DOCUMENTTYPES DT ON USRD.DT_ID = DT.DT_ID
                                                            WHERE USR_ID = >>USR_ID
                                                                AND USRDOC_STATUS = 'A'";

        #endregion

        #endregion

        #region Querys Types

        /// <summary>
        /// Each member shares its name with a query pair above; nothing in this class reads the
        /// enum.
        /// </summary>
        public enum SelectType
        {
            PopulateCombo_DocumentType,
            Get_Docs,
            Get_Doc_Number,
            Get_Doc_With_Details
        }

        #endregion

        #region Variables

        private decimal _DT_ID;
        private string _DT_NAME;
        private string _USRDOC_NUMBER;
        private string _ST_CODE;
        /// <summary>
        /// Nullable, so an absent emission date stays distinct from a real one.
        /// </summary>
        private DateTime? _USRDOC_EMISSIONDATE;
        private string _USRDOC_INSTITUTION;
        private string _USRDOC_LIVRO;
        private string _USRDOC_COMPLEMENT;
        private string _USRDOC_FOLHA;
        private string _USRDOC_TERMO;
        private string _USRDOC_CIRC;
        private string _USRDOC_CITY;
        private string _USRDOC_SUBDISTRICT;

        #endregion

        #region Properties
        public decimal DT_ID
        {
            get { return _DT_ID; }
            set { _DT_ID = value; }
        }

        public string DT_NAME
        {
            get { return _DT_NAME; }
            set { _DT_NAME = value; }
        }

        public string USRDOC_NUMBER
        {
            get { return _USRDOC_NUMBER; }
            set { _USRDOC_NUMBER = value; }
        }
        public string ST_CODE
        {
            get { return _ST_CODE; }
            set { _ST_CODE = value; }
        }
        public DateTime? USRDOC_EMISSIONDATE
        {
            get { return _USRDOC_EMISSIONDATE; }
            set { _USRDOC_EMISSIONDATE = value; }
        }
        public string USRDOC_INSTITUTION
        {
            get { return _USRDOC_INSTITUTION; }
            set { _USRDOC_INSTITUTION = value; }
        }
        public string USRDOC_LIVRO
        {
            get { return _USRDOC_LIVRO; }
            set { _USRDOC_LIVRO = value; }
        }
        public string USRDOC_COMPLEMENT
        {
            get { return _USRDOC_COMPLEMENT; }
            set { _USRDOC_COMPLEMENT = value; }
        }
        public string USRDOC_FOLHA
        {
            get { return _USRDOC_FOLHA; }
            set { _USRDOC_FOLHA = value; }
        }
        public string USRDOC_TERMO
        {
            get { return _USRDOC_TERMO; }
            set { _USRDOC_TERMO = value; }
        }
        public string USRDOC_CIRC
        {
            get { return _USRDOC_CIRC; }
            set { _USRDOC_CIRC = value; }
        }
        public string USRDOC_CITY
        {
            get { return _USRDOC_CITY; }
            set { _USRDOC_CITY = value; }
        }
        public string USRDOC_SUBDISTRICT
        {
            get { return _USRDOC_SUBDISTRICT; }
            set { _USRDOC_SUBDISTRICT = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns one row per active document of the user, carrying the type description from the
        /// join.
        /// </summary>
        public DataTable GetDocuments(decimal pUSR_ID)
        {
            SelectCommand lSelectCommand = new SelectCommand(QUERY_Get_Doc_With_Details);
            // The name USR_ID matches the >>USR_ID marker in the query text.
            lSelectCommand.Fields.Add("USR_ID", pUSR_ID);

            return lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Gives true when at least one active document of that type exists; two or more matching
        /// rows still give true.
        /// </summary>
        public bool DocumentExists(decimal pUSR_ID, decimal pDT_ID)
        {
            bool lfBool = false;

            SelectCommand lSelectCommand = new SelectCommand(gQueryGetUserDocumentByType);

            lSelectCommand.Fields.Add("USR_ID", pUSR_ID);
            lSelectCommand.Fields.Add("DT_ID", pDT_ID);

            DataTable ldtDados = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

            if (ldtDados.Rows.Count > 0)
                lfBool = true;

            return lfBool;
        }        

        /// <summary>
        /// Computes a key string from the SYS_ID and ISS_ID settings, the user id and the next
        /// USRDOC_SEQNBR value for that user. Nothing is inserted here, so the sequence value is
        /// only read, not reserved.
        /// </summary>
        public string GetNewCriptographicKey(decimal pUserId)
        {
            decimal lSys_Id=0;
            decimal lIss_Id=0;
            decimal lUsrDoc_SeqNbr=0;

            try
            {
                //Recupera o #Seq
                DBItem pDBItem  = new DBItem("USR_ID", pUserId);

                // NextValue takes its filter columns as a DBItem list, and this single USR_ID item
                // limits the sequence to this user's rows. Unlike the call in UpdatePassword, no
                // transaction is passed.
                List<DBItem> lItens = new List<DBItem>();
                lItens.Add(pDBItem);

                //Next
                lUsrDoc_SeqNbr = DataBase.Max.NextValue("USERDOCUMENTS", "USRDOC_SEQNBR", lItens);


            
                //Recupera o sys_id e iss_id
                lSys_Id = Convert.ToDecimal(Settings.ReturnSPValue("SYS_ID", "GENERAL"));
                // Both settings come from the GENERAL section through Convert.ToDecimal. The key
                // call then narrows SYS_ID to ushort (0 to 65535), ISS_ID and the sequence to byte
                // (0 to 255), and the user id to int. An explicit decimal cast drops any fraction
                // and throws OverflowException outside the range, so a sequence of 256 fails
                // rather than wrapping.
                lIss_Id = Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL"));
                

                //Monta a Chave
                return CYREVIA.Mercury.DataObjects.DESCriptKeyUser.CalcKeyUser((ushort)lSys_Id, (byte)lIss_Id, (int)pUserId, (byte)lUsrDoc_SeqNbr);
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, the conversions or the key computation reaches
                // the caller.
                throw ex;
            }
        }

        #endregion
    }
}
