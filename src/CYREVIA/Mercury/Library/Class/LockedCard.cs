/*
 * Wraps a Card whose user assignment in CARDSXUSERS has not yet been received, meaning
 * CRDUSR_RECEIVERNAME is still NULL. Unlock records a receiver name and time on that assignment
 * row. UnlockWithVerifyStock can first run a stock transfer in its own transaction when the
 * ENABLECONTROLSTOCK setting is "1", and calls Unlock only when that step is valid. Static helpers
 * count unreceived cards, list job numbers and list staff HR ids for a provider, all using the
 * same active-status and NULL-receiver rules.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.Library.Class
{
	public sealed class LockedCard : CYREVIA.Mercury.Library.Base.Object
	{
        /// <summary>
        /// Cards still waiting for a receiver that belong to active users with active staff
        /// records, for one provider and one staff document number.
        /// </summary>
        public const string CONST_Get_Cards = @"SELECT C.ISS_ID, C.CD_ID, C.CRD_SNR
                                                FROM RECHARGEINFOSTAFFS RIS 
                                                    JOIN RECHARGEINFO RI 
                                                        ON RI.RI_ID = RIS.RI_ID
                                                    JOIN USERS U 
                                                        ON U.USR_ID = RI.USR_ID
                                                    JOIN CARDSXUSERS CUX 
                                                        ON CUX.USR_ID = U.USR_ID
                                                    JOIN CARDS C 
                                                        ON C.ISS_ID = CUX.ISS_ID
                                                            AND C.CD_ID = CUX.CD_ID
                                                            AND C.CRD_SNR = CUX.CRD_SNR
                                                WHERE U.USR_STATUS = 'A'
                                                    AND C.CRD_STATUS = 'A'
                                                    AND RIS.RISTF_STATUS = 'A'
                                                    AND CUX.CRDUSR_RECEIVERNAME IS NULL
                                                    AND RI.PRV_ID = >>PRV_ID
                                                    AND RIS.RISTF_DOCNBR = >>RISTF_DOCNBR";

        /// <summary>
        /// Distinct job numbers of active, unreceived assignments for one card design, limited to
        /// users with active recharge records at the provider. Rows with a NULL job number are left
        /// out.
        /// </summary>
        private const string QUERY_CARD = @"SELECT DISTINCT CRDUSR_JOBNBR FROM CARDSXUSERS
                                                WHERE USR_ID IN 
                                                (SELECT USR_ID FROM RECHARGEINFO WHERE PRV_ID = >>PRV_ID AND RI_STATUS = 'A' )
                                                AND CRDUSR_STATUS = 'A'
                                                AND CRDUSR_RECEIVERNAME IS NULL
                                                AND CD_ID = >>CD_ID
                                                AND CRDUSR_JOBNBR IS NOT NULL
                                                GROUP BY CRDUSR_JOBNBR";

        /// <summary>
        /// Counts unreceived cards for a provider and one staff HR id. The user, card and staff
        /// statuses are bound as parameters, not fixed in the text.
        /// </summary>
        private const string SELECT_COUNT_RECHARGEINFO = @"
                                              SELECT COUNT(1)
			                                        FROM
			                                        RECHARGEINFO A
                                              JOIN RECHARGEINFOSTAFFS E
                                              ON A.RI_ID = E.RI_ID
			                                        JOIN USERS B
			                                        ON A.USR_ID = B.USR_ID
			                                        JOIN CARDSXUSERS C 
			                                        ON C.USR_ID = B.USR_ID
			                                        JOIN 
			                                        CARDS D 
			                                        ON (C.ISS_ID = D.ISS_ID AND C.CD_ID = D.CD_ID AND C.CRD_SNR = D.CRD_SNR)
			                                        WHERE 
			                                        CRDUSR_RECEIVERNAME IS NULL
			                                        AND
			                                        USR_STATUS = >>USR_STATUS AND CRD_STATUS = >>CRD_STATUS 
			                                        AND A.PRV_ID = >>PRV_ID
                                              AND E.RISTF_STATUS = >>RISTF_STATUS 
                                              AND E.RISTF_HRID = >>HR_ID";

		/// <summary>
		/// The wrapped card. Code, USR_ID, the Unlock key columns and the stock-transfer serial are
		/// all read from it.
		/// </summary>
		public Card _Card;

        private string _HR_ID;
        #region Construtores
        /// <summary>
        /// Loads the card by its code, then builds this object's row from the card's ISS_ID, CD_ID
        /// and CRD_SNR, converted to decimal.
        /// </summary>
        public LockedCard(string pCode)
		{            
            _Card = new Card(pCode);
            base.BuildRow(Row, Convert.ToDecimal(_Card.Row["ISS_ID"]), Convert.ToDecimal(_Card.Row["CD_ID"]), Convert.ToDecimal(_Card.Row["CRD_SNR"]));
	    }

        public LockedCard(Decimal pIssuerID, Decimal pCardDesignID, Decimal pSerial)
        {            
            _Card = new Card(pIssuerID, pCardDesignID, pSerial);
            base.BuildRow(Row, pIssuerID, pCardDesignID, pSerial);
        }

        /// <summary>
        /// Same as the key constructor, but the card is read inside the caller's transaction.
        /// </summary>
        public LockedCard(Decimal pIssuerID, Decimal pCardDesignID, Decimal pSerial, Framework.DataBase.Transaction pTransaction)
        {
            _Card = new Card(pIssuerID, pCardDesignID, pSerial, pTransaction);
            base.BuildRow(Row, pIssuerID, pCardDesignID, pSerial);
        }

        /// <summary>
        /// Sets only the card and the HR id, with no BuildRow call. A DBNull HR id becomes an empty
        /// string.
        /// </summary>
        public LockedCard(Decimal pIssuerID, Decimal pCardDesignID, Decimal pSerial, object pHR_ID)
        {
            this._Card = new Card(pIssuerID, pCardDesignID, pSerial);
            _HR_ID = (pHR_ID == DBNull.Value ? "" : pHR_ID.ToString());
        }
        #endregion

        public void Build(Decimal pIssuerID, Decimal pCardDesignID, Decimal pSerial)
        {

        }

        public void BuildHR(Decimal pIssuerID, Decimal pCardDesignID, Decimal pSerial, object HR_ID)
        {
            
        }

        /// <summary>
        /// Returns an empty string on success and error text otherwise; it does not throw. A
        /// failure to read the setting is treated as stock control being off.
        /// </summary>
        public string UnlockWithVerifyStock(string pUpdateUser, string pReceiverName)
        {
            string parameter = string.Empty;
            string controlStock;
            Transaction tran = null;
            CYREVIA.Mercury.DataObjects.OperationResult op = new CYREVIA.Mercury.DataObjects.OperationResult();

            try
            {
                controlStock = Settings.ReturnSPValue("ENABLECONTROLSTOCK");
            }
            catch
            {
                controlStock = string.Empty;
            }

            try
            {
                if (!string.IsNullOrEmpty(controlStock) && controlStock == "1")
                {
                    tran = new Transaction(DataBase.Instance.CreateDatabase());
                    op = CYREVIA.Mercury.DataObjects.StockDo.TransferDeliveredCard(tran, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this._Card.Row["CRD_INTSNR"]), pReceiverName);
                    if (op.IsValid)
                    { 
                        // tran is set to null right after commit, so the catch below cannot try to
                        // roll back a transaction that was already committed.
                        if(tran != null)
                            tran.Commit();
                        
                        tran = null;
                    }
                    else
                    {
                        if (tran != null)
                            tran.Rollback();

                        tran = null;
                        // A stock transfer that is not valid is rolled back, and its messages
                        // become the return value.
                        parameter = op.GetFullErrorMessages();
                    }

                }

                // Unlock runs on its own connection after the commit, so if it fails the stock
                // transfer stays committed and only the exception message is returned.
                if(op.IsValid) 
                    this.Unlock(pReceiverName);

            }
            catch (Exception ex)
            {
                 if (tran != null)
                            tran.Rollback();
                
                tran = null;
                parameter = ex.Message;
            }

            return parameter;
        }

		/// <summary>
		/// Writes the given text as the receiver name and the current time as the receiver date,
		/// which takes the card out of the unreceived queries above. UnlockWithVerifyStock passes
		/// the receiver name here.
		/// </summary>
		public void Unlock(string pUpdateUser)
        {
            UpdateCommand update = new UpdateCommand("CARDSXUSERS");

            update.Fields.Add("CRDUSR_RECEIVERNAME", pUpdateUser);
            update.Fields.Add("CRDUSR_RECEIVERDATE", DateTime.Now);

            update.Condition = "WHERE USR_ID = <<USR_ID AND ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
            update.Conditions.Add("USR_ID", this.USR_ID);
            // The key is read by position: the card row's first three columns are taken as issuer,
            // design and serial, in that order.
            update.Conditions.Add("ISS_ID", this._Card.Row[0]);
            update.Conditions.Add("CD_ID", this._Card.Row[1]);
            update.Conditions.Add("CRD_SNR", this._Card.Row[2]);
            update.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Same update as Unlock, but run in the caller's transaction; committing or rolling back
        /// is left to the caller.
        /// </summary>
        public void Unlock(string pUpdateUser, Transaction pTransaction)
        {
            UpdateCommand update = new UpdateCommand("CARDSXUSERS");

            update.Fields.Add("CRDUSR_RECEIVERNAME", pUpdateUser);
            update.Fields.Add("CRDUSR_RECEIVERDATE", DateTime.Now);

            update.Condition = "WHERE USR_ID = <<USR_ID AND ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
            update.Conditions.Add("USR_ID", this.USR_ID);
            update.Conditions.Add("ISS_ID", this._Card.Row[0]);
            update.Conditions.Add("CD_ID", this._Card.Row[1]);
            update.Conditions.Add("CRD_SNR", this._Card.Row[2]);
            update.Execute(pTransaction);            
        }

        /// <summary>
        /// Distinct staff HR ids for the provider's recharge records, returned as DistinctHR_ID
        /// objects. The provider id is written into the SQL text directly.
        /// </summary>
        public static Interface.IObject[] List(decimal pPRV_ID)
        {
            try
            {
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(DistinctHR_ID), 
                    "SELECT DISTINCT(RECHARGEINFOSTAFFS.RISTF_HRID) FROM RECHARGEINFOSTAFFS WHERE RI_ID IN (SELECT RI_ID FROM RECHARGEINFO WHERE PRV_ID = " + pPRV_ID + ")");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de empresas", ex);
            }
        }

        /// <summary>
        /// The statuses are added as the char 'A'. The scalar count is converted to decimal.
        /// </summary>
        public static decimal CountNumberOfCards(decimal pPRV_ID, string pHR_ID)
        {
            SelectCommand select = new SelectCommand(SELECT_COUNT_RECHARGEINFO);

            select.Fields.Add("PRV_ID", pPRV_ID);
            select.Fields.Add("HR_ID", pHR_ID);
            select.Fields.Add("RISTF_STATUS", 'A');
            select.Fields.Add("USR_STATUS", 'A');
            select.Fields.Add("CRD_STATUS", 'A');
            System.Object scalar = select.ReturnScalar(DataBase.Instance.CreateDatabase());
            return Convert.ToDecimal(scalar);
        }

        public static DataTable GetDistinctJobNbrFromProvider(decimal pPRV_ID, decimal pCD_ID)
        {
            SelectCommand query = new SelectCommand(QUERY_CARD);
            query.Fields.Add("PRV_ID", pPRV_ID);
            query.Fields.Add("CD_ID", pCD_ID);
            return query.ReturnData(DataBase.Instance.CreateDatabase());
        }

        public string Code
        {
            get { return this._Card.Code; }
        }
        public string UserName
        {
            // Builds a new User from the card's user id on every read.
            get { return new User(this._Card.USR_ID).USR_NAME; }
        }
        public Decimal USR_ID
        {
            get { return this._Card.USR_ID; }
        }

        public string HR_ID
        {
            get { return this._HR_ID; }
        }

        public enum SelectType : int
        {
            Get_Cards = 0,
        }
	}
}
