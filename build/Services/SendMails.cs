// Sends the queued mails: the jobs queue rows in SENDMAILS (status N, EMail.Add) and nothing in
// the sources sends them. Each pending row (EMail.CONST_Info) goes out through
// Message.SendMail to the SMTP server the AppSettings name (Smtp*); the try is counted with
// EMail.UpdateTries; EMail.UpdateStatus marks a sent mail S (clearing the error of an earlier try)
// and leaves a failed one pending with its error, to be tried again by the next run.
using System;
using System.Configuration;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Mail;
using CYREVIA.Mercury.Library.Class;
using Status = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.SendMails.SendMailsStatus;

namespace Services
{
    public static class SendMails
    {
        public static void Run()
        {
            string lServer = ConfigurationManager.AppSettings["SmtpServer"];
            int lPort = Convert.ToInt32(ConfigurationManager.AppSettings["SmtpPort"]);
            string lUser = ConfigurationManager.AppSettings["SmtpUserName"];
            string lPassword = ConfigurationManager.AppSettings["SmtpPassword"];
            string lEnableSsl = ConfigurationManager.AppSettings["SmtpEnableSsl"];

            DataTable lPending = new SelectCommand(EMail.CONST_Info).ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            foreach (DataRow lRow in lPending.Rows)
            {
                EMail lMail = new EMail(lRow);
                lMail.UpdateTries((lRow["SMA_NBROFRETRIES"] == DBNull.Value ? 0 : Convert.ToDecimal(lRow["SMA_NBROFRETRIES"])) + 1);
                try
                {
                    // SMA_FORMATTYPE 1 (EMail.Add(Transaction), SendMail) is an HTML body.
                    Message.SendMail(lMail.SMA_FROM, lMail.SMA_TO, string.Empty, null, lMail.SMA_SUBJECT, lMail.SMA_BODY, lServer,
                        lRow["SMA_FORMATTYPE"].ToString() == "1", lUser, lPassword, lEnableSsl, null, lPort);
                    lMail.UpdateStatus(((char)Status.Success).ToString(), null);
                    Console.WriteLine("SENDMAILS " + lMail.SMA_ID + " sent to " + lMail.SMA_TO);
                }
                catch (Exception ex)
                {
                    string lError = (ex.InnerException ?? ex).Message;
                    lMail.UpdateStatus(((char)Status.Pending).ToString(), lError.Length > 255 ? lError.Substring(0, 255) : lError);
                    Console.WriteLine("SENDMAILS " + lMail.SMA_ID + " not sent: " + lError);
                }
            }
        }
    }
}
