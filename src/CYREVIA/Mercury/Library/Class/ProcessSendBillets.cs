/*
 * Turns each provider's open POS sales into a closing, and later e-mails providers a link to their
 * pending billet. ProcessBillets finds providers whose active regularity has already started. For
 * each provider whose next scheduled date is today, it gathers transactions opened since the last
 * closing and prices each one with a commission rate and an admin fee. It then writes three
 * payment detail lines, optionally inserts a billet, debits the provider account, and stores a
 * closing header with one detail row per transaction. SendBillets selects pending type-3 scheduled
 * payments whose provider has an active type-2 e-mail, queues a message for each, and marks the
 * payment as sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    public  class ProcessSendBillets
    {
        /// <summary>
        /// Selects each provider only once, even when it has several active regularity rows that
        /// started on or before the given date.
        /// </summary>
        private const string QUERYPROVIDERPOSREGULARITY = @"SELECT DISTINCT PRV_ID FROM PROVIDERPOSREGULARITY WHERE PPR_INIDATE <= >>DTAUX  AND PPR_STATUS = >>PPR_STATUS";
        private const string QUERYPROVIDERSSTOREXPOS = @"SELECT PRVSPD_COMISSION, PRVSPD_ADMINTAX FROM PROVIDERSSTOREXPOS WHERE PD_CODE = >>PD_CODE ";
        /// <summary>
        /// This is the dated commission lookup, which only matches a rate whose validity range
        /// contains the sale date. QUERYPROVIDERSSTOREXPOS is the undated fallback that matches on
        /// PD_CODE alone.
        /// </summary>
        private const string QUERYTRANS = @"SELECT PRVSPD_COMISSION, PRVSPD_ADMINTAX FROM PROVIDERSSTOREXPOS WHERE PD_CODE = >>PD_CODE AND >>PTM_DATE BETWEEN PRVSPD_INITVIG AND PRVSPD_ENDVIG";
        private const string QUERYSCHEDULEDPAYMENTS = @"SELECT SCHEDULEDPAYMENTS.* FROM SCHEDULEDPAYMENTS WHERE SP_TYPE = >>SP_TYPE AND SP_STATUS = >>SP_STATUS 
                                                        AND (SELECT COUNT(1) FROM PROVIDEREMAILS 
                                                        WHERE PROVIDEREMAILS.PRV_ID = SCHEDULEDPAYMENTS.PRV_ID
                                                        AND PROVIDEREMAILS.PRVEM_STATUS = >>PRVEM_STATUS 
                                                        AND PROVIDEREMAILS.EMT_ID = >>EMT_ID) > 0"; 


        public static void ProcessBillets()
        {
            // DTAUX is today at midnight. It filters the regularity query and is the day that
            // scheduled dates are compared against.
            DateTime DTAUX = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day);
            // dtNOW is read once, so the end of the transaction window and the closing's
            // PCTM_ENDVIG are the same instant.
            DateTime dtNOW = DateTime.Now;

            SelectCommand scProviders = new SelectCommand(QUERYPROVIDERPOSREGULARITY);
            scProviders.Fields.Add("DTAUX", DTAUX, ItemType.Date);
            scProviders.Fields.Add("PPR_STATUS", "A");
            DataTable dt = scProviders.ReturnData(DataBase.Instance.CreateDatabase());

            decimal bank = Convert.ToDecimal(Settings.ReturnSPValue("BANKUSED", "VTWEB"));
            decimal cedente = Convert.ToDecimal(Settings.ReturnSPValue("CEDENTEBOLETOS", "VTWEB"));

            Bank oBank = new Bank(bank,cedente);

            foreach (DataRow drRow in dt.Rows)
            {
                DataTable dtregularity =  ProviderPOSRegularity.ReturnNextDates(Convert.ToDecimal(drRow["PRV_ID"]));

                foreach (DataRow drRegularity in dtregularity.Rows)
                {
                    DateTime dtmdate = Convert.ToDateTime(drRegularity["Day"]);

                    // The dates are compared as day strings, so the time of day is ignored. A Day
                    // value at any hour of today's date matches.
                    if (dtmdate.ToString("dd/MM/yyyy") == DTAUX.ToString("dd/MM/yyyy"))
                    {
                        DateTime dtinitdate = ProvidersStoreXPos.ReturnLastTranDate(Convert.ToDecimal(drRow["PRV_ID"]));
                        // When a provider has no previous closing, the window starts five days
                        // before the current moment.
                        if (dtinitdate == DateTime.MinValue) dtinitdate = DateTime.Now.AddDays(-5);

                        DataTable dtStoresTran = ProvidersStoreXPos.ReturnOpenedPOS(dtinitdate, dtNOW,Convert.ToDecimal(drRow["PRV_ID"]));

                        // With no open transactions, break leaves this provider's date loop.
                        // Nothing is billed, debited or closed for it on this run.
                        if (dtStoresTran.Rows.Count == 0)
                        {
                            break;
                        }
                        else
                        {
                            decimal dvalue = new decimal(0);
                            decimal ptotalvalue = new decimal(0);
                            decimal ptotaladmin = new decimal(0);
                            // iseqnbr numbers the detail rows 1, 2, 3 and so on, in the order the
                            // transactions are returned.
                            decimal iseqnbr = new decimal(1);


                            List<ProviderClosedTransdt> ListComm = new List<ProviderClosedTransdt>();
                            foreach (DataRow drTransaction in dtStoresTran.Rows)
                            {
                                DateTime dtsaledate = Convert.ToDateTime(drTransaction["ptm_date"]);

                                decimal dvalueper = new decimal(0);
                                decimal dvalueadmin = new decimal(0);

                                
                                // Any exception in the dated lookup, such as no matching row,
                                // leaves the rate at zero, which hands the work to the fallback
                                // query below.
                                try
                                {
                                    SelectCommand sdper = new SelectCommand(QUERYTRANS);
                                    sdper.Fields.Add("PD_CODE", Convert.ToDecimal(drTransaction["pd_code"]));
                                    sdper.Fields.Add("PTM_DATE", dtsaledate, ItemType.Date);

                                    sdper.ReturnData(DataBase.Instance.CreateDatabase());

                                    dvalueper = Convert.ToDecimal(sdper.ReturnDataRow(DataBase.Instance.CreateDatabase())["prvspd_comission"]);
                                    dvalueadmin = Convert.ToDecimal(sdper.ReturnDataRow(DataBase.Instance.CreateDatabase())["prvspd_admintax"]);
                                }
                                catch
                                {
                                    dvalueper = new decimal(0);
                                }




                                // The fallback runs both when the dated lookup failed and when it
                                // found a stored rate of zero. It overwrites the rate and the
                                // admin fee together.
                                if (dvalueper == new decimal(0))
                                {

                                    SelectCommand sd = new SelectCommand(QUERYPROVIDERSSTOREXPOS);
                                    sd.Fields.Add("PD_CODE", Convert.ToDecimal(drTransaction["pd_code"]));

                                    sd.ReturnData(DataBase.Instance.CreateDatabase());

                                    dvalueper = Convert.ToDecimal(sd.ReturnDataRow(DataBase.Instance.CreateDatabase())["prvspd_comission"]);
                                    dvalueadmin = Convert.ToDecimal(sd.ReturnDataRow(DataBase.Instance.CreateDatabase())["prvspd_admintax"]);
                                }

                                decimal value = Convert.ToDecimal(drTransaction["SumValue"]);
                                // The rate is a percentage of the transaction's SumValue. For
                                // example, 200 at a rate of 2.5 gives 200 * 0.025 = 5.
                                decimal comvalue = value * (dvalueper / 100);
                                // The admin fee is a flat amount per transaction and is not scaled
                                // by the sale value.
                                decimal comadmin = dvalueadmin;

                                ProviderClosedTransdt pctd = new ProviderClosedTransdt();

                                pctd.PD_CODE = Convert.ToDecimal(drTransaction["pd_code"]);
                                pctd.PTM_TRANNBR = Convert.ToDecimal(drTransaction["ptm_trannbr"]);
                                pctd.PCTD_STATUS = "A";
                                pctd.PCTD_SEQNBR = iseqnbr;
                                pctd.PCTD_REGUSER = "SEND_BILLETS";
                                pctd.PCTD_REGDATE = DateTime.Now;
                                pctd.PCTD_ADMINTAX = comadmin;
                                pctd.PCTD_AMOUNT = value;
                                pctd.PCTD_COMISSION = comvalue;

                                ListComm.Add(pctd);

                                ptotalvalue += comvalue;
                                ptotaladmin += comadmin;
                                dvalue += value;
                                iseqnbr += 1;
                             }

                            List<ScheduledPaymentsDetail> ListSpd = new List<ScheduledPaymentsDetail>();

                            
                            // The three detail lines are sales (positive), admin fees (positive)
                            // and commission (negated). With 200, 1 and 5 they sum to 200 + 1 - 5
                            // = 196, the same figure as dtotalmov.
                            ScheduledPaymentsDetail spd = new ScheduledPaymentsDetail();
                            spd.SPD_AMOUNT = dvalue;
                            spd.SPD_DESC = "Total De Vendas";
                            spd.SPD_REGDATE = DateTime.Now;
                            spd.SPD_REGUSER = "SEND_BILLETS";
                            spd.SPD_STATUS = "A";
                            ListSpd.Add(spd);

                            ScheduledPaymentsDetail spdAdmin = new ScheduledPaymentsDetail();
                            spdAdmin.SPD_AMOUNT = ptotaladmin;
                            spdAdmin.SPD_DESC = "Total Taxa Admin.";
                            spdAdmin.SPD_REGDATE = DateTime.Now;
                            spdAdmin.SPD_REGUSER = "SEND_BILLETS";
                            spdAdmin.SPD_STATUS = "A";
                            ListSpd.Add(spdAdmin);

                            ScheduledPaymentsDetail spdcom = new ScheduledPaymentsDetail();
                            spdcom.SPD_AMOUNT = ptotalvalue * (-1);
                            spdcom.SPD_DESC = "Total Comissão";
                            spdcom.SPD_REGDATE = DateTime.Now;
                            spdcom.SPD_REGUSER = "SEND_BILLETS";
                            spdcom.SPD_STATUS = "A";
                            ListSpd.Add(spdcom);

                            // This setting gives the number of days from now until the billet is
                            // due. Convert.ToInt32 throws if the value is not numeric.
                            int iqtyDays = Convert.ToInt32(Settings.ReturnSPValue("QTYDAYSVENCDEALER","DEALER"));

                            // ALLOWBILLET defaults to "0" when reading the setting throws. Any
                            // value other than "0" enables billet creation.
                            string sAllowBillet = "0";
                            try
                            {
                                sAllowBillet = Settings.ReturnSPValue("ALLOWBILLET", "DEALER");
                            }
                            catch{}

                            // billetsp_id stays 0 when no billet is inserted, and that 0 is what
                            // the closing header stores in SP_ID.
                            decimal billetsp_id = new decimal(0);

                            // The type 3 and status "P" passed here are the same values that
                            // SendBillets filters on.
                            if (sAllowBillet != "0")
                                billetsp_id = Billet.InsertBillet(oBank, new decimal(3), Convert.ToDecimal(drRow["PRV_ID"]), DateTime.Now.AddDays(iqtyDays), ListSpd, "SEND_BILLETS","P");

                            // The account is debited whether or not a billet was created.
                            RechargeProviderAccountMt pram = new RechargeProviderAccountMt(Convert.ToDecimal(drRow["PRV_ID"]));
                            // As on the slip, commission is subtracted here. For example, sales of
                            // 200, commission 5 and admin fee 1 give a debit of 196, matching the
                            // slip total.
                            decimal dtotalmov = ptotaladmin - ptotalvalue + dvalue;
                            // The amount is multiplied by 100 before the debit, so 196 is passed
                            // as 19600.
                            pram.Debit(dtotalmov * 100, "SEND_BILLETS", new decimal(4),new decimal(2),"Débito Ref. Cred");

                            // The header records the window from dtinitdate to dtNOW. That makes
                            // dtNOW the point from which ReturnLastTranDate may resume on a later
                            // run.
                            ProviderClosedTransmt pctm = new ProviderClosedTransmt();
                            pctm.PCTM_ENDVIG = dtNOW;
                            pctm.PCTM_INITVIG = dtinitdate;
                            pctm.PCTM_REGDATE = DateTime.Now;
                            pctm.PCTM_REGUSER = "SEND_BILLETS";
                            pctm.PCTM_STATUS = "A";
                            pctm.PRV_ID = Convert.ToDecimal(drRow["PRV_ID"]);
                            pctm.SP_ID = billetsp_id;
                            // The header is added before the detail rows, which copy its PCTM_ID
                            // after this call.
                            pctm.Add();

                            foreach (ProviderClosedTransdt drline in ListComm)
                            {
                                drline.PCTM_ID = pctm.PCTM_ID;
                                drline.Add();
                            }
                        }
                    }
                    else if (dtmdate > DTAUX)
                    {
                        break;
                    }
                }
            }

        }

        public static void SendBillets()
        {

            // A payment qualifies only if its provider has at least one PROVIDEREMAILS row with
            // status "A" and EMT_ID "2". Payments without such a row stay pending and are never
            // picked up here.
            SelectCommand scProviders = new SelectCommand(QUERYSCHEDULEDPAYMENTS);
            scProviders.Fields.Add("SP_TYPE", "3");
            scProviders.Fields.Add("SP_STATUS", "P");
            scProviders.Fields.Add("PRVEM_STATUS", "A");
            scProviders.Fields.Add("EMT_ID", "2");

            DataTable dt = scProviders.ReturnData(DataBase.Instance.CreateDatabase());

            foreach (DataRow ddr in dt.Rows)
            {
                decimal iprv = Convert.ToDecimal(ddr["PRV_ID"]);
                Provider oProvider = new Provider(iprv);

                // The recipient comes from the provider's PRVEM_ACCOUNT. The e-mail row that
                // qualified the payment in the query is not used for this.
                string sEmail = oProvider.PRVEM_ACCOUNT;
                // The dealer settings are read again for every payment row.
                string sSite= Settings.ReturnSPValue("URLSITEDEALER", "DEALER");
                string sTitle= Settings.ReturnSPValue("TITLEDEALER", "DEALER");
                string sBody= Settings.ReturnSPValue("BODYDEALER", "DEALER");
                string sFrom= Settings.ReturnSPValue("FROMDEALER", "DEALER");

                // The link identifies the billet by the row's sp_id and prv_id, appended to the
                // configured site URL.
                sSite = sSite + "/Seltefen/BilletPrint.aspx?SP_ID=" + ddr["sp_id"].ToString() + "&PRV_ID=" + ddr["prv_id"].ToString();
                // Every $URL$ placeholder in the configured body is replaced with the billet link.
                sBody = sBody.Replace("$URL$",sSite);

                EMail em = new EMail();
                // The id is taken from NextValue before the message fields are filled and saved.
                em.SMA_ID = em.NextValue();
                em.SMA_BODY = sBody;
                em.SMA_FROM = sFrom;
                em.SMA_SUBJECT = sTitle;
                em.SMA_BODY = sBody;
                em.SMA_TO = sEmail;
                em.Add(true);

                // Setting the status to "S" removes the payment from the "P" filter, so it is not
                // e-mailed again. If the e-mail Add throws first, the status is left at "P" and
                // the row is picked up on the next run.
                UpdateCommand UppCMD = new UpdateCommand("SCHEDULEDPAYMENTS");
                UppCMD.Fields.Add("SP_STATUS", "S");
                UppCMD.Conditions.Add("SP_ID", Convert.ToDecimal(ddr["sp_id"]));
                // The <<SP_ID placeholder refers to the SP_ID entry added to Conditions.
                UppCMD.Condition = "WHERE SP_ID = <<SP_ID ";
                UppCMD.Execute(DataBase.Instance.CreateDatabase());
            }

        }

        /// <summary>
        /// ProcessDetails pairs a decimal amount with a message string, both set in the
        /// constructor.
        /// </summary>
        private class ProcessDetails
        {
            public decimal VALUE;
            public string MESSAGE;
            public ProcessDetails(decimal value, string message)
            {
                VALUE=value; MESSAGE=message;
            }
        }

    }
}
