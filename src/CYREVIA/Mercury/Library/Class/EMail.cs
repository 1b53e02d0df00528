using System;
using System.Data;
using System.Diagnostics;
using System.Web.UI;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using System.Net.Mail;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// EMail is one queued row of SENDMAILS. Rows are inserted with status 'N', and the retry
	/// count, status and delivery date are updated as sending goes on.
	/// </summary>
	public sealed class EMail : CYREVIA.Mercury.Library.Base.Object
	{
		#region Elements

		/// <summary>
		/// Selects only the rows still in status 'N', which are the ones waiting to be sent.
		/// </summary>
		public const string CONST_Info = @"SELECT SMA_ID,SMA_FROM,SMA_TO,
                                                    SMA_SUBJECT, SMA_BODY, SMA_FORMATTYPE, SMA_STATUS, SMA_LASTRETRYDATE, 
                                                    SMA_NBROFRETRIES 
                                            FROM SENDMAILS
                                            WHERE 
                                                SMA_STATUS = 'N'";

		private decimal _SMA_ID;
		private string _SMA_FROM;
		private string _SMA_TO;
		private string _SMA_SUBJECT;
		private string _SMA_BODY;
		private DateTime _SMA_LASTRETRYDATE;

		/// <summary>
		/// Type of select.
		/// </summary>
		public enum SelectType
		{
			/// <summary>
			/// Generate a complete list.
			/// </summary>
			Info
		}
		#endregion

		#region Get/Sets

		/// <summary>
		/// propriety that set/get the id of the table
		/// </summary>
		public decimal SMA_ID
		{
			get { return _SMA_ID; }
			set { _SMA_ID = value; }
		}

		/// <summary>
		/// propriety that set/get the address of the user who sent the email
		/// </summary>
		public String SMA_FROM
		{
			get { return _SMA_FROM; }
			set { _SMA_FROM = value; }
		}

		/// <summary>
		/// propriety that set/get the destination mail of the email table
		/// </summary>
		public String SMA_TO
		{
			get { return _SMA_TO; }
			set { _SMA_TO = value; }
		}

		/// <summary>
		/// propriety that set/get the subject of the mail
		/// </summary>
		public String SMA_SUBJECT
		{
			get { return _SMA_SUBJECT; }
			set { _SMA_SUBJECT = value; }
		}

		/// <summary>
		/// propriety that set/get the body of the mail en the email table
		/// </summary>
		public String SMA_BODY
		{
			get { return _SMA_BODY; }
			set { _SMA_BODY = value; }
		}
		/// <summary>
		/// propriety that set/get the last retry time of the email table
		/// </summary>
		public DateTime SMA_LASTRETRYDATE
		{
			get { return _SMA_LASTRETRYDATE; }
			set { _SMA_LASTRETRYDATE = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Builds a new instance of the class Email.
		/// </summary>
        public EMail(decimal pSMA_ID, string pSMA_FROM, string pSMA_TO, string pSMA_SUBJECT, string pSMA_BODY)
        {
            this.Build(pSMA_ID, pSMA_FROM, pSMA_TO, pSMA_SUBJECT, pSMA_BODY);
        }

        /// <summary>
        /// Builds a new instance of the class Email.
        /// </summary>
        public EMail(DataRow pDRW)
        {
            // A missing text column becomes an empty string. SMA_ID has to be present, because
            // Convert.ToDecimal throws on DBNull.
            this.Build(Convert.ToDecimal(pDRW["SMA_ID"]), pDRW["SMA_FROM"] != DBNull.Value ? pDRW["SMA_FROM"].ToString() : string.Empty, pDRW["SMA_TO"] != DBNull.Value ? pDRW["SMA_TO"].ToString() : string.Empty, pDRW["SMA_SUBJECT"] != DBNull.Value ? pDRW["SMA_SUBJECT"].ToString() : string.Empty, pDRW["SMA_BODY"] != DBNull.Value ? pDRW["SMA_BODY"].ToString() : string.Empty);
        }

        public EMail()
        {
            // Não faz nada pois aqui apenas irá montar um e-mail

        }
		#endregion

		#region Alteração
		/// <summary>
		/// This method Inserts an information into TABLE SENDMAILS.
		/// </summary>
        public void Add(bool pUpper = true)
        {
            // SMA_ID is not drawn here. Call NextValue first, or the insert uses whatever SMA_ID
            // currently holds, which is 0 on a new object.
            Transaction lTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            try
            {
                InsertCommand lIC = new InsertCommand("SENDMAILS");
                lIC.Fields.Add("SMA_ID", this.SMA_ID);
                lIC.Fields.Add("SMA_FROM", this.SMA_FROM);
                lIC.Fields.Add("SMA_TO", this.SMA_TO);
                lIC.Fields.Add("SMA_SUBJECT", this.SMA_SUBJECT);
                lIC.Fields.Add("SMA_BODY", this.SMA_BODY);
                lIC.Fields.Add("SMA_STATUS", 'N');
                lIC.Fields.Add("SMA_REGDATE", DateTime.Now);
                lIC.Fields.Add("SMA_REGUSER", "VTWEB");
                // The last retry date is written only when it has been set. Otherwise the column
                // keeps its default.
                if (this.SMA_LASTRETRYDATE > DateTime.MinValue) lIC.Fields.Add("SMA_LASTRETRYDATE", this.SMA_LASTRETRYDATE);
                // pUpper is passed straight to Execute and changes how it writes the values.
                lIC.Execute(lTransaction, pUpper);
                lTransaction.Commit();

            }
            catch (System.Exception exception)
            {
                lTransaction.Rollback();
                // Creating an event source needs administrative rights. If it fails, logging is
                // skipped and the rethrow below still happens.
                try
                {
                    if (!EventLog.SourceExists("VTWeb"))
                        EventLog.CreateEventSource("VTWeb", "Application");

                    EventLog.WriteEntry("VTWeb", exception.Message, EventLogEntryType.Error);
                }
                catch (System.Exception)
                {
                }

                // The rethrown exception carries no inner exception, so the original cause is
                // recorded only in the event log.
                throw (new System.Exception("Erro ao inserir um email"));
            }
        }



        /// <summary>
        /// This method is used to verify a domain of a mail
        /// </summary>
        /// <param name="pEmail"></param>
        /// <returns></returns>
        public bool ValidateDomain(string pEmail)
        {
            bool errado = false;
            string host = string.Empty;
            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
            try
            {
                // Everything after the first '@' is taken as the host. With no '@', IndexOf
                // returns -1 and the whole string is pinged.
                host = pEmail.Substring(pEmail.IndexOf('@') + 1); //Retira o dominio do e-mail

                // In spite of its name, errado is true when the ping succeeds, and the method
                // returns true for a domain that answers.
                if (ping.Send(host).Status == System.Net.NetworkInformation.IPStatus.Success) //Verifica se consegue dar o ping nesse dominio
                    errado = true;
                else
                    errado = false;
            }
            catch (System.Exception)
            {
                errado = false;
            }

            if (!errado)
            {
                try
                {
                    if (ping.Send("www." + host).Status == System.Net.NetworkInformation.IPStatus.Success) //Verifica se com o www é possivel 
                        errado = true;
                    else
                        errado = false;
                }
                catch (System.Exception)
                {

                    errado = false;
                }
            }
            // A host that blocks ICMP returns false, even if it accepts mail.
            return errado;


        }

		/// <summary>
		/// This method is used to add a new email on the database
		/// with some changes in the where
		/// </summary>
		/// <param name="pTransaction"></param>
        public void Add(Transaction pTransaction)
        {
            // lErro has the same meaning as in Elderly.Add. The method commits only a transaction
            // it opened itself, and it rolls back even one the caller passed in.
            bool lErro = true;

          
            if (pTransaction == null)
            {
                pTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                lErro = false;
            }

            try
            {
                InsertCommand lIC = new InsertCommand("SENDMAILS");
                lIC.Fields.Add("SMA_ID", this.SMA_ID);
                lIC.Fields.Add("SMA_FROM", this.SMA_FROM);
                lIC.Fields.Add("SMA_TO", this.SMA_TO);
                lIC.Fields.Add("SMA_SUBJECT", this.SMA_SUBJECT);
                lIC.Fields.Add("SMA_BODY", this.SMA_BODY);
                // Unlike Add(bool), this overload always sets SMA_FORMATTYPE to "1" and does not
                // pass the pUpper flag.
                lIC.Fields.Add("SMA_FORMATTYPE", "1");
                lIC.Fields.Add("SMA_STATUS", 'N');
                lIC.Fields.Add("SMA_REGDATE", DateTime.Now);
                lIC.Fields.Add("SMA_REGUSER", "VTWEB");
                if (this.SMA_LASTRETRYDATE > DateTime.MinValue) lIC.Fields.Add("SMA_LASTRETRYDATE", this.SMA_LASTRETRYDATE);
                lIC.Execute(pTransaction);
                if (!lErro)
                {
                    pTransaction.Commit();
                }

            }

            catch (System.Exception exception)
            {
                pTransaction.Rollback();
                throw (new System.Exception("Erro ao inserir um email", exception));
            }
        }

		/// <summary>
		/// Sets the next value of the primary key of the identity column
		/// </summary>
		/// <returns></returns>
		public decimal NextValue()
		{
			try
			{
				// Assigns the key to this object as well as returning it, so one call is enough
				// before Add.
				this.SMA_ID = CYREVIA.Mercury.Library.DataBase.Sequence.NextValue("SMA_ID");
				return this.SMA_ID;
			}
			catch(System.Exception e)
			{
				throw new System.Exception("Erro ao definir um próximo valor a sequence SMA_ID", e);
			}
		}

		/// <summary>
		/// Method to update the information of an email on the database.
		/// </summary>
		/// <param name="pSTATUS"></param>
		public void ChangeStatus(string pSTATUS)
		{
			Transaction lTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			try
			{

				UpdateCommand lUC = new UpdateCommand("SENDMAILS");
				lUC.Fields.Add("SMA_STATUS", pSTATUS);
				// SMA_DELIVERYDATE is stamped with the current time on every status change, not
				// just on successful delivery.
				lUC.Fields.Add("SMA_DELIVERYDATE", DateTime.Now);
				lUC.Condition = "WHERE SMA_ID = <<SMA_ID";
				lUC.Conditions.Add("SMA_ID", this.SMA_ID);
				lUC.Execute(lTransaction);
				lTransaction.Commit();

			}
			catch(System.Exception e)
			{
				lTransaction.Rollback();
				throw new System.Exception("Erro ao atualizar a tabela de emails", e);
			}
		}

		/// <summary>
		/// Method to update the information of an email on the database.
		/// </summary>
		/// <param name="pSTATUS"></param>
		public void UpdateStatus(string pSTATUS, string pSMA_ERROR)
		{
			Transaction lTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			try
			{

				UpdateCommand lUC = new UpdateCommand("SENDMAILS");
				lUC.Fields.Add("SMA_STATUS", pSTATUS);
				lUC.Fields.Add("SMA_ERROR", pSMA_ERROR);
				lUC.Fields.Add("SMA_DELIVERYDATE", DateTime.Now);
				lUC.Condition = "WHERE SMA_ID = <<SMA_ID";
				lUC.Conditions.Add("SMA_ID", this.SMA_ID);
				lUC.Execute(lTransaction);
				lTransaction.Commit();

			}
			catch (System.Exception e)
			{
				lTransaction.Rollback();
				throw new System.Exception("Erro ao atualizar a tabela de emails", e);
			}
		}

		/// <summary>
		/// Method to update the information of an email on the database.
		/// </summary>
		/// <param name="pNumberTries"></param>
		public void UpdateTries(decimal pNumberTries)
		{
			Transaction lTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			try
			{
				UpdateCommand lUC = new UpdateCommand("SENDMAILS");
				// The caller supplies the new total count, because this method does not increment
				// it. The last retry date is set to now.
				lUC.Fields.Add("SMA_NBROFRETRIES", pNumberTries);
				lUC.Fields.Add("SMA_LASTRETRYDATE", DateTime.Now);
				lUC.Condition = "WHERE SMA_ID = <<SMA_ID";
				lUC.Conditions.Add("SMA_ID", this.SMA_ID);
				lUC.Execute(lTransaction);
				lTransaction.Commit();

			}
			catch(System.Exception e)
			{
				lTransaction.Rollback();
				throw new System.Exception("Erro ao atualizar a tabela de emails", e);
			}
		}

		/// <summary>
		/// Method to fill all the proprieties of an object email.
		/// </summary>
		/// <param name="pSMA_ID"></param>
		/// <param name="pSMA_FROM"></param>
		/// <param name="pSMA_TO"></param>
        public void Build(decimal pSMA_ID, string pSMA_FROM, string pSMA_TO, string pSMA_SUBJECT, string pSMA_BODY)
        {
            this.SMA_ID = pSMA_ID;
            this.SMA_FROM = pSMA_FROM;
            this.SMA_TO = pSMA_TO;
            this.SMA_SUBJECT = pSMA_SUBJECT;
            this.SMA_BODY = pSMA_BODY;
            // Row has to be set before this point, because BuildRow is handed the existing
            // this.Row.
            this.BuildRow(this.Row, pSMA_ID, pSMA_FROM, pSMA_TO, pSMA_SUBJECT, pSMA_BODY);
        }

		#endregion

	}
}
