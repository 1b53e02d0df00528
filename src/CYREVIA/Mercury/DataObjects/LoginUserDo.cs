/*
 * Carries a logged-in user's identifiers and counts as plain settable values, filled either
 * through the properties or through the two constructors, which differ only in whether USR_ID is
 * set.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Serializable so that login data can be carried across serialization boundaries such as
    /// session state.
    /// </summary>
    [Serializable()]
    public class LoginUserDo
    {
        #region Attributes

        /// <summary>
        /// With the parameterless constructor, the decimal fields start at zero and the string
        /// fields at null until a property is set.
        /// </summary>
        private decimal _loginId;
        private String _loginName;
        private decimal _TP_ID;
        /// <summary>
        /// This list is kept as a string apart from the single decimal _TP_ID, and nothing here
        /// keeps the two in agreement.
        /// </summary>
        private String _listTP_ID;
        private decimal _operatorsCount;
        private decimal _USR_ID;
        

        #endregion

        #region Properties

        public decimal LoginId
        {
            get { return _loginId; }
            set { _loginId = value; }
        }

        public String LoginName
        {
            get { return _loginName; }
            set { _loginName = value; }
        }

        public decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }

        public String ListTP_ID
        {
            get { return _listTP_ID; }
            set { _listTP_ID = value; }
        }

        public decimal OperatorsCount
        {
            get { return _operatorsCount; }
            set { _operatorsCount = value; }
        }

        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }

        #endregion

        #region Construtores

        public LoginUserDo() { }

        /// <summary>
        /// USR_ID is not set by this overload and keeps its default of zero.
        /// </summary>
        public LoginUserDo(decimal pLoginId, String pLoginName, decimal pTP_ID, decimal pOperatorsCount, String pListTP_ID)
        {
            this.LoginId = pLoginId;
            this.LoginName = pLoginName;            
            this.TP_ID = pTP_ID;            
            this.OperatorsCount = pOperatorsCount;
            this.ListTP_ID = pListTP_ID;
        }

        /// <summary>
        /// Here pUSR_ID comes before pListTP_ID, so in both overloads the string list is the last
        /// argument.
        /// </summary>
        public LoginUserDo(decimal pLoginId, String pLoginName, decimal pTP_ID, decimal pOperatorsCount, decimal pUSR_ID, String pListTP_ID)
        {
            this.LoginId = pLoginId;
            this.LoginName = pLoginName;
            this.TP_ID = pTP_ID;
            this.OperatorsCount = pOperatorsCount;
            this.USR_ID = pUSR_ID;
            this.ListTP_ID = pListTP_ID;
        }

        #endregion
    }

}
