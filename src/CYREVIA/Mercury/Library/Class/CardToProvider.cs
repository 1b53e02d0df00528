/*
 * Registers each listed user id against one provider through a single shared RechargeInfo, whose
 * PRV_ID is set once before the loop and reused by every Add call.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Globalization;
using System.Diagnostics;
using EventLog = System.Diagnostics.EventLog;

namespace CYREVIA.Mercury.Library.Class
{
    public class CardToProvider
    {
        public static void ProcessUsers(decimal pPRV_ID, List<decimal> pUsers, string pREGUSER)
        {
            RechargeInfo RechargeInfo = new RechargeInfo();

            RechargeInfo.PRV_ID = pPRV_ID;

            foreach (decimal Iss_ID in pUsers)
            {
                try
                {
                    RechargeInfo.Add(Iss_ID, pREGUSER);
                    GC.Collect();

                }
                catch (Exception Ex)
                {
                    EventLog.WriteEntry("PROCESSO INSERÇÂO", Ex.StackTrace, EventLogEntryType.Error);
                    throw new Exception("erro ao inserir usuário", Ex);

                }
            }

        }
    }
}
