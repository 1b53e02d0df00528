/*
 * Deletes the CLEARINGAVOID rows that match both a PB_ID and a DLF_ID. It runs on a new database
 * from DataBase.Instance, outside any transaction, and wraps any failure in an Exception that
 * keeps the original as its inner exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using System.Data.Common;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public class ClearingAvoid 
    {
        public void Delete(int pPB_ID, int pDLF_ID)
        {
            try
            {
                // Each >>NAME marker is bound by the AddParameter call with the same name.
                SqlQuery lQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), "DELETE FROM CLEARINGAVOID WHERE PB_ID = >>PB_ID AND DLF_ID = >>DLF_ID");

                lQuery.AddParameter("PB_ID", pPB_ID);
                lQuery.AddParameter("DLF_ID", pDLF_ID);

                lQuery.ExecuteNonQuery();
            }
            catch (Exception pException)
            {
                throw new Exception("Erro ao deletar ClearingAvoid", pException);
            }
        }
    }
}
