using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using System;
using Object = System.Object;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Summary description for ProvidersHistory.
    /// </summary>
    public sealed class ProviderHistory : Base.Object
    {
        #region Database Select Constants

        /// <summary>
        /// Consulta para retornar os dados do Histórico de um provider
        /// </summary>
        public const string CONST_Get_History = @"SELECT PRVHIS_ID, PRVHIS_INITIALTIME, PRVHIS_FINALTIME,
			                                                PRVHIS_IP
                                                    FROM PROVIDERSHISTORY WHERE PRV_ID = >>PRV_ID
                                                    ORDER BY PRVHIS_INITIALTIME DESC";

        /// <summary>
        /// Newest sessions come first because the rows are ordered by start time, descending.
        /// </summary>
        private const string QUERY_Get_History = @"SELECT PRVHIS_ID, PRVHIS_INITIALTIME, PRVHIS_FINALTIME,
			                                                PRVHIS_IP
                                                    FROM PROVIDERSHISTORY WHERE PRV_ID = >>PRV_ID
                                                    ORDER BY PRVHIS_INITIALTIME DESC";

        /// <summary>
        /// Listagem dos SelectType disponíveis para consulta na classe
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// Only a single query type is available for this class.
            /// </summary>
            Get_History
        }

        #endregion

        #region Local Variables
        /// <summary>
        /// Local declaration for property 'PRVHIS_ID'
        /// </summary>
        private String _PRVHIS_ID;

        /// <summary>
        /// Local declaration for property 'PRVHIS_INITIALTIME'
        /// </summary>
        private DateTime _PRVHIS_INITIALTIME;

        /// <summary>
        /// Local declaration for property 'PRVHIS_FINALTIME'
        /// </summary>
        private DateTime _PRVHIS_FINALTIME;

        /// <summary>
        /// Local declaration for property 'PRVHIS_IP'
        /// </summary>
        private String _PRVHIS_IP;

        #endregion Local Variables

        #region Constructor

        /// <summary>
        /// All four values are required and are set through Build, so the backing fields and the
        /// underlying row are always filled together.
        /// </summary>
        public ProviderHistory(String pPRVHIS_ID,
        DateTime pPRVHIS_INITIALTIME,
        DateTime pPRVHIS_FINALTIME,
        String pPRVHIS_IP)
        {
            this.Build(pPRVHIS_ID,
                pPRVHIS_INITIALTIME,
                pPRVHIS_FINALTIME,
                pPRVHIS_IP);
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Read-only property; its value can only change through Build.
        /// </summary>
        public String PRVHIS_ID
        {
            get { return _PRVHIS_ID; }
        }

        public DateTime PRVHIS_INITIALTIME
        {
            get { return _PRVHIS_INITIALTIME; }
        }

        public DateTime PRVHIS_FINALTIME
        {
            get { return _PRVHIS_FINALTIME; }
        }

        public String PRVHIS_IP
        {
            get { return _PRVHIS_IP; }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Method 'Build'
        /// </summary>
        /// <param name="pPRVHIS_ID">
        ///     Parameter 'PRVHIS_ID'
        /// </param>
        /// <param name="pPRVHIS_INITIALTIME">
        ///     Parameter 'PRVHIS_INITIALTIME'
        /// </param>
        /// <param name="pPRVHIS_FINALTIME">
        ///     Parameter 'PRVHIS_FINALTIME'
        /// </param>
        /// <param name="pPRVHIS_IP">
        ///     Parameter 'PRVHIS_IP'
        /// </param>
        public void Build(String pPRVHIS_ID,
        DateTime pPRVHIS_INITIALTIME,
        DateTime pPRVHIS_FINALTIME,
        String pPRVHIS_IP)
        {
            // Build sets the fields first and then copies the same values into the inherited row,
            // in the same order as the query columns. If BuildRow fails, the fields already hold
            // the new values even though the row may not.
            try
            {
                _PRVHIS_ID = pPRVHIS_ID;
                _PRVHIS_INITIALTIME = pPRVHIS_INITIALTIME;
                _PRVHIS_FINALTIME = pPRVHIS_FINALTIME;
                _PRVHIS_IP = pPRVHIS_IP;
                BuildRow(Row, new Object[]{pPRVHIS_ID,
                pPRVHIS_INITIALTIME,
                pPRVHIS_FINALTIME,
                pPRVHIS_IP});
            }
            catch (Exception eObj)
            {
                // Wraps any failure from BuildRow in a new exception, keeping the original as the
                // inner exception.
                throw new Exception("Erro ao construit um Historico de um provider", eObj);
            }
        }
        #endregion
    }
}
