/*
 * Maps one row of the LINEMT table to an object, writes it back, and keeps the
 * TRANSPORTPROVIDERSXLINEMT links between a line and its transport providers. An object is filled
 * by querying LINEMT by LM_ID or by trimmed LM_DESCSHORT, or from raw column values through Build,
 * which turns DBNull into empty strings or zeros. Add takes a fresh LM_ID and inserts every
 * column, while Update rewrites every column except LM_ID, keyed on it. AddTransportProvider
 * applies a collection of cross-reference items in one transaction, with its behaviour chosen by a
 * setting. The two Get methods list the active providers and the providers already bound to a
 * line.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// The three method names given to CrossReference match the methods in the cross-reference
    /// region, so renaming any of those methods means changing these strings too.
    /// </summary>
    [Serializable]
    [ClassDetails("Linhas", new [] { "LineDetailsLM" })]
    [Attributes.CrossReference("Empresas", "AddTransportProvider", "GetTransportProviders", "GetBoundTransportProviders")]

    public sealed class Linemt : Base.Object
    {
        // Returns the id and short description of active lines (status 'A'), sorted by short
        // description.
        public const string CONST_Populate_Combo = "SELECT LM_ID, LM_DESCSHORT FROM LINEMT WHERE LM_STATUS = 'A' ORDER BY LM_DESCSHORT";
        // The caller fills the {0} slot with a clause, such as a WHERE filter, before the query
        // runs.
        public const string CONST_LineMt_Reduced_Info = @"SELECT LM_ID, LM_DESCSHORT, LM_DESC, LM_VIADESC
                                                            FROM LINEMT
                                                            {0}";


        #region SQL Queries
        // Removes every provider link of one line; the >>LM_ID marker is bound through
        // AddParameter on the SqlQuery that runs it.
        private const string DELETEQUERYTRANSPORTPROVIDERSXLINEMT = "DELETE FROM TRANSPORTPROVIDERSXLINEMT WHERE LM_ID = >>LM_ID";

        // Counts the existing provider links of one line; AddTransportProvider uses the count to
        // choose between updating and inserting.
        private const string QUERYTRANSPORTPROVIDERSXLINEMT = "SELECT COUNT(1) FROM TRANSPORTPROVIDERSXLINEMT WHERE LM_ID = >>LM_ID";

        // The column order here is the same as the argument order of Build, so a row read by
        // either constructor lines up with the values Build places in the row.
        private const string QUERYCONSTRUCTOR_LM_ID = @"SELECT
                                                            LM_ID,
                                                            LT_CODE,
                                                            LOC_CODE,
                                                            LM_DESC,
                                                            LM_DESCSHORT,
                                                            LM_VIADESC,
                                                            LM_STATUS,
                                                            LM_REGDATE,
                                                            LM_REGUSER,
                                                            LR_ID,
                                                            LM_SECTION,
                                                            ISS_ID,
                                                            LM_EXTCODE,
                                                            LSG_ID,
                                                            LG_ID_INTEG
                                                        FROM
                                                            LINEMT
                                                        WHERE
                                                            LM_ID = >>LM_ID";

        // Same columns as the LM_ID lookup, matched on the short description instead.
        private const string QUERYCONSTRUCTOR_LM_DESCSHORT = @" SELECT
                                                                    LM_ID,
                                                                    LT_CODE,
                                                                    LOC_CODE,
                                                                    LM_DESC,
                                                                    LM_DESCSHORT,
                                                                    LM_VIADESC,
                                                                    LM_STATUS,
                                                                    LM_REGDATE,
                                                                    LM_REGUSER,
                                                                    LR_ID,
                                                                    LM_SECTION,
                                                                    ISS_ID,
                                                                    LM_EXTCODE,
                                                                    LSG_ID,
                                                                    LG_ID_INTEG
                                                                FROM
                                                                    LINEMT
                                                                WHERE
                                                                    LM_DESCSHORT = >>LM_DESCSHORT";

        // Removes the provider links of a single issuer and application pair, matched on both ids.
        private const string QUERYTRANSPORTPROVIDERSXAPPS = "DELETE FROM TRANSPORTPROVIDERSXAPPS WHERE ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID ";
        #endregion
        #region Atributos
        // Backing fields for the properties. When Build receives DBNull, the string fields get an
        // empty string and the decimal fields get 0.
        private decimal _LM_ID;
        private string _LT_CODE;
        private string _LOC_CODE;
        private string _LM_DESC;
        private string _LM_DESCSHORT;
        private string _LM_VIADESC;
        private string _LM_STATUS;
        private DateTime _LM_REGDATE;
        private string _LM_REGUSER;
        private decimal _LR_ID;
        private decimal _LM_SECTION;
        private decimal _ISS_ID;
        private decimal _LM_EXTCODE;
        // Null means the line belongs to no validator line group; only the constructors that take
        // it, or the property setter, give it a value.
        private decimal? _LSG_ID; //Integração - 03/11/2016
        // Null means no integration group; Add and Update also write -1 here as null.
        private decimal? _LG_ID_INTEG; //Integração - 23/11/2016

        #endregion

        #region Contructors
        /// <summary>
        /// Constructs a new Linemt Object based on the ID_LM_ID
        /// </summary>
        /// <param name="pLm_id">New Linemt's LM_ID</param>
        public Linemt(decimal pLm_id)
        {
            // Binds the id as a decimal and reads a single row, which ReflectRow then turns into
            // the property values.
            SelectCommand cmdSql = new SelectCommand(QUERYCONSTRUCTOR_LM_ID);

            cmdSql.Fields.Add("LM_ID", pLm_id, ItemType.Decimal);

            DataRow row = cmdSql.ReturnDataRow(DataBase.Instance.CreateDatabase());

            ReflectRow(row);
        }

        /// <summary>
        /// Constructs a new Linemt Object based on the ID_LM_DESCSHORT
        /// </summary>
        /// <param name="pLm_descshort">New Linemt's LM_DESCSHORT</param>
        public Linemt(string pLm_descshort)
        {
            // The argument is trimmed before binding, so " ABC " finds the row stored as "ABC". A
            // null argument throws a NullReferenceException on Trim before any query runs.
            SelectCommand cmdSql = new SelectCommand(QUERYCONSTRUCTOR_LM_DESCSHORT);

            cmdSql.Fields.Add("LM_DESCSHORT", pLm_descshort.Trim(), ItemType.String);

            DataRow row = cmdSql.ReturnDataRow(DataBase.Instance.CreateDatabase());

            ReflectRow(row);
        }

        /// <summary>
        /// Constructs a new Linemt Object
        /// </summary>
        /// <param name="pLm_id">New Linemt's LM_ID</param> 
        /// <param name="pLt_code">New Linemt's LT_CODE</param> 
        /// <param name="pLoc_code">New Linemt's LOC_CODE</param> 
        /// <param name="pLm_desc">New Linemt's LM_DESC</param> 
        /// <param name="pLm_descshort">New Linemt's LM_DESCSHORT</param> 
        /// <param name="pLm_viadesc">New Linemt's LM_VIADESC</param> 
        /// <param name="pLm_status">New Linemt's LM_STATUS</param> 
        /// <param name="pLm_regdate">New Linemt's LM_REGDATE</param> 
        /// <param name="pLm_reguser">New Linemt's LM_REGUSER</param> 
        /// <param name="pLr_id">New Linemt's LR_ID</param> 
        /// <param name="pLm_section">New Linemt's LM_SECTION</param> 
        /// <param name="pIss_id">New Linemt's ISS_ID</param> 
        /// <param name="pLm_extcode">New Linemt's LM_EXTCODE</param> 
        public Linemt(decimal pLm_id, object pLt_code, object pLoc_code, string pLm_desc, string pLm_descshort, object pLm_viadesc, string pLm_status, DateTime pLm_regdate, string pLm_reguser, object pLr_id, object pLm_section, object pIss_id, object pLm_extcode)
        {
            // Both group ids are passed as null.
            Build(pLm_id, pLt_code, pLoc_code, pLm_desc, pLm_descshort, pLm_viadesc, pLm_status, pLm_regdate, pLm_reguser, pLr_id, pLm_section, pIss_id, pLm_extcode, null, null);
        }

        /// <summary>
        /// Constructs a new Linemt Object
        /// </summary>
        /// <param name="pLm_id">New Linemt's LM_ID</param> 
        /// <param name="pLt_code">New Linemt's LT_CODE</param> 
        /// <param name="pLoc_code">New Linemt's LOC_CODE</param> 
        /// <param name="pLm_desc">New Linemt's LM_DESC</param> 
        /// <param name="pLm_descshort">New Linemt's LM_DESCSHORT</param> 
        /// <param name="pLm_viadesc">New Linemt's LM_VIADESC</param> 
        /// <param name="pLm_status">New Linemt's LM_STATUS</param> 
        /// <param name="pLm_regdate">New Linemt's LM_REGDATE</param> 
        /// <param name="pLm_reguser">New Linemt's LM_REGUSER</param> 
        /// <param name="pLr_id">New Linemt's LR_ID</param> 
        /// <param name="pLm_section">New Linemt's LM_SECTION</param> 
        /// <param name="pIss_id">New Linemt's ISS_ID</param> 
        /// <param name="pLm_extcode">New Linemt's LM_EXTCODE</param> 
        public Linemt(decimal pLm_id, object pLt_code, object pLoc_code, string pLm_desc, string pLm_descshort, object pLm_viadesc, string pLm_status, DateTime pLm_regdate, string pLm_reguser, object pLr_id, object pLm_section, object pIss_id, object pLm_extcode, decimal? pLSG_ID)
        {
            // Only the integration group id is passed as null.
            Build(pLm_id, pLt_code, pLoc_code, pLm_desc, pLm_descshort, pLm_viadesc, pLm_status, pLm_regdate, pLm_reguser, pLr_id, pLm_section, pIss_id, pLm_extcode, pLSG_ID, null);
        }

        /// <summary>
        /// Constructs a new Linemt Object
        /// </summary>
        /// <param name="pLm_id">New Linemt's LM_ID</param> 
        /// <param name="pLt_code">New Linemt's LT_CODE</param> 
        /// <param name="pLoc_code">New Linemt's LOC_CODE</param> 
        /// <param name="pLm_desc">New Linemt's LM_DESC</param> 
        /// <param name="pLm_descshort">New Linemt's LM_DESCSHORT</param> 
        /// <param name="pLm_viadesc">New Linemt's LM_VIADESC</param> 
        /// <param name="pLm_status">New Linemt's LM_STATUS</param> 
        /// <param name="pLm_regdate">New Linemt's LM_REGDATE</param> 
        /// <param name="pLm_reguser">New Linemt's LM_REGUSER</param> 
        /// <param name="pLr_id">New Linemt's LR_ID</param> 
        /// <param name="pLm_section">New Linemt's LM_SECTION</param> 
        /// <param name="pIss_id">New Linemt's ISS_ID</param> 
        /// <param name="pLm_extcode">New Linemt's LM_EXTCODE</param> 
        public Linemt(decimal pLm_id, object pLt_code, object pLoc_code, string pLm_desc, string pLm_descshort, object pLm_viadesc, string pLm_status, DateTime pLm_regdate, string pLm_reguser, object pLr_id, object pLm_section, object pIss_id, object pLm_extcode, decimal? pLSG_ID, decimal? pLG_ID_INTEG)
        {
            // Passes every value through unchanged; the two shorter overloads call the same Build.
            Build(pLm_id, pLt_code, pLoc_code, pLm_desc, pLm_descshort, pLm_viadesc, pLm_status, pLm_regdate, pLm_reguser, pLr_id, pLm_section, pIss_id, pLm_extcode, pLSG_ID, pLG_ID_INTEG);
        }

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public Linemt()
        {
        }

        /// <summary>
        /// Constrói um objeto que apenas possui os valores das propriedades índices
        /// Seu principal uso também é como invólucro (wrapper)
        /// </summary>
        public Linemt(decimal pLM_ID, string pLM_DESCSHORT)
        {
            // Only the two key values are set. The other fields keep their defaults (null strings,
            // zero decimals, DateTime.MinValue), and Build is not called.
            _LM_ID = pLM_ID;
            _LM_DESCSHORT = pLM_DESCSHORT;
        }
        #endregion

        #region Metodos de Acesso
        // Object-typed arguments accept DBNull.Value for a missing column. Any other value must be
        // the exact boxed type: a boxed int in pLr_id fails the decimal unboxing with
        // InvalidCastException, and a plain null there throws NullReferenceException.
        public void Build(decimal pLm_id, object pLt_code, object pLoc_code, string pLm_desc, string pLm_descshort, object pLm_viadesc, string pLm_status, DateTime pLm_regdate, string pLm_reguser, object pLr_id, object pLm_section, object pIss_id, object pLm_extcode, decimal? pLSG_ID, decimal? pLG_ID_INTEG)
        {
            LM_ID = pLm_id;
            // Example: a DBNull LT_CODE becomes "", so the property never holds DBNull.
            LT_CODE = pLt_code == DBNull.Value ? "" : (string)pLt_code;
            LOC_CODE = pLoc_code == DBNull.Value ? "" : (string)pLoc_code;
            LM_DESC = pLm_desc;
            LM_DESCSHORT = pLm_descshort;
            LM_VIADESC = pLm_viadesc == DBNull.Value ? "" : (string)pLm_viadesc;
            LM_STATUS = pLm_status;
            LM_REGDATE = pLm_regdate;
            LM_REGUSER = pLm_reguser;
            // A DBNull LR_ID becomes 0. Once loaded, a missing value and a stored zero look the
            // same.
            LR_ID = pLr_id == DBNull.Value ? 0 : (decimal)pLr_id;
            LM_SECTION = pLm_section == DBNull.Value ? 0 : (decimal)pLm_section;
            ISS_ID = pIss_id == DBNull.Value ? 0 : (decimal)pIss_id;
            LM_EXTCODE = pLm_extcode == DBNull.Value ? 0 : (decimal)pLm_extcode;
            LSG_ID = pLSG_ID; //Integração - 03/11/2016
            LG_ID_INTEG = pLG_ID_INTEG; //Integração - 23/11/2016

            // The raw arguments go into Row, not the mapped property values. The row therefore
            // keeps DBNull where the properties hold "" or 0, and its values follow the column
            // order of the constructor queries.
            BuildRow(Row, new object[] { pLm_id, pLt_code, pLoc_code, pLm_desc, pLm_descshort, pLm_viadesc, pLm_status, pLm_regdate, pLm_reguser, pLr_id, pLm_section, pIss_id, pLm_extcode, pLSG_ID, pLG_ID_INTEG });
        }

        public void Add()
        {
            try
            {
                // LM_ID is replaced on every call, so any id set earlier by a constructor or Build
                // is lost. The new id comes from DataBase.Max.NextValue over LINEMT.LM_ID, called
                // with "<" and "16383".
                LM_ID = DataBase.Max.NextValue("LINEMT", "LM_ID", "<", "16383");
                InsertCommand cmdSql = new InsertCommand("LINEMT");
                // Every column is written, including the "" and 0 values that Build put in place
                // of DBNull.
                cmdSql.Fields.Add("LM_ID", LM_ID);
                cmdSql.Fields.Add("LT_CODE", LT_CODE);
                cmdSql.Fields.Add("LOC_CODE", LOC_CODE);
                cmdSql.Fields.Add("LM_DESC", LM_DESC);
                cmdSql.Fields.Add("LM_DESCSHORT", LM_DESCSHORT);
                cmdSql.Fields.Add("LM_VIADESC", LM_VIADESC);
                cmdSql.Fields.Add("LM_STATUS", LM_STATUS);
                cmdSql.Fields.Add("LM_REGDATE", LM_REGDATE);
                cmdSql.Fields.Add("LM_REGUSER", LM_REGUSER);
                cmdSql.Fields.Add("LR_ID", LR_ID);
                cmdSql.Fields.Add("LM_SECTION", LM_SECTION);
                cmdSql.Fields.Add("ISS_ID", ISS_ID);
                cmdSql.Fields.Add("LM_EXTCODE", LM_EXTCODE);
                cmdSql.Fields.Add("LSG_ID", LSG_ID); //Integração - 03/11/2016
                // -1 is written as null and any other value is written unchanged. For example, -1
                // becomes null, null stays null, and 7 stays 7.
                cmdSql.Fields.Add("LG_ID_INTEG", (LG_ID_INTEG != -1) ? LG_ID_INTEG : null); //Integração - 23/11/2016

                // Runs on its own database connection, with no enclosing transaction.
                cmdSql.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception excpt)
            {
                // Any failure, including one from the id lookup, is rethrown with this message and
                // the original exception as the inner exception.
                throw new Exception("Erro ao inserir uma Linha", excpt);
            }
        }

        public void Update()
        {
            try
            {
                // LM_ID is left out of the SET list, so Update cannot change a line's id. The
                // object must already carry the id of the row to overwrite.
                UpdateCommand cmdSql = new UpdateCommand("LINEMT");
                cmdSql.Fields.Add("LT_CODE", LT_CODE);
                cmdSql.Fields.Add("LOC_CODE", LOC_CODE);
                cmdSql.Fields.Add("LM_DESC", LM_DESC);
                cmdSql.Fields.Add("LM_DESCSHORT", LM_DESCSHORT);
                cmdSql.Fields.Add("LM_VIADESC", LM_VIADESC);
                cmdSql.Fields.Add("LM_STATUS", LM_STATUS);
                cmdSql.Fields.Add("LM_REGDATE", LM_REGDATE);
                cmdSql.Fields.Add("LM_REGUSER", LM_REGUSER);
                cmdSql.Fields.Add("LR_ID", LR_ID);
                cmdSql.Fields.Add("LM_SECTION", LM_SECTION);
                cmdSql.Fields.Add("ISS_ID", ISS_ID);
                cmdSql.Fields.Add("LM_EXTCODE", LM_EXTCODE);
                cmdSql.Fields.Add("LSG_ID", LSG_ID); //Integração - 03/11/2016
                // Uses the same -1 to null rule as Add.
                cmdSql.Fields.Add("LG_ID_INTEG", (LG_ID_INTEG != -1) ? LG_ID_INTEG : null); //Integração - 24/11/2016
                // The <<LM_ID marker in the condition is bound through Conditions, not Fields.
                cmdSql.Condition = "WHERE LM_ID = <<LM_ID";
                cmdSql.Conditions.Add("LM_ID", LM_ID, ItemType.Decimal);
                cmdSql.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception excpt)
            {
                // Wraps the failure in the same way as Add does.
                throw new Exception("Erro ao atualizar uma Linha",
                excpt);
            }
        }
        #endregion

        #region Métodos CrossReference
        // Each item carries the provider id (ID), the line id (MASTERID), registration data and a
        // DELETE flag. Every statement runs on one transaction, which is committed at the end and
        // rolled back on any exception.
        public void AddTransportProvider(CrossReferenceCollection pColl)
        {
            var trans = new Transaction(DataBase.Instance.CreateDatabase());
            // Counts the items inserted so far. It sets TPLM_SEQNBR and decides when the old links
            // are cleared.
            var indice = 0;

            try
            {
                // When the setting equals "1", a line must keep at least one provider, and only
                // the first item of the collection is written. For example, with items [A, B] only
                // A is written; B matters only for the check that some item is not deleted.
                if (Settings.ReturnSPValue("TPXLINEMT_REQUIRED", "VTWEB") == "1") //Verifica se é obrigatório pelo menos um TP vinculado a linha.
                {
                    foreach (CrossReference item in pColl)
                    {
                        if (indice == 0)
                        {
                            SqlQuery qrySql = new SqlQuery(trans, QUERYTRANSPORTPROVIDERSXLINEMT);
                            qrySql.AddParameter("LM_ID", item.MASTERID);

                            // Reads the number of links the first item's line already has.
                            int QTD = Convert.ToInt16(qrySql.ExecuteScalar());

                            // When links exist, they are updated in place rather than replaced.
                            if (QTD > 0)
                            {
                                //Delta só pode delete após ítem que esteja insert/update
                                bool firstItemInsert = false;

                                // Scans the whole collection, not just the first item, for any
                                // item that is not marked for deletion.
                                foreach (CrossReference item2 in pColl)
                                    if (!item2.DELETE)
                                        firstItemInsert = true;

                                // When every item is a deletion, the resulting exception reaches
                                // the catch block, which rolls back the transaction and rethrows
                                // it. The line then keeps its existing links.
                                if (!firstItemInsert)
                                    throw new Exception("REQUIRED_TP_ID");

                                // A deleted first item writes nothing here. For example, [delete
                                // A, B] with existing links passes the check but changes no row.
                                if (!item.DELETE)
                                {
                                    // Every existing link row of the line is pointed at the first
                                    // item's provider and marked active. TPLM_SEQNBR is not
                                    // touched.
                                    UpdateCommand cmdSql = new UpdateCommand("TRANSPORTPROVIDERSXLINEMT");
                                    cmdSql.Fields.Add("TP_ID", item.ID, ItemType.Decimal);
                                    cmdSql.Fields.Add("TPLM_REGDATE", item.REGDATE, ItemType.Date);
                                    cmdSql.Fields.Add("TPLM_REGUSER", item.REGUSER);
                                    cmdSql.Fields.Add("TPLM_STATUS", "A");
                                    cmdSql.Fields.Add("TPLM_BUSQTY", 0, ItemType.Decimal);
                                    cmdSql.Condition = "LM_ID = >>LM_ID";
                                    cmdSql.Conditions.Add("LM_ID", item.MASTERID, ItemType.Decimal);
                                    cmdSql.Execute(trans);
                                }
                            }
                            else
                            {
                                // With no existing links, the first item is inserted with sequence
                                // number 1, because indice is still 0.
                                InsertCommand cmdSql = new InsertCommand("TRANSPORTPROVIDERSXLINEMT");
                                cmdSql.Fields.Add("TP_ID", item.ID, ItemType.Decimal);
                                cmdSql.Fields.Add("LM_ID", item.MASTERID, ItemType.Decimal);
                                cmdSql.Fields.Add("TPLM_REGDATE", item.REGDATE, ItemType.Date);
                                cmdSql.Fields.Add("TPLM_REGUSER", item.REGUSER);
                                cmdSql.Fields.Add("TPLM_STATUS", "A");
                                cmdSql.Fields.Add("TPLM_SEQNBR", (indice + 1), ItemType.Decimal);
                                cmdSql.Fields.Add("TPLM_BUSQTY", 0, ItemType.Decimal);
                                cmdSql.Execute(trans);
                            }

                            // Stops after the first item, which is why indice is never incremented
                            // in this branch.
                            break;
                        }
                    }
                }
                else
                {
                    // Without the requirement, the collection replaces the line's links. The first
                    // non-deleted item clears all existing links, and each non-deleted item is
                    // then inserted in turn.
                    foreach (CrossReference item in pColl)
                    {
                        decimal TP_ID = item.ID;
                        // Shadows the LM_ID property: each item's own MASTERID is used, not this
                        // object's id.
                        decimal LM_ID = item.MASTERID;
                        DateTime TPLM_REGDATE = item.REGDATE;
                        string TPLM_REGUSER = item.REGUSER;
                        bool TPLM_DELETE = item.DELETE;


                        if (!TPLM_DELETE)
                        {
                            // The old links are cleared once, just before the first insert. For
                            // example, [A, B] deletes every link of the line, then inserts A with
                            // sequence 1 and B with sequence 2.
                            if (indice == 0)
                            {
                                SqlQuery qrySql = new SqlQuery(trans, DELETEQUERYTRANSPORTPROVIDERSXLINEMT);
                                qrySql.AddParameter("lM_ID", LM_ID);
                                qrySql.ExecuteNonQuery();
                            }

                            InsertCommand cmdSql = new InsertCommand("TRANSPORTPROVIDERSXLINEMT");
                            cmdSql.Fields.Add("TP_ID", TP_ID, ItemType.Decimal);
                            cmdSql.Fields.Add("LM_ID", LM_ID, ItemType.Decimal);
                            cmdSql.Fields.Add("TPLM_REGDATE", TPLM_REGDATE, ItemType.Date);
                            cmdSql.Fields.Add("TPLM_REGUSER", TPLM_REGUSER);
                            cmdSql.Fields.Add("TPLM_STATUS", "A");
                            // Example: [A, delete B, C] gives A sequence 1 and C sequence 2,
                            // because deleted items don't advance indice.
                            cmdSql.Fields.Add("TPLM_SEQNBR", (indice + 1), ItemType.Decimal);
                            cmdSql.Fields.Add("TPLM_BUSQTY", 0, ItemType.Decimal);
                            cmdSql.Execute(trans);

                            // Only inserts advance the counter, so sequence numbers stay
                            // consecutive.
                            indice++;
                        }
                        else
                        {
                            // A deleted item removes every link of LM_ID only before the first
                            // insert, so rows already inserted earlier in this call are kept:
                            // with items [A, delete B, C], A and C are left.
                            if (indice == 0)
                            {
                                // With only deletions, such as [delete A, delete B], each item
                                // repeats this delete, and the line ends with no links. An empty
                                // collection runs no statement and just commits.
                                SqlQuery qrySql = new SqlQuery(trans, DELETEQUERYTRANSPORTPROVIDERSXLINEMT);
                                qrySql.AddParameter("LM_ID", LM_ID);
                                qrySql.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // Nothing is persisted until this commit, so a failure in any item undoes the
                // earlier ones.
                trans.Commit();
            }
            catch (Exception e)
            {
                // Rolls back before rethrowing, so the caller sees the original exception and no
                // partial changes.
                trans.Rollback();
                throw e;
            }
        }

        public Interface.IObject[] GetTransportProviders()
        {
            // Lists every active provider by id and description, sorted by description. The list
            // does not depend on this line.
            return List(typeof(CrossReferenceList), "SELECT TP_ID, TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' ORDER BY TP_DESC");
        }

        public Interface.IObject[] GetBoundTransportProviders(decimal pLM_ID)
        {
            // The second string is the filter: pLM_ID is appended as decimal text, and only active
            // links (TPLM_STATUS 'A') are returned.
            return List(typeof(CrossReferenceList), "SELECT     TRANSPROV.TP_ID,     TRANSPROV.TP_DESC  FROM                 TRANSPORTPROVIDERSXLINEMT TPXLINEMT      INNER JOIN  LINEMT                                     ON TPXLINEMT.LM_ID                  = LINEMT.LM_ID     INNER JOIN  TRANSPORTPROVIDERS TRANSPROV               ON TPXLINEMT.TP_ID                  = TRANSPROV.TP_ID ",
 " WHERE LINEMT.LM_ID = " + pLM_ID + " AND TPLM_STATUS = 'A' ORDER BY LINEMT.LM_DESCSHORT");
        }

        #endregion

        #region Properties

        // Marked read-only and primary key; Add assigns the value itself and Update uses it only
        // in the WHERE condition.
        [PrimaryKey]
        [Hidden(false, false, true)]
        [ReadOnly]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        public decimal LM_ID
        {
            get { return _LM_ID; }
            set { _LM_ID = value; }
        }

        // The string constructor looks a line up by this value, after trimming its argument.
        [Required]
        [PropertyDetails("Descrição Básica", VarType.String, 15)]
        public string LM_DESCSHORT
        {
            get
            {
                return _LM_DESCSHORT;
            }

            set { _LM_DESCSHORT = value; }
        }

        [Required]
        [PropertyDetails("Descrição", VarType.String, 150)]
        public string LM_DESC
        {
            get
            {
                return _LM_DESC;
            }

            set { _LM_DESC = value; }
        }

        // Build stores "" here when the column is DBNull.
        [HiddenDataGrid(true)]
        [PropertyDetails("Tipo de Linha", VarType.String, 3, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineTypesCollection", "LT_DESC", "LT_CODE")]
        public string LT_CODE
        {
            get
            {
                return _LT_CODE;
            }

            set { _LT_CODE = value; }
        }

        // Build stores "" here when the column is DBNull.
        [HiddenDataGrid(true)]
        [PropertyDetails("Localização", VarType.String, 5, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LocationsCollection", "LOC_DESC", "LOC_CODE")]
        public string LOC_CODE
        {
            get
            {
                return _LOC_CODE;
            }

            set { _LOC_CODE = value; }
        }

        // Build stores "" here when the column is DBNull.
        [PropertyDetails("Percurso", VarType.String, 160)]
        public string LM_VIADESC
        {
            get
            {
                return _LM_VIADESC;
            }

            set { _LM_VIADESC = value; }
        }

        // 'A' is the value that CONST_Populate_Combo and the provider queries treat as active.
        [Required]
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LM_STATUS
        {
            get
            {
                return _LM_STATUS;
            }

            set { _LM_STATUS = value; }
        }

        // Has no fallback in Build, since it arrives already typed as DateTime.
        [Hidden(true, true, true)]
        [HiddenDataGrid(true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        public DateTime LM_REGDATE
        {
            get
            {
                return _LM_REGDATE;
            }

            set { _LM_REGDATE = value; }
        }

        [Hidden(true, true, true)]
        [HiddenDataGrid(true)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        public string LM_REGUSER
        {
            get
            {
                return _LM_REGUSER;
            }

            set { _LM_REGUSER = value; }
        }

        // Build stores 0 here when the column is DBNull.
        [HiddenDataGrid(true)]
        [PropertyDetails("Abrangência", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineRangeCollection", "LR_DESC", "LR_ID")]
        public decimal LR_ID
        {
            get
            {
                return _LR_ID;
            }

            set { _LR_ID = value; }
        }

        // Build stores 0 here when the column is DBNull.
        [HiddenDataGrid(true)]
        [PropertyDetails("Seção", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineSessionCollection", "DESC", "CODE")]
        public decimal LM_SECTION
        {
            get
            {
                return _LM_SECTION;
            }

            set { _LM_SECTION = value; }
        }

        // Build stores 0 here when the column is DBNull.
        [PropertyDetails("Emissor", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID")]
        [HiddenDataGrid(true)]
        public decimal ISS_ID
        {
            get
            {
                return _ISS_ID;
            }

            set { _ISS_ID = value; }
        }

        // Build stores 0 here when the column is DBNull.
        [PropertyDetails("Cód. Externo/Contrato", VarType.Decimal, 5)]
        [HiddenDataGrid(true)]
        public decimal LM_EXTCODE
        {
            get
            {
                return _LM_EXTCODE;
            }

            set { _LM_EXTCODE = value; }
        }

        [PropertyDetails("Grupos de Linhas Validador", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineSelectGroupsCollection", "LSG_DESC", "LSG_ID", true, "Selecione")]
        [HiddenDataGrid(true)]
        public decimal? LSG_ID //Integração - 27/10/2016
        {
            get { return _LSG_ID; }
            set { _LSG_ID = value; }
        }

        [PropertyDetails("Grupos de Linhas Integração", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineGroupsCollection", "LG_DESC", "LG_ID", true, "Selecione")]
        [HiddenDataGrid(true)]
        public decimal? LG_ID_INTEG //Integração - 23/11/2016
        {
            get { return _LG_ID_INTEG; }
            set { _LG_ID_INTEG = value; }
        }
        #endregion

        #region ValidantionMethods
        #endregion
    }
}
