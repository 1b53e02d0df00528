/*
 * Holds a card's identifying numbers and user type, and offers static queries that first resolve a
 * user type to the table that stores that kind of user. Each static method reads UT_TYPE from
 * USERTYPES for the given UT_ID and matches it against EnumUsers to pick a table name, an id
 * column and a column prefix. It then formats those into a SQL template and runs it on a new
 * database object from Mercury.Library.DataBase.Instance.CreateDatabase(). haveCardToType and
 * haveCardToSubType count active ('A') rows in a CARDIMAGESXAPPSX table for that type, and
 * ReturnDataFromType returns the user's active rows from the type table itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;

namespace CYREVIA.Mercury.Library.Class
{
    public class CardxUserType : Mercury.Library.Base.Object
    {
        #region Declarations
        /// <summary>
        /// The &gt;&gt;UT_ID marker is filled by the value added under the name "UT_ID" to the
        /// command's Fields; the other templates bind their &gt;&gt; markers the same way.
        /// </summary>
        private const string SELECT_USERTYPES = "SELECT UT_TYPE FROM USERTYPES WHERE USERTYPES.UT_ID = >>UT_ID";
        /// <summary>
        /// {0} takes the type table name and {1} the column prefix, so STUDENTS gives table
        /// CARDIMAGESXAPPSXSTUDENTS and column CIAPPSTU_STATUS.
        /// </summary>
        private const string SELECT_COUNT_CARDIMAGESXAPPSX = "SELECT COUNT(1) FROM CARDIMAGESXAPPSX{0} WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND CIAPP{1}_STATUS = >>CIAPP_STATUS";
        /// <summary>
        /// Same as the template above, plus {2} for the type's id column, e.g. STU_ID =
        /// &gt;&gt;TYPE_ID, so the count covers one sub-type record only.
        /// </summary>
        private const string SELECT_COUNT_CARDIMAGESXAPPSX_2 = "SELECT COUNT(1) FROM CARDIMAGESXAPPSX{0} WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND {2} = >>TYPE_ID AND CIAPP{1}_STATUS = >>CIAPP_STATUS";
        /// <summary>
        /// {0} is the id column returned as ID_TYPE, {1} the type table, and {2} the status column,
        /// which ReturnDataFromType builds from the id column name.
        /// </summary>
        private const string SELECT_TABLENAME = "SELECT {0} AS ID_TYPE, UT_ID, USR_ID FROM {1} WHERE USR_ID = >>USR_ID AND {2} = >>STATUS";

        private decimal _ISS_ID;
        private decimal _CD_ID;
        private decimal _CRD_SNR;
        private InsertCardType _type;
        /// <summary>
        /// Unlike the other values this is a public field with no property; the constructors fill
        /// it from their pUSR_TYPE argument.
        /// </summary>
        public decimal UT_ID;
        private decimal _CI_ID;
        #endregion

        #region Properties
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        public decimal CD_ID
        {
            get { return _CD_ID; }
            set { _CD_ID = value; }
        }

        public decimal CRD_SNR
        {
            get { return _CRD_SNR; }
            set { _CRD_SNR = value; }
        }

        public InsertCardType type
        {
            get { return _type; }
            set { _type = value; }
        }

        List<CardApplication> _CardApplications;
        public List<CardApplication> CardApplications
        {
            get { return _CardApplications; }
            set { _CardApplications = value; }
        }

        decimal _APP_ID;
        public decimal APP_ID
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }

        decimal _USR_ID;
        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }

        /// <summary>
        /// Retorna o CardCode com a codificação completa.
        /// </summary>
        public string CardCode
        {
            // Pads ISS_ID to 2 digits, CD_ID to 2 and CRD_SNR to 8, then appends a Module11 check
            // value computed over "947" followed by those same digits; e.g. ISS_ID 1, CD_ID 2,
            // CRD_SNR 345 gives "01.02.00000345-" plus Module11 of "9470102000000345".
            get { return string.Format("{0:00}.{1:00}.{2:00000000}-{3}", _ISS_ID, _CD_ID, _CRD_SNR, Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}", _ISS_ID, _CD_ID, _CRD_SNR))); }
        }

        public decimal CI_ID
        {
            get { return _CI_ID; }
            set { _CI_ID = value; }
        }
        #endregion

        #region Construtores
        public CardxUserType()
        { }
        /// <summary>
        /// Every argument goes through Convert.ToDecimal, so null becomes 0 and a non-numeric
        /// string throws; pType is converted to decimal first and then cast to InsertCardType.
        /// </summary>
        public CardxUserType(object pISS_ID, object pCD_ID, object pCRD_SNR, object pType, object pUSR_TYPE, object pCI_ID)
        {
            this.ISS_ID = Convert.ToDecimal(pISS_ID);
            this.CD_ID = Convert.ToDecimal(pCD_ID);
            this.CRD_SNR = Convert.ToDecimal(pCRD_SNR);
            this.type = (InsertCardType)Convert.ToDecimal(pType);
            this.UT_ID = Convert.ToDecimal(pUSR_TYPE);
            this.CI_ID = Convert.ToDecimal(pCI_ID);
        }
        /// <summary>
        /// Same as the six-value constructor, but CI_ID is not set and keeps its default of 0.
        /// </summary>
        public CardxUserType(object pISS_ID, object pCD_ID, object pCRD_SNR, object pType, object pUSR_TYPE)
        {
            this.ISS_ID = Convert.ToDecimal(pISS_ID);
            this.CD_ID = Convert.ToDecimal(pCD_ID);
            this.CRD_SNR = Convert.ToDecimal(pCRD_SNR);
            this.type = (InsertCardType)Convert.ToDecimal(pType);
            this.UT_ID = Convert.ToDecimal(pUSR_TYPE);
        }
        /// <summary>
        /// Sets the same five values as the constructor above; CI_ID stays 0.
        /// </summary>
        public CardxUserType(IDbTransaction transaction, object pISS_ID, object pCD_ID, object pCRD_SNR, object pType, object pUSR_TYPE)
        {
            this.ISS_ID = Convert.ToDecimal(pISS_ID);
            this.CD_ID = Convert.ToDecimal(pCD_ID);
            this.CRD_SNR = Convert.ToDecimal(pCRD_SNR);
            this.type = (InsertCardType)Convert.ToDecimal(pType);
            this.UT_ID = Convert.ToDecimal(pUSR_TYPE);
        }
        /// <summary>
        /// Sets the same five values as the constructor above; CI_ID stays 0.
        /// </summary>
        public CardxUserType(Transaction transaction, object pISS_ID, object pCD_ID, object pCRD_SNR, object pType, object pUSR_TYPE)
        {
            this.ISS_ID = Convert.ToDecimal(pISS_ID);
            this.CD_ID = Convert.ToDecimal(pCD_ID);
            this.CRD_SNR = Convert.ToDecimal(pCRD_SNR);
            this.type = (InsertCardType)Convert.ToDecimal(pType);
            this.UT_ID = Convert.ToDecimal(pUSR_TYPE);
        }
        #endregion

        /// <summary>
        /// Returns true when the user has at least one active row for the given card image in the
        /// applications table that matches the user type's kind.
        /// </summary>
        public static bool haveCardToType(decimal pUT_ID, decimal pUSR_ID, decimal pCI_ID)
        {
            SelectCommand _sc = new SelectCommand(CardxUserType.SELECT_USERTYPES);
            _sc.Fields.Add("UT_ID", pUT_ID);

            // The type code decides which table the second query reads; a null scalar converts to
            // 0.
            decimal _UT_TYPE = Convert.ToDecimal(_sc.ReturnScalar(Mercury.Library.DataBase.Instance.CreateDatabase()));

            string TableName = string.Empty;
            string Field = string.Empty;
            string T = string.Empty;
            // ELDERLIES, HANDICAPPED, STUDENTS, PERSONNEL and SYSTEM each have their own table,
            // while INTEGRATED and STUDENTLIST both map to RECHARGEINFO; if no branch matches,
            // TableName and T stay empty and the query names CARDIMAGESXAPPSX and CIAPP_STATUS.
            if (_UT_TYPE == (decimal)EnumUsers.ELDERLIES) { TableName = "ELDERLIES"; Field = "EY_ID"; T = "EY"; }
            else if (_UT_TYPE == (decimal)EnumUsers.HANDICAPPED) { TableName = "HANDICAPPED"; Field = "HC_ID"; T = "HC"; }
            else if (_UT_TYPE == (decimal)EnumUsers.INTEGRATED) { TableName = "RECHARGEINFO"; Field = "RI_ID"; T = "RI"; }
            else if (_UT_TYPE == (decimal)EnumUsers.STUDENTLIST) { TableName = "RECHARGEINFO"; Field = "RI_ID"; T = "RI"; }
            else if (_UT_TYPE == (decimal)EnumUsers.STUDENTS) { TableName = "STUDENTS"; Field = "STU_ID"; T = "STU"; }
            else if (_UT_TYPE == (decimal)EnumUsers.PERSONNEL) { TableName = "PERSONNEL"; Field = "PRS_ID"; T = "PRS"; }
            else if (_UT_TYPE == (decimal)EnumUsers.SYSTEM) { TableName = "SYSTEMUSERS"; Field = "SU_ID"; T = "SU"; }

            _sc = new SelectCommand(string.Format(SELECT_COUNT_CARDIMAGESXAPPSX, TableName, T));
            _sc.Fields.Add("USR_ID", pUSR_ID);
            _sc.Fields.Add("CI_ID", pCI_ID);
            // Only rows whose status is the character 'A' are counted.
            _sc.Fields.Add("CIAPP_STATUS", 'A');

            decimal _Count = Convert.ToDecimal(_sc.ReturnScalar(Mercury.Library.DataBase.Instance.CreateDatabase()));
            // COUNT(1) gives the number of matching rows, so any positive count means a card
            // exists.
            if (_Count > 0) 
                return true;
            else
                return false;
        }

        /// <summary>
        /// Works like haveCardToType, but also binds pTYPE_ID to the type's id column, so only one
        /// specific sub-type record is counted.
        /// </summary>
        public static bool haveCardToSubType(decimal pUT_ID, decimal pUSR_ID, decimal pCI_ID, decimal pTYPE_ID)
        {
            SelectCommand _sc = new SelectCommand(CardxUserType.SELECT_USERTYPES);
            _sc.Fields.Add("UT_ID", pUT_ID);

            decimal _UT_TYPE = Convert.ToDecimal(_sc.ReturnScalar(Mercury.Library.DataBase.Instance.CreateDatabase()));

            string TableName = string.Empty;
            string Field = string.Empty;
            string T = string.Empty;
            // Same mapping as in haveCardToType; here Field is also used, to filter on the type's
            // id column.
            if (_UT_TYPE == (decimal)EnumUsers.ELDERLIES) { TableName = "ELDERLIES"; Field = "EY_ID"; T = "EY"; }
            else if (_UT_TYPE == (decimal)EnumUsers.HANDICAPPED) { TableName = "HANDICAPPED"; Field = "HC_ID"; T = "HC"; }
            else if (_UT_TYPE == (decimal)EnumUsers.INTEGRATED) { TableName = "RECHARGEINFO"; Field = "RI_ID"; T = "RI"; }
            else if (_UT_TYPE == (decimal)EnumUsers.STUDENTLIST) { TableName = "RECHARGEINFO"; Field = "RI_ID"; T = "RI"; }
            else if (_UT_TYPE == (decimal)EnumUsers.STUDENTS) { TableName = "STUDENTS"; Field = "STU_ID"; T = "STU"; }
            else if (_UT_TYPE == (decimal)EnumUsers.PERSONNEL) { TableName = "PERSONNEL"; Field = "PRS_ID"; T = "PRS"; }
            else if (_UT_TYPE == (decimal)EnumUsers.SYSTEM) { TableName = "SYSTEMUSERS"; Field = "SU_ID"; T = "SU"; }

            // For PERSONNEL this yields FROM CARDIMAGESXAPPSXPERSONNEL ... AND PRS_ID = >>TYPE_ID
            // AND CIAPPPRS_STATUS = >>CIAPP_STATUS.
            _sc = new SelectCommand(string.Format(SELECT_COUNT_CARDIMAGESXAPPSX_2, TableName, T, Field));
            _sc.Fields.Add("USR_ID", pUSR_ID);
            _sc.Fields.Add("CI_ID", pCI_ID);
            _sc.Fields.Add("TYPE_ID", pTYPE_ID);
            _sc.Fields.Add("CIAPP_STATUS", 'A');

            decimal _Count = Convert.ToDecimal(_sc.ReturnScalar(Mercury.Library.DataBase.Instance.CreateDatabase()));
            if (_Count > 0) 
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the user's active rows from the table for their user type, as columns ID_TYPE,
        /// UT_ID and USR_ID.
        /// </summary>
        public static DataTable ReturnDataFromType(decimal pUT_ID, decimal pUSR_ID)
        {
            SelectCommand _sc = new SelectCommand(CardxUserType.SELECT_USERTYPES);
            _sc.Fields.Add("UT_ID", pUT_ID);

            decimal _UT_TYPE = Convert.ToDecimal(_sc.ReturnScalar(Mercury.Library.DataBase.Instance.CreateDatabase()));
            string TableName = string.Empty;
            string Field = string.Empty;

            // No prefix is needed here, because the query reads the type table directly and not a
            // CARDIMAGESXAPPSX table.
            if (_UT_TYPE == (decimal)EnumUsers.ELDERLIES) { TableName = "ELDERLIES"; Field = "EY_ID"; }
            else if (_UT_TYPE == (decimal)EnumUsers.HANDICAPPED) { TableName = "HANDICAPPED"; Field = "HC_ID"; }
            else if (_UT_TYPE == (decimal)EnumUsers.INTEGRATED) { TableName = "RECHARGEINFO"; Field = "RI_ID"; }
            else if (_UT_TYPE == (decimal)EnumUsers.STUDENTLIST) { TableName = "RECHARGEINFO"; Field = "RI_ID"; }
            else if (_UT_TYPE == (decimal)EnumUsers.STUDENTS) { TableName = "STUDENTS"; Field = "STU_ID"; }
            else if (_UT_TYPE == (decimal)EnumUsers.PERSONNEL) { TableName = "PERSONNEL"; Field = "PRS_ID"; }
            else if (_UT_TYPE == (decimal)EnumUsers.SYSTEM) { TableName = "SYSTEMUSERS"; Field = "SU_ID"; }

            // Replace swaps every "ID" in the column name, so EY_ID becomes EY_STATUS and STU_ID
            // becomes STU_STATUS for the status filter.
            _sc = new SelectCommand(string.Format(SELECT_TABLENAME, Field, TableName, Field.Replace("ID", "STATUS")));
            _sc.Fields.Add("USR_ID", pUSR_ID);
            // As in the count queries, only rows whose status is 'A' are returned.
            _sc.Fields.Add("STATUS", 'A');

            return _sc.ReturnData(Mercury.Library.DataBase.Instance.CreateDatabase());
        }
    }
}
