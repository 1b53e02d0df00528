/*
 * Maps a consortium record onto an object whose attributes the framework base class reads, and
 * keeps the consortium's links to transport providers in the TRANSPORTPROVIDERSXCONSORTIUM table.
 * Records are loaded either by the key constructor, which runs a select and calls ReflectRow, or
 * by Build, which sets the fields and the base Row together. Add and Update write the consortium
 * row itself. Associate and DeAssociate change links inside one transaction per call and hand that
 * transaction to ConsortiumRates for each provider. AddTransportProvider and the two Get methods
 * are the members named in the CrossReference attribute; AddTransportProvider replaces the whole
 * link set and writes history rows.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class {
    /// <summary>
    /// Classe de mapeamento da tabela de Consórcios -( Consortium)
    /// </summary>
    [Serializable, ClassDetails("Consórcios"), Attributes.CrossReference("Empresas", "AddTransportProvider", "GetTransportProvider", "GetBoundTransportProvider")]
    public sealed class Consortium : Library.Base.Object {
        #region "Constants & Private Members"

        #region "SQLs"

        #region "DELETE"

        /// <summary>
        /// Targets one link by both keys. Associate runs it before inserting the same pair, so
        /// associating a provider twice still leaves a single link row. DeAssociate uses it to
        /// remove the pair.
        /// </summary>
        private const string DELETE_TRANSPORTPROVIDERSXCONSORTIUM = @"DELETE FROM TRANSPORTPROVIDERSXCONSORTIUM WHERE TP_ID = >>TP_ID AND CSD_ID = >>CSD_ID";

        /// <summary>
        /// Removes every link of one consortium. AddTransportProvider runs it before inserting the
        /// new set of links.
        /// </summary>
        private const string DELETEQUERYTRANSPORTPROVIDERSXCONSORTIUM = @"DELETE FROM TRANSPORTPROVIDERSXCONSORTIUM WHERE CSD_ID = >>CSD_ID";

        #endregion

        #region "SELECT"

        /// <summary>
        /// Public and limited to status 'A'. QUERY_PopulateCombo below returns consortia of every
        /// status.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT CSD_ID,CSD_DESC FROM CONSORTIUM WHERE CSD_REGSTATUS = 'A'";
        private const string QUERY_PopulateCombo = @"SELECT CSD_ID,CSD_DESC FROM CONSORTIUM";

        /// <summary>
        /// The column order matches the value array that Build passes to BuildRow. Keep the two in
        /// step when columns change.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT CSD_ID,CSD_DESC,TP_ID, CSD_REGDATE,CSD_REGSTATUS,CSD_REGUSER FROM CONSORTIUM WHERE CSD_ID = >>CSD_ID";

        /// <summary>
        /// GetByOwner reads this through ReturnScalar, so a single consortium ID decides its
        /// result.
        /// </summary>
        private const string SELECT_CONSORTIUM = @"SELECT CSD_ID FROM CONSORTIUM WHERE TP_ID = >>TP_ID";
        /// <summary>
        /// On an empty table MAX yields one NULL value, which Add receives as DBNull.
        /// </summary>
        private const string MAX_CONSORTIUM = @"SELECT MAX(CSD_ID) FROM CONSORTIUM";
        #endregion

        #region "SELECT_PERCENT
        /// <summary>
        /// The LEFT JOIN keeps consortia that have no current rate; their CSR columns come back
        /// null. The EXISTS clause compares day-truncated dates, so a rate whose start or end day
        /// is today matches at any hour of that day.
        /// </summary>
        public const string CONST_Consortium_Percent_Without_Filter = @"SELECT CSD.CSD_ID,
                                                                               CSD.CSD_DESC,
                                                                               CSD.TP_ID,
                                                                               CSD.CSD_REGDATE,
                                                                               CSD.CSD_REGSTATUS,
                                                                               CSD.CSD_REGUSER,
                                                                               CSR.CSR_ID,
                                                                               CSR.CSR_RATEA,
                                                                               CSR.CSR_RATEB,
                                                                               CSR.CSR_RATEC,
                                                                               CSR.CSR_RATEI,
                                                                               CSR.CSR_STARTDATE,
                                                                               CSR.CSR_ENDDATE,
                                                                               CSR.CSR_REGDATE,
                                                                               CSR.CSR_REGUSER,
                                                                               CSR.CSR_STATUS
                                                                          FROM CONSORTIUM CSD
                                                                          LEFT JOIN CONSORTIUMRATES CSR ON CSR.CSR_STATUS = 'A'
                                                                                                       AND CSR.CSD_ID = CSD.CSD_ID
                                                                                                       AND EXISTS (SELECT CSRGRP.CSD_ID,
                                                                                                                          MAX(CSRGRP.CSR_ID) CSR_ID
                                                                                                                     FROM CONSORTIUMRATES CSRGRP
                                                                                                                    WHERE TO_DATE(TO_CHAR(SYSDATE, 'DD/MM/YYYY'),'DD/MM/YYYY') BETWEEN
                                                                                                                          TO_DATE(TO_CHAR(CSRGRP.CSR_STARTDATE,'DD/MM/YYYY'),'DD/MM/YYYY') AND
                                                                                                                          TO_DATE(TO_CHAR(CSRGRP.CSR_ENDDATE,'DD/MM/YYYY'),'DD/MM/YYYY')   AND
                                                                                                                          CSRGRP.CSR_STATUS = 'A'                    AND
                                                                                                                          CSRGRP.CSD_ID = CSR.CSD_ID                 AND
                                                                                                                          CSRGRP.CSR_ID = CSR.CSR_ID
                                                                                                                 GROUP BY CSRGRP.CSD_ID)";
        #endregion
        #endregion

        private decimal _CSD_ID;
        private string _CSD_DESC;
        private DateTime _CSD_REGDATE;
        private string _CSD_REGSTATUS;
        private string _CSD_REGUSER;
        /// <summary>
        /// Held as object because the combo can supply a number, null, an empty string or the
        /// "Nenhum" text. Add and Update store the last three as NULL.
        /// </summary>
        private object _TP_ID;
        /// <summary>
        /// Shared by Associated and NotAssociated and filled only on the first read. After that,
        /// changing CSD_ID does not change the key those queries use.
        /// </summary>
        private ReturnData.List_Data_Parameters gProperties_List_Parameters = new ReturnData.List_Data_Parameters();

        #endregion

        #region "Constructors"

        public Consortium(decimal pCsd_id)
        {
            // The key is bound as a number. ReflectRow then copies the returned row's columns into
            // the properties.
            SelectCommand gCommand = new SelectCommand(QUERYCONSTRUCTOR);
            gCommand.Fields.Add("CSD_ID", pCsd_id, ItemType.Number);
            DataRow gRow = gCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(gRow);
        }

        /// <summary>
        /// Every field stays at its default value. The caller sets the properties before calling
        /// Add or Build.
        /// </summary>
        public Consortium() { }

        /// <summary>
        /// Contrutor para utilização nos combos
        /// </summary>
        /// <param name="pCSD_ID">Código do Consórcio</param>
        /// <param name="pCSD_DESC">Nome do Consórcio</param>
        public Consortium(decimal pCSD_ID, string pCSD_DESC)
        {
            // Only the key and the description are set; TP_ID, status and the registration fields
            // keep their defaults.
            _CSD_ID = pCSD_ID;
            _CSD_DESC = pCSD_DESC;
        }

        public Consortium(decimal pCsd_id, string pCsd_desc, object pTp_id, DateTime pCsd_regdate, string pCsd_regstatus, string pCsd_reguser)
        {
            // Goes through Build so that the base Row holds the same values as the properties.
            Build(pCsd_id, pCsd_desc, pTp_id, pCsd_regdate, pCsd_regstatus, pCsd_reguser);
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Código do Consórcio
        /// </summary>
        [ReadOnly, PrimaryKey, Hidden(false, false, true), Required, PropertyDetails("Código", VarType.Decimal, -1)]
        public decimal CSD_ID
        {
            get { return _CSD_ID; }
            set { _CSD_ID = value; }
        }
        /// <summary>
        /// The last argument, "Nenhum", is the text that Add and Update compare against,
        /// case-insensitively, to store a null TP_ID. Change both places together.
        /// </summary>
        [PropertyDetails("Código do Órgão Gestor", VarType.Decimal,-1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.TransportProvidersCollection","TP_DESC", "TP_ID", true,"Nenhum")]
        public object TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }

        /// <summary>
        /// Nome do Consórcio
        /// </summary>
        [Required, PropertyDetails("Descrição", VarType.String, 60)]
        public string CSD_DESC
        {
            get { return _CSD_DESC; }
            set { _CSD_DESC = value; }
        }
        /// <summary>
        /// Status do Consórcio
        /// </summary>
        [Required, PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string CSD_REGSTATUS
        {
            get { return _CSD_REGSTATUS; }
            set { _CSD_REGSTATUS = value; }
        }

        /// <summary>
        /// Data de Registro do consórcio
        /// </summary>
        [Required, System.ComponentModel.DefaultValue("REGDATE"), Hidden(false, true, true), PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        public DateTime CSD_REGDATE
        {
            get { return this._CSD_REGDATE; }
            set { this._CSD_REGDATE = value; }
        }

        /// <summary>
        /// Usuário de registro do consórcio
        /// </summary>
        [System.ComponentModel.DefaultValue("REGUSER"), Hidden(false, true, true), PropertyDetails("Usuário Registro", VarType.String, 60)]
        public string CSD_REGUSER
        {
            get { return this._CSD_REGUSER; }
            set { this._CSD_REGUSER = value; }
        }

        #endregion

        #region "Enumeradores"
        public enum SelectType {
            /// <summary>
            /// Query que popula o combo do parâmetro [Consórcio] existente na tela de cadastro de Empresas.
            /// </summary>
            PopulateCombo
        }
        #endregion

        #region "Methods"

        public static Interface.IObject[] List()
        {
            try {
                // Returns active consortia ordered by description. The base List receives the type
                // and the query.
                return List(typeof(Consortium), new object[] { @"SELECT CSD_ID, CSD_DESC FROM CONSORTIUM WHERE CSD_REGSTATUS = 'A' ORDER BY CSD_DESC" });
            }
            catch (Exception Ex) {
                // Any failure is rethrown with a message, and the original exception is kept as
                // the inner exception.
                throw new Exception("Erro ao retornar a lista de Consorcios", Ex);
            }
        }

        /// <summary>
        /// Retorna o consórcio pertencente a uma transportadora
        /// </summary>
        /// <param name="pTp_id">Código do órgão gestor do consórcio</param>
        public static Consortium GetByOwner(decimal pTp_id)
        {
            object lReturn = null;
            SelectCommand gCommand = new SelectCommand(SELECT_CONSORTIUM);
            gCommand.Fields.Add("TP_ID", pTp_id);
            // Null means no consortium has this owner.
            lReturn = gCommand.ReturnScalar(DataBase.Instance.CreateDatabase());
            if (lReturn != null)
                return new Consortium(Convert.ToDecimal(lReturn));

            return null;

        }

        /// <summary>
        /// Associa um consórcio a uma empresa
        /// </summary>
        public void Associate(decimal pTp_id)
        {
            // Wraps the single key in a list, so it takes the same transactional path as the list
            // overload.
            Associate(new List<decimal>() { pTp_id });
        }

        /// <summary>
        /// Associa um consórcio a uma empresa
        /// </summary>
        public void Associate(List<decimal> pTp_id)
        {
            // One transaction spans all the IDs. A failure for any ID rolls back the links and
            // rate changes already made for earlier IDs in the same call.
            Transaction gTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try {
                Associate(pTp_id, gTransaction);
                // Commits only after every ID in the list has been processed.
                gTransaction.Commit();
            }
            catch (Exception Ex) {
                gTransaction.Rollback();
                throw new Exception("Erro ao Associar a empresa ao Consórcio.", Ex);
            }
        }

        private void Associate(List<decimal> pTp_id, Transaction lTransaction) {
            // Each provider gets its link row and then the rate propagation, both on the shared
            // transaction. A duplicate ID in the list repeats both steps; the delete-then-insert
            // keeps a single link row.
            foreach (decimal TP_ID in pTp_id) {
                InsertTransportProvidersxConsortium(TP_ID, lTransaction);
                // Passes this object's CSD_ID. The consortium must be saved or loaded before it is
                // associated.
                new ConsortiumRates().PropagateRateTransportProviderRatesAssociate(this.CSD_ID, TP_ID, lTransaction);
            }
        }
        private void InsertTransportProvidersxConsortium(decimal pTp_id, Transaction lTransaction)
        {
            // Deleting the pair first makes the insert repeatable. Without it, associating an
            // already linked provider would add a second link row.
            SqlQuery gCommand = new SqlQuery(lTransaction, DELETE_TRANSPORTPROVIDERSXCONSORTIUM);
            gCommand.AddParameter("TP_ID", pTp_id);
            gCommand.AddParameter("CSD_ID", this.CSD_ID);
            gCommand.ExecuteNonQuery();

            InsertCommand gInsert = new InsertCommand("TRANSPORTPROVIDERSXCONSORTIUM");
            gInsert.Fields.Add("TP_ID", pTp_id);
            gInsert.Fields.Add("CSD_ID", this.CSD_ID);
            // Runs on the caller's transaction, so the link stays uncommitted until Associate
            // commits.
            gInsert.Execute(lTransaction);
        }

        /// <summary>
        /// DESASSOCIA O consórcio da empresa
        /// </summary>
        public void DeAssociate(decimal pTp_id)
        {
            // Wraps the single key in a list, so removal and rate changes share one transaction.
            DeAssociate(new List<decimal>() { pTp_id });
        }

        /// <summary>
        /// DESASSOCIA O consórcio da empresa
        /// </summary>
        public void DeAssociate(List<decimal> pTp_id)
        {
            // A failure while removing any ID undoes the whole list, including the rate changes
            // for earlier IDs.
            Transaction gTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try {
                DeAssociate(pTp_id, gTransaction);
                gTransaction.Commit();
            }
            catch (Exception Ex) {
                gTransaction.Rollback();
                throw new Exception("Erro ao Desassociar a empresa do Consórcio.", Ex);
            }
        }

        private void DeAssociate(List<Decimal> pTp_id, Transaction lTransaction) {
            foreach (decimal TP_ID in pTp_id) {
                DeleteTransportProvidersxConsortium(TP_ID, lTransaction);
                // Runs after the link delete, on the same transaction, so ConsortiumRates sees the
                // pair already removed within that transaction.
                new ConsortiumRates().PropagateRateTransportProviderRatesDeAssociate(this.CSD_ID, TP_ID, lTransaction);
            }
        }

        private void DeleteTransportProvidersxConsortium(decimal pTp_id, Transaction lTransaction)
        {
            try
            {
                // A pair that is not linked deletes zero rows and raises no error.
                SqlQuery gCommand = new SqlQuery(lTransaction, DELETE_TRANSPORTPROVIDERSXCONSORTIUM);
                gCommand.AddParameter("TP_ID", pTp_id);
                gCommand.AddParameter("CSD_ID", this.CSD_ID);
                gCommand.ExecuteNonQuery();
            }
            catch (Exception Ex)
            {
                lTransaction.Rollback();
                throw new Exception("Erro ao Desassociar um empresa ao Consórcios", Ex);
            }
        }


        /// <summary>
        /// Returns the providers linked to this consortium. Together with NotAssociated it splits
        /// the provider table in two for this CSD_ID.
        /// </summary>
        public DataTable Associated {
            get {
                // The key is added only while the list is empty, so the CSD_ID at the first read
                // of either property is the one used for the life of the object.
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("CSD_ID", this.CSD_ID);
                return CYREVIA.Mercury.Library.Base.ReturnData.ReturnDataTable(@"SELECT TP_ID,TP_DESC
                                                    FROM TRANSPORTPROVIDERS
                                                    WHERE TP_ID IN (SELECT TP_ID FROM TRANSPORTPROVIDERSXCONSORTIUM WHERE CSD_ID = >>CSD_ID)", gProperties_List_Parameters);
            }
        }
        /// <summary>
        /// Returns the providers with no link to this consortium, which is the set a screen can
        /// offer for association.
        /// </summary>
        public DataTable NotAssociated {
            get {
                if (gProperties_List_Parameters.Count == 0) gProperties_List_Parameters.Add("CSD_ID", this.CSD_ID);
                return CYREVIA.Mercury.Library.Base.ReturnData.ReturnDataTable(@"SELECT TP_ID,TP_DESC
                                                    FROM TRANSPORTPROVIDERS
                                                    WHERE TP_ID NOT IN (SELECT TP_ID FROM TRANSPORTPROVIDERSXCONSORTIUM WHERE CSD_ID = >>CSD_ID)", gProperties_List_Parameters);
            }
        }

        /// <summary>
        /// Sets the properties and the base Row together. Code reading either of them sees the same
        /// values.
        /// </summary>
        public void Build(decimal pCsd_id, string pCsd_desc, object pTp_id, DateTime pCsd_regdate, string pCsd_regstatus, string pCsd_reguser)
        {
            this.CSD_ID = pCsd_id;
            this.CSD_DESC = pCsd_desc;
            this.CSD_REGDATE = pCsd_regdate;
            this.CSD_REGSTATUS = pCsd_regstatus;
            this.CSD_REGUSER = pCsd_reguser;
            this.TP_ID = pTp_id;
            // The array order must follow the columns of QUERYCONSTRUCTOR (CSD_ID, CSD_DESC,
            // TP_ID, REGDATE, REGSTATUS, REGUSER), because BuildRow receives the values by
            // position.
            this.BuildRow(this.Row, new object[] { pCsd_id, pCsd_desc, pTp_id, pCsd_regdate, pCsd_regstatus, pCsd_reguser });
        }

        /// <summary>
        /// Insere um consorcio
        /// </summary>
        public void Add() {
            try {
                // The new key is the current maximum plus one. For example, a maximum of 41 gives
                // 42, and an empty table gives 1.
                SelectCommand gCommand = new SelectCommand(MAX_CONSORTIUM);
                object lMaxCod = gCommand.ReturnScalar(DataBase.Instance.CreateDatabase());

                if (lMaxCod == DBNull.Value) {
                    lMaxCod = 1;
                }
                else {
                    // Convert.ToInt32 limits generated keys to the int range even though CSD_ID is
                    // a decimal.
                    lMaxCod = Convert.ToInt32(lMaxCod) + 1;
                }

                object TP_ID_ = this.TP_ID;
                // Turns null, an empty string and "Nenhum" in any letter case into null, so the
                // insert writes NULL for the provider.
                if (TP_ID == null || TP_ID.ToString().Length == 0 || this.TP_ID.ToString().ToUpper() == "NENHUM")
                    TP_ID_ = null;

                // The generated key is written back into the object, so Associate can run right
                // after Add.
                this.CSD_ID = Convert.ToInt32(lMaxCod);
                InsertCommand gInsert = new InsertCommand("CONSORTIUM");
                gInsert.Fields.Add("CSD_ID",this.CSD_ID);
                gInsert.Fields.Add("CSD_DESC", this.CSD_DESC);
                gInsert.Fields.Add("TP_ID", TP_ID_);
                // The registration date comes from the clock, not from CSD_REGDATE. The property
                // keeps its old value after the insert.
                gInsert.Fields.Add("CSD_REGDATE", DateTime.Now, ItemType.Date);
                gInsert.Fields.Add("CSD_REGSTATUS", this.CSD_REGSTATUS);
                gInsert.Fields.Add("CSD_REGUSER", this.CSD_REGUSER);
                gInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception Ex) {
                // Wraps the failure in the framework exception type with the cause as the inner
                // exception. The key may already have been overwritten if the insert itself
                // failed.
                throw new CYREVIAException("Erro ao inserir", Ex);
            }
        }

        /// <summary>
        /// Atualiza as informaçoes no banco de dados
        /// </summary>
        public void Update() {
            try {
                // Applies the same normalization of the empty-provider value as Add, so both paths
                // store NULL the same way.
                object TP_ID_ = this.TP_ID;
                if (TP_ID == null || TP_ID.ToString().Length == 0 || this.TP_ID.ToString().ToUpper() == "NENHUM")
                    TP_ID_ = null;
                
                // Writes only the description, the status and the provider. The key and the
                // registration date and user stay as stored.
                UpdateCommand gUpdate = new UpdateCommand("CONSORTIUM");
                gUpdate.Fields.Add("CSD_DESC", this.CSD_DESC);
                gUpdate.Fields.Add("CSD_REGSTATUS", this.CSD_REGSTATUS);
                gUpdate.Fields.Add("TP_ID", TP_ID_);
                // The condition uses the "<<" placeholder, which is bound through Conditions,
                // while the select and delete queries bind ">>" placeholders through Fields or
                // AddParameter.
                gUpdate.Condition = "WHERE CSD_ID = <<CSD_ID";
                gUpdate.Conditions.Add("CSD_ID", this.CSD_ID);
                gUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception Ex) {
                throw new CYREVIAException("Erro ao atualizar", Ex);
            }
        }

        #region "CrossReference"
        /// <summary>
        /// Replaces a consortium's whole link set from the collection in one transaction. The first
        /// kept entry clears all links and closes open history, and then each kept entry adds a
        /// link and an open history row. For example, with entries A kept, B deleted and C kept,
        /// the result is links to A and C only. An empty collection changes nothing.
        /// </summary>
        public void AddTransportProvider(CrossReferenceCollection pColl)
        {
            var lvarTr = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // Counts the kept entries processed so far. The clearing steps run only while it
                // is zero.
                int I = 0;
                foreach (CrossReference gRef in pColl)
                {
                    var lvarTPID= gRef.ID;
                    // The consortium key comes from each entry's MASTERID, not from this object's
                    // CSD_ID.
                    var lvarCSD_ID = gRef.MASTERID;
                    var lvarDt = gRef.REGDATE;
                    var lvarUser = gRef.REGUSER;
                    var lvarDel = gRef.DELETE;

                    if (!lvarDel)
                    {
                        // Only the first kept entry clears the existing links. Later kept entries
                        // just add their link to the set built in this call.
                        if (I == 0)
                        {
                            //Cria comando SQL para apagar todas as associações existentes deste consórcio (relação das transp. com ele).
                            SqlQuery cmdSQLTPxC = new SqlQuery(lvarTr, DELETEQUERYTRANSPORTPROVIDERSXCONSORTIUM);
                            cmdSQLTPxC.AddParameter("CSD_ID", lvarCSD_ID);
                            cmdSQLTPxC.ExecuteNonQuery();//Apaga todas as associações...

                            //Desativa todos os vinculos dos histórico das transp. com consórcios, atribuindo uma data de fim.
                            UpdateCommand Histup = new UpdateCommand("TRANSPORTPROVIDERSXCSD_HIST");
                            Histup.Fields.Add("TPCSD_STATUS", "I");
                            // The end date is the first kept entry's REGDATE, the same value later
                            // used as the start date of the new rows.
                            Histup.Fields.Add("TPCSD_ENDDATE", lvarDt, ItemType.Date);
                            Histup.Fields.Add("TPCSD_REGUSER", lvarUser);
                            // Closes only open history rows: active, registered and without an end
                            // date. Rows closed earlier keep their own end dates.
                            Histup.Condition = "WHERE CSD_ID = <<CSD_ID AND TPCSD_STATUS = 'A' AND TPCSD_REGDATE IS NOT NULL AND TPCSD_ENDDATE IS NULL ";
                            Histup.Conditions.Add("CSD_ID", lvarCSD_ID, ItemType.Number);
                            Histup.Execute(lvarTr);
                        }

                        InsertCommand gInsert = new InsertCommand("TRANSPORTPROVIDERSXCONSORTIUM");
                        gInsert.Fields.Add("TP_ID", lvarTPID); //Todas as tranps. que estão no FOREACH é o mesmo rel. sendo inserido agora.
                        gInsert.Fields.Add("CSD_ID", lvarCSD_ID); //Adiciona ID do consórcio, acima (ExecuteQuery()) eu deleto todas as associações deste consórcio, agora estou add uma nova.
                        gInsert.Execute(lvarTr);

                        //Cria mais um registro no histórico para esta relação (tp <- consor).
                        gInsert = new InsertCommand("TRANSPORTPROVIDERSXCSD_HIST");
                        gInsert.Fields.Add("CSD_ID", lvarCSD_ID, ItemType.Number);
                        gInsert.Fields.Add("TP_ID", lvarTPID, ItemType.Number); //Todas as tranps. que estão no FOREACH é o mesmo rel. sendo inserido agora.
                        gInsert.Fields.Add("TPCSD_STATUS", "A");
                        // Start and registration dates both take the entry's REGDATE. When the
                        // entries share one REGDATE, new periods begin on the day the old ones
                        // ended, leaving no gap in the history.
                        gInsert.Fields.Add("TPCSD_STARTDATE", lvarDt, ItemType.Date);
                        gInsert.Fields.Add("TPCSD_REGDATE", lvarDt, ItemType.Date);

                        gInsert.Fields.Add("TPCSD_REGUSER", lvarUser);

                        gInsert.Execute(lvarTr);

                        // After this step, deleted entries later in the collection fall through
                        // both branches and are ignored.
                        I++;

                    }

                    else if (I == 0)

                    {
                        // A deleted entry removes every link of the consortium and closes its open
                        // history, not only the link for that entry's ID. It runs only while no
                        // kept entry has been processed, so links added earlier in the same loop
                        // are not removed.
                        SqlQuery cmdSQLTPxC = new SqlQuery(lvarTr, DELETEQUERYTRANSPORTPROVIDERSXCONSORTIUM);
                        cmdSQLTPxC.AddParameter("CSD_ID", lvarCSD_ID);
                        cmdSQLTPxC.ExecuteNonQuery();//Apaga todas as associações...

                        //Desativa todos os vinculos dos histórico das transp. com consórcios, atribuindo uma data de fim.
                        UpdateCommand Histup = new UpdateCommand("TRANSPORTPROVIDERSXCSD_HIST");
                        Histup.Fields.Add("TPCSD_STATUS", "I");
                        Histup.Fields.Add("TPCSD_ENDDATE", lvarDt, ItemType.Date);
                        Histup.Fields.Add("TPCSD_REGUSER", lvarUser);
                        Histup.Condition = "WHERE CSD_ID = <<CSD_ID AND TPCSD_STATUS = 'A' AND TPCSD_REGDATE IS NOT NULL AND TPCSD_ENDDATE IS NULL ";
                        Histup.Conditions.Add("CSD_ID", lvarCSD_ID, ItemType.Number);
                        Histup.Execute(lvarTr);
                    }


                }

                // A single commit covers every entry, so readers never see the link set half
                // cleared.
                lvarTr.Commit();
            }
            catch (Exception ex)
            {
                // Any failure rolls back the whole replacement, including the clearing of links
                // and history.
                lvarTr.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Lists active providers ordered by description as CrossReferenceList items. These are the
        /// candidates for linking.
        /// </summary>
        public Library.Interface.IObject[] GetTransportProvider()
        {
            return List(typeof(CrossReferenceList), new object[] {
                                                                 "SELECT TP_ID, TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' ORDER BY TP_DESC"
                                                             });
        }
        /// <summary>
        /// Lists the providers linked to the given consortium through the link table that
        /// AddTransportProvider rewrites, ordered by description.
        /// </summary>
        public Library.Interface.IObject[] GetBoundTransportProvider(decimal pCSD_ID)
        {
            return List(typeof(CrossReferenceList), new object[] {
                                                                 "SELECT TP.TP_ID, TP.TP_DESC FROM TRANSPORTPROVIDERS TP JOIN TRANSPORTPROVIDERSXCONSORTIUM TPC ON TP.TP_ID = TPC.TP_ID "
                                                                , " WHERE CSD_ID = " + pCSD_ID + " ORDER BY TP.TP_DESC"
                                                             });
        }
        #endregion
        #endregion
    }
}
