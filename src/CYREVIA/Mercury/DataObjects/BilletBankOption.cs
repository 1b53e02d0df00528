/*
 * Looks up bank and cedente option rows and scheduled payments, returning each outcome in an
 * OperationResult instead of throwing. Each method catches any exception and stores it in the
 * result's OperationException, which the code then checks through IsValid. The owner and settings
 * lookups both pass a bank id and a cedente id to Bank.ReturnBank and copy only the first row of
 * each answer into a table cloned from the first returned table. Missing configuration is reported
 * with fixed message keys before any bank lookup runs.
 */
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Class;


namespace CYREVIA.Mercury.DataObjects {
    public static class BilletBankOption {
        /// <summary>
        /// Passes the caller's conditions straight to ScheduledPayments.GetScheduledPayment; an
        /// exception is caught and placed on a fresh result, so callers always get a result object
        /// back.
        /// </summary>
        public static OperationResult SearchScheduledPayment(DataFieldCollection pFieldScheduled, ConnectionInfo pConnInfo)
        {
            DataTable wTableBankCA = new DataTable();
            OperationResult wOperationResult = new OperationResult();

            try { 
                wOperationResult = ScheduledPayments.GetScheduledPayment(pFieldScheduled, pConnInfo);

            }
            catch (Exception ex)
            {
                wOperationResult.OperationException = new SerializableException(ex);

            }

            return wOperationResult;
        }

        public static OperationResult SearchOwnerBankOption(ConnectionInfo pConnInfo)
        {
            DataTable wTablebank                    = new DataTable();
            DataTable wTableBankCedente             = null;

            decimal   wBankId                       = 0;
            decimal   wCedenteId                    = 0;

            DataFieldCollection wConditionFieldList = new DataFieldCollection();
            OperationResult wOperationResult        = new OperationResult();

            try
            {
                // Both ids come back through out parameters, and a value of zero is treated as not
                // configured.
                Systemowneraccount.Define_SystemOwner(out wBankId, out wCedenteId);

                if (wBankId == 0)
                    wOperationResult.OperationException = new SerializableException(new Exception("SYSTEMPARAMETER_BANKUSED_NOTDEFINED"));

                // When both ids are zero, this message replaces the bank one, so the caller sees
                // only the cedente error.
                if (wCedenteId == 0)
                    wOperationResult.OperationException = new SerializableException(new Exception("SYSTEMPARAMETER_CEDENTEBOLETOS_NOTDEFINED"));

                if (!wOperationResult.IsValid)
                    return wOperationResult;
              
                    wConditionFieldList.Clear();
                wConditionFieldList.Add(BankTd._BK_ID, wBankId);
                wConditionFieldList.Add(CedenteTd._CED_ID, wCedenteId);

                wOperationResult = Bank.ReturnBank(wConditionFieldList, pConnInfo);

                if (wOperationResult.IsValid)
                {
                    wTablebank = (DataTable)wOperationResult.ReturnObject;

                    // Clone copies the schema without rows, giving an empty table with the same
                    // columns to import into.
                    if (wTableBankCedente == null) wTableBankCedente = wTablebank.Clone();

                    if (wTablebank.Rows.Count > 0)

                        wTableBankCedente.ImportRow(wTablebank.Rows[0]);
                    else
                        wOperationResult.OperationException = new SerializableException(new Exception("CEDENTEBANK_NOTFOUND"));

                }

                // If ReturnBank failed, the table is still null here and replaces whatever
                // ReturnBank left in ReturnObject.
                wOperationResult.ReturnObject = wTableBankCedente;


            }
            catch (Exception ex)
            {
                wOperationResult.OperationException = new SerializableException(ex);

            }

            return wOperationResult;
        }

        /// <summary>
        /// Reads the BANKUSED and CEDENTEBOLETOS settings for pSpType as comma-separated lists and
        /// pairs them by position, so "1,2" and "10,20" give the lookups (1,10) and (2,20).
        /// </summary>
        public static OperationResult SearchBankOption(string pSpType, ConnectionInfo pConnInfo)
        {
            DataTable wTablebank                    = new DataTable();
            DataTable wTableBankCedente             = null;
            DataFieldCollection wConditionFieldList = new DataFieldCollection();
            OperationResult wOperationResult        = new OperationResult();

            string wBk  = string.Empty,
                   wCed = string.Empty;

            try
            {

                wBk = Settings.ReturnSPValue("BANKUSED", pSpType);

                wCed = Settings.ReturnSPValue("CEDENTEBOLETOS", pSpType);

                // Trim makes a value of only spaces count as not defined; as above, a missing
                // cedente setting overrides a missing bank message.
                if (wBk.Trim() == string.Empty)
                    wOperationResult.OperationException = new SerializableException(new Exception("SYSTEMPARAMETER_BANKUSED_NOTDEFINED"));

                if (wCed.Trim() == string.Empty)
                    wOperationResult.OperationException = new SerializableException(new Exception("SYSTEMPARAMETER_CEDENTEBOLETOS_NOTDEFINED"));

                if (wOperationResult.IsValid)
                {
                    // RemoveEmptyEntries drops blanks, so a setting of just "," passes the check
                    // but yields no entries, the loop never runs, and a valid result with a null
                    // ReturnObject is returned.
                    string[] wBanks = wBk.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    string[] wCedente = wCed.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < wBanks.Length; i++)
                    {

                        wConditionFieldList.Clear();
                        wConditionFieldList.Add(BankTd._BK_ID, wBanks[i]);
                        wConditionFieldList.Add(CedenteTd._CED_ID, wCedente[i]);

                        // Each iteration replaces the result. The loop stops at the first pair that
                        // is missing or whose lookup fails, so that error reaches the caller.
                        wOperationResult = Bank.ReturnBank(wConditionFieldList, pConnInfo);

                        if (wOperationResult.IsValid)
                        {
                            wTablebank = (DataTable)wOperationResult.ReturnObject;

                            if (wTableBankCedente == null) wTableBankCedente = wTablebank.Clone();

                            if (wTablebank.Rows.Count > 0)

                                wTableBankCedente.ImportRow(wTablebank.Rows[0]);
                            else
                                wOperationResult.OperationException = new SerializableException(new Exception("CEDENTEBANK_NOTFOUND"));

                        }

                        if (!wOperationResult.IsValid)
                            break;
                    }
                    // After a break, the table still holds the rows gathered for the earlier pairs
                    // alongside the error.
                    wOperationResult.ReturnObject = wTableBankCedente;

                }
            }
            catch (Exception ex)
            {
                wOperationResult.OperationException = new SerializableException(ex);

            }

            return wOperationResult;
        }

    }
}
