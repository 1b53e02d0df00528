/*
 * Stores one operation area in the OPERATIONAREA table and keeps its links to line groups and
 * consortia, together with the history rows for those links. An instance gets its values in one of
 * three ways: directly from constructor arguments, from a row loaded by id through ReflectRow, or
 * through Build, which also fills the inherited Row. Add and Update write the four non-key columns
 * on a fresh database connection. AddLineGroups and AddConsortium replay a collection of
 * CrossReference items inside a single transaction. Each one rebuilds the link set of the item's
 * master id, and AddConsortium checks the per-side limits it reads from Settings against the
 * GetQTY counts.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// The CrossReference attributes hold the add, list and bound-list method names as plain
    /// strings, so renaming one of those methods also means editing the matching string here.
    /// </summary>
    [ClassDetails("Área de Operação")]
    [Attributes.CrossReference("Grupo de Linhas", "AddLineGroups", "GetLineGroups", "GetBoundLineGroups")]
    [Attributes.CrossReference("Consórcio", "AddConsortium", "GetConsortium", "GetBoundConsortium")]
    public sealed class OperationArea : Base.Object
    {
        #region Queries
        /// <summary>
        /// Removes every line-group link of one area. AddLineGroups appends " AND LG_ID =
        /// &gt;&gt;LG_ID" to narrow it to a single pair. The &gt;&gt;OA_ID marker is filled by the
        /// AddParameter call with the same name.
        /// </summary>
        private const string DELETEQUERYOPERATIONAREAXLINEGROUPS = @"DELETE FROM OPERATIONAREAXLINEGROUPS WHERE OA_ID = >>OA_ID";
        /// <summary>
        /// Consortium counterpart of the query above. AddConsortium narrows it with " AND CSD_ID =
        /// &gt;&gt;CSD_ID" when one pair is removed.
        /// </summary>
        private const string DELETEQUERYOPERATIONAREAXCONSORTIUM = @"DELETE FROM OPERATIONAREAXCONSORTIUM WHERE OA_ID = >>OA_ID";

        /// <summary>
        /// Counts how many areas one consortium is linked to. AddConsortium compares the result
        /// with the QTYCSDXOA limit.
        /// </summary>
        private const string QUERYSELECTQTYCSDXOA = @"SELECT COUNT(1) FROM OPERATIONAREAXCONSORTIUM WHERE CSD_ID = >>CSD_ID";
        /// <summary>
        /// Counts how many consortia one area is linked to. AddConsortium compares the result with
        /// the QTYOAXCSD limit.
        /// </summary>
        private const string QUERYSELECTQTYOAXCSD = @"SELECT COUNT(1) FROM OPERATIONAREAXCONSORTIUM WHERE OA_ID = >>OA_ID";

        private const string QUERYSELECTOPERATIONAREA = @"SELECT OA_ID,OA_DESC,OA_STATUS,OA_REGDATE,OA_REGUSER FROM OPERATIONAREA WHERE OA_ID = >>OA_ID";

        private const string QUERYUPDATEOPERATIONAREAXLG_HIST = @"UPDATE OPERATIONAREAXLG_HIST SET OALGH_STATUS = 'I',
                                                                    OALGH_ENDDATE = >>OALGH_REGDATE,
                                                                    OALGH_REGUSER = >>OALGH_REGUSER 
                                                                    WHERE OA_ID = >>OA_ID 
                                                                        AND OALGH_STATUS = 'A' 
                                                                        AND OALGH_REGDATE IS NOT NULL 
                                                                        AND OALGH_ENDDATE IS NULL";

        #endregion

        #region Locals
        /// <summary>
        /// Backing fields for the properties. Add never writes _OA_ID, so a newly added object
        /// keeps whatever id it was constructed with.
        /// </summary>
        private decimal _OA_ID;
        private string _OA_DESC;
        private string _OA_STATUS;
        private DateTime _OA_REGDATE;
        private string _OA_REGUSER;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for a simple OperationArea object
        /// </summary>
        public OperationArea(decimal pOA_ID, string pOA_DESC)
        {
            // Sets only the id and description. Status, date and user keep their defaults (null
            // and DateTime.MinValue), and Row is not filled as it is by Build.
            _OA_ID = pOA_ID;
            _OA_DESC = pOA_DESC;
        }

        /// <summary>
        /// Constructor for a simple OperationArea Object
        /// </summary>
        public OperationArea(decimal pOa_id)
        {
            // Loads the row by id on its own connection, outside any transaction.
            SelectCommand lSelect = new SelectCommand(QUERYSELECTOPERATIONAREA);
            lSelect.Fields.Add("OA_ID", pOa_id);
            DataRow lreader = lSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // When no row matches, every field keeps its default, so OA_ID reads 0 rather than
            // pOa_id.
            if (lreader != null)
                this.ReflectRow(lreader);
        }

        /// <summary>
        /// Constructor for a complete OperationArea object
        /// </summary>
        public OperationArea(decimal pOa_id,string pOa_desc,string pOa_status,DateTime pOa_regdate,string pOa_reguser)
        {
            // Goes through Build so that the properties and the inherited Row receive the same
            // five values.
            Build(pOa_id,pOa_desc,pOa_status,pOa_regdate,pOa_reguser);
        }

        public OperationArea() {}
        #endregion

        #region Properties
        /// <summary>
        /// Update uses this key in its WHERE clause; Add leaves it out of the insert.
        /// </summary>
        [PropertyDetails("Código", VarType.Decimal,-1)]
        [Hidden(false,false,true)]
        [Required]
        [PrimaryKey]
        [Attributes.ReadOnly(true,true)]
        public decimal OA_ID
        {
            get { return _OA_ID; } 
            set { _OA_ID = value; } 
        }

        [PropertyDetails("Descrição", VarType.String, 30)]
        [Required]
        [UniLine]
        public string OA_DESC
        {
            get { return _OA_DESC; } 
            set { _OA_DESC = value; } 
        }

        [PropertyDetails("Status", VarType.String, 10,InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Required]
        public string OA_STATUS
        {
            get { return _OA_STATUS; } 
            set { _OA_STATUS = value; } 
        }

        [PropertyDetails("Data Registro", VarType.DateTime, 10, InterfaceType.Date)]
        [Hidden(false,true,true)]
        [DefaultValue("REGDATE")]
        public DateTime OA_REGDATE
        {
            get { return _OA_REGDATE; } 
            set { _OA_REGDATE = value; } 
        }

        [PropertyDetails("Usuário Registro", VarType.String, 15)]
        [Hidden(false,true,true)]
        [DefaultValue("REGUSER")]
        public string OA_REGUSER
        {
            get { return _OA_REGUSER; } 
            set { _OA_REGUSER = value; } 
        }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Runs inside the caller's transaction. Rows inserted earlier in the same AddConsortium
        /// call are therefore already counted.
        /// </summary>
        public static int GetQTYCSDXOA(CYREVIA.Framework.DataBase.Transaction pTransaction, decimal pCsdid) 
        {             
            SqlQuery lQuery = new SqlQuery(pTransaction, QUERYSELECTQTYCSDXOA);
            lQuery.AddParameter("CSD_ID", pCsdid);   
            
            // Convert.ToInt32 accepts whichever numeric type the provider returns for COUNT(1).
            object qty = lQuery.ExecuteScalar();

            if (qty != null)
                return Convert.ToInt32(qty);

            // -1 means no scalar came back. In AddConsortium the limits are always positive when
            // this is used, so -1 never reaches a limit.
            return -1;
        }

        /// <summary>
        /// Same as GetQTYCSDXOA but counted per area. It sees the area's links after
        /// AddConsortium's wipe of that area.
        /// </summary>
        public static int GetQTYOAXCSD(CYREVIA.Framework.DataBase.Transaction pTransaction, decimal pOaid)         {             
            SqlQuery lQuery = new SqlQuery(pTransaction, QUERYSELECTQTYOAXCSD);
            lQuery.AddParameter("OA_ID", pOaid);   
            
            object qty = lQuery.ExecuteScalar();

            if (qty != null)
                return Convert.ToInt32(qty);

            return -1;
        }         
        #endregion

        #region Public Methods
        /// <summary>
        /// Fills the properties and then the Row array, in the same column order as the
        /// QUERYSELECTOPERATIONAREA select list.
        /// </summary>
        public void Build(decimal pOa_id,string pOa_desc,string pOa_status,DateTime pOa_regdate,string pOa_reguser)
        {
            this.OA_ID = pOa_id;
            this.OA_DESC = pOa_desc;
            this.OA_STATUS = pOa_status;
            this.OA_REGDATE = pOa_regdate;
            this.OA_REGUSER = pOa_reguser;

            BuildRow(Row, new object[] {pOa_id,pOa_desc,pOa_status,pOa_regdate,pOa_reguser});
        }

        /// <summary>
        /// Inserts description, status, date and user; OA_ID is not sent. The id is not read back,
        /// and the insert runs on its own connection.
        /// </summary>
        public void Add()
        {            
            try
            {
                InsertCommand lInsert = new InsertCommand("OPERATIONAREA");
                lInsert.Fields.Add("OA_DESC", OA_DESC);
                lInsert.Fields.Add("OA_STATUS", OA_STATUS);
                lInsert.Fields.Add("OA_REGDATE", OA_REGDATE, ItemType.Date);
                lInsert.Fields.Add("OA_REGUSER", OA_REGUSER);

                lInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw ex;                
            }
        }

        /// <summary>
        /// Overwrites all four non-key columns, OA_REGDATE and OA_REGUSER included, with whatever
        /// values the object currently holds.
        /// </summary>
        public void Update()
        {            
            try
            {
                UpdateCommand lUpdate = new UpdateCommand("OPERATIONAREA");
                lUpdate.Fields.Add("OA_DESC", OA_DESC);
                lUpdate.Fields.Add("OA_STATUS", OA_STATUS);
                lUpdate.Fields.Add("OA_REGDATE", OA_REGDATE, ItemType.Date);
                lUpdate.Fields.Add("OA_REGUSER", OA_REGUSER);
                // The <<OA_ID marker in Condition is bound from Conditions, which are kept apart
                // from the SET values in Fields.
                lUpdate.Condition = "WHERE OA_ID = <<OA_ID";

                lUpdate.Conditions.Add("OA_ID", OA_ID);

                lUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw ex;                
            }
        }

        /// <summary>
        /// Every item that is not flagged DELETE belongs to a full replacement. Example: area 3
        /// with kept items LG 5 and LG 7. The first item deletes all of area 3's links and closes
        /// its open history rows, then inserts link (3,5) and an open history row. The second item
        /// inserts (3,7) and its history row, leaving exactly {5,7}. Items flagged DELETE remove
        /// one pair and close only that pair's history. The area id comes from each item's
        /// MASTERID, not from OA_ID.
        /// </summary>
        public void AddLineGroups(CYREVIA.Mercury.Library.Collections.CrossReferenceCollection pColl)
        {
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // i counts kept items only, so the wipe runs once, before the first kept item. A
                // DELETE item placed earlier in the collection is processed before that wipe.
                int i = 0;
                foreach (CrossReference lItem in pColl)
                {
                    decimal id = lItem.ID;
                    decimal masterid = lItem.MASTERID;
                    DateTime regdate = lItem.REGDATE;
                    string reguser = lItem.REGUSER;
                    bool crossDelete = lItem.DELETE;

                    if (!crossDelete)
                    {
                        // Without this wipe, links absent from the collection would stay, and
                        // links present in it would be inserted a second time.
                        if (i == 0)
                        {
                            SqlQuery lSQLDelete = new SqlQuery(lTransaction, DELETEQUERYOPERATIONAREAXLINEGROUPS);
                            lSQLDelete.AddParameter("OA_ID", masterid);
                            lSQLDelete.ExecuteNonQuery();

                            UpdateCommand lUpdateHist = new UpdateCommand("OPERATIONAREAXLG_HIST");
                            lUpdateHist.Fields.Add("OALGH_STATUS", "I");
                            lUpdateHist.Fields.Add("OALGH_ENDDATE", regdate, ItemType.Date);
                            lUpdateHist.Fields.Add("OALGH_REGUSER", reguser);
                            // Matches only open history rows (active, started, not yet ended), so
                            // rows that are already closed keep their original end date and user.
                            lUpdateHist.Condition = "WHERE OA_ID = <<OA_ID AND OALGH_STATUS = 'A' AND OALGH_REGDATE IS NOT NULL AND OALGH_ENDDATE IS NULL ";

                            lUpdateHist.Conditions.Add("OA_ID", masterid);

                            lUpdateHist.Execute(lTransaction);
                        }

                        InsertCommand lInsertRef = new InsertCommand("OPERATIONAREAXLINEGROUPS");
                        lInsertRef.Fields.Add("OA_ID", masterid);
                        lInsertRef.Fields.Add("LG_ID", id);

                        lInsertRef.Execute(lTransaction);

                        // The new history row uses the item's REGDATE as both its start date and
                        // its registration date.
                        InsertCommand lInsertHistRef = new InsertCommand("OPERATIONAREAXLG_HIST");
                        lInsertHistRef.Fields.Add("OA_ID", masterid);
                        lInsertHistRef.Fields.Add("LG_ID", id);
                        lInsertHistRef.Fields.Add("OALGH_STATUS", "A");
                        lInsertHistRef.Fields.Add("OALGH_STARTDATE", regdate, ItemType.Date);
                        lInsertHistRef.Fields.Add("OALGH_REGDATE", regdate, ItemType.Date);
                        lInsertHistRef.Fields.Add("OALGH_REGUSER", reguser);

                        lInsertHistRef.Execute(lTransaction);

                        i++;
                    }
                    else
                    {
                        //Excluido a associação
                        //Em HIST criar (inativar) e excluir na tabela principal:   
                        SqlQuery lSQLDelete = new SqlQuery(lTransaction, DELETEQUERYOPERATIONAREAXLINEGROUPS + " AND LG_ID = >>LG_ID");
                        // Narrows the delete to the single (area, line group) pair.
                        lSQLDelete.AddParameter("OA_ID", masterid);
                        lSQLDelete.AddParameter("LG_ID", id);
                        lSQLDelete.ExecuteNonQuery();

                        UpdateCommand lUpdateHist = new UpdateCommand("OPERATIONAREAXLG_HIST");
                        lUpdateHist.Fields.Add("OALGH_STATUS", "I");
                        lUpdateHist.Fields.Add("OALGH_ENDDATE", regdate, ItemType.Date);
                        lUpdateHist.Fields.Add("OALGH_REGUSER", reguser);
                        // Closes only the open history row of this pair; the area's other history
                        // rows are left as they are.
                        lUpdateHist.Condition = "WHERE OA_ID = <<OA_ID AND LG_ID = <<LG_ID AND OALGH_STATUS = 'A' AND OALGH_REGDATE IS NOT NULL AND OALGH_ENDDATE IS NULL ";
                        lUpdateHist.Conditions.Add("LG_ID", id);

                        lUpdateHist.Conditions.Add("OA_ID", masterid);

                        lUpdateHist.Execute(lTransaction);
                    }
                }

                // Commits only after every item has been processed. Any exception rolls back the
                // whole call, including the wipe.
                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                lTransaction.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Lists all active line groups, sorted by description, as CrossReferenceList objects.
        /// </summary>
        public IObject[] GetLineGroups()
        {
            return Base.Object.List(typeof(CrossReferenceList), "SELECT LG_ID, LG_DESC FROM LINEGROUPS WHERE LG_STATUS = 'A' ORDER BY LG_DESC");
        }

        public IObject[] GetBoundLineGroups(decimal pOA_ID)
        {
            // Joins the area's links to LINEGROUPS. The WHERE and ORDER BY text goes in a separate
            // argument, with pOA_ID written into it through string.Concat.
            return Base.Object.List(typeof(CrossReferenceList), "SELECT LINEGROUPS.LG_ID, LINEGROUPS.LG_DESC FROM OPERATIONAREAXLINEGROUPS JOIN LINEGROUPS ON OPERATIONAREAXLINEGROUPS.LG_ID = LINEGROUPS.LG_ID ", string.Concat(" WHERE OA_ID = ", pOA_ID, " ORDER BY LINEGROUPS.LG_DESC"));
        }

        /// <summary>
        /// Reads two limits from Settings. When both are positive, every link change also writes
        /// history and each insert is checked against the limits. Otherwise only the link table
        /// changes, with no history and no checks.
        /// </summary>
        public void AddConsortium(CYREVIA.Mercury.Library.Collections.CrossReferenceCollection pColl)
        {
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            // An empty or null setting gives -1. A non-numeric value makes int.Parse throw here,
            // before the try block.
            int csdxoa = string.IsNullOrEmpty(Settings.ReturnSPValue("QTYCSDXOA", "VTWEB")) ? -1 : int.Parse(Settings.ReturnSPValue("QTYCSDXOA", "VTWEB"));
            int oaxcsd = string.IsNullOrEmpty(Settings.ReturnSPValue("QTYOAXCSD", "VTWEB")) ? -1 : int.Parse(Settings.ReturnSPValue("QTYOAXCSD", "VTWEB"));

            int i = 0;

            try
            {
                // Example: QTYCSDXOA "2" with QTYOAXCSD empty gives oaxcsd -1, so the plain branch
                // runs and no limit is checked.
                if (csdxoa > 0 && oaxcsd > 0)
                {
                    foreach (var item in pColl)
                    {
                        CrossReference lItem = (CrossReference)item;
                        decimal id = lItem.ID;
                        decimal masterid = lItem.MASTERID;
                        DateTime regdate = lItem.REGDATE;
                        string reguser = lItem.REGUSER;
                        bool crossDelete = lItem.DELETE;

                        if (!crossDelete)
                        {
                            // Same one-time wipe as in AddLineGroups: clears the area's links and
                            // closes its open consortium history rows.
                            if (i == 0)
                            {
                                SqlQuery lSQLDelete = new SqlQuery(lTransaction, DELETEQUERYOPERATIONAREAXCONSORTIUM);
                                lSQLDelete.AddParameter("OA_ID", masterid);
                                lSQLDelete.ExecuteNonQuery();

                                UpdateCommand lUpdateHist = new UpdateCommand("OPERATIONAREAXCSD_HIST");
                                lUpdateHist.Fields.Add("OACSDH_STATUS", "I");
                                lUpdateHist.Fields.Add("OACSDH_ENDDATE", regdate, ItemType.Date);
                                lUpdateHist.Fields.Add("OACSDH_REGUSER", reguser);
                                lUpdateHist.Condition = "WHERE OA_ID = <<OA_ID AND OACSDH_STATUS = 'A' AND OACSDH_REGDATE IS NOT NULL AND OACSDH_ENDDATE IS NULL ";

                                lUpdateHist.Conditions.Add("OA_ID", masterid);

                                lUpdateHist.Execute(lTransaction);
                            }

                            // Checked after the wipe, so an existing link to this same area no
                            // longer counts. Example: limit 2, and consortium 9 is linked to areas
                            // 1 and 2. Adding it to area 3 gives a count of 2, which is >= 2, so
                            // the call throws.
                            if (GetQTYCSDXOA(lTransaction, id) >= csdxoa)
                            {
                                // The message text is the only code for the failure. The catch
                                // block rolls back everything done so far in the call.
                                throw new Exception("EX_QTYCSDXOA");
                            }
                            // Example: limit 3. After the wipe the area starts at 0 links, so the
                            // fourth kept item sees a count of 3 and throws EX_QTYOAXCSD.
                            if (GetQTYOAXCSD(lTransaction, masterid) >= oaxcsd)
                            {
                                throw new Exception("EX_QTYOAXCSD");
                            }

                            InsertCommand lInsertRef = new InsertCommand("OPERATIONAREAXCONSORTIUM");
                            lInsertRef.Fields.Add("OA_ID", masterid);
                            lInsertRef.Fields.Add("CSD_ID", id);                          

                            lInsertRef.Execute(lTransaction);

                            // Reuses the variable to write the open history row for the pair just
                            // linked.
                            lInsertRef = new InsertCommand("OPERATIONAREAXCSD_HIST");
                            lInsertRef.Fields.Add("OA_ID", masterid);
                            lInsertRef.Fields.Add("CSD_ID", id);
                            lInsertRef.Fields.Add("OACSDH_STATUS", "A");
                            lInsertRef.Fields.Add("OACSDH_STARTDATE", regdate, ItemType.Date);
                            lInsertRef.Fields.Add("OACSDH_REGDATE", regdate, ItemType.Date);
                            lInsertRef.Fields.Add("OACSDH_REGUSER", reguser);

                            lInsertRef.Execute(lTransaction);

                            i++;                        
                        }
                        else
                        {
                            //Excluido a associação
                            //Em HIST criar (inativar) e excluir na tabela principal:   
                            SqlQuery lSQLDelete = new SqlQuery(lTransaction, DELETEQUERYOPERATIONAREAXCONSORTIUM + " AND CSD_ID = >>CSD_ID");
                            lSQLDelete.AddParameter("OA_ID", masterid);
                            lSQLDelete.AddParameter("CSD_ID", id);
                            lSQLDelete.ExecuteNonQuery();

                            UpdateCommand lUpdateHist = new UpdateCommand("OPERATIONAREAXCSD_HIST");
                            lUpdateHist.Fields.Add("OACSDH_STATUS", "I");
                            lUpdateHist.Fields.Add("OACSDH_ENDDATE", regdate, ItemType.Date);
                            lUpdateHist.Fields.Add("OACSDH_REGUSER", reguser);
                            // The active status is bound as a parameter here rather than written
                            // as the literal 'A'; both select the same open rows.
                            lUpdateHist.Condition = "WHERE OA_ID = <<OA_ID AND CSD_ID = <<CSD_ID AND OACSDH_STATUS = <<OACSDH_STATUS AND OACSDH_REGDATE IS NOT NULL AND OACSDH_ENDDATE IS NULL ";

                            lUpdateHist.Conditions.Add("OA_ID", masterid);
                            lUpdateHist.Conditions.Add("OACSDH_STATUS", "A");
                            lUpdateHist.Conditions.Add("CSD_ID", id);

                            lUpdateHist.Execute(lTransaction);
                        }
                    }
                }
                else
                {
                    // Plain mode: the same replace-then-insert order on the link table alone, with
                    // no history and no limits.
                    foreach (var item in pColl)
                    {
                        CrossReference lItem = (CrossReference)item;
                        decimal id = lItem.ID;
                        decimal masterid = lItem.MASTERID;
                        DateTime regdate = lItem.REGDATE;
                        string reguser = lItem.REGUSER;
                        bool crossDelete = lItem.DELETE;

                        if (!crossDelete)
                        {
                            if (i == 0)
                            {
                                SqlQuery lSQLDelete = new SqlQuery(lTransaction, DELETEQUERYOPERATIONAREAXCONSORTIUM);
                                lSQLDelete.AddParameter("OA_ID", masterid);
                                lSQLDelete.ExecuteNonQuery();
                            }

                            InsertCommand lInsertRef = new InsertCommand("OPERATIONAREAXCONSORTIUM");
                            lInsertRef.Fields.Add("OA_ID", masterid);
                            lInsertRef.Fields.Add("CSD_ID", id);

                            lInsertRef.Execute(lTransaction);

                            i++;
                        }
                        else
                        {
                            //Excluido a associação
                            SqlQuery lSQLDelete = new SqlQuery(lTransaction, DELETEQUERYOPERATIONAREAXCONSORTIUM + " AND CSD_ID = >>CSD_ID");
                            lSQLDelete.AddParameter("OA_ID", masterid);
                            lSQLDelete.AddParameter("CSD_ID", id);
                            lSQLDelete.ExecuteNonQuery();
                        }
                    }
                }

                // Commits once for the whole collection, as in AddLineGroups.
                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                lTransaction.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Active consortia are filtered on CSD_REGSTATUS, not on a column named like LG_STATUS.
        /// </summary>
        public IObject[] GetConsortium()
        {
            return Base.Object.List(typeof(CrossReferenceList), "SELECT CSD_ID, CSD_DESC FROM CONSORTIUM WHERE CSD_REGSTATUS = 'A' ORDER BY CSD_DESC");
        }

        public IObject[] GetBoundConsortium(decimal pOA_ID)
        {
            // Consortium counterpart of GetBoundLineGroups, with the id written into the WHERE
            // text in the same way.
            return Base.Object.List(typeof(CrossReferenceList), "SELECT CONSORTIUM.CSD_ID, CONSORTIUM.CSD_DESC FROM OPERATIONAREAXCONSORTIUM JOIN CONSORTIUM ON OPERATIONAREAXCONSORTIUM.CSD_ID = CONSORTIUM.CSD_ID ", string.Concat(" WHERE OA_ID = ", pOA_ID, " ORDER BY CONSORTIUM.CSD_DESC"));
        }
        #endregion
    }
}
