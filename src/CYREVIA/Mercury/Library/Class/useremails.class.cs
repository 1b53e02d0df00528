/*
 * Reads a user's e-mail accounts from USEREMAILS joined to EMAILTYPES, and tells whether a user
 * holds an active account of a given type. An instance carries one account's type id, type
 * description and address. EmailExists fills a SelectCommand with values named after the >>USR_ID
 * and >>EMT_ID markers and runs it on a database from DataBase.Instance.CreateDatabase(). It never
 * touches instance state.
 */
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class UserEmails
    {
        #region Querys

        /// <summary>
        /// Returns active rows only. CONST_Get_Emails also accepts status 'B' and adds USREM_SEQNBR
        /// and USREM_STATUS.
        /// </summary>
        private const string QUERY_Get_Emails = @"SELECT USEREMAILS.EMT_ID, EMT_DESC, USREM_ACCOUNT 
                                                  FROM USEREMAILS
                                                        JOIN EMAILTYPES ON USEREMAILS.EMT_ID = EMAILTYPES.EMT_ID 
                                                  WHERE USR_ID = >>USR_ID
                                                        AND USREM_STATUS = 'A'";

        /// <summary>
        /// The join adds no selected column but still filters: an account whose EMT_ID has no
        /// EMAILTYPES row is left out.
        /// </summary>
        private const string QUERY_Get_EmailsAddress = @"SELECT USREM_ACCOUNT 
                                                  FROM USEREMAILS
                                                        JOIN EMAILTYPES ON USEREMAILS.EMT_ID = EMAILTYPES.EMT_ID 
                                                  WHERE USR_ID = >>USR_ID
                                                        AND USREM_STATUS = 'A'";
        /// <summary>
        /// EmailExists only checks whether a row comes back, so USR_ID alone is selected.
        /// </summary>
        private const string gQueryGetUserEmailByType = @"SELECT USREM.USR_ID
                                                            FROM USEREMAILS USREM
                                                           WHERE USREM.USR_ID = >>USR_ID                                          
                                                             AND USREM.EMT_ID = >>EMT_ID
                                                             AND USREM.USREM_STATUS = 'A'";

        //Constantes

        #region CONST_Get_Emails

        public const string CONST_Get_Emails = @"SELECT USEREMAILS.EMT_ID, EMT_DESC,USREM_ACCOUNT,USREM_SEQNBR,USREM_STATUS   
                                                  FROM USEREMAILS
                                                        JOIN EMAILTYPES ON USEREMAILS.EMT_ID = EMAILTYPES.EMT_ID 
                                                  WHERE USR_ID = >>USR_ID
                                                        AND USREM_STATUS IN ('A','B')";
        #endregion

        #region CONST_Get_EmailsAddress

        /// <summary>
        /// Its text is the same as QUERY_Get_EmailsAddress, so the same join filtering applies.
        /// </summary>
        public const string CONST_Get_EmailsAddress = @"SELECT USREM_ACCOUNT 
                                                  FROM USEREMAILS
                                                        JOIN EMAILTYPES ON USEREMAILS.EMT_ID = EMAILTYPES.EMT_ID 
                                                  WHERE USR_ID = >>USR_ID
                                                        AND USREM_STATUS = 'A'";
        #endregion

        #region CONST_Get_Emails_SystemUsers

        /// <summary>
        /// Finds accounts through SYSTEMUSERS by SU_ID instead of USR_ID, returning type id and
        /// address of active rows.
        /// </summary>
        public const string CONST_Get_Emails_SystemUsers = @"SELECT USREM.EMT_ID, 
                                                                    USREM.USREM_ACCOUNT 
                                                               FROM USEREMAILS USREM
                                                              INNER JOIN SYSTEMUSERS SU ON USREM.USR_ID = SU.USR_ID                                                                
                                                              WHERE SU.SU_ID = >>SU_ID
                                                                AND USREM.USREM_STATUS = 'A'";
        #endregion

        #endregion

        #region Querys Types
        public enum SelectType
        {
            Get_Emails,
            Get_EmailsAddress,
        }
        #endregion

        #region Variables

        private decimal _EMT_ID;
        private string _EMT_DESC;
        private string _USREM_ACCOUNT;

        #endregion

        #region Contructor

        public UserEmails()
        {
        }

        /// <summary>
        /// Sets the three values through the properties; unlike UserDocuments there is no
        /// constructor that maps DBNull column values.
        /// </summary>
        public UserEmails(decimal pEMT_ID, string pEMT_DESC, string pUSREM_ACCOUNT)
        {
            EMT_ID = pEMT_ID;
            EMT_DESC = pEMT_DESC;
            USREM_ACCOUNT = pUSREM_ACCOUNT;
        }

        #endregion

        #region Properties

        public decimal EMT_ID
        {
            get { return _EMT_ID; }
            set { _EMT_ID = value; }
        }

        public string EMT_DESC
        {
            get { return _EMT_DESC; }
            set { _EMT_DESC = value; }
        }

        public string USREM_ACCOUNT
        {
            get { return _USREM_ACCOUNT; }
            set { _USREM_ACCOUNT = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives true when at least one active row matches user and type. Several matches still
        /// give true, and no match gives false.
        /// </summary>
        public bool EmailExists(decimal pUSR_ID, decimal pEMT_ID)
        {
            bool lfBool = false;

            SelectCommand lSelectCommand = new SelectCommand(gQueryGetUserEmailByType);

            lSelectCommand.Fields.Add("USR_ID", pUSR_ID);
            lSelectCommand.Fields.Add("EMT_ID", pEMT_ID);

            DataTable ldtDados = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

            if (ldtDados.Rows.Count > 0)
                lfBool = true;

            return lfBool;
        }
        #endregion
    }
}
