/*
 * Models a card identified by issuer id, design id and serial number, loaded from the database or
 * from ready-made values. The constructors take a formatted card code, an internal serial or a
 * full set of column values, and all of them lead to a Build overload that fills the fields and
 * rebuilds the formatted code with its Module11 check digit. Some properties load data lazily on
 * first read and cache it, while others run a query on every read. ValidateCardNumber checks the
 * card against the database in a fixed order, and Block moves a card to the hotlist inside one
 * transaction.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;
using CYREVIA.TranGate;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Classe responsavel por representar um Cartão Transgate.
	/// </summary>
	public partial class Card : CYREVIA.Mercury.Library.Base.Object
	{
		/// <summary>
		/// Construtor pronto
		/// </summary>
		public Card(DateTime CRD_REGDATE, string CRD_REGUSER, decimal CRD_SNR, string CRD_STATUS, decimal CRD_INTSNR, 
			string CD_DESC, decimal iss_id, decimal RI_ID, decimal CTY_ID, decimal CTY_SECTORQTY, decimal CTY_BLOCKSIZE,
			decimal CTY_BLOCKSPERSECTOR, string CTY_DESC, decimal USR_ID, object HLR_ID, object HLS_DATE, object HLR_DESC,
			object HLS_DETECTDATE, decimal CD_ID, string ISS_DESCSHORT, DateTime ISS_REGDATE, string ISS_REGUSER, 
			string ISS_STATUS, string ISS_DESCLONG, string ISS_KEY_STR, decimal ISS_KEY_ID)
		{
			// Fills every field straight from the given values, without a database query; Build
			// also formats the card code and passes the same values to BuildRow.
			this.Build(CRD_REGDATE,  CRD_REGUSER,  CRD_SNR,  CRD_STATUS,  CRD_INTSNR, 
			CD_DESC, iss_id, RI_ID, CTY_ID, CTY_SECTORQTY,  CTY_BLOCKSIZE,
			CTY_BLOCKSPERSECTOR, CTY_DESC,  USR_ID,  HLR_ID,  HLS_DATE,  HLR_DESC,
			 HLS_DETECTDATE, CD_ID, ISS_DESCSHORT, ISS_REGDATE, ISS_REGUSER, 
			 ISS_STATUS, ISS_DESCLONG, ISS_KEY_STR, ISS_KEY_ID);
		}

        /// <summary>
        /// Construtor pronto
        /// </summary>
		public Card(DateTime pCRD_REGDATE, string pCRD_REGUSER, decimal pCRD_SNR, string pCRD_STATUS, decimal pCRD_INTSNR, 
			string pCD_DESC, decimal pIss_id, decimal pRI_ID, decimal pCTY_ID, decimal pCTY_SECTORQTY, decimal pCTY_BLOCKSIZE,
			decimal pCTY_BLOCKSPERSECTOR, string pCTY_DESC, decimal pUSR_ID, object pHLR_ID, object pHLS_DATE, object pHLR_DESC,
			object pHLS_DETECTDATE, decimal pCD_ID, string pISS_DESCSHORT, DateTime pISS_REGDATE, string pISS_REGUSER, 
			string pISS_STATUS, string pISS_DESCLONG, string pISS_KEY_STR, decimal pISS_KEY_ID, object pRECIEVERNAME, object pRECIEVERDATE)
		{
			// Same as the constructor above but also records who received the card and when; both
			// are kept as plain objects, so a database null can be stored as is.
			this.Build( pCRD_REGDATE,  pCRD_REGUSER,  pCRD_SNR,  pCRD_STATUS,  pCRD_INTSNR, 
				 pCD_DESC, pIss_id, pRI_ID, pCTY_ID, pCTY_SECTORQTY,  pCTY_BLOCKSIZE,
				 pCTY_BLOCKSPERSECTOR, pCTY_DESC,  pUSR_ID,  pHLR_ID,  pHLS_DATE,  pHLR_DESC,
				 pHLS_DETECTDATE, pCD_ID, pISS_DESCSHORT, pISS_REGDATE, pISS_REGUSER, 
				 pISS_STATUS, pISS_DESCLONG, pISS_KEY_STR, pISS_KEY_ID);
			// Set after Build, so these two values are not part of what Build passes on to
			// BuildRow.
			this.RecieverName = pRECIEVERNAME;
			this.RecieverDate = pRECIEVERDATE;
		}



        /// <summary>
        /// Not cached: every read runs ProcessJobNbr, and so a database query.
        /// </summary>
        public decimal CRDUSR_JOBNBR
        {
            get
            {
                return ProcessJobNbr(this);
            }
        }

        /// <summary>
        /// Reads one scalar for the card's issuer, design and serial. Any failure, including a
        /// missing issuer or design, is swallowed and gives 0, so callers can't tell "no job
        /// number" from an error.
        /// </summary>
        private decimal ProcessJobNbr(Card card)
        {
            decimal iRetorno = 0;
            try
            {

                // The issuer and design fields must already be set by a Build call; on an unbuilt
                // card they are null and the catch below returns 0.
                SelectCommand cmdcartao = new SelectCommand(Card.QUERY_CARDJOBNBR);
                cmdcartao.Fields.Add("ISS_ID", card.issuer.ISS_ID);
                cmdcartao.Fields.Add("CD_ID", card.design.CD_ID);
                cmdcartao.Fields.Add("CRD_SNR", card.CRD_SNR);

                // Each call opens its own database from the shared instance rather than using any
                // transaction held by the card.
                iRetorno = Convert.ToDecimal(cmdcartao.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            }
            catch { }

            return (iRetorno);
        }

		/// <summary>
		/// Parses a code such as "01.02.00001234-5" and loads the card only when the check digit
		/// matches. On a mismatch Build is never called and the object stays empty. Fewer than four
		/// segments or a non-numeric segment throws.
		/// </summary>
		public Card(string code)
		{
			string[] digitos;
			string temp = code;
			// Splitting on both '-' and '.' gives issuer, design, serial and check digit in
			// positions 0 to 3; for "01.02.00001234-5" that is "01", "02", "00001234", "5".
			digitos = temp.Split(new char[2] {'-', '.'});

			// A serial with more than 8 significant digits keeps all of them; otherwise it is cut
			// to its last 8 characters. With "00001234" the trimmed length is 4, so it stays
			// "00001234". A serial segment shorter than 8 characters makes Substring throw.
			if(digitos[2].ToString().TrimStart('0').Length > 8)
			{
				digitos[2] = digitos[2].TrimStart('0');
			}
			else
			{
				// Keeping the last 8 characters drops extra leading zeros, so "0000001234" becomes
				// "00001234".
				digitos[2] = digitos[2].ToString().Substring(digitos[2].ToString().Length - 8, 8);
			}

			// concatenate with check. If are the same build !
			if(Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}", digitos[0], digitos[1], digitos[2])) == Convert.ToDecimal(digitos[3]))
				Build(Convert.ToDecimal(digitos[0]), Convert.ToDecimal(digitos[1]), Convert.ToDecimal(digitos[2]));
		}
		/// <summary>
		/// Same parsing and check as the constructor above, but the card data is read through the
		/// given transaction, so uncommitted rows in it are visible.
		/// </summary>
		public Card(string code, CYREVIA.Framework.DataBase.Transaction transaction)
		{
			string[] digitos;
			string temp = code;
			// Splits into issuer, design, serial and check digit, as in the string-only
			// constructor.
			digitos = temp.Split(new char[2] {'-', '.'});

			// Serial normalisation identical to the string-only constructor, including the
			// Substring throw for serials shorter than 8 characters.
			if(digitos[2].ToString().TrimStart('0').Length > 8)
			{
				digitos[2] = digitos[2].TrimStart('0');
			}
			else
			{
				// As in the string-only constructor, only the last 8 characters of a short serial
				// are kept.
				digitos[2] = digitos[2].ToString().Substring(digitos[2].ToString().Length - 8, 8);
			}

			// concatenate with check. If are the same build !
			if(Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}", digitos[0], digitos[1], digitos[2])) == Convert.ToDecimal(digitos[3]))
				Build(Convert.ToDecimal(digitos[0]), Convert.ToDecimal(digitos[1]), Convert.ToDecimal(digitos[2]), transaction);
		}

		/// <summary>
		/// Looks up the card's key by its internal serial and then loads it by that key, which
		/// means two queries. If no row matches, the card stays unbuilt and no exception is raised.
		/// </summary>
		public Card(decimal pCRD_INTSNR)
		{
			SelectCommand cmdBD = new SelectCommand(Card.QUERYCARDDATA);
			cmdBD.Fields.Add("CRD_INTSNR", pCRD_INTSNR, ItemType.Number);

			System.Data.DataRow rowBD = cmdBD.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			if(rowBD != null)
			{
				Build(Convert.ToDecimal(rowBD["ISS_ID"]),Convert.ToDecimal(rowBD["CD_ID"]),Convert.ToDecimal(rowBD["CRD_SNR"]));
			}

		}

        /// <summary>
        /// Receiver data is held only in memory; only the 28-argument constructor sets it when
        /// building.
        /// </summary>
        public object RecieverName
        {
            get { return _RecieverName; }
            set { _RecieverName = value; }
        }

        public object RecieverDate
        {
            get { return _RecieverDate; }
            set { _RecieverDate = value; }
        }

		/// <summary>
		/// The user id drives RechargeInfo loading and the application queries below; 0 means no
		/// user.
		/// </summary>
		public decimal USR_ID
		{
			get { return _USR_ID; }
			set { _USR_ID = value; }
		}

        /// <summary>
        /// Número de série do cartão
        /// </summary>
		public decimal CRD_SNR
		{
			get { return _CRD_SNR; }
		}

        /// <summary>
        /// Set from the same CRD_STATUS character as status, so both enums must have members for
        /// the same status characters.
        /// </summary>
        public CardStatusType cardStatusType
        {
            get { return _cardStatusType; }
            set { _cardStatusType = value; }
        }

        public decimal CRD_INTSNR
        {
            get { return _CRD_INTSNR; }
            set { _CRD_INTSNR = value; }
        }

        public CardDesign Design
        {
            get { return design; }
        }

        public Issuer Issuer
        {
            get { return issuer; }
        }

        /// <summary>
        /// Loaded lazily: the first read with a non-zero user id creates the RechargeInfo and
        /// caches it. With user id 0 it stays null unless set explicitly.
        /// </summary>
        public RechargeInfo RechargeInfo
        {
            get
            {
                // Once a value is cached, later changes to USR_ID don't replace it.
                if (this.user == null && _USR_ID != 0)
                    this.user = new RechargeInfo(_USR_ID, 'a');

                return this.user; }
            set { this.user = value; }
        }
        public CardType Type
        {
            get { return type; }
        }
        /// <summary>
        /// Formatted by Build as "II.DD.SSSSSSSS-C"; it stays null on a card whose code check
        /// failed.
        /// </summary>
        public string Code
        {
            get { return code; }
        }
        /// <summary>
        /// Usuário que registrou o Cartão
        /// </summary>
        public string REGUSER
        {
            get { return _REGUSER; }
            set { _REGUSER = value; }
        }
        public CYREVIA.Mercury.Library.Base.StatusType status
        {
            get { return _status; }
            set { _status = value; }
        }

        public CYREVIA.Mercury.Library.Base.SecondCopyTax CRD_SECONDCOPYTAX
        {
            get { return _CRD_SECONDCOPYTAX; }
            set { _CRD_SECONDCOPYTAX = value; }
        }

        /// <summary>
        /// Imagem do Cartão
        /// </summary>
        public CardImage Image
        {
            get
            {
                if (this.image == null)
                {
                    if(gTran != null && gTran.DataBase != null)
                        this.image = new CardImage(this, gTran);
                    else
                        this.image = new CardImage(this);
                }

                return this.image;
            }
            set
            {
                this.image = value;
            }
        }

        /// <summary>
        /// Not cached: each read runs GetProviders again and wraps the result through
        /// Provider.GetProviders.
        /// </summary>
        public System.Data.DataTable Providers
        {
            get
            {
                return Provider.GetProviders(this.GetProviders());
            }
        }

        /// <summary>
        /// Buscar todas as aplicações do usuário no cartão
        /// </summary>
        public CYREVIA.Mercury.Library.Interface.IObject[] CardApplications
        {
            // USR_ID, issuer, design and serial must be set before the first read; a later Build
            // call doesn't clear the cached list.
            get
            {
                // The full list is cached after the first read.
                if (this.applications == null)
                    this.applications = CardApplication.ListAll(USR_ID, this.issuer.ISS_ID, this.design.CD_ID, CRD_SNR);
                return this.applications;
            }
        }

        /// <summary>
        /// Buscar todas as aplicações a se validar do usuário no cartão
        /// </summary>
        public CYREVIA.Mercury.Library.Interface.IObject[] CardAppsToValidateTransfer
        {
            // Needs the same built state as CardApplications.
            get
            {
                // The transfer list has its own cache, separate from CardApplications.
                if (this.appsToValidateTransfer == null)
                    this.appsToValidateTransfer = CardApplication.ListAllToValidateTransfer(USR_ID, this.issuer.ISS_ID, this.design.CD_ID, CRD_SNR);
                return this.appsToValidateTransfer;
            }
        }

        /// <summary>
        /// Backing cache for CardAppsToValidateTransfer; null means not yet loaded.
        /// </summary>
        private CYREVIA.Mercury.Library.Interface.IObject[] appsToValidateTransfer;

        /// <summary>
        /// Retorna todas as aplicações habilitadas no cartão
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetCardApplications()
        {
            return this.GetCardApplications(null);
        }

        /// <summary>
        /// Passing null uses a new database from the shared instance; passing a transaction runs
        /// the query inside it, so it sees that transaction's uncommitted changes.
        /// </summary>
        public System.Data.DataTable GetCardApplications(Transaction pTransaction)
        {
            System.Data.DataTable retorno = null;

            SelectCommand sqlCmd = new SelectCommand(QUERYCARDAPPLICATIONS);
            sqlCmd.Fields.Add("USR_ID", USR_ID);
            sqlCmd.Fields.Add("ISS_ID", this.issuer.ISS_ID);
            sqlCmd.Fields.Add("CD_ID", this.design.CD_ID);
            sqlCmd.Fields.Add("CRD_SNR", CRD_SNR);

            if (pTransaction == null)
                retorno = sqlCmd.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            else
                retorno = sqlCmd.ReturnData(pTransaction);

            return retorno;
        }

        /// <summary>
        /// Retorna todas as aplicações e suas faixas de valores habilitadas no cartão
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetValueApplications()
        {
            return GetValueApplications(null);
        }

        /// <summary>
        /// Same parameters and connection choice as GetCardApplications, with the value-range query
        /// instead.
        /// </summary>
        public System.Data.DataTable GetValueApplications(Transaction pTransaction)
        {
            System.Data.DataTable retorno = null;

            SelectCommand sqlCmd = new SelectCommand(gQueryGetValueApplications);
            sqlCmd.Fields.Add("USR_ID", USR_ID);
            sqlCmd.Fields.Add("ISS_ID", this.issuer.ISS_ID);
            sqlCmd.Fields.Add("CD_ID", this.design.CD_ID);
            sqlCmd.Fields.Add("CRD_SNR", CRD_SNR);

            if (pTransaction == null)
                retorno = sqlCmd.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            else
                retorno = sqlCmd.ReturnData(pTransaction);

            return retorno;
        }


        /// <summary>
        /// Método que valida o número do cartão no banco de dados
        /// </summary>
        /// <param name="pPRV_ID"></param>
        /// <returns></returns>
        public string ValidateCardNumber(decimal pPRV_ID, decimal pRI_ID)
        {
            try
            {
                if (this != null)
                {
                    /////////////////////////
                    // 1) STATUS DO CARTAO //
                    /////////////////////////

                    SelectCommand sqlCmdCardStatus = new SelectCommand(Card.QUERYDCARDSTATUS);
                    sqlCmdCardStatus.Fields.Add("ISS_ID", this.issuer.ISS_ID);
                    sqlCmdCardStatus.Fields.Add("CD_ID", this.design.CD_ID);
                    sqlCmdCardStatus.Fields.Add("CRD_SNR", this.CRD_SNR);
                    // A missing card row is reported the same way as a card whose status is "I".
                    System.Data.DataRow rsRow = sqlCmdCardStatus.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                    if (rsRow == null)
                        return "CARTAO_INATIVO";

                    if (rsRow["CRD_STATUS"].ToString() == "I")
                        return "CARTAO_INATIVO";

                    System.Data.DataRow rsRow2;

                    ////////////////////////////////////////
                    // 2) CARTAO DE OUTRO FUNCIONARIO //////
                    ////////////////////////////////////////
                    try
                    {
                        sqlCmdCardStatus = new SelectCommand(Card.QUERYCARDPROVIDER);
                        sqlCmdCardStatus.Fields.Add("ISS_ID", this.issuer.ISS_ID);
                        sqlCmdCardStatus.Fields.Add("CD_ID", this.design.CD_ID);
                        sqlCmdCardStatus.Fields.Add("CRD_SNR", this.CRD_SNR);
                        sqlCmdCardStatus.Fields.Add("PRV_ID", pPRV_ID);
                        sqlCmdCardStatus.Fields.Add("RI_ID", pRI_ID);
                    
                        rsRow2 = sqlCmdCardStatus.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                        // Any returned row counts as a conflict; its content isn't read.
                        if (rsRow2 != null)
                        {
                            return "CARTAO_PERTENCE_OUTRO_FUNCIONARIO";
                        }
                    }
                    catch
                    {
                    }

                    ////////////////////
                    // 3) CARTAO VT ////
                    ////////////////////

                    try
                    {
                        // The application id is spliced into the query text from the VTAPP_ID
                        // setting before parameters are bound. An exception from this lookup or no
                        // matching row yields the transport-voucher error; otherwise the result is OK.
                        sqlCmdCardStatus = new SelectCommand(Card.QUERYAPPLICATIONVT_2.Replace(">>APP_ID", Settings.ReturnSPValue("VTAPP_ID")));
                        sqlCmdCardStatus.Fields.Add("ISS_ID", this.issuer.ISS_ID);
                        sqlCmdCardStatus.Fields.Add("CD_ID", this.design.CD_ID);
                        sqlCmdCardStatus.Fields.Add("CRD_SNR", this.CRD_SNR);

                        rsRow2 = sqlCmdCardStatus.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                        if (rsRow2 == null)
                            return "CARTAO_INVALIDO_PARA_VALE_TRANSPORTE";
                    }
                    catch
                    {
                        return "CARTAO_INVALIDO_PARA_VALE_TRANSPORTE";
                    }

                    return "OK";
                }
                else
                    return "CARTAO_NAO_INFORMADO";

            }
            catch (Exception ex)
            {
                throw (new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao validar o cartão na base de dados", ex));
            }
        }

        /// <summary>
        /// Método que valida se o dígito verificador esta válido no número do cartão
        /// </summary>
        /// <param name="pNumero"></param>
        /// <returns></returns>
        public static bool ValidityCardDigit(string pNumero)
        {
            try
            {
                int iDigitoCalculado = 0;
                string[] sArrNumero;
                string sNumero = pNumero;

                sArrNumero = sNumero.Split(new char[2] { '-', '.' });
                // Same serial normalisation as the string constructors: more than 8 significant
                // digits are kept, otherwise the last 8 characters are used.
                if (sArrNumero[2].ToString().TrimStart('0').Length > 8)
                {
                    sArrNumero[2] = sArrNumero[2].TrimStart('0');
                }
                else
                {
                    sArrNumero[2] = sArrNumero[2].ToString().Substring(sArrNumero[2].ToString().Length - 8, 8);
                }

                // Plain concatenation, so segments are used exactly as typed. For
                // "01.02.00001234-5" the input is "947010200001234".
                iDigitoCalculado = Module11.Execute("947" + sArrNumero[0] + sArrNumero[1] + sArrNumero[2]);

                // Only the single last character of the whole input is compared, while the
                // constructors compare the full fourth segment. A non-digit last character makes
                // Convert.ToInt32 throw, which gives false.
                return (iDigitoCalculado == Convert.ToInt32(pNumero.Substring(pNumero.Length - 1, 1)));
            }
            catch (Exception)
            {
                return false;
            }
        }

		/// <summary>
		/// Loads one card row by issuer, design and serial on a new database connection and fills
		/// all fields from it. If no row is found, the first column read fails and the error is
		/// wrapped in a CYREVIAException.
		/// </summary>
		protected void Build(decimal pIssuerID, decimal pCardDesignID, decimal pSerial)
		{
			try
			{  
				SelectCommand cmdBD = new SelectCommand(Card.QUERYCARDBUILDDATA);
				cmdBD.Fields.Add("ISS_ID", pIssuerID, ItemType.Number);
				cmdBD.Fields.Add("CD_ID", pCardDesignID, ItemType.Number);
				cmdBD.Fields.Add("CRD_SNR", pSerial, ItemType.Number);

				Row = cmdBD.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

				// The serial comes from the argument, not the row, so it is set even though the
				// row is used only for the other columns.
				this._CRD_SNR = pSerial;
				this.REGDATE = Convert.ToDateTime(Row["CRD_REGDATE"]);
				_REGUSER = Row["CRD_REGUSER"].ToString();
				// The single status character is cast to both enums, so it must be a defined
				// character in each.
				_status = (CYREVIA.Mercury.Library.Base.StatusType) Convert.ToChar(Row["CRD_STATUS"]);
                _cardStatusType = (CardStatusType)Convert.ToChar(Row["CRD_STATUS"]);
                _CRD_SECONDCOPYTAX = (CYREVIA.Mercury.Library.Base.SecondCopyTax)(Convert.ToChar(Row["CRD_SECONDCOPYTAX"].ToString()));
                // A database null internal serial is stored as 0.
                CRD_INTSNR = (Row["CRD_INTSNR"] == System.DBNull.Value)? 0 : Convert.ToDecimal(Row["CRD_INTSNR"]);
				design = new CardDesign(pCardDesignID, Row["CD_DESC"].ToString());
				issuer = new Issuer(pIssuerID);
				// RI_ID keeps its previous value when the column is null.
				if(Row["RI_ID"] != System.DBNull.Value)
					RI_ID =  Convert.ToDecimal(Row["RI_ID"]);
				type = new CardType(Convert.ToDecimal(Row["CTY_ID"]), Convert.ToDecimal(Row["CTY_SECTORQTY"]), Convert.ToDecimal(Row["CTY_BLOCKSIZE"]), Convert.ToDecimal(Row["CTY_BLOCKSPERSECTOR"]), Row["CTY_DESC"].ToString());
				USR_ID = Convert.ToDecimal(Row["USR_ID"]);
				// Numeric arguments get padded here. Issuer 1, design 2 and serial 1234 give
				// "01.02.00001234-" followed by the Module11 result of "947010200001234".
				code = string.Format("{0:00}.{1:00}.{2:00000000}-{3}", this.Issuer.ISS_ID, this.Design.CD_ID, this.CRD_SNR, Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}", this.Issuer.ISS_ID, this.Design.CD_ID, this.CRD_SNR)));
			}
			catch(Exception ex)
			{
				throw (new Framework.Exceptions.CYREVIAException("Erro ao construir um Cartão", ex));
			}
		}


        [Obsolete]
		protected void Build(decimal pIssuerID, decimal pCardDesignID, decimal pSerial, System.Data.IDbTransaction transaction)
		{
		}

		/// <summary>
		/// Same loading as the overload without a transaction, but the row is read through
		/// pTransaction, so the card can be built from rows inserted in that transaction before
		/// commit.
		/// </summary>
		protected void Build(decimal pIssuerID, decimal pCardDesignID, decimal pSerial, Transaction pTransaction)
		{
			try
			{  
				SelectCommand cmdBD = new SelectCommand(Card.QUERYCARDBUILDDATA);
				cmdBD.Fields.Add("ISS_ID", pIssuerID, ItemType.Number);
				cmdBD.Fields.Add("CD_ID", pCardDesignID, ItemType.Number);
				cmdBD.Fields.Add("CRD_SNR", pSerial, ItemType.Number);
				// A null row makes the next column read throw, and the catch wraps that error.
				Row = cmdBD.ReturnDataRow(pTransaction);
				this._CRD_SNR = pSerial;
				this.REGDATE = Convert.ToDateTime(Row["CRD_REGDATE"]);
                _REGUSER = Row["CRD_REGUSER"].ToString();
				_status = (CYREVIA.Mercury.Library.Base.StatusType) Convert.ToChar(Row["CRD_STATUS"]);
                _cardStatusType = (CardStatusType)Convert.ToChar(Row["CRD_STATUS"]);
                _CRD_SECONDCOPYTAX = (CYREVIA.Mercury.Library.Base.SecondCopyTax)(Convert.ToChar(Row["CRD_SECONDCOPYTAX"].ToString()));
                // As in the other overload, a null internal serial becomes 0 and a null RI_ID
                // leaves the field unchanged.
                CRD_INTSNR = (Row["CRD_INTSNR"] == System.DBNull.Value)? 0 : Convert.ToDecimal(Row["CRD_INTSNR"]);
				design = new CardDesign(pCardDesignID, Row["CD_DESC"].ToString());
				issuer = new Issuer(pIssuerID);
				if(Row["RI_ID"] != System.DBNull.Value)
					RI_ID =  Convert.ToDecimal(Row["RI_ID"]);
				type = new CardType(Convert.ToDecimal(Row["CTY_ID"]), Convert.ToDecimal(Row["CTY_SECTORQTY"]), Convert.ToDecimal(Row["CTY_BLOCKSIZE"]), Convert.ToDecimal(Row["CTY_BLOCKSPERSECTOR"]), Row["CTY_DESC"].ToString());
                USR_ID = Convert.ToDecimal(Row["USR_ID"]);
				// Same code format and check digit as the other Build overloads.
				code = string.Format("{0:00}.{1:00}.{2:00000000}-{3}", this.Issuer.ISS_ID, this.Design.CD_ID, this.CRD_SNR, Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}", this.Issuer.ISS_ID, this.Design.CD_ID, this.CRD_SNR)));
			}
			catch(Exception ex)
			{
				throw (new Framework.Exceptions.CYREVIAException("Erro ao construir um Cartão", ex));
			}
		}
        /// <summary>
        /// Initializes the object state enough to call methods.
        /// </summary>
        public void Build( DateTime pCRD_REGDATE, string pCRD_REGUSER, decimal pCRD_SNR, string pCRD_STATUS, decimal pCRD_INTSNR, 
			string pCD_DESC, decimal pISS_ID, decimal pRI_ID, decimal pCTY_ID, decimal pCTY_SECTORQTY, decimal pCTY_BLOCKSIZE,
			decimal pCTY_BLOCKSPERSECTOR, string pCTY_DESC, decimal pUSR_ID, object pHLR_ID, object pHLS_DATE, object pHLR_DESC,
			object pHLS_DETECTDATE, decimal pCD_ID, string pISS_DESCSHORT, DateTime pISS_REGDATE, string pISS_REGUSER, 
			string pISS_STATUS, string pISS_DESCLONG, string pISS_KEY_STR, decimal pISS_KEY_ID)
		{
			try
			{
                this._CRD_SNR = pCRD_SNR;
                this.REGDATE = pCRD_REGDATE;
                this._Creator = pCRD_REGUSER;
                // pCRD_STATUS must have exactly one character, or Convert.ToChar throws and the
                // build fails.
                this._Status = (CYREVIA.Mercury.Library.Base.StatusType) Convert.ToChar(pCRD_STATUS);
                this._cardStatusType = (CardStatusType)Convert.ToChar(pCRD_STATUS);
                this.CRD_INTSNR = pCRD_INTSNR;
                this.design = new CardDesign(pCD_ID, pCD_DESC);
                // The issuer is built from the given columns, so no issuer lookup is needed here.
                this.issuer = new Issuer(pISS_ID, pISS_DESCSHORT, pISS_REGDATE, pISS_REGUSER, pISS_STATUS, pISS_DESCLONG, pISS_KEY_STR, pISS_KEY_ID);
                if(pRI_ID != null)
                {
                    this.RI_ID = pRI_ID;
                }
                this.type = new CardType(pCTY_ID, pCTY_SECTORQTY, pCTY_BLOCKSIZE, pCTY_BLOCKSPERSECTOR, pCTY_DESC);
                this.USR_ID = pUSR_ID;
                // Uses the issuer and design just created, so those two assignments must come
                // first.
                this.code = string.Format("{0:00}.{1:00}.{2:00000000}-{3}", this.Issuer.ISS_ID, this.Design.CD_ID, this.CRD_SNR, Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}", this.Issuer.ISS_ID, this.Design.CD_ID, this.CRD_SNR)));

                BuildRow(Row, pCRD_REGDATE, pCRD_REGUSER, pCRD_SNR, pCRD_STATUS, pCRD_INTSNR, 
					pCD_DESC, pISS_ID, pRI_ID, pCTY_ID, pCTY_SECTORQTY, pCTY_BLOCKSIZE,
					pCTY_BLOCKSPERSECTOR, pCTY_DESC, pUSR_ID, pHLR_ID, pHLS_DATE, pHLR_DESC,
					pHLS_DETECTDATE, pCD_ID, pISS_DESCSHORT, pISS_REGDATE, pISS_REGUSER, 
					pISS_STATUS, pISS_DESCLONG, pISS_KEY_STR, pISS_KEY_ID);
			}
			catch(Exception ex)
			{
				throw new Exception("Erro ao construir um Cartão", ex);
			}
		}
		/// <summary>
		/// Puts the card on the hotlist. All writes share one transaction, and a card already in
		/// the hotlist is left unchanged.
		/// </summary>
		public void Block(HotlistReason pReason, string pREGUSER)
		{
			try
			{
				// Kept so the in-memory status can be restored and so the hotlist row can be
				// chosen: insert or update.
				CYREVIA.Mercury.Library.Base.StatusType oldStatus = this.status;
                Transaction Tran = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

				if (status!=CYREVIA.Mercury.Library.Base.StatusType.InHotlist)
				{
					try
					{
						// Set before the updates because the new status character is read back
						// from this property for the CRD_STATUS and CRDUSR_STATUS columns.
						status = CYREVIA.Mercury.Library.Base.StatusType.InHotlist;

						UpdateCommand cmdBD;
						cmdBD = new UpdateCommand("CARDS");
						cmdBD.Fields.Add("CRD_STATUS", (char) status, ItemType.String);
						cmdBD.Condition = " WHERE ISS_ID=<<ISS_ID AND CD_ID=<<CD_ID AND CRD_SNR=<<CRD_SNR ";
						cmdBD.Conditions.Add("ISS_ID", this.issuer.ISS_ID, ItemType.Number);
						cmdBD.Conditions.Add("CD_ID", this.design.CD_ID, ItemType.Number);
						cmdBD.Conditions.Add("CRD_SNR", this.CRD_SNR, ItemType.Number);
						cmdBD.Execute(Tran);

						// The card-to-user link is blocked too, using the same key as CARDS.
						cmdBD = new UpdateCommand("CARDSXUSERS");
						cmdBD.Fields.Add("CRDUSR_STATUS", (char) status, ItemType.String);
						cmdBD.Condition = " WHERE ISS_ID=<<ISS_ID AND CD_ID=<<CD_ID AND CRD_SNR=<<CRD_SNR ";
						cmdBD.Conditions.Add("ISS_ID", this.issuer.ISS_ID, ItemType.Number);
						cmdBD.Conditions.Add("CD_ID", this.design.CD_ID, ItemType.Number);
						cmdBD.Conditions.Add("CRD_SNR", this.CRD_SNR, ItemType.Number);
						cmdBD.Execute(Tran);

						// A card that was Enabled gets a new hotlist row. Any other previous
						// status updates the existing row for the key and reactivates it with the
						// new reason and date.
						if (oldStatus==CYREVIA.Mercury.Library.Base.StatusType.Enabled) 
						{

							InsertCommand sqlInsert;
							sqlInsert = new InsertCommand("HOTLISTSINGLE");
							sqlInsert.Fields.Add("ISS_ID", this.issuer.ISS_ID);
							sqlInsert.Fields.Add("CD_ID", this.design.CD_ID);
							sqlInsert.Fields.Add("CRD_SNR", this.CRD_SNR);
							sqlInsert.Fields.Add("HLR_ID", pReason.HLR_ID);
							sqlInsert.Fields.Add("HLS_DATE", DateTime.Now, ItemType.Date);
							sqlInsert.Fields.Add("HLS_STATUS", "A", ItemType.String);
							sqlInsert.Fields.Add("HLS_REGDATE", DateTime.Now, ItemType.Date);
							sqlInsert.Fields.Add("HLS_REGUSER", pREGUSER, ItemType.String);
							sqlInsert.Execute(Tran);

						}
						else
						{
							cmdBD = new UpdateCommand("HOTLISTSINGLE");
							cmdBD.Fields.Add("HLS_STATUS", 'A', ItemType.String);
							cmdBD.Fields.Add("HLR_ID", pReason.HLR_ID);
							cmdBD.Fields.Add("HLS_DATE", DateTime.Now, ItemType.Date);
							cmdBD.Fields.Add("HLS_REGUSER", pREGUSER, ItemType.String);
							cmdBD.Fields.Add("HLS_REGDATE", DateTime.Now, ItemType.Date);
							cmdBD.Condition = " WHERE ISS_ID=<<ISS_ID AND CD_ID=<<CD_ID AND CRD_SNR=<<CRD_SNR";
							cmdBD.Conditions.Add("ISS_ID", this.issuer.ISS_ID, ItemType.Number);
							cmdBD.Conditions.Add("CD_ID", this.design.CD_ID, ItemType.Number);
							cmdBD.Conditions.Add("CRD_SNR", this.CRD_SNR, ItemType.Number);
							cmdBD.Execute(Tran);
						}						

						// Commits the status changes and the hotlist write together, so they are
						// saved as a whole.
						Tran.Commit();
					}
					catch
					{
						// The in-memory status is restored before the rollback, so the object
						// matches the database again after a failure.
						status = oldStatus;
						Tran.Rollback();
						throw;
					}

				}

			}
			catch(Exception ex)
			{
				// Errors rethrown by the inner block, or thrown while creating the transaction,
				// are wrapped with a message.
				throw (new Framework.Exceptions.CYREVIAException("Erro ao bloquear um Cartão", ex));
			}
		}
	}
}
