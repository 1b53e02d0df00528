using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{    
    /// <summary>
    /// Also a DB entity: a rate validity period for one consortium whose fares are copied to every
    /// linked transport operator.
    /// </summary>
    [Serializable()]
    [ClassDetails("Consórcios (Taxas)")]
    public sealed class ConsortiumRates : Base.Object
    {
        #region Constant

        /// <summary>
        /// SQL que retorna a MIN e MAX dtresmpectivamente da relação de Vigência do Convênio
        /// </summary>
        private const string MaxMinDate_ConsortiumRates = " SELECT Min(CSR.CSR_STARTDATE) CSR_STARTDATE,\r\n" +
                                                           "                                                                    Max(CSR.CSR_ENDDATE)   CSR_ENDDATE\r\n" +
                                                           "                                                               FROM CONSORTIUMRATES CSR \r\n" +
                                                           "                                                              WHERE CSR.CSD_ID     = >>CSD_ID    \r\n" +
                                                           "                                                                AND CSR.CSR_ID     <> >>CSR_ID\r\n" +
                                                           "                                                                AND CSR.CSR_STATUS ='A'";


        /// <summary>
        /// SQL que retorna alista do agrupamento das visualizações da Vigência do Convênio
        /// </summary>
        public const string Grid_ConsortiumRates_Without_Filter = "SELECT CSR_ID,\r\n" + 
                                                                  "                                                                    CSD_ID,\r\n" + 
                                                                  "                                                                    CSR_STARTDATE,\r\n" + 
                                                                  "                                                                    CSR_ENDDATE,\r\n" +
                                                                  "                                                                    CSR_STARTDATEPROCESS,\r\n" +
                                                                  "                                                                    CSR_ENDDATEPROCESS,\r\n" + 
                                                                  "                                                                    CSR_RATEA,\r\n" + 
                                                                  "                                                                    CSR_RATEB,\r\n" + 
                                                                  "                                                                    CSR_RATEC,\r\n" + 
                                                                  "                                                                    CSR_RATEI,\r\n" + 
                                                                  "                                                                    CSR_STATUS,\r\n" + 
                                                                  "                                                                    CSR_REGDATE,\r\n" + 
                                                                  "                                                                    CSR_REGUSER\r\n" + 
                                                                  "                                                               FROM CONSORTIUMRATES";

        /// <summary>
        /// SQL que retorno informações da Vigência do Convênio conforme o ID informado
        /// </summary>
        public const string Get_ConsortiumRates = "SELECT CSR_ID,\r\n" +
                                                  "                                                            CSD_ID,\r\n" +
                                                  "                                                            CSR_STARTDATE,\r\n" +
                                                  "                                                            CSR_ENDDATE,\r\n" +
                                                  "                                                            CSR_STARTDATEPROCESS,\r\n" +
                                                  "                                                            CSR_ENDDATEPROCESS,\r\n" +
                                                  "                                                            CSR_RATEA,\r\n" +
                                                  "                                                            CSR_RATEB,\r\n" +
                                                  "                                                            CSR_RATEC,\r\n" +
                                                  "                                                            CSR_RATEI,\r\n" +
                                                  "                                                            CSR_STATUS,\r\n" +
                                                  "                                                            CSR_REGDATE,\r\n" +
                                                  "                                                            CSR_REGUSER\r\n" +
                                                  "                                                       FROM CONSORTIUMRATES\r\n" +
                                                  "                                                      WHERE CSR_STATUS = 'A' \r\n" +
                                                  "                                                        AND CSR_ID     = >>CSR_ID";
        /// <summary>
        /// SQL retorna a Vigência Atual do Convênio
        /// </summary>
        public const string gGet_ConsortiumRates_Current = "SELECT CSR.* \r\n" +
                                                           "                                                               FROM CONSORTIUMRATES CSR \r\n" +
                                                           "                                                              WHERE TO_DATE(TO_CHAR(SYSDATE, 'DD/MM/YYYY'),'DD/MM/YYYY') BETWEEN TO_DATE(TO_CHAR(CSR.CSR_STARTDATE, 'DD/MM/YYYY'),'DD/MM/YYYY') AND TO_DATE(TO_CHAR(CSR.CSR_ENDDATE, 'DD/MM/YYYY'),'DD/MM/YYYY')\r\n" +
                                                           "                                                                AND CSR.CSD_ID     =  >>CSD_ID\r\n" +
                                                           "                                                                AND CSR.CSR_STATUS = 'A'\r\n" +
                                                           "                                                                AND ROWNUM         =  1";

       
        /// <summary>
        /// SQL retorna a lista de Vigência para atualizar as Taxa de Transportadoras caso uma nova 
        /// transportadora seja associada al.
        /// </summary>
        public const string gGet_ConsortiumRates_UpDate = ("SELECT CSR.* \r\n" +
                                                            "                                                              FROM CONSORTIUMRATES CSR \r\n" +
                                                            "                                                             WHERE CSR.CSR_STARTDATE >= >>CSR_STARTDATE\r\n" +
                                                            "                                                               AND CSR.CSD_ID         = >>CSD_ID\r\n" +
                                                            "                                                               AND CSR.CSR_STATUS     = 'A'\r\n" +
                                                            "                                                          ORDER BY CSR.CSR_ID");            

       

        #endregion

        #region Properties

        /// <summary>Armazena o ID da Vigência do Convênio</summary>
        private decimal _CSR_ID;

        /// <summary>Armazena o ID do Convênio</summary>
        private decimal _CSD_ID;

        /// <summary>Armazena o valor da Tarifa 'A' da Vigência do Convênio</summary>
        private decimal _CSR_RATEA;

        /// <summary>Armazena o valor da Tarifa 'B' da Vigência do Convênio</summary>
        private decimal _CSR_RATEB;

        /// <summary>Armazena o valor da Tarifa 'C' da Vigência do Convênio</summary>
        private decimal _CSR_RATEC;

        /// <summary>Armazena o valor da Tarifa 'I' da Vigência do Convênio</summary>
        private decimal _CSR_RATEI;

        /// <summary>Armazena a data inicial da Vigência do Convênio</summary>
        private DateTime _CSR_STARTDATE;

        /// <summary>Armazena a data final da Vigência do Convênio</summary>
        private DateTime _CSR_ENDDATE;

        /// <summary>Armazena a data inicial da Vigência do Convênio para processamento de Pontos</summary>
        private DateTime _CSR_STARTDATEPROCESS;

        /// <summary>Armazena a data final da Vigência do Convênio para processamento de Pontos</summary>
        private DateTime _CSR_ENDDATEPROCESS;

        /// <summary>Armazena o Status da Vigência do Convênio.</summary>
        private ConsortiumRatesStatus _CSR_STATUS;

        /// <summary>Armazena o Usuário que realizou a ação</summary>
        private string _CSR_REGUSER;

        /// <summary>
        /// Armazena o ID da Vigência do Convênio
        /// </summary>
        public decimal CSR_ID 
        {
            get { return _CSR_ID; }
            set { _CSR_ID = value; }
        }

        /// <summary>
        /// Armazena o ID do Convênio
        /// </summary>
        public decimal CSD_ID 
        {
            get { return _CSD_ID; }
            set { _CSD_ID = value; }
        }

        /// <summary>
        /// Armazena o valor da Tarifa 'A' da Vigência do Convênio
        /// </summary>
        public decimal CSR_RATEA
        {
            get { return _CSR_RATEA; }
            set { _CSR_RATEA = value; }
        }

        /// <summary>
        /// Armazena o valor da Tarifa 'B' da Vigência do Convênio
        /// </summary>
        public decimal CSR_RATEB
        {
            get { return _CSR_RATEB; }
            set { _CSR_RATEB = value; }
        }

        /// <summary>
        /// Armazena o valor da Tarifa 'C' da Vigência do Convênio
        /// </summary>
        public decimal CSR_RATEC
        {
            get { return _CSR_RATEC; }
            set { _CSR_RATEC = value; }
        }

        /// <summary>
        /// Armazena o valor da Tarifa 'I' da Vigência do Convênio
        /// </summary>
        public decimal CSR_RATEI
        {
            get { return _CSR_RATEI; }
            set { _CSR_RATEI = value; }
        }

        /// <summary>
        /// Armazena o data inicial da Vigência do Convênio
        /// </summary>
        public DateTime CSR_STARTDATE
        {
            get { return _CSR_STARTDATE; }
            set { _CSR_STARTDATE = value; }
        }

        /// <summary>
        /// Armazena o data final da Vigência do Convênio
        /// </summary>
        public DateTime CSR_ENDDATE
        {
            get { return _CSR_ENDDATE; }
            set { _CSR_ENDDATE = value; }
        }

        /// <summary>
        /// Armazena o data inicial da Vigência do Convênio para processamento de Pontos
        /// </summary>
        public DateTime CSR_STARTDATEPROCESS
        {
            get { return _CSR_STARTDATEPROCESS; }
            set { _CSR_STARTDATEPROCESS = value; }
        }

        /// <summary>
        /// Armazena o data final da Vigência do Convênio para processamento de Pontos
        /// </summary>
        public DateTime CSR_ENDDATEPROCESS
        {
            get { return _CSR_ENDDATEPROCESS; }
            set { _CSR_ENDDATEPROCESS = value; }
        }

        /// <summary>
        /// Armazena o Status da Vigência do Convênio
        /// </summary>
        public ConsortiumRatesStatus CSR_STATUS
        {
            get { return _CSR_STATUS; }
            set { _CSR_STATUS = value; }
        }

        /// <summary>
        /// Armazena o Usuário que realizou ação.
        /// </summary>
        public string CSR_REGUSER
        {
            get { return _CSR_REGUSER; }
            set { _CSR_REGUSER = value; }
        }
        #endregion

        #region Class Function

        /// <summary>
        /// Classe para ser utilizado no rule em ecfcard por objeto.
        /// </summary>
        public ConsortiumRates()
        {            
        }

        /// <summary>
        /// Obtém o registro da Vigência do Convênio pelo ID
        /// </summary>
        public ConsortiumRates(decimal pCSR_ID)
        {
            SelectCommand lSql = new SelectCommand(Get_ConsortiumRates);
            lSql.Fields.Add("CSR_ID", pCSR_ID, ItemType.Number);
            DataRow lRow = lSql.ReturnDataRow(DataBase.Instance.CreateDatabase());                        
            ReflectRow(lRow);            
            // The status is read separately because the column holds a single character that must
            // be cast to the enum; a missing or inactive record gives a null row here.
            this.CSR_STATUS = (ConsortiumRatesStatus) Convert.ToChar(lRow["CSR_STATUS"]);
        }

        /// <summary>
        /// Construtor que auxilia a obter o registro já passando os dados 
        /// para evitar retorno SQL (Native Type)
        /// </summary>
        public ConsortiumRates(decimal pCSR_ID, decimal pCSD_ID, DateTime pCSR_STARTDATE, DateTime pCSR_ENDDATE,
                               DateTime pCSR_STARTDATEPROCESS, DateTime pCSR_ENDDATEPROCESS, decimal pCSR_RATEA,
                               decimal pCSR_RATEB, decimal pCSR_RATEC, decimal pCSR_RATEI, string pCSR_STATUS)
        {            
            this.CSR_ID = pCSR_ID;
            this.CSD_ID = pCSD_ID;                       
            this.CSR_STARTDATE = pCSR_STARTDATE;
            this.CSR_ENDDATE = pCSR_ENDDATE;
            this.CSR_STARTDATEPROCESS = pCSR_STARTDATEPROCESS;
            this.CSR_ENDDATEPROCESS = pCSR_ENDDATEPROCESS;
            this.CSR_RATEA = pCSR_RATEA;            
            this.CSR_RATEB = pCSR_RATEB;
            this.CSR_RATEC = pCSR_RATEC;            
            this.CSR_RATEI = pCSR_RATEI;
            // The status string must be one character; Convert.ToChar throws on empty or longer
            // strings.
            this.CSR_STATUS = (ConsortiumRatesStatus)Convert.ToChar(pCSR_STATUS);
        }
        

        /// <summary>
        /// Adiciona uma nova instancia de CONSORTIUMRATES, propagando a nova Vigência
        /// para os Convênios.
        /// </summary>
        public void AddPropagateRate()
        {
            // The insert and every copy to operators share one transaction, so a failure leaves no
            // partial period.
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Add must run first: it assigns the new CSR_ID that the copied operator rates
                // reference.
                this.Add(lTransaction);

                //Propaga a nova Vigência do Convênio para as empresas associadas.
                this.PropagateRateTransportProviderRatesAdd(lTransaction);
                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                lTransaction.Rollback();
                throw new Exception("Erro ao inserir ConsortiumRates", ex);
            }
        }

        /// <summary>
        /// Adiciona uma nova  instancia de CONSORTIUMRATES
        /// </summary>
        /// <param name="pTransaction">Transação SQL</param>        
        private void Add(Transaction pTransaction)
        {
            try
            {

                //Numero de SEquenciamentos do uno de cada Idemtotificacor
                this.CSR_ID = DataBase.Max.NextValue("ConsortiumRates", "CSR_ID");
               
                InsertCommand lSql = new InsertCommand("ConsortiumRates");
                lSql.Fields.Add("CSR_ID", this.CSR_ID);
                lSql.Fields.Add("CSD_ID", this.CSD_ID);
                lSql.Fields.Add("CSR_STARTDATE", this.CSR_STARTDATE);
                lSql.Fields.Add("CSR_ENDDATE", this.CSR_ENDDATE);
                lSql.Fields.Add("CSR_STARTDATEPROCESS", this.CSR_STARTDATEPROCESS);
                lSql.Fields.Add("CSR_ENDDATEPROCESS", this.CSR_ENDDATEPROCESS);
                lSql.Fields.Add("CSR_RATEA", this.CSR_RATEA);
                lSql.Fields.Add("CSR_RATEB", this.CSR_RATEB);
                lSql.Fields.Add("CSR_RATEC", this.CSR_RATEC);
                lSql.Fields.Add("CSR_RATEI", this.CSR_RATEI);                                
                // Stored as the enum's underlying character, matching the 'A'/'I' values the
                // queries filter on.
                lSql.Fields.Add("CSR_STATUS", (char)this.CSR_STATUS);                                
                // Registration time is the application server's clock, not the database's.
                lSql.Fields.Add("CSR_REGDATE", DateTime.Now, ItemType.Date);
                lSql.Fields.Add("CSR_REGUSER", this.CSR_REGUSER);
                lSql.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir ConsortiumRates", ex);
            }
        }


        /// <summary>
        /// Alterá as informações da CONSORTIUMRATES, propagando a nova Vigência
        /// para os Convênios.
        /// </summary>
        public void UpdatePropagateRate()
        {                        
            // An edit is not done in place: the old row is marked inactive and a new row with a
            // fresh CSR_ID is inserted, so history is kept.
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                //Alterar STATUS da Antiga.
                Delete(lTransaction);

                
                // Operator rates of the old CSR_ID must be cleared before Add replaces CSR_ID,
                // since the delete uses the current value.
                PropagateRateTransportProviderRatesDelete(lTransaction);

                // Overwrites CSR_ID, so the exception message below reports the new ID if a later
                // step fails.
                this.Add(lTransaction);

                this.PropagateRateTransportProviderRatesAdd(lTransaction);

                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                lTransaction.Rollback();
                throw new Exception("Erro ao alterar ConsortiumRates. [CSR_ID:" + this.CSR_ID.ToString() + "]", ex);
            }
        }

        /// <summary>
        /// Atualiza uma instancia de CONSORTIUMRATES
        /// </summary>
        /// <param name="pTransaction">Transação SQL</param>
        private void Update(Transaction pTransaction)
        {
            try
            {
                UpdateCommand lSql = new UpdateCommand("ConsortiumRates");
                lSql.Fields.Add("CSR_STARTDATE",          this.CSR_STARTDATE);
                lSql.Fields.Add("CSR_ENDDATE",            this.CSR_ENDDATE);
                lSql.Fields.Add("CSR_STARTDATEPROCESS",   this.CSR_STARTDATEPROCESS);
                lSql.Fields.Add("CSR_ENDDATEPROCESS",     this.CSR_ENDDATEPROCESS);
                lSql.Fields.Add("CSR_STATUS",             (char)this.CSR_STATUS);
                lSql.Fields.Add("CSR_RATEA",              this.CSR_RATEA);
                lSql.Fields.Add("CSR_RATEB",              this.CSR_RATEB);
                lSql.Fields.Add("CSR_RATEC",              this.CSR_RATEC);
                lSql.Fields.Add("CSR_RATEI",              this.CSR_RATEI);

                // The condition uses the << marker while selects use >>; the two prefixes belong
                // to different command types.
                lSql.Condition = "WHERE CSR_ID = <<CSR_ID";
                lSql.Conditions.Add("CSR_ID", this.CSR_ID);
                lSql.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao alterar ConsortiumRates. [CSR_ID:" + this.CSR_ID.ToString() + "]", ex);
            }
        }

        /// <summary>
        /// Realiza a exclusão logica da instancia de CONSORTIUMRATES, propagando a atualização para os 
        /// Convênios.
        /// </summary>
        public void Delete()
        {
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Logical delete only; the row stays with status 'I' and drops out of every query
                // filtering on 'A'.
                Delete(lTransaction);
                PropagateRateTransportProviderRatesDelete(lTransaction);
                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                lTransaction.Rollback();
                throw new Exception("Erro ao deletar ConsortiumRates [CSR_ID:" + this.CSR_ID.ToString() + "]", ex);
            }
        }

        /// <summary>
        /// Realiza a exclusão logica da instancia de CONSORTIUMRATES
        /// </summary>
        /// <param name="pTransaction">Transação SQL</param>
        private void Delete(Transaction pTransaction)
        {
            try
            {
                UpdateCommand lSql = new UpdateCommand("ConsortiumRates");
                // Hard-coded 'I' is the inactive status the active filters exclude.
                lSql.Fields.Add("CSR_STATUS", 'I');  
                lSql.Condition = "WHERE CSR_ID = <<CSR_ID";
                lSql.Conditions.Add("CSR_ID", this.CSR_ID);
                lSql.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao deletar ConsortiumRates[CSR_ID:" + this.CSR_ID.ToString() + "]", ex);
            }
        }


        /// <summary>
        /// Faz a propagação na adição de uma nova Vigência do Convênio para 
        /// as Convênios associadad.
        /// </summary>
        /// <param name="pTransaction">Controle de transação SQL</param>
        private void PropagateRateTransportProviderRatesAdd(Transaction pTransaction)
        {
            //Pesquisa as TRANSPORTPROVIDER associadas:
            Consortium lCSD = new Consortium(this.CSD_ID);
            // Every operator row linked to the consortium receives a copy; an empty table copies
            // nothing.
            DataTable lDT = lCSD.Associated;

            //Propaga as datas da Vigência para todas as transportadoras associadas:
            foreach (DataRow lRow in lDT.Rows)
            {
                this.AddTransportProviderRates(pTransaction, Convert.ToDecimal(lRow["TP_ID"].ToString()));
            }
        }

        /// <summary>
        /// Propaga as vigências do convênio "pCSD_ID" para uma nova transportadora (TRANSPORTPROVIDER).
        /// </summary>
        /// <param name="pCSD_ID"></param>
        /// <param name="pTP_ID"></param>
        public void PropagateRateTransportProviderRatesAssociate(decimal pCSD_ID, decimal pTP_ID)
        {
            // Declared outside the try so the catch can roll back; if creating the transaction
            // throws, lTransaction is still null in the catch.
            Transaction lTransaction = null;

            try
            {
                lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                this.PropagateRateTransportProviderRatesAssociate(pCSD_ID, pTP_ID, lTransaction);

                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                lTransaction.Rollback();
                throw new Exception("Erro ao replicar as vigências para uma nova empresa associada.", ex);
            }
        }

        /// <summary>
        /// Propaga as vigências do convênio "pCSD_ID" para uma nova transportadora (TRANSPORTPROVIDER)
        /// utilizando a Transação "pTransaction".
        /// </summary>
        /// <param name="pCSD_ID"></param>
        /// <param name="pTP_ID"></param>
        /// <param name="pTransaction"></param>
        public void PropagateRateTransportProviderRatesAssociate(decimal pCSD_ID, decimal pTP_ID, Transaction pTransaction)
        {
            try
            {                
                //Pesquisa a data atual da Vigência associadas:
                Consortium lCSD = new Consortium(pCSD_ID);
                
                DataTable lDTCSRCurrent = ConsortiumRates.GetConsortiumRatesCurrent(pCSD_ID);

                DateTime lDataInicial;
                
                // With no current period, copying starts from now, so only periods starting later
                // are taken.
                if (lDTCSRCurrent.Rows.Count == 0)
                {
                    lDataInicial = System.DateTime.Now;
                }
                else
                {
                    // Taking the current period's start date means the current period and all
                    // later ones are copied to the new operator.
                    lDataInicial = DateTime.Parse(lDTCSRCurrent.Rows[0]["CSR_STARTDATE"].ToString());
                }


                //Pesquisa as Vigências associadas:
                DataTable lDTCSR = ConsortiumRates.GetConsortiumRatesUpDate(pCSD_ID, lDataInicial);

                //Propaga as datas da Vigência para a na associação.
                ConsortiumRates lCSR;
                foreach (DataRow lRow in lDTCSR.Rows)
                {
                    // Each period is reloaded by ID to get typed values; each load uses its own
                    // connection outside pTransaction.
                    lCSR = new ConsortiumRates(Convert.ToDecimal(lRow["CSR_ID"].ToString()));
                    lCSR.AddTransportProviderRates(pTransaction, pTP_ID);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao replicar as vigências para uma nova empresa associada.", ex);
            }
        }

        /// <summary>
        /// Desassocia uma transportadora (TRANSPORTPROVIDER) do Convênio (CSD_ID).
        /// </summary>
        /// <param name="pCSD_ID"></param>
        /// <param name="pTP_ID"></param>
        /// <param name="pTransaction"></param>
        public void PropagateRateTransportProviderRatesDeAssociate(decimal pCSD_ID, decimal pTP_ID, Transaction pTransaction)
        {
            try
            {
                
                //Pesquisa a data atual da Vigência associadas:
                Consortium lCSD = new Consortium(pCSD_ID);
                DataTable lDTCSRCurrent = ConsortiumRates.GetConsortiumRatesCurrent(pCSD_ID);

                DateTime lDataInicial;

                // Must choose the same start date as the associate path so exactly the rows copied
                // there are removed here.
                if (lDTCSRCurrent.Rows.Count == 0)
                {
                    lDataInicial = System.DateTime.Now;
                }
                else
                {
                    lDataInicial = DateTime.Parse(lDTCSRCurrent.Rows[0]["CSR_STARTDATE"].ToString());
                }

                DataTable lDTCSR = ConsortiumRates.GetConsortiumRatesUpDate(pCSD_ID, lDataInicial);

                //Deleta a propagação das datas da Vigência da associação.
                ConsortiumRates lCSR;
                foreach (DataRow lRow in lDTCSR.Rows)
                {
                    lCSR = new ConsortiumRates(Convert.ToDecimal(lRow["CSR_ID"].ToString()));
                    TransportProviderRates lTPR = new TransportProviderRates();
                    // Removes only this operator's copy for each period; earlier, expired periods
                    // keep their operator rates.
                    lTPR.Delete(pTP_ID, lCSR.CSR_ID, pTransaction);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao desassociar uma empresa.", ex);
            }
        }

        /// <summary>
        /// Realiza a exclusão logica da Vigência do Convênio para 
        /// as Convênios associadad.
        /// </summary>
        /// <param name="pTransaction">Controle de transação SQL</param>
        private void PropagateRateTransportProviderRatesDelete(Transaction pTransaction)
        {
            // Passes CSR_ID as the second argument, but the callee only uses this.CSR_ID, so the
            // argument has no effect.
            DeleteTransportProviderRates(pTransaction, CSR_ID); 
        }

        /// <summary>
        /// Adiciona uma nova Vigência do Convênio a uma Convênios associadad.
        /// </summary>
        /// <param name="pTransaction">Controle de transação SQL</param>
        /// <param name="pTP_ID">ID da Convênio</param>
        private void AddTransportProviderRates(Transaction pTransaction, decimal pTP_ID)
        {
            TransportProviderRates lTransportProviderRates = new TransportProviderRates();
            lTransportProviderRates.TP_ID = pTP_ID;
            lTransportProviderRates.CSR_ID = this.CSR_ID;
            // Operator rates take the processing dates, not the validity dates, as their own start
            // and end.
            lTransportProviderRates.TPR_STARTDATE = this.CSR_STARTDATEPROCESS;
            lTransportProviderRates.TPR_ENDDATE = this.CSR_ENDDATEPROCESS;
            lTransportProviderRates.TPR_RATEA = this.CSR_RATEA;
            lTransportProviderRates.TPR_RATEB = this.CSR_RATEB;
            lTransportProviderRates.TPR_RATEC = this.CSR_RATEC;
            lTransportProviderRates.TPR_RATEI = this.CSR_RATEI;
            // New operator rates are always created active, whatever this period's status is.
            lTransportProviderRates.TPR_STATUS = (TransportProviderRatesStatus)Convert.ToChar("A");
            lTransportProviderRates.TPR_REGUSER = this.CSR_REGUSER;
            lTransportProviderRates.Add(pTransaction);
        }

        /// <summary>
        /// Realiza a exclusão logica da Vigência do Convênio a uma Convênios associadad.
        /// </summary>
        /// <param name="pTransaction">Controle de transação SQL</param>
        /// <param name="pTP_ID">ID da Convênio</param>
        private void DeleteTransportProviderRates(Transaction pTransaction, decimal pTP_ID)
        {

            TransportProviderRates lTPR = new TransportProviderRates();
            // Removes the rates of every operator linked to this period in one call.
            lTPR.Delete(this.CSR_ID, pTransaction);
        }

        #endregion

        #region Static Function


        /// <summary>
        /// Retorna a MIN e MAX respectivamente da relação de Vigência do Convênio
        /// </summary>
        /// <param name="pCSD_ID">ID do Convênio</param>
        /// <returns>Table contendo os itens</returns>
        public static DataTable GetMinStartDtMaxEndDate(decimal pCSD_ID, decimal pCSR_ID)
        {
            // Pass the ID of the record being edited so it does not count in its own range; pass a
            // non-existent ID for a new record.
            SelectCommand lSql = new SelectCommand(MaxMinDate_ConsortiumRates);
            lSql.Fields.Add("CSD_ID", pCSD_ID);
            lSql.Fields.Add("CSR_ID", pCSR_ID);

            return lSql.ReturnData(DataBase.Instance.CreateDatabase());
        }
        
        /// <summary>
        /// Obtém a Vigência atual do Convênio conforme o 
        /// ID informado (CSD_ID)
        /// </summary>
        public static DataTable GetConsortiumRatesCurrent(decimal pCSD_ID)
        {                        
            // Runs on its own connection, so rows written but not yet committed in an open
            // transaction are not seen.
            SelectCommand lSql = new SelectCommand(ConsortiumRates.gGet_ConsortiumRates_Current);
            lSql.Fields.Add("CSD_ID", pCSD_ID);
            
            return lSql.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Retorna as Vigência a partir da dataccinformada
        /// respectivamente da relação de Vigência do Convênio
        /// </summary>
        /// <param name="pCSD_ID">ID do Convênio</param>
        /// <param name="pCSR_STARTDATE">Data de Início</param>
        /// <returns>Table contendo os itens</returns>
        public static DataTable GetConsortiumRatesUpDate(decimal pCSD_ID, DateTime pCSR_STARTDATE)
        {
            SelectCommand lSql = new SelectCommand(ConsortiumRates.gGet_ConsortiumRates_UpDate);
            lSql.Fields.Add("CSD_ID", pCSD_ID);            
            // Bound as a date; the >= comparison keeps the time part, so a start with a time of
            // day excludes earlier periods on the same day.
            lSql.Fields.Add("CSR_STARTDATE", pCSR_STARTDATE, ItemType.Date); 

            return lSql.ReturnData(DataBase.Instance.CreateDatabase());
        }        


        #endregion
    }
}
