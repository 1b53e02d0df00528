namespace CYREVIA.Mercury.Library.Class
{
	using System;
	using System.Data;
	using CYREVIA.Framework.DataBase;
	using CYREVIA.Mercury.Library.Collections;
	using CYREVIA.Mercury.Library.Attributes;
	using CYREVIA.Mercury.Library.Interface;
    
	/// <summary>
	/// Class OrderItem
	/// </summary>
	[Serializable] 
    public sealed class OrderItem	: Base.Object
	{
		/// <summary>
		/// Campo da classe que representa o provedor (Empresa) que a ordem pertence
		/// </summary>
		private Provider Provider;

		/// <summary>
		/// Campo da classe que representa o relacionamento com a recarga da ordem
		/// </summary>
		private RechargeInfo user;
		private RechargeInfo userWithApp;

		/// <summary>
		/// Campo de Informação para Transacao
		/// </summary>
		private decimal transacionID;

		/// <summary>
		/// Campo de Informação para Transacao
		/// </summary>
		private decimal RomSequenceID;
		// Campo que representa a ocorrrencia da transacao

		/// <summary>
		/// Campo de Informação para ROD_SEQNBR
		/// </summary>
		private decimal RodSequenceID;

		/// <summary>
		/// Campo de Informação para ROD_AMOUNT
		/// </summary>
		private decimal _ROD_AMOUNT;

		/// <summary>
		/// Campo de Informação para ROD_CREDITS
		/// </summary>
		private decimal _ROD_CREDITS;

		/// <summary>
		/// Campo de Informação para ROD_STATUS
		/// </summary>
		private OrderItemStatusType _ROD_STATUS;

		/// <summary>
		/// Campo de Informação para ISS_ID
		/// </summary>
		private decimal _ISS_ID;

		/// <summary>
		/// Campo de Informação para APP_ID
		/// </summary>
		private decimal _APP_ID;

		/// <summary>
		/// Campo de Informação para RI_ID
		/// </summary>
		private decimal _RI_ID;

		/// <summary>
		/// Campo de Informação para o Número do Cartão
		/// </summary>
		private string _CardCode;

		/// <summary>
		/// Id do Provedor
		/// </summary>
		private decimal ProviderID;

		private System.DateTime _DATEPRINT = System.DateTime.MinValue;

		private string _RISTF_NAME;

		private string _RISTF_DOCNBR;

		private string _RISTF_DOCNBR2;

		private decimal _ROD_TRIPQTTY;
		private decimal _ROD_TRIPVALUE;
		private decimal _RDT_ID = 0;


		/// <summary>
		/// Builds a detached item from already-loaded values; Row is filled by BuildRow from these,
		/// not read from the database.
		/// </summary>
		public OrderItem(decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR, object pRI_ID, decimal pROD_AMOUNT, decimal pROD_CREDITS, string pROD_STATUS, object pRDT_ID)
		{
			this.Build(pPRV_ID,pROM_TRANID, pROM_SEQNBR, pROD_SEQNBR, pRI_ID, pROD_AMOUNT, pROD_CREDITS, pROD_STATUS, pRDT_ID);
		}

		/// <summary>
		/// Opens its own connection, because a null transaction is passed on to the loading
		/// constructor.
		/// </summary>
		public OrderItem(decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR) : this(null, pPRV_ID, pROM_TRANID, pROM_SEQNBR, pROD_SEQNBR)
		{
			
		}

		/// <summary>
		/// Loads one item by its four-part key (provider, transaction, order sequence, item
		/// sequence); with a null transaction a new database connection is created for the read.
		/// </summary>
		public OrderItem(CYREVIA.Framework.DataBase.Transaction pTransaction, decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR)
		{
			CYREVIA.Framework.DataBase.SelectCommand sc = new CYREVIA.Framework.DataBase.SelectCommand(QUERYRECHARGEORDERDT);
			
			sc.Fields.Add("PRV_ID", pPRV_ID);
            sc.Fields.Add("ROM_TRANID", pROM_TRANID);
			sc.Fields.Add("ROM_SEQNBR", pROM_SEQNBR);
			sc.Fields.Add("ROD_SEQNBR", pROD_SEQNBR);

			if (pTransaction==null)
				this.Row = sc.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			else
				this.Row = sc.ReturnDataRow(pTransaction);

			this.ProviderID = pPRV_ID;
			this.transacionID = pROM_TRANID;
			this.RomSequenceID = pROM_SEQNBR;
			this.RodSequenceID = pROD_SEQNBR;

			// RI_ID is converted with no DBNull check here, so the row must carry a recharge id.
			// The matching RechargeInfo is then loaded at once rather than lazily.
			this.RI_ID = Convert.ToDecimal(this.Row["RI_ID"]);

			this.user = new RechargeInfo(Convert.ToDecimal(this.Row["RI_ID"]));

			this._ROD_AMOUNT = Convert.ToDecimal(this.Row["ROD_AMOUNT"]);
			this._ROD_CREDITS = Convert.ToDecimal(this.Row["ROD_CREDITS"]);
			this._ROD_STATUS = (OrderItemStatusType)Convert.ToInt32(this.Row["ROD_STATUS"]);
			// A null RDT_ID is stored as 0, so 0 means "no proposal" for callers.
			this._RDT_ID = (this.Row["RDT_ID"] != DBNull.Value ? Convert.ToDecimal(this.Row["RDT_ID"]): 0);
		}

		public OrderItem(decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR, 

							object pRI_ID, decimal pROD_AMOUNT, decimal pROD_CREDITS, string pROD_STATUS, 
							decimal pAPP_ID , decimal pAPP_ISS_ID, object pISS_ID, object pCD_ID, 
							object pCRD_SNR, object pRISTF_NAME, object pRISTF_DOCNBR, object pDATEPRINT, object pRDT_ID)
		{
			this.Build(pPRV_ID,pROM_TRANID, pROM_SEQNBR, pROD_SEQNBR, 
							pRI_ID, pROD_AMOUNT, pROD_CREDITS, pROD_STATUS, 
							pAPP_ID, pAPP_ISS_ID, pISS_ID, pCD_ID, 
							pCRD_SNR, pRISTF_NAME, pRISTF_DOCNBR, pDATEPRINT, pRDT_ID);
		}

		/// <summary>
		/// Holds only values and no key fields: ProviderID and the sequences stay 0, so the update
		/// methods would match on zero keys.
		/// </summary>
		public OrderItem(decimal RI_ID, decimal ROD_AMOUNT, decimal ROD_CREDITS, decimal APP_ID, decimal ISS_ID, string CardCode, decimal RDT_ID)
		{
			this._ROD_AMOUNT = ROD_AMOUNT;
			this._ROD_CREDITS = ROD_CREDITS;
			this._ISS_ID = ISS_ID;
			this._APP_ID = APP_ID;
			this._RI_ID = RI_ID;
			this._CardCode = CardCode;
			this._RDT_ID = RDT_ID;
		}

		public OrderItem(decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR, 
							object pRI_ID, decimal pROD_AMOUNT, decimal pROD_CREDITS, string pROD_STATUS, 
							decimal pAPP_ID , decimal pAPP_ISS_ID, object pISS_ID, object pCD_ID, 
							object pCRD_SNR, object pRISTF_NAME, object pRISTF_DOCNBR, object pDATEPRINT, object pRDT_ID, object pRISTF_DOCNBR2)
		{
			this.Build(pPRV_ID,pROM_TRANID, pROM_SEQNBR, pROD_SEQNBR, 
							pRI_ID, pROD_AMOUNT, pROD_CREDITS, pROD_STATUS, 
							pAPP_ID, pAPP_ISS_ID, pISS_ID, pCD_ID, 
							pCRD_SNR, pRISTF_NAME, pRISTF_DOCNBR, pDATEPRINT, pRDT_ID, pRISTF_DOCNBR2, 0);

		}

		/// <summary>
		/// Same as the previous overload plus a trip quantity, which is passed on so ROD_TRIPQTTY
		/// is not forced to 0.
		/// </summary>
		public OrderItem(decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR, 
							object pRI_ID, decimal pROD_AMOUNT, decimal pROD_TRIPQTTY ,decimal pROD_CREDITS, string pROD_STATUS, 
							decimal pAPP_ID , decimal pAPP_ISS_ID, object pISS_ID, object pCD_ID, 
							object pCRD_SNR, object pRISTF_NAME, object pRISTF_DOCNBR, object pDATEPRINT, object pRDT_ID, object pRISTF_DOCNBR2)
		{
			this.Build(pPRV_ID,pROM_TRANID, pROM_SEQNBR, pROD_SEQNBR, 
				pRI_ID, pROD_AMOUNT, pROD_CREDITS, pROD_STATUS, 
				pAPP_ID, pAPP_ISS_ID, pISS_ID, pCD_ID, 
				pCRD_SNR, pRISTF_NAME, pRISTF_DOCNBR, pDATEPRINT, pRDT_ID, pRISTF_DOCNBR2, pROD_TRIPQTTY);

		}

		/// <summary>
		/// Propriedade que retorna a data de impressão da credencial relacionado
		/// </summary>
		public System.DateTime DATEPRINT
		{
			get
			{
				return this._DATEPRINT;
			}
			set
			{
				this._DATEPRINT = value;
			}
		}

		/// <summary>
		/// Propriedade que retorna o Nome do Funcionario (Utilizado na Recarga)
		/// </summary>
		public string RISTF_NAME
		{
			get
			{
				return this._RISTF_NAME;
			}
			set
			{
				this._RISTF_NAME = value;
			}
		}

		/// <summary>
		/// Propriedade que retorna o Documento do Funcionario (Utilizado na Recarga)
		/// </summary>
		public string RISTF_DOCNBR
		{
			get
			{
				return this._RISTF_DOCNBR;
			}
			set
			{
				this._RISTF_DOCNBR = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa a tabela Provedor
		/// </summary>
		public Provider provider 
		{
			get
			{
				// The provider is loaded on first access from ProviderID and cached for the life
				// of the object.
				if (this.Provider==null)
					this.Provider = new Provider(this.ProviderID);

				return this.Provider;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa a tabela Recarga 
		/// </summary>
		public RechargeInfo RechargeInfo
		{
			get
            {
				// Loaded lazily with APP_ID, unless the loading constructor or the setter already
				// filled it.
				if (user == null)
                    user = new RechargeInfo(RI_ID, APP_ID);

                return user;
			}

			set
			{
				user = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa a tabela Recarga
		///  e quando não existir, retorna o recarga sem a propriedade app
		///  utilizado para ordem importação de ordem que não é "aprovada"
		/// </summary>
		public RechargeInfo RechargeInfoWithApp
		{
			get
			{
				// If loading with APP_ID throws, the fallback loads the recharge without the app,
				// so an unapproved import still gets a RechargeInfo. An exception from the
				// fallback itself is not caught.
				try
				{
					if (userWithApp == null)
						userWithApp = new RechargeInfo(RI_ID, APP_ID);
				}
				catch
				{
					userWithApp = new RechargeInfo(RI_ID);
				}

				return userWithApp;
			}

			set
			{
				userWithApp = value;
			}

		}

		/// <summary>
		/// Criação da Propriedade que representa a sequência da Ordem
		/// </summary>
		public decimal ROD_SEQNBR
		{
			get
			{
				return this.RodSequenceID;
			}

			set
			{
				this.RodSequenceID = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa as viagens da Ordem
		/// </summary>
		public decimal ROD_TRIPQTTY
		{
			get
			{
				return this._ROD_TRIPQTTY;
			}

			set
			{
				this._ROD_TRIPQTTY = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa o valor das viagens da Ordem
		/// </summary>
		public decimal ROD_TRIPVALUE
		{
			get
			{
				return this._ROD_TRIPVALUE;
			}

			set
			{
				this._ROD_TRIPVALUE = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa o valor da Ordem
		/// </summary>
		public decimal ROD_AMOUNT
		{
			get
			{
				return this._ROD_AMOUNT;
			}

			set
			{
				this._ROD_AMOUNT = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa o Id da Proposta
		/// </summary>
		public decimal RDT_ID
		{
			get
			{
				return this._RDT_ID;
			}

			set
			{
				this._RDT_ID = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa o crédito da Ordem
		/// </summary>
		public decimal ROD_CREDITS
		{
			get
			{
				return this._ROD_CREDITS;
			}

			set
			{
				this._ROD_CREDITS = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa a Emissora dos Cartões
		/// </summary>
		public decimal APP_ID
		{
			get
			{
				return this._APP_ID;
			}

			set
			{
				this._APP_ID = value;
			}
		}


		/// <summary>
		/// Criação da Propriedade que representa a Emissora de desenho dos Cartões
		/// </summary>
		public decimal ISS_ID
		{
			get
			{
				return this._ISS_ID;
			}

			set
			{
				this._ISS_ID = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa a Recarga dos Cartões
		/// </summary>
		public decimal RI_ID
		{
			get
			{
				return this._RI_ID;
			}

			set
			{
				this._RI_ID = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa o Número do Cartão
		/// </summary>
		public string CardCode
		{
			get
			{
				return this._CardCode;
			}

			set
			{
				this._CardCode = value;
			}
		}

		/// <summary>
		/// Criação da Propriedade que representa o Status da Reserva da Ordem
		/// </summary>
		public OrderItemStatusType ROD_STATUS
		{
			get
			{
				// Read-only: only the constructors and Build set it. UpdateStatus and
				// UpdateStatusItem write the database but leave this value unchanged.
				return this._ROD_STATUS;
			}
		}

		/// <summary>
		/// Propriedade que retorna o Documento do Funcionario (Utilizado na Recarga)
		/// </summary>
		public string RISTF_DOCNBR2
		{
			get
			{
				return this._RISTF_DOCNBR2;
			}
			set
			{
				this._RISTF_DOCNBR2 = value;
			}
		}
		
		/// <summary>
		/// Atualiza o Status da Ordem de forma coletiva
		/// </summary>
		public void UpdateStatus(string pStatus)
		{
			this.UpdateStatus(null, pStatus);
		}

		/// <summary>
		/// Atualiza o Status da Ordem de forma coletiva
		/// </summary>
		public void UpdateStatus(CYREVIA.Framework.DataBase.Transaction pTransaction, string pStatus)
		{
			CYREVIA.Framework.DataBase.UpdateCommand uc = new CYREVIA.Framework.DataBase.UpdateCommand("RECHARGEORDERDT");
			uc.Fields.Add("ROD_STATUS", pStatus);
			// The condition uses "<<" and a string value, while the per-item methods use ">>" and
			// decimals.
			uc.Condition = "WHERE PRV_ID = <<PRV_ID";
			uc.Conditions.Add("PRV_ID", this.ProviderID.ToString());

			if (pTransaction==null)
				uc.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			else
				uc.Execute(pTransaction);
		}

		/// <summary>
		/// Atualiza o Status da Ordem Individualmente
		/// </summary>
		/// <param name="pStatus"></param>
		public void UpdateStatusItem(string pStatus)
		{
			this.UpdateStatusItem(null, pStatus);
		}

		/// <summary>
		/// Atualiza o Status da Ordem Individualmente
		/// </summary>
		/// <param name="pTransaction"></param>
		/// <param name="pStatus"></param>
		public void UpdateStatusItem(CYREVIA.Framework.DataBase.Transaction pTransaction, string pStatus)
		{
			CYREVIA.Framework.DataBase.UpdateCommand uc = new CYREVIA.Framework.DataBase.UpdateCommand("RECHARGEORDERDT");
			uc.Fields.Add("ROD_STATUS", pStatus);
			uc.Condition = "WHERE PRV_ID     = >>PRV_ID  " +
							" AND ROM_TRANID = >>ROM_TRANID " +
							" AND ROM_SEQNBR = >>ROM_SEQNBR " +
							" AND ROD_SEQNBR = >>ROD_SEQNBR";
			uc.Conditions.Add("PRV_ID", this.ProviderID);
			uc.Conditions.Add("ROM_TRANID", this.transacionID);
			uc.Conditions.Add("ROM_SEQNBR", this.RomSequenceID);
			uc.Conditions.Add("ROD_SEQNBR", this.RodSequenceID);

			if (pTransaction==null)
				uc.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			else
				uc.Execute(pTransaction);
		}

		
		/// <summary>
		/// Atualiza o Número da Credencial relacionada a Ordem
		/// </summary>
		/// <param name="pCard"></param>
		public void UpdateCard(Card pCard)
		{
			this.UpdateCard(null, pCard);
		}


		/// <summary>
		/// Atualiza o Número da Credencial relacionada a Ordem
		/// </summary>
		/// <param name="pCard"></param>
		public void UpdateCard(CYREVIA.Framework.DataBase.Transaction pTransaction, Card pCard)
		{
			// pCard.Design and pCard.Issuer must be non-null; the card's design, issuer and serial
			// are written to this item.
			this.UpdateCard(pTransaction, pCard.Design.CD_ID, pCard.Issuer.ISS_ID, pCard.CRD_SNR);
		}

		/// <summary>
		/// Atualiza o Número da Credencial relacionada a Ordem
		/// </summary>
		public void UpdateCard(CYREVIA.Framework.DataBase.Transaction pTransaction, decimal pCD_ID, decimal pISS_ID, decimal pCRD_SNR)
		{
			CYREVIA.Framework.DataBase.UpdateCommand uc = new CYREVIA.Framework.DataBase.UpdateCommand("RECHARGEORDERDT");
			uc.Fields.Add("ISS_ID", pISS_ID);
			uc.Fields.Add("CD_ID", pCD_ID);
			uc.Fields.Add("CRD_SNR", pCRD_SNR);
			uc.Condition = " WHERE PRV_ID = >>PRV_ID AND ROM_TRANID = >>ROM_TRANID AND "
						   + " ROM_SEQNBR = >>ROM_SEQNBR AND "
						   + " ROD_SEQNBR = >>ROD_SEQNBR";
			uc.Conditions.Add("PRV_ID", this.ProviderID);
			uc.Conditions.Add("ROM_TRANID", this.transacionID);
			uc.Conditions.Add("ROM_SEQNBR", this.RomSequenceID);
			uc.Conditions.Add("ROD_SEQNBR", this.RodSequenceID);

			if (pTransaction==null)
				uc.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			else
				uc.Execute(pTransaction);
		}

		/// <summary>
		/// Atualiza o Número da Credencial relacionada a Ordem
		/// </summary>
		public void UpdateCard(CYREVIA.Framework.DataBase.Transaction pTran, decimal pCD_ID, decimal pISS_ID, decimal pCRD_SNR, decimal pRI_ID)
		{
			CYREVIA.Framework.DataBase.UpdateCommand uc = new CYREVIA.Framework.DataBase.UpdateCommand("RECHARGEORDERDT");
			uc.Fields.Add("ISS_ID", pISS_ID);
			uc.Fields.Add("CD_ID", pCD_ID);
			uc.Fields.Add("CRD_SNR", pCRD_SNR);
			uc.Condition = "WHERE PRV_ID = >>PRV_ID AND ROM_TRANID = >>ROM_TRANID AND ROM_SEQNBR = >>ROM_SEQNBR AND ROD_SEQNBR = >>ROD_SEQNBR AND RI_ID = >>RI_ID"; 
						  
			uc.Conditions.Add("PRV_ID", this.ProviderID.ToString());
			uc.Conditions.Add("ROM_TRANID", this.transacionID);
			uc.Conditions.Add("ROM_SEQNBR", this.RomSequenceID);
			
			uc.Conditions.Add("ROD_SEQNBR", this.RodSequenceID.ToString());
			uc.Conditions.Add("RI_ID", pRI_ID);

			if (pTran==null)
				uc.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			else
				uc.Execute(pTran);

		}

		private const string QUERYRECHARGEORDERDT = "SELECT PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, RI_ID, ROD_AMOUNT, ROD_CREDITS,ROD_STATUS,RDT_ID FROM RECHARGEORDERDT \r\n" +
												 "\t\t\t\t\t\t\t\t\t\tWHERE PRV_ID    = >>PRV_ID\r\n" +
												 "\t\t\t\t\t\t\t\t\t\t AND ROM_TRANID = >>ROM_TRANID\r\n" +
												 "\t\t\t\t\t\t\t\t\t\t AND ROM_SEQNBR = >>ROM_SEQNBR\r\n" +
												 "\t\t\t\t\t\t\t\t\t\t AND ROD_SEQNBR = >>ROD_SEQNBR";
		/// <summary>
		/// Looks up RI_ID without PRV_ID, so the transaction and sequence numbers alone are taken
		/// to identify the item.
		/// </summary>
		private const string QUERYORDERITEMRIID = "SELECT RI_ID FROM RECHARGEORDERDT WHERE ROM_TRANID = >>ROM_TRANID AND ROM_SEQNBR = >>ROM_SEQNBR AND ROD_SEQNBR = >>ROD_SEQNBR";

		/// <summary>
		/// Fills key and value fields from values already loaded. It requires pRI_ID to be
		/// non-null, since only DBNull is checked for.
		/// </summary>
		public void Build(decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR, 

						   object pRI_ID, decimal pROD_AMOUNT, decimal pROD_CREDITS, string pROD_STATUS, object pRDT_ID) 
		{
			this.ProviderID = pPRV_ID;
			this.transacionID = pROM_TRANID;
			this.RomSequenceID = pROM_SEQNBR;
			this.RodSequenceID = pROD_SEQNBR;
			
			this.ROD_AMOUNT = pROD_AMOUNT;
			this.ROD_CREDITS = pROD_CREDITS;

			// A null or empty status leaves the enum at its default value.
			if (!string.IsNullOrEmpty(pROD_STATUS))
				this._ROD_STATUS = (OrderItemStatusType)Convert.ToInt32(pROD_STATUS);
			
			if(pRI_ID != DBNull.Value)
				this.RI_ID = Convert.ToDecimal(pRI_ID);
			else
				this.RI_ID = 0;

			// With a null recharge id, the id is looked up from the database on a new connection
			// outside any caller transaction. If that lookup fails, the exception is swallowed and
			// RI_ID stays 0.
			if(pRI_ID == DBNull.Value)
			{
				try
				{
					CYREVIA.Framework.DataBase.SelectCommand sc = new CYREVIA.Framework.DataBase.SelectCommand(OrderItem.QUERYORDERITEMRIID);
					sc.Fields.Add("ROM_TRANID", pROM_TRANID);
					sc.Fields.Add("ROM_SEQNBR", pROM_SEQNBR);
					sc.Fields.Add("ROD_SEQNBR", pROD_SEQNBR);

					this.RI_ID = Convert.ToDecimal(sc.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
				}
				catch{}
			}

			// BuildRow gets the original pRI_ID, so the row keeps DBNull even when the lookup
			// above found an id.
			this.BuildRow(this.Row, pPRV_ID,pROM_TRANID, pROM_SEQNBR, pROD_SEQNBR, 
							pRI_ID, pROD_AMOUNT, pROD_CREDITS, pROD_STATUS);
		}

		public void Build(decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR, 
							object pRI_ID, decimal pROD_AMOUNT, decimal pROD_CREDITS, string pROD_STATUS, 
							decimal pAPP_ID , decimal pAPP_ISS_ID, object pISS_ID, object pCD_ID, 
							object pCRD_SNR, object pRISTF_NAME, object pRISTF_DOCNBR, object pDATEPRINT, object pRDT_ID)
		{

			// Delegates with an empty second document and zero trips.
			Build(pPRV_ID, pROM_TRANID, pROM_SEQNBR, pROD_SEQNBR,
					pRI_ID, pROD_AMOUNT, pROD_CREDITS, pROD_STATUS,
					pAPP_ID , pAPP_ISS_ID, pISS_ID, pCD_ID, 
					pCRD_SNR, pRISTF_NAME, pRISTF_DOCNBR, pDATEPRINT, pRDT_ID, string.Empty, 0);

		}

		/// <summary>
		/// Full builder. pAPP_ISS_ID is what ends up in ISS_ID, while pISS_ID is only used to build
		/// CardCode.
		/// </summary>
		public void Build(decimal pPRV_ID,decimal pROM_TRANID, decimal pROM_SEQNBR, decimal pROD_SEQNBR, 
							object pRI_ID, decimal pROD_AMOUNT, decimal pROD_CREDITS, string pROD_STATUS, 
							decimal pAPP_ID , decimal pAPP_ISS_ID, object pISS_ID, object pCD_ID, 
							object pCRD_SNR, object pRISTF_NAME, object pRISTF_DOCNBR, object pDATEPRINT, object pRDT_ID, object pRISTF_DOCNBR2,
							object pROD_TRIPQTTY)
		{
			this.ProviderID = pPRV_ID;
			this.transacionID = pROM_TRANID;
			this.RomSequenceID = pROM_SEQNBR;
			this.RodSequenceID = pROD_SEQNBR;

			// The staff name and document fields are only set when a recharge id is present;
			// otherwise they stay null. Missing name or document becomes "0", and a missing second
			// document becomes empty.
			if (pRI_ID != DBNull.Value)
			{
				this.RI_ID = Convert.ToDecimal(pRI_ID);

				this.RISTF_NAME = (pRISTF_NAME != DBNull.Value && pRISTF_NAME!=null ? pRISTF_NAME.ToString(): "0");
				this.RISTF_DOCNBR = (pRISTF_DOCNBR != DBNull.Value && pRISTF_DOCNBR!=null ? pRISTF_DOCNBR.ToString() : "0");
				this.RISTF_DOCNBR2 = (pRISTF_DOCNBR2 != DBNull.Value && pRISTF_DOCNBR2!=null ? pRISTF_DOCNBR2.ToString() : string.Empty);
			}

			this.ROD_AMOUNT = pROD_AMOUNT;
			this.ROD_CREDITS = pROD_CREDITS;

			if (!string.IsNullOrEmpty(pROD_STATUS))
				this._ROD_STATUS = (OrderItemStatusType)Convert.ToInt32(pROD_STATUS);

			this.APP_ID = pAPP_ID;
			this.ISS_ID = pAPP_ISS_ID;
			// DBNull becomes 0, but a plain null would throw in neither case:
			// Convert.ToDecimal(null) returns 0.
			this.RDT_ID = (pRDT_ID == DBNull.Value ? 0 : Convert.ToDecimal(pRDT_ID));
			this.ROD_TRIPQTTY = (pROD_TRIPQTTY == DBNull.Value ? 0 : Convert.ToDecimal(pROD_TRIPQTTY));

			// CardCode is only built when an issuer is present. pCD_ID and pCRD_SNR must then be
			// numeric for the zero-padded formats. Example: issuer 1, design 2, serial 345 gives
			// "01.02.00000345-d", where d is the Module11 digit of "947" followed by
			// "010200000345".
			if(pISS_ID != DBNull.Value && pISS_ID != null)
			{
				this.CardCode = string.Format("{0:00}.{1:00}.{2:00000000}-{3}", pISS_ID, pCD_ID, pCRD_SNR,CYREVIA.Framework.Math.Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}", pISS_ID, pCD_ID, pCRD_SNR)));
				// The print date is only read when a card exists. Otherwise it stays
				// DateTime.MinValue, which callers can take as "not printed".
				if(pDATEPRINT != DBNull.Value)
					this.DATEPRINT = Convert.ToDateTime(pDATEPRINT);
			}

			
		}
	}
}
