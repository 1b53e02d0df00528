using System;
using System.Data;
using System.IO;
using System.Web.UI.HtmlControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Upload;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Fingerprint import of the ImportFinger page: saves the posted file, then stores one
    /// fingerprint template per line for the user of the card named on the line.
    /// </summary>
    [Serializable()]
    public static class UserFingerPrints
    {
        /// <summary>
        /// Saves the posted file as pFileName in pPath (a relative path is taken from the site
        /// folder). An empty file or a failed save comes back in OperationException.
        /// </summary>
        public static OperationResult UploadFile(HtmlInputFile pFile, string pPath, string pFileName)
        {
            OperationResult mOpResult = new OperationResult();
            try
            {
                string mPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pPath);
                Directory.CreateDirectory(mPath);
                FileUpload.UploadFile(pFile, Path.Combine(mPath, pFileName));
            }
            catch (Exception ex)
            {
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }

        /// <summary>
        /// The file format is not given by the code; this is the simplest one the tables imply:
        /// one record per line, "card internal serial number (CRD_INTSNR);fingerprint template in
        /// Base64", blank lines skipped. For each line the card's user is found (UserFingerPrintsQd.qUserId),
        /// the user's earlier fingerprints are set inactive, the template is inserted as the active
        /// one (registered by pUserName), and the card-user link of the application in pFilterValues
        /// (CardsXUsersXApplicationsTd APP_ID, ISS_ID, APP_ISS_ID) and its active card are flagged
        /// 'U' so the card gets updated. All lines run in one transaction: any line error
        /// ("Line n: ...", one per line) rolls the whole file back.
        /// </summary>
        public static OperationResult ProcessFile(string pPath, string pFileName, string pUserName, DataFieldCollection pFilterValues, ConnectionInfo pConnInfo)
        {
            Transaction mTransaction = null;
            OperationResult mOpResult = new OperationResult();
            try
            {
                string[] mLines = File.ReadAllLines(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pPath), pFileName));
                mTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                for (int i = 0; i < mLines.Length; i++)
                {
                    if (mLines[i].Trim().Length == 0)
                        continue;
                    string[] mFields = mLines[i].Split(';');
                    byte[] mFinger;
                    try
                    {
                        mFinger = mFields.Length == 2 ? Convert.FromBase64String(mFields[1].Trim()) : null;
                    }
                    catch (FormatException)
                    {
                        mFinger = null;
                    }
                    if (mFinger == null || mFinger.Length == 0)
                    {
                        mOpResult.AddErrorMessage(string.Format("Line {0}: invalid record", i + 1));
                        continue;
                    }
                    DataTable mUser = new SelectCommand(UserFingerPrintsQd.qUserId(mFields[0].Trim())).ReturnData(mTransaction);
                    if (mUser.Rows.Count == 0)
                    {
                        mOpResult.AddErrorMessage(string.Format("Line {0}: card {1} has no user", i + 1, mFields[0].Trim()));
                        continue;
                    }
                    DataRow mRow = mUser.Rows[0];
                    decimal mUserId = Convert.ToDecimal(mRow["USR_ID"]);

                    DataFieldCollection mValues = new DataFieldCollection();
                    mValues.Add(TableDefinitions.UserFingerPrintsTd._USR_ID, mUserId);
                    mValues.Add(TableDefinitions.UserFingerPrintsTd._USRFP_STATUS, ((char)TableDefinitions.UserFingerPrintsTd.Status.Inactive).ToString());
                    mOpResult.ChildOperationResults.Add(UserFingerPrintsDo.Update(mTransaction, mValues));

                    SelectCommand mSeq = new SelectCommand("SELECT NVL(MAX(USRFP_SEQNBR),0)+1 FROM USERFINGERPRINTS WHERE USR_ID = >>USR_ID");
                    mSeq.Fields.Add("USR_ID", mUserId);
                    decimal mSeqNbr = Convert.ToDecimal(mSeq.ReturnScalar(mTransaction));

                    InsertCommand mInsert = new InsertCommand(TableDefinitions.UserFingerPrintsTd.TableName);
                    mInsert.Fields.Add(TableDefinitions.UserFingerPrintsTd._USR_ID.Name, mUserId);
                    mInsert.Fields.Add(TableDefinitions.UserFingerPrintsTd._USRFP_SEQNBR.Name, mSeqNbr);
                    mInsert.Fields.Add(TableDefinitions.UserFingerPrintsTd._USRFP_COLLECTDATE.Name, DateTime.Now);
                    mInsert.Fields.Add(TableDefinitions.UserFingerPrintsTd._USRFP_FINGERPRINT.Name, mFinger, ItemType.Blob);
                    mInsert.Fields.Add(TableDefinitions.UserFingerPrintsTd._USRFP_STATUS.Name, ((char)TableDefinitions.UserFingerPrintsTd.Status.Active).ToString());
                    mInsert.Fields.Add(TableDefinitions.UserFingerPrintsTd._USRFP_REGDATE.Name, DateTime.Now);
                    mInsert.Fields.Add(TableDefinitions.UserFingerPrintsTd._USRFP_REGUSER.Name, pUserName);
                    mInsert.Execute(mTransaction);

                    UpdateCommand mLink = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                    mLink.Fields.Add("CRDUSRAPP_UPDATESTATUS", "U");
                    mLink.Condition = " WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR AND USR_ID = <<USR_ID AND APP_ISS_ID = <<APP_ISS_ID AND APP_ID = <<APP_ID";
                    mLink.Conditions.Add("ISS_ID", pFilterValues[TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID].DBToDecimal());
                    mLink.Conditions.Add("CD_ID", Convert.ToDecimal(mRow["CD_ID"]));
                    mLink.Conditions.Add("CRD_SNR", Convert.ToDecimal(mRow["CRD_SNR"]));
                    mLink.Conditions.Add("USR_ID", mUserId);
                    mLink.Conditions.Add("APP_ISS_ID", pFilterValues[TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID].DBToDecimal());
                    mLink.Conditions.Add("APP_ID", pFilterValues[TableDefinitions.CardsXUsersXApplicationsTd._APP_ID].DBToDecimal());
                    mLink.Execute(mTransaction);

                    UpdateCommand mCard = new UpdateCommand("CARDS");
                    mCard.Fields.Add("CRD_UPDATESTATUS", "U");
                    mCard.Condition = " WHERE CRD_STATUS = 'A' AND ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                    mCard.Conditions.Add("ISS_ID", Convert.ToDecimal(mRow["ISS_ID"]));
                    mCard.Conditions.Add("CD_ID", Convert.ToDecimal(mRow["CD_ID"]));
                    mCard.Conditions.Add("CRD_SNR", Convert.ToDecimal(mRow["CRD_SNR"]));
                    mCard.Execute(mTransaction);
                }
                if (mOpResult.IsValid)
                    mTransaction.Commit();
                else
                    mTransaction.Rollback();
            }
            catch (Exception ex)
            {
                if (mTransaction != null)
                    mTransaction.Rollback();
                mOpResult.OperationException = new SerializableException(ex);
            }
            return mOpResult;
        }
    }
}
