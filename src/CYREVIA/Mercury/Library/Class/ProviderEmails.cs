/*
 * Holds one provider e-mail record (type id, type description and account), either from given
 * values or loaded from PROVIDEREMAILS joined with EMAILTYPES. The loading constructor binds the
 * provider id into the stored query, runs it on a new database from DataBase.Instance and copies
 * three columns of the returned row into the properties.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class ProviderEmails
    {
        #region Mounts

        public ProviderEmails(decimal pEMT_ID, string pEMT_DESC, string pPRVEM_ACCOUNT)
        {
            EMT_ID = pEMT_ID;
            EMT_DESC = pEMT_DESC;
            PRVEM_ACCOUNT = pPRVEM_ACCOUNT;
        }

        /// <summary>
        /// Loads from the database. The query only matches rows whose PRVEM_STATUS is 'A' or 'B',
        /// and PRVEM_SEQNBR is selected but not read here.
        /// </summary>
        public ProviderEmails(decimal pPRV_ID)
        {
            SelectCommand oSelect = new SelectCommand(QUERY_Active_Emails_BY_PRV_ID);
            // The name PRV_ID pairs with the >>PRV_ID placeholder in the query text.
            oSelect.Fields.Add("PRV_ID", pPRV_ID, default(ItemType));
            DataRow oDataRow = oSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            EMT_ID = Convert.ToDecimal(oDataRow["EMT_ID"]);
            EMT_DESC = oDataRow["EMT_DESC"].ToString();
            PRVEM_ACCOUNT = oDataRow["PRVEM_ACCOUNT"].ToString();
        }

        #endregion

        #region Queries

        /// <summary>
        /// Public copy of the private query text, so other code can run the same select.
        /// </summary>
        public const string CONST_Active_Emails_BY_PRV_ID = QUERY_Active_Emails_BY_PRV_ID;

        private const string QUERY_Active_Emails_BY_PRV_ID =
@"SELECT PROVIDEREMAILS.EMT_ID, EMT_DESC, PRVEM_ACCOUNT,PRVEM_SEQNBR 
                                                        FROM PROVIDEREMAILS 
                                                            JOIN EMAILTYPES ON PROVIDEREMAILS.EMT_ID = EMAILTYPES.EMT_ID 
                                                        WHERE PRV_ID = >>PRV_ID
                                                            AND PRVEM_STATUS IN ('A','B')";

        #endregion

        #region Public Properties

        public enum SelectType
        {
            Active_Emails_BY_PRV_ID
        }

        #endregion

        #region Private Fields

        private decimal _EMT_ID;
        private string _EMT_DESC;
        private string _PRVEM_ACCOUNT;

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

        public string PRVEM_ACCOUNT
        {
            get { return _PRVEM_ACCOUNT; }
            set { _PRVEM_ACCOUNT = value; }
        }

        #endregion

    }
}
