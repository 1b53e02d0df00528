/*
 * Holds a provider password value and its registration date, both set only through the
 * constructor; the class itself does no database access. The two identical query strings, one
 * public and one private, read those two columns from PROVIDERSINFO for a PRV_ID.
 */
using CYREVIA.Framework.DataBase;
using System;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class ProviderPassword : Base.Object
    {
        #region Queries
        /// <summary>
        /// The selected columns, password then date, match the constructor's parameter order.
        /// </summary>
        public const string CONST_Available_Passwords = @"SELECT PRVINF_PSW, PRVINF_REGDATE
                                        FROM PROVIDERSINFO
                                        WHERE PRV_ID = >>PRV_ID";

        private const string QUERY_Available_Passwords = @"SELECT PRVINF_PSW, PRVINF_REGDATE
                                        FROM PROVIDERSINFO
                                        WHERE PRV_ID = >>PRV_ID";
        #endregion

        #region Constructors

        public ProviderPassword(string pPRVINF_PSW, DateTime pPRVINF_REGDATE)
        {
            PRVINF_PSW = pPRVINF_PSW;
            PRVINF_REGDATE = pPRVINF_REGDATE;
        }
        #endregion

        #region SelectType
        public enum SelectType
        {
            Available_Passwords
        }
        #endregion

        #region attributes
        private string _PRVINF_PSW;
        private System.DateTime _PRVINF_REGDATE;

        #endregion

        #region Properties
        public string PRVINF_PSW
        {
            get { return _PRVINF_PSW; }
            set { _PRVINF_PSW = value; }
        }

        public System.DateTime PRVINF_REGDATE
        {
            get { return _PRVINF_REGDATE; }
            set { _PRVINF_REGDATE = value; }
        }
        #endregion
    }
}
