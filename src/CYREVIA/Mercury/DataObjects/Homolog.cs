/*
 * Writes one row to the HomologDump table per Dump call, with HL_ID taken from DataBaseSequence
 * under the name HL_ID and missing pPRV_ID or pUSR_ID values stored as DBNull. The insert runs in
 * its own transaction, which is committed on success.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using CYREVIA.Framework.DataBase;
    
    /// <summary>
    /// Classe: Homolog
    /// </summary>
    public static class Homolog
    {

        public static void Dump(decimal? pPRV_ID, decimal? pUSR_ID, string pOperation, string pMessage, ConnectionInfo pInfo)
        {

            DataBase database = Instance.CreateDatabase(pInfo);
            Transaction transaction = new Transaction(database);

            try
            {
                InsertCommand command = new InsertCommand("HomologDump");

                decimal id = DataBaseSequence.GetNext(pInfo, "HL_ID");
                command.Fields.Add("HL_ID", id);

                if (pPRV_ID.HasValue)
                    command.Fields.Add("HL_PRV_ID", pPRV_ID, ItemType.Decimal);
                else
                    command.Fields.Add("HL_PRV_ID", DBNull.Value, ItemType.Decimal);

                if (pUSR_ID.HasValue)
                    command.Fields.Add("HL_USR_ID", pUSR_ID, ItemType.Decimal);
                else
                    command.Fields.Add("HL_USR_ID", DBNull.Value, ItemType.Decimal);

                command.Fields.Add("HL_OPERATION", pOperation, ItemType.String);
                command.Fields.Add("HL_MESSAGE", pMessage, ItemType.String);

                command.Execute(transaction);

                transaction.Commit();
            }
            catch
            {
                // Failures inside the try, including the sequence lookup, are rolled back and
                // swallowed, so the caller gets no sign that nothing was written.
                transaction.Rollback();
            }

        }

    }
}
