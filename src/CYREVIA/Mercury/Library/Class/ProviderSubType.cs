/*
 * Holds one provider sub type (ID, description and owning type code) and can reassign a provider's
 * sub type. The constructor takes the type code as object, so a database value can be passed
 * straight in, with DBNull turned into an empty string. The two SELECT texts are kept as constants
 * for callers to run. UpdateType writes this instance's PRVST_ID into the provider-to-type link
 * row that matches PRVT_CODE and the given provider ID, inside a transaction it opens and finishes
 * itself.
 */
namespace CYREVIA.Mercury.Library.Class
{
    public sealed class ProviderSubType : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _PRVST_ID;
        private string _PRVST_DESC;
        private string _PRVT_CODE;

        public ProviderSubType(decimal pPRVST_ID, string pPRVST_DESC, object pPRVT_CODE)
        {
            this._PRVST_ID = pPRVST_ID;
            this._PRVST_DESC = pPRVST_DESC;
            // DBNull becomes an empty string, but a C# null is not caught and makes ToString throw
            // a NullReferenceException.
            this._PRVT_CODE = pPRVT_CODE == System.DBNull.Value ? "" : pPRVT_CODE.ToString();
        }

        public decimal PRVST_ID
        {
            get { return _PRVST_ID; }
            set { _PRVST_ID = value; }
        }
        public string PRVST_DESC
        {
            get { return _PRVST_DESC; }
            set { _PRVST_DESC = value; }
        }
        public string PRVT_CODE
        {
            get { return _PRVT_CODE; }
            set { _PRVT_CODE = value; }
        }


        public const string CONST_PopulateCombo = "SELECT PRVST_ID, PRVST_DESC" + "\r\n" +
                                                 "                                                    FROM PROVIDERSUBTYPES " + "\r\n" +
                                                 "                                                    ORDER BY PRVST_DESC";

        /// <summary>
        /// Looks up the sub type ID linked to one provider and one type code; whoever runs it must
        /// supply the &gt;&gt;PRV_ID and &gt;&gt;PRVT_CODE markers under those names.
        /// </summary>
        public const string CONST_Get_PRVST_ID_By_PROVIDER = "SELECT PROVIDERSUBTYPES.PRVST_ID" + "\r\n" +
                                                             "                                                               FROM PROVIDERSXPROVIDERTYPES" + "\r\n" +
                                                             "                                                               JOIN PROVIDERSUBTYPES " + "\r\n" +
                                                             "                                                                    ON PROVIDERSXPROVIDERTYPES.PRVST_ID = PROVIDERSUBTYPES.PRVST_ID" + "\r\n" +
                                                             "                                                               WHERE PRV_ID = >>PRV_ID" + "\r\n" +
                                                             "                                                                    AND PRVT_CODE = >>PRVT_CODE";

        public void UpdateType(decimal pPRV_ID)
        {
            Framework.DataBase.Transaction transaction = new CYREVIA.Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                Framework.DataBase.UpdateCommand xUpdateComm = new Framework.DataBase.UpdateCommand("PROVIDERSXPROVIDERTYPES");
                xUpdateComm.Fields.Add("PRVST_ID", PRVST_ID);
                // Each name after << must match a key added to Conditions below.
                xUpdateComm.Condition = " WHERE PRVT_CODE = <<PRVT_CODE AND PRV_ID = <<PRV_ID";

                // The code is trimmed before matching, so "AB  " matches rows stored as "AB"; a
                // null code throws here inside the try, so the transaction is rolled back and the
                // error wrapped like any other failure.
                xUpdateComm.Conditions.Add("PRVT_CODE", this.PRVT_CODE.Trim());
                xUpdateComm.Conditions.Add("PRV_ID", pPRV_ID);

                xUpdateComm.Execute(transaction);
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                throw new System.Exception("Erro ao atualizar o sub tipo de um provider", ex);
            }
        }
    }
}
