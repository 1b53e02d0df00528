/*
 * Maps one LINEDETAILS row, plus the short description of its LINEMT master, to an object that is
 * loaded, built, inserted and updated through the shared framework commands. Loading runs a joined
 * select and hands the row to ReflectRow, while Build fills properties and Row directly from
 * values. Add picks the next key from MAX(LD_ID) before inserting, and Update rewrites every
 * stored column by that key. Static listing methods turn SQL text into object arrays through
 * Base.Object.List. The condition methods replace and read the rows of LINEDETAILSXLINECONDITIONS,
 * and only AddLineConditions shares one transaction across several commands; every other call
 * opens its own database.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OracleClient;
    using System.Drawing.Design;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.Library.Attributes;
    using CYREVIA.Mercury.Library.Base;
    using ItemType = CYREVIA.Framework.DataBase.ItemType;

    /// <summary>
    /// The CrossReference attribute refers to AddLineConditions, GetLineConditions and
    /// GetBoundLineConditions by their names as strings, so renaming one of those methods means
    /// changing its string here too.
    /// </summary>
    [Serializable(), 
    ClassDetails("Descrição para Detalhes da Linha",
    new string[] { "Lineprices", "LineDiscounts", "LineZonePrices", "LineDetailsXControlPoint", "GpsBarriersXLineDetails", "PassengersPerLinePct", "LinepricesToll" }),
    Attributes.CrossReference("Condições",
    "AddLineConditions", 
    "GetLineConditions", 
    "GetBoundLineConditions")]
    public sealed class LineDetails : CYREVIA.Mercury.Library.Base.Object
    {
        #region "Constantes"
        // Same text as QUERY_PopulateCombo; it returns id and short description but sorts by the
        // full description, which it does not select.
        public const string CONST_PopulateCombo = @"SELECT LD_ID, LD_DESCSHORT
                                                     FROM LINEDETAILS
                                                     ORDER BY LD_DESC";
        #endregion

        #region "Querys"
        // Has a single member, PopulateCombo.
        public enum SelectType { PopulateCombo }

        private const string QUERY_PopulateCombo = @"SELECT LD_ID, LD_DESCSHORT
                                                     FROM LINEDETAILS
                                                     ORDER BY LD_DESC";

        // Columns come back in the same order as Build's thirteen parameters, ending with
        // LM_DESCSHORT from LINEMT. Because of the inner join, a detail whose LM_ID has no LINEMT
        // row returns no row at all.
        private const string QUERYCONSTRUCTOR_LD_ID = @"SELECT LINEDETAILS.LD_ID,
                                                               LINEDETAILS.LM_ID,
                                                               LINEDETAILS.LDT_CODE,
                                                               LINEDETAILS.LD_DESC,
                                                               LINEDETAILS.LD_DESCSHORT,
                                                               LINEDETAILS.LD_TPINTCODE,
                                                               LINEDETAILS.LD_SECTIONSQTY,
                                                               LINEDETAILS.LD_STATUS,
                                                               LINEDETAILS.LD_REGDATE,
                                                               LINEDETAILS.LD_REGUSER,
                                                               LINEDETAILS.LD_PBMULTFACT,   
                                                               LINEDETAILS.LD_EXTCODE, 
                                                               LINEMT.LM_DESCSHORT 
                                                          FROM LINEDETAILS 
                                                         INNER JOIN LINEMT 
                                                            ON LINEDETAILS.LM_ID = LINEMT.LM_ID
                                                         WHERE LINEDETAILS.LD_ID = >>LD_ID";

        // Same columns and join as the id query, filtered by short description instead of LD_ID.
        private const string QUERYCONSTRUCTOR_LD_DESCSHORT = @"SELECT LINEDETAILS.LD_ID,
                                                                      LINEDETAILS.LM_ID,
                                                                      LINEDETAILS.LDT_CODE,
                                                                      LINEDETAILS.LD_DESC,
                                                                      LINEDETAILS.LD_DESCSHORT,
                                                                      LINEDETAILS.LD_TPINTCODE,
                                                                      LINEDETAILS.LD_SECTIONSQTY,
                                                                      LINEDETAILS.LD_STATUS,
                                                                      LINEDETAILS.LD_REGDATE,
                                                                      LINEDETAILS.LD_REGUSER,
                                                                      LINEDETAILS.LD_PBMULTFACT,   
                                                                      LINEDETAILS.LD_EXTCODE, 
                                                                      LINEMT.LM_DESCSHORT 
                                                                 FROM LINEDETAILS 
                                                                INNER JOIN LINEMT 
                                                                   ON LINEDETAILS.LM_ID = LINEMT.LM_ID 
                                                                WHERE LINEDETAILS.LD_DESCSHORT = >>LD_DESCSHORT";
        #endregion

        #region "Delete Querys"
        // Removes every condition link of one line detail; AddLineConditions runs it first so the
        // collection it receives becomes the whole new set.
        private const string gDeleteLineDetailsXLineConditions = @"DELETE FROM LINEDETAILSXLINECONDITIONS WHERE LD_ID = >>LD_ID";
        #endregion


        #region "Variaveis de Classe"
        private decimal _LD_ID;
        private decimal _LM_ID;
        private decimal _LDT_CODE;
        private string _LD_DESC;
        private string _LD_DESCSHORT;
        private decimal _LD_TPINTCODE;
        private decimal _LD_SECTIONSQTY;
        private string _LD_STATUS;
        private DateTime _LD_REGDATE;
        private string _LD_REGUSER;
        private decimal _LD_PBMULTFACT;
        private string _LD_EXTCODE;
        // Read from LINEMT through the join; Add and Update never write it back.
        private string _LM_DESCSHORT;
        #endregion

        #region "Construtores"
        // Loads by key through the joined query; ReflectRow copies the returned row into the
        // properties.
        public LineDetails(decimal pLd_id)
        {
            SelectCommand lSelectCommand = new SelectCommand(QUERYCONSTRUCTOR_LD_ID);
            lSelectCommand.Fields.Add("LD_ID", pLd_id, ItemType.Number);

            DataRow row = lSelectCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            ReflectRow(row);
        }

        // Loads through the same joined query, matching on short description instead of the key.
        public LineDetails(string pLd_descshort)
        {
            SelectCommand lSelectCommand = new SelectCommand(QUERYCONSTRUCTOR_LD_DESCSHORT);
            lSelectCommand.Fields.Add("LD_DESCSHORT", pLd_descshort, ItemType.String);

            DataRow row = lSelectCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            ReflectRow(row);
        }

        // Writes the fields directly, bypassing the setters, and leaves Row untouched, unlike
        // Build; every other property keeps its default.
        public LineDetails(decimal pLd_id, string pLd_desc)
        {
            this._LD_ID = pLd_id;
            this._LD_DESC = pLd_desc;
        }

        // Fills only the three columns that List(string) selects; Row is not filled.
        public LineDetails(decimal pLd_id,
                           string pLd_desc,
                           string pLd_descshort)
        {
            this._LD_ID = pLd_id;
            this._LD_DESC = pLd_desc;
            this._LD_DESCSHORT = pLd_descshort;
        }

        // Nullable columns are typed object so values taken straight from a data row, including
        // DBNull, can be passed without conversion.
        public LineDetails(decimal pLd_id, decimal pLm_id, object pLdt_code, object pLd_desc, object pLd_descshort, object pLd_tpintcode,
        object pLd_sectionsqty, string pLd_status, DateTime pLd_regdate, string pLd_reguser, object pLd_pbmultfact, 
        object pLd_extcode, object pLmDescShort)
        {
            Build(pLd_id,
            pLm_id,
            pLdt_code,
            pLd_desc,
            pLd_descshort,
            pLd_tpintcode,
            pLd_sectionsqty,
            pLd_status,
            pLd_regdate,
            pLd_reguser,
            pLd_pbmultfact,
                  pLd_extcode,
                  pLmDescShort);
        }

        public LineDetails()
        {

        }
        #endregion

        #region "Metodos"
        // Properties receive cleaned values while Row receives the originals, so a DBNull
        // description becomes an empty string in LD_DESC but stays DBNull in Row.
        public void Build(decimal pLd_id, decimal pLm_id, object pLdt_code, object pLd_desc, object pLd_descshort, object pLd_tpintcode,
        object pLd_sectionsqty, string pLd_status, DateTime pLd_regdate, string pLd_reguser, object pLd_pbmultfact,
        object pLd_extcode, object pLmDescShort)
        {
            this.LD_ID = pLd_id;
            this.LM_ID = pLm_id;
            // The decimal casts need a boxed decimal or DBNull; a boxed int, for example, throws
            // InvalidCastException.
            this.LDT_CODE = pLdt_code == System.DBNull.Value ? 0 : (decimal)pLdt_code;
            this.LD_DESC = (string)(pLd_desc == System.DBNull.Value ? "" : pLd_desc);
            this.LD_DESCSHORT = (string)(pLd_descshort == System.DBNull.Value ? "" : pLd_descshort);
            this.LD_TPINTCODE = pLd_tpintcode == System.DBNull.Value ? 0 : (decimal)pLd_tpintcode;
            this.LD_SECTIONSQTY = pLd_sectionsqty == System.DBNull.Value ? 0 : (decimal)pLd_sectionsqty;
            this.LD_STATUS = pLd_status;
            this.LD_REGDATE = pLd_regdate;
            this.LD_REGUSER = pLd_reguser;
            this.LD_PBMULTFACT = pLd_pbmultfact == System.DBNull.Value ? 0 : (decimal)pLd_pbmultfact;
            // ToString accepts any non-null type here, so these two columns do not need a string,
            // unlike LD_DESC and LD_DESCSHORT, which are cast.
            this.LD_EXTCODE = (pLd_extcode == System.DBNull.Value ? "" : pLd_extcode.ToString());
            this.LM_DESCSHORT = (pLmDescShort == System.DBNull.Value ? "" : pLmDescShort.ToString());

            // Array order matches the select column order, LD_ID first and LM_DESCSHORT last.
            BuildRow(Row, new object[] { pLd_id, pLm_id, pLdt_code, pLd_desc, pLd_descshort, pLd_tpintcode, pLd_sectionsqty, pLd_status, pLd_regdate, pLd_reguser, pLd_pbmultfact, pLd_extcode, pLmDescShort});
        }
        public void Add()
        {
            try
            {
                // The new key is the current maximum plus one; for example, a highest LD_ID of 41
                // gives 42.
                string query = "SELECT MAX(LD_ID) FROM LINEDETAILS";
                SqlQuery lSQLQuery = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), query);
                object result = lSQLQuery.ExecuteScalar();
                // An empty table makes MAX return DBNull, so the first row gets key 1.
                if (result == System.DBNull.Value)
                {
                    LD_ID = 1;
                }
                else
                {
                    // The key is stored on this object, so after Add returns, LD_ID holds the
                    // value that was inserted.
                    LD_ID = Convert.ToDecimal(result) + 1;
                }
                // The read of MAX and this insert each open their own database, with no
                // transaction between them.
                InsertCommand lInsertCommand = new InsertCommand("LINEDETAILS");
                lInsertCommand.Fields.Add("LD_ID", this.LD_ID, ItemType.Number);
                lInsertCommand.Fields.Add("LM_ID", this.LM_ID, ItemType.Number);
                lInsertCommand.Fields.Add("LDT_CODE", this.LDT_CODE, ItemType.Number);
                lInsertCommand.Fields.Add("LD_DESC", this.LD_DESC, ItemType.String);
                lInsertCommand.Fields.Add("LD_DESCSHORT", this.LD_DESCSHORT, ItemType.String);
                lInsertCommand.Fields.Add("LD_TPINTCODE", this.LD_TPINTCODE, ItemType.Number);
                lInsertCommand.Fields.Add("LD_SECTIONSQTY", this.LD_SECTIONSQTY, ItemType.Number);
                lInsertCommand.Fields.Add("LD_STATUS", this.LD_STATUS, ItemType.String);
                lInsertCommand.Fields.Add("LD_REGDATE", this.LD_REGDATE, ItemType.Date);
                lInsertCommand.Fields.Add("LD_REGUSER", this.LD_REGUSER, ItemType.String);
                lInsertCommand.Fields.Add("LD_PBMULTFACT", this.LD_PBMULTFACT, ItemType.Number);
                lInsertCommand.Fields.Add("LD_EXTCODE", this.LD_EXTCODE, ItemType.String);
                lInsertCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure, including the MAX query, comes back wrapped with the original as
                // inner exception.
                throw new Exception("Erro ao inserir Detalhes da Linha", ex);
            }
        }

        // Writes every stored column except LD_ID, which selects the row; LM_DESCSHORT is not
        // written since it belongs to LINEMT.
        public void Update()
        {
            try
            {
                UpdateCommand lUpdateCommand = new UpdateCommand("LINEDETAILS");
                lUpdateCommand.Fields.Add("LM_ID", this.LM_ID, ItemType.Number);
                lUpdateCommand.Fields.Add("LDT_CODE", this.LDT_CODE, ItemType.Number);
                lUpdateCommand.Fields.Add("LD_DESC", this.LD_DESC, ItemType.String);
                lUpdateCommand.Fields.Add("LD_DESCSHORT", this.LD_DESCSHORT, ItemType.String);
                lUpdateCommand.Fields.Add("LD_TPINTCODE", this.LD_TPINTCODE, ItemType.Number);
                lUpdateCommand.Fields.Add("LD_SECTIONSQTY", this.LD_SECTIONSQTY, ItemType.Number);
                lUpdateCommand.Fields.Add("LD_STATUS", this.LD_STATUS, ItemType.String);
                lUpdateCommand.Fields.Add("LD_REGDATE", this.LD_REGDATE, ItemType.Date);
                lUpdateCommand.Fields.Add("LD_REGUSER", this.LD_REGUSER, ItemType.String);
                lUpdateCommand.Fields.Add("LD_PBMULTFACT", this.LD_PBMULTFACT, ItemType.Number);
                lUpdateCommand.Fields.Add("LD_EXTCODE", this.LD_EXTCODE, ItemType.String);
                lUpdateCommand.Condition = "WHERE LD_ID = <<LD_ID";
                lUpdateCommand.Conditions.Add("LD_ID", this.LD_ID, ItemType.Number);
                lUpdateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um Detalhe de Linha", ex);
            }
        }

        // Selects only LD_ID and LD_DESC, ordered by description.
        public static CYREVIA.Mercury.Library.Interface.IObject[] List()
        {
            try
            {
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(CYREVIA.Mercury.Library.Class.LineDetails), "SELECT LD_ID, LD_DESC FROM LINEDETAILS ORDER BY LD_DESC");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar a lista de Linhas", ex);
            }
        }

        // pParameter is placed as text between FROM and ORDER BY, so it must be a whole clause
        // with its own WHERE keyword, such as "WHERE LD_STATUS = 'A'", or an empty string for
        // every row.
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(string pParameter)
        {
            try
            {
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(CYREVIA.Mercury.Library.Class.LineDetails), 
                    string.Format(@"SELECT LD_ID, LD_DESC, LD_DESCSHORT FROM LINEDETAILS {0} ORDER BY LD_DESC",
                    pParameter));
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar a lista de Linhas", ex);
            }
        }

        // pParameter lands right after the last join's ON condition and before GROUP BY, so a
        // filter such as "WHERE tp.TP_ID = 3" must bring its own keyword. Grouping includes
        // TP_DESC, so a detail linked to two providers with different descriptions appears twice.
        public static CYREVIA.Mercury.Library.Interface.IObject[] ListAll(string pParameter)
        {
            try
            {
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(CYREVIA.Mercury.Library.Class.LineDetails), 
                    string.Format(@"SELECT	
	                                                                distinct(ld.LD_ID) as LD_ID, ld.LD_DESC, ld.LD_DESCSHORT, tp.TP_DESC
                                                                FROM	
	                                                                LINEDETAILS ld
		                                                                INNER JOIN TRANSPORTPROVIDERSXLINEMT tplm
			                                                                ON ld.LM_ID = tplm.LM_ID
		                                                                inner join TRANSPORTPROVIDERS tp
			                                                                ON tplm.TP_ID = tp.TP_ID {0}                                                                                         
                                                                GROUP BY
	                                                                tp.TP_DESC,
	                                                                ld.LD_DESCSHORT,
	                                                                ld.LD_DESC,
	                                                                ld.LD_ID",
                    pParameter));
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar a lista de Linhas", ex);
            }
        }
        #endregion

        #region "Logica dos Metodos"
        //Método que Persiste os Reference
        public void AddLineConditions(CYREVIA.Mercury.Library.Collections.CrossReferenceCollection pColl)
        {
            // One transaction carries the delete and every insert, so the old links are replaced
            // all at once or not at all.
            Transaction lTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            try
            {
                // The delete uses this object's key, while the inserts below take the line id from
                // each item's MASTERID.
                SqlQuery lSQLQuery = new SqlQuery(lTransaction, CYREVIA.Mercury.Library.Class.LineDetails.gDeleteLineDetailsXLineConditions);
                lSQLQuery.AddParameter("LD_ID", _LD_ID);
                lSQLQuery.ExecuteNonQuery();

                foreach (CrossReference item in pColl)
                {
                    // Since every link was deleted first, skipping an item flagged DELETE is how
                    // that link ends up removed; unflagged items are inserted again.
                    if (!item.DELETE)
                    {
                        InsertCommand lInsertCommand = new InsertCommand("LINEDETAILSXLINECONDITIONS");
                        lInsertCommand.Fields.Add("LD_ID", item.MASTERID, ItemType.Number);
                        lInsertCommand.Fields.Add("LC_ID", item.ID, ItemType.Number);
                        lInsertCommand.Execute(lTransaction);
                    }
                }
                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back before rethrowing keeps the previous links in place when any insert
                // fails.
                lTransaction.Rollback();
                throw ex;
            }
        }

        // Offers only conditions whose LC_STATUS is 'A', whatever line detail they belong to.
        public CYREVIA.Mercury.Library.Interface.IObject[] GetLineConditions()
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CYREVIA.Mercury.Library.Class.CrossReferenceList),
                "SELECT LC_ID, LC_DESC FROM LINECONDITIONS WHERE LC_STATUS = 'A'");
        }

        // The id is taken as a parameter rather than from LD_ID and is appended to the SQL as
        // text; linked conditions are returned whatever their status.
        public CYREVIA.Mercury.Library.Interface.IObject[] GetBoundLineConditions(decimal pLD_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CYREVIA.Mercury.Library.Class.CrossReferenceList),
                @"SELECT LC.LC_ID, LC.LC_DESC FROM LINECONDITIONS LC INNER JOIN LINEDETAILSXLINECONDITIONS LDLC ON LDLC.LC_ID = LC.LC_ID WHERE LDLC.LD_ID = " + pLD_ID);
        }
        #endregion

        #region "Propriedades"
        // Read-only and hidden on the edit screens; its value comes from the caller or from
        // loading, never from the user.
        [HiddenDataGrid(true), DefaultValue("PARENT"), PropertyDetails("Linha (Master)", VarType.Decimal, 5), CYREVIA.Mercury.Library.Attributes.ReadOnly, Hidden(false, true, true)]
        public decimal LM_ID
        {
            get { return this._LM_ID; }
            set { this._LM_ID = value; }
        }

        // Filled only when the object is loaded through the joined queries or Build.
        [Hidden(false, true, true), CYREVIA.Mercury.Library.Attributes.ReadOnly, PropertyDetails("Descrição (Master)", VarType.String, 15), HiddenDataGrid(true)]
        public string LM_DESCSHORT
        {
            get { return this._LM_DESCSHORT; }
            set { this._LM_DESCSHORT = value; }
        }

        // Marked read-only for the screen, yet Add and Update still write whatever value it holds.
        [PropertyDetails("Linha", VarType.String, 20), CYREVIA.Mercury.Library.Attributes.ReadOnly]
        public string LD_DESCSHORT
        {
            get { return this._LD_DESCSHORT; }
            set { this._LD_DESCSHORT = value; }
        }

        // Hidden key; Add overwrites any value set here with MAX plus one.
        [HiddenDataGrid(true), Hidden(true, true, true), PrimaryKey, PropertyDetails("ID", VarType.Decimal, -1), CYREVIA.Mercury.Library.Attributes.ReadOnly]
        public decimal LD_ID
        {
            get { return this._LD_ID; }
            set { this._LD_ID = value; }
        }

        // Combo values come from LineDetailTypesCollection, showing LDT_DESC and storing LDT_CODE.
        [HiddenDataGrid(true), UniLine, PropertyDetails("Tipo de Linha", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineDetailTypesCollection", "LDT_DESC", "LDT_CODE"), Required]
        public decimal LDT_CODE
        {
            get { return this._LDT_CODE; }
            set { this._LDT_CODE = value; }
        }

        [UniLine, PropertyDetails("Descrição", VarType.String, 50), Required]
        public string LD_DESC
        {
            get { return this._LD_DESC; }
            set { this._LD_DESC = value; }
        }

        [PropertyDetails("TPIntCode", VarType.Decimal, -1)]
        public decimal LD_TPINTCODE
        {
            get { return this._LD_TPINTCODE; }
            set { this._LD_TPINTCODE = value; }
        }

        [PropertyDetails("Qtd da Seção", VarType.Decimal, 3), Required]
        public decimal LD_SECTIONSQTY
        {
            get { return this._LD_SECTIONSQTY; }
            set { this._LD_SECTIONSQTY = value; }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LD_STATUS
        {
            get { return this._LD_STATUS; }
            set { this._LD_STATUS = value; }
        }

        [HiddenDataGrid(true), Hidden(false, true, true), PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), DefaultValue("REGDATE")]
        public System.DateTime LD_REGDATE
        {
            get { return this._LD_REGDATE; }
            set { this._LD_REGDATE = value; }
        }

        [HiddenDataGrid(true), Hidden(false, true, true), PropertyDetails("Usuário", VarType.String, 20), DefaultValue("REGUSER")]
        public string LD_REGUSER
        {
            get { return this._LD_REGUSER; }
            set { this._LD_REGUSER = value; }
        }

        [PropertyDetails("Fator Mult.PassBack", VarType.Decimal, -1)]
        public decimal LD_PBMULTFACT
        {
            get { return this._LD_PBMULTFACT; }
            set { this._LD_PBMULTFACT = value; }
        }

        [PropertyDetails("Código Externo", VarType.String, 10)]
        public string LD_EXTCODE
        {
            get { return this._LD_EXTCODE; }
            set { this._LD_EXTCODE = value; }
        }
        #endregion
    }
}
