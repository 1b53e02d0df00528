/*
 * Holds one document type and number registered for a provider, and finds which providers hold a
 * given active document number. The public query text lists a provider's active documents, with
 * columns that match the three-argument constructor, and SelectType names that one query.
 * GetByDocument reports errors inside the OperationResult it returns instead of throwing them.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que contem todos os dados de um documento ligado a um usuario.
    /// </summary>
    public sealed class  ProviderDocuments
    {
        #region "Query .Net"

        private const string QUERY_Active_Documents_BY_PRV_ID = "SELECT PROVIDERDOCUMENTS.DT_ID, DT_DESC,PROVIDERDOCUMENTS.PRVDOC_NUMBER\r\n                                        FROM PROVIDERDOCUMENTS\r\n                                            JOIN DOCUMENTTYPES ON PROVIDERDOCUMENTS.DT_ID = DOCUMENTTYPES.DT_ID\r\n                                        WHERE PRV_ID = >>PRV_ID\r\n                                            AND PRVDOC_STATUS = 'A'";

        /// <summary>
        /// Returns only PRV_ID, one row per active PROVIDERDOCUMENTS row with that number, so the
        /// result can hold no rows or several.
        /// </summary>
        private const string QUERY_GetByDocument = "SELECT PROVIDERDOCUMENTS.PRV_ID\r\n                                                FROM PROVIDERDOCUMENTS\r\n                                                WHERE PRVDOC_NUMBER = >>PRVDOC_NUMBER\r\n                                                    AND PRVDOC_STATUS = 'A'";

        #endregion

        #region Private
        private Decimal _DT_ID;
        private string _DT_NAME;
        private string _PRVDOC_NUMBER;
        #endregion Privates

        /// <summary>
        ///   Enum do Método
        /// </summary>
        public enum SelectType
        {
            Active_Documents_BY_PRV_ID
        }

        #region Const
        /// <summary>
        /// Same text as the private QUERY_ constant; the DT_DESC column fills the value the
        /// constructor takes as DT_NAME.
        /// </summary>
        public const string CONST_Active_Documents_BY_PRV_ID = "SELECT PROVIDERDOCUMENTS.DT_ID, DT_DESC,PROVIDERDOCUMENTS.PRVDOC_NUMBER\r\n                                        FROM PROVIDERDOCUMENTS\r\n                                            JOIN DOCUMENTTYPES ON PROVIDERDOCUMENTS.DT_ID = DOCUMENTTYPES.DT_ID\r\n                                        WHERE PRV_ID = >>PRV_ID\r\n                                            AND PRVDOC_STATUS = 'A'";
        #endregion


        #region Properties

        /// <summary>
        /// Campo  DT_ID
        /// </summary>
        public Decimal DT_ID
        {
            get { return _DT_ID; }
            set
            {
                _DT_ID = value;
            }
        }

        /// <summary>
        /// Campo DT_NAME
        /// </summary>
        public String DT_NAME
        {
            get { return _DT_NAME; }
            set
            {
                _DT_NAME = value;
            }
        }

        public string PRVDOC_NUMBER
        {
            get { return _PRVDOC_NUMBER; }
            set { _PRVDOC_NUMBER = value; }
        }
        #endregion Properties


        /// <summary>
        /// Construtor vazio da Classe, usado para obter campos do select
        /// </summary>
        public ProviderDocuments()
        {
        }

        /// <summary>
        /// Construtor da Classe ProviderDocuments
        /// </summary>
        public ProviderDocuments(Decimal pDT_ID, String pDT_NAME,String pPRVDOC_NUMBER)
        {
            DT_ID = pDT_ID;
            PRVDOC_NUMBER = pPRVDOC_NUMBER;
            DT_NAME = pDT_NAME;
        }

        /// <summary>
        /// Fnção para retornar um documento pelo documento.
        /// </summary>
        public OperationResult GetByDocument(string pDocument)
        {
            // No instance state is read, so any instance, including one from the empty
            // constructor, gives the same result.
            OperationResult result = new OperationResult();

            try
            {
                SqlQuery sqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERY_GetByDocument);
                sqlQuery.AddParameter("PRVDOC_NUMBER", pDocument);

                // On success ReturnObject holds the DataTable of PRV_ID rows, which may be empty.
                result.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                // The failure is wrapped and stored rather than thrown, so callers must check
                // OperationException before reading ReturnObject.
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

    }
}
