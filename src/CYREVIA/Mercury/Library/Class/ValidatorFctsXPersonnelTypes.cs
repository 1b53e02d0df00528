/*
 * Loads, writes and lists rows of PERSONNELTYPESXVALIDATORFCTS. Each row links a validator
 * function (VF_ID) to a group keyed by TP_ID, PRST_ID, VS_ID and VEHT_ID, and carries an action
 * code and a sort order. The constructors either read a row through a query or fill the fields
 * through Build, and Add and Update write the current field values as one row. The
 * ADDValidatorFunctions overloads apply a whole CrossReferenceCollection inside one Transaction,
 * committing after every item succeeds and rolling back and rethrowing otherwise. CopyFunctions
 * duplicates one TP_ID's links onto another, and the description properties look up related
 * objects on every read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    /** 
      * Classe: ValidatorFctsXPersonnelTypes<br>
      * Descrição: Função do Validador para o Tipo de Pessoal por ValidatorFctsXPersonnelTypes<br>
      */
    [Serializable]
    [ClassDetails("Funções do Validador com Operador")]
    [Attributes.CrossReference("Funções do Validador", "ADDValidatorFunctions", "GetValidatorFunctions", "GetBoundValidatorFunctions")]
    public sealed class ValidatorFctsXPersonnelTypes : Base.Object
    {
        #region Queries
        /// <summary>
        /// Format string whose {0} slot follows the WHERE clause, so callers must pass further
        /// conditions that begin with AND, or an empty string. The join to VEHICLETYPES keeps only
        /// rows whose vehicle type has status 'A'. The CASE maps ACT_CODE the same way the ACT_DESC
        /// property does: 0, 1 and 4 get their own labels, and any other code falls to
        /// 'Biometrico'. Change both together.
        /// </summary>
        public const string CONST_Grid_ValidatorFunctionsXPersonnelTypes = @"SELECT VF.VF_ID, VF.VF_DESC, PTVF_SORTORDER,
                                                                              CASE WHEN ACT_CODE = 0 THEN 'Normal'
                                                                                     WHEN ACT_CODE = 1 THEN 'Forçado'
                                                                                     WHEN ACT_CODE = 4 THEN 'Prestador'
                                                                                     ELSE 'Biometrico'
                                                                                     END AS ACT_DESC
                                                                              FROM PERSONNELTYPESXVALIDATORFCTS PTVF 
                                                                                    JOIN VEHICLETYPES V ON PTVF.VEHT_ID = V.VEHT_ID 
                                                                                    JOIN VALIDATORFUNCTIONS VF ON PTVF.VF_ID = VF.VF_ID 
                                                                              WHERE V.VEHT_STATUS = 'A'
                                                                                {0}"; 

        /// <summary>
        /// Checks for a TP_ID, PRST_ID and VEHT_ID triple among active vehicle types. GROUP BY
        /// collapses the many function and state rows of that triple into one row, so the loaded
        /// object carries only those three keys. Each &gt;&gt;NAME token is matched by name to a
        /// field that the constructor adds.
        /// </summary>
        private const string QUERYVALIDATORFCTSXPERSONNELTYPESDDD = @"SELECT TP_ID,PRST_ID,PTVF.VEHT_ID FROM PERSONNELTYPESXVALIDATORFCTS PTVF JOIN VEHICLETYPES V ON PTVF.VEHT_ID = V.VEHT_ID WHERE V.VEHT_STATUS = 'A' AND TP_ID = >>TP_ID AND PRST_ID = >>PRST_ID AND PTVF.VEHT_ID = >>VEHT_ID GROUP BY TP_ID,PRST_ID,PTVF.VEHT_ID";
        /// <summary>
        /// Has no key filter beyond the active vehicle status, so it can match every link. The bool
        /// constructor keeps only the single DataRow that ReturnDataRow gives back.
        /// </summary>
        private const string QUERYVALIDATORFCTSXPERSONNELTYPESBOOL = @"SELECT TP_ID,PRST_ID,VF_ID,VS_ID,ptvf.VEHT_ID,ACT_CODE,PTVF_SORTORDER FROM PERSONNELTYPESXVALIDATORFCTS ptvf join vehicletypes v on ptvf.veht_id = v.veht_id where v.veht_status = 'A' ";
        /// <summary>
        /// Sorted descending so that the scalar read by ADDValidatorFunctions is the highest sort
        /// order in the group. VF_ID is not filtered, so the numbering is shared by all functions
        /// of one TP_ID, PRST_ID, VS_ID and VEHT_ID group. Vehicle status is not checked here
        /// either.
        /// </summary>
        private const string QUERYSELECTPTVF_SORTORDER = @"SELECT PTVF_SORTORDER FROM  personneltypesxvalidatorfcts WHERE TP_ID = >>TP_ID AND PRST_ID = >>PRST_ID AND VEHT_ID = >>VEHT_ID and VS_ID = >>VS_ID ORDER BY PTVF_SORTORDER DESC";
        #endregion

        #region Fields
        /// <summary>
        /// The five ID fields together form the row key. Update uses all five in its WHERE clause,
        /// and their properties carry PrimaryKey.
        /// </summary>
        private decimal _TP_ID;
        private decimal _PRST_ID;
        private decimal _VF_ID;
        private decimal _VS_ID;
        private decimal _VEHT_ID;
        private decimal _ACT_CODE;
        private decimal _PTVF_SORTORDER;
        /// <summary>
        /// Overwritten by the ACT_DESC getter on every read, so it only ever holds the label
        /// derived from _ACT_CODE at the last read.
        /// </summary>
        private string _ACT_DESC;
        #endregion 

        #region Constructors

        /// <summary>
        /// Construtor da Classe ValidatorFctsXPersonnelTypes.
        /// </summary>
        public ValidatorFctsXPersonnelTypes(decimal pTp_id, decimal pPrst_id, decimal pVeht_id)
        {
            // Loads by three of the five key columns. VF_ID, VS_ID, ACT_CODE and PTVF_SORTORDER
            // are not selected by this query.
            SelectCommand command = new SelectCommand(QUERYVALIDATORFCTSXPERSONNELTYPESDDD);
            command.Fields.Add("TP_ID", pTp_id);
            command.Fields.Add("PRST_ID", pPrst_id);
            command.Fields.Add("VEHT_ID", pVeht_id);
            // The single row returned is handed to the inherited ReflectRow, which fills this
            // object from it.
            DataRow row = command.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());
            ReflectRow(row);

        }

        /// <summary>
        /// The flag is not read. It only selects this overload, which runs the unkeyed query.
        /// </summary>
        public ValidatorFctsXPersonnelTypes(bool pBbolean)

        {
            // Runs the unkeyed query, which needs no parameters.
            SelectCommand command = new SelectCommand(QUERYVALIDATORFCTSXPERSONNELTYPESBOOL);
            DataRow row = command.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());
            ReflectRow(row);

        }
        /// <summary>
        /// Construtor da Classe ValidatorFctsXPersonnelTypes.
        /// </summary>
        public ValidatorFctsXPersonnelTypes(decimal pTp_id, decimal pPrst_id, decimal pVf_id, decimal pVs_id, decimal pVeht_id, decimal pAct_code, decimal pPtvf_sortorder)
        {
            // Same effect as calling Build on an object made with the empty constructor.
            Build(pTp_id, pPrst_id, pVf_id, pVs_id, pVeht_id, pAct_code, pPtvf_sortorder);
        }

        /// <summary>
        /// Construtor da Classe ValidatorFctsXPersonnelTypes.
        /// </summary>
        public ValidatorFctsXPersonnelTypes() { }

        #endregion

        #region Methods

        /// <summary>
        /// Sets all seven stored values at once. Call it before Add so that every inserted column
        /// has a value.
        /// </summary>
        public void Build(decimal pTp_id, decimal pPrst_id, decimal pVf_id, decimal pVs_id, decimal pVeht_id, decimal pAct_code, decimal pPtvf_sortorder)
        {
            TP_ID = pTp_id;
            PRST_ID = pPrst_id;
            VF_ID = pVf_id;
            VS_ID = pVs_id;
            VEHT_ID = pVeht_id;
            ACT_CODE = pAct_code;
            PTVF_SORTORDER = pPtvf_sortorder;
            // Hands the same seven arguments to the inherited BuildRow together with this.Row, so
            // the properties and the row are filled from the same values.
            BuildRow(this.Row, pTp_id, pPrst_id, pVf_id, pVs_id, pVeht_id, pAct_code, pPtvf_sortorder);
        }

        /// <summary>
        /// Método para inserir ValidatorFctsXPersonnelTypes.
        /// </summary>
        public void Add()
        {
            try
            {
                // Inserts exactly one row from the current property values, including
                // PTVF_SORTORDER as it stands. Unlike ADDValidatorFunctions, it computes no next
                // sort order and uses its own database rather than a transaction.
                InsertCommand _InsertCommand = new InsertCommand("PERSONNELTYPESXVALIDATORFCTS");
                _InsertCommand.Fields.Add("TP_ID", TP_ID);
                _InsertCommand.Fields.Add("PRST_ID", PRST_ID);
                _InsertCommand.Fields.Add("VF_ID", VF_ID);
                _InsertCommand.Fields.Add("VS_ID", VS_ID);
                _InsertCommand.Fields.Add("VEHT_ID", VEHT_ID);
                _InsertCommand.Fields.Add("ACT_CODE", ACT_CODE);
                _InsertCommand.Fields.Add("PTVF_SORTORDER", PTVF_SORTORDER);
                _InsertCommand.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying this message, with the
                // original kept as the inner exception.
                throw new Exception("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Método para atualizar ValidatorFctsXPersonnelTypes.
        /// </summary>
        public void Update()
        {
            try
            {
                // Only ACT_CODE and PTVF_SORTORDER are changed. All five key properties must
                // already hold the target row's values, because each one appears in the WHERE
                // clause through a <<NAME token matched to Conditions.
                UpdateCommand _UpdateCommand = new UpdateCommand("PERSONNELTYPESXVALIDATORFCTS");
                _UpdateCommand.Fields.Add("ACT_CODE", ACT_CODE);
                _UpdateCommand.Fields.Add("PTVF_SORTORDER", PTVF_SORTORDER);
                _UpdateCommand.Condition = "WHERE TP_ID = <<TP_ID and PRST_ID = <<PRST_ID and VF_ID = <<VF_ID and VS_ID = <<VS_ID and VEHT_ID = <<VEHT_ID";
                _UpdateCommand.Conditions.Add("TP_ID", TP_ID);
                _UpdateCommand.Conditions.Add("PRST_ID", PRST_ID);
                _UpdateCommand.Conditions.Add("VF_ID", VF_ID);
                _UpdateCommand.Conditions.Add("VS_ID", VS_ID);
                _UpdateCommand.Conditions.Add("VEHT_ID", VEHT_ID);
                _UpdateCommand.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Wraps the failure in the framework exception type, keeping the cause as the
                // inner exception, unlike Add, which throws a plain Exception.
                throw new CYREVIAException("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Treats each CrossReference as a link. ID becomes VF_ID, MASTERID becomes TP_ID, SLAVEID
        /// becomes PRST_ID, KEYTHREE becomes VS_ID and KEYFOUR becomes VEHT_ID. DELETE chooses
        /// between removing that link and rebuilding the group.
        /// </summary>
        public void ADDValidatorFunctions(Collections.CrossReferenceCollection pColl)
        {
            Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // Counts the items inserted so far. Only the first non-deleted item triggers the
                // wipe of the group below.
                Int32 i = 0;

                foreach (CrossReference Crossreference in pColl)
                {
                    decimal VF_ID = Crossreference.ID;
                    decimal TP_ID = Crossreference.MASTERID;
                    decimal PRST_ID = Crossreference.SLAVEID;
                    // REGDATE, REGUSER and DELETE's siblings REGDATE and REGUSER are read but not
                    // written to the table.
                    DateTime REGDATE = Crossreference.REGDATE;
                    string REGUSER = Crossreference.REGUSER;
                    Boolean DELETE = Crossreference.DELETE;
                    decimal VS_ID = (decimal)Crossreference.KEYTHREE;
                    decimal VEHT_ID = (decimal)Crossreference.KEYFOUR;


                    if (DELETE == false)
                    {
                      
                        // On the first insert, every row of the item's four-key group is deleted,
                        // so the group is rebuilt from the non-deleted items in collection order.
                        // The wipe uses only that first item's keys. Later items with other keys
                        // are inserted without a wipe.
                        if (i == 0)
                        {
                            SqlQuery queryDelete = new SqlQuery(trans, "DELETE FROM personneltypesxvalidatorfcts WHERE TP_ID = >>TP_ID and  PRST_ID = >>PRST_ID and VS_ID = >>VS_ID and VEHT_ID = >>VEHT_ID");

                            IDataParameter __tp = queryDelete.DataBase.CreateParameter();
                            IDataParameter __prst = queryDelete.DataBase.CreateParameter();
                            IDataParameter __vs = queryDelete.DataBase.CreateParameter();
                            IDataParameter __veht = queryDelete.DataBase.CreateParameter();

                            __tp.DbType = DbType.Decimal;
                            __tp.ParameterName = "TP_ID";
                            __tp.Value = TP_ID;

                            __prst.DbType = DbType.Decimal;
                            __prst.ParameterName = "PRST_ID";
                            __prst.Value = PRST_ID;

                            __vs.DbType = DbType.Decimal;
                            __vs.ParameterName = "VS_ID";
                            __vs.Value = VS_ID;

                            __veht.DbType = DbType.Decimal;
                            __veht.ParameterName = "VEHT_ID";
                            __veht.Value = VEHT_ID;

                            queryDelete.Parameters.Add(__tp);
                            queryDelete.Parameters.Add(__prst);
                            queryDelete.Parameters.Add(__vs);
                            queryDelete.Parameters.Add(__veht);

                            // Every SqlQuery here adds its parameters first, then calls
                            // ParseQuery, then executes. The >>NAME tokens are matched to the
                            // parameter names.
                            queryDelete.ParseQuery();
                            queryDelete.ExecuteNonQuery();
                        }

                        SqlQuery queryGetValue = new SqlQuery(trans, QUERYSELECTPTVF_SORTORDER);

                        IDataParameter _p1 = queryGetValue.DataBase.CreateParameter();
                        IDataParameter _p2 = queryGetValue.DataBase.CreateParameter();
                        IDataParameter _p3 = queryGetValue.DataBase.CreateParameter();
                        IDataParameter _p4 = queryGetValue.DataBase.CreateParameter();

                        _p1.DbType = DbType.Decimal;
                        _p1.ParameterName = "TP_ID";
                        _p1.Value = TP_ID;

                        _p2.DbType = DbType.Decimal;
                        _p2.ParameterName = "PRST_ID";
                        _p2.Value = PRST_ID;

                        _p3.DbType = DbType.Decimal;
                        _p3.ParameterName = "VS_ID";
                        _p3.Value = VS_ID;

                        _p4.DbType = DbType.Decimal;
                        _p4.ParameterName = "VEHT_ID";
                        _p4.Value = VEHT_ID;

                        queryGetValue.Parameters.Add(_p1);
                        queryGetValue.Parameters.Add(_p2);
                        queryGetValue.Parameters.Add(_p3);
                        queryGetValue.Parameters.Add(_p4);

                        queryGetValue.ParseQuery();

                        // Read through the same transaction, so earlier inserts in this loop are
                        // counted. When the scalar converts to 0, the row gets 1, and
                        // Convert.ToDecimal turns a null result into 0. Example: after the wipe,
                        // the first item gets 1 and the second gets 2. If the group's highest
                        // order is already 3, the new row gets 4.
                        decimal MaxValue =Convert.ToDecimal(queryGetValue.ExecuteScalar());

                        if (MaxValue == 0)
                        {
                            MaxValue = 1;
                        }
                        else
                        {
                            MaxValue++;
                        }


                        InsertCommand _comm = new InsertCommand("PERSONNELTYPESXVALIDATORFCTS");
                        _comm.Fields.Add("TP_ID", TP_ID);
                        _comm.Fields.Add("PRST_ID", PRST_ID);
                        _comm.Fields.Add("VF_ID", VF_ID);
                        _comm.Fields.Add("VS_ID", VS_ID);
                        _comm.Fields.Add("VEHT_ID", VEHT_ID);
                        // Takes ACT_CODE from this instance, not from the item. Every row inserted
                        // in one call therefore gets the action code set on this object
                        // beforehand.
                        _comm.Fields.Add("ACT_CODE", ACT_CODE);
                        _comm.Fields.Add("PTVF_SORTORDER", MaxValue);
                        // Runs in the shared transaction, so the insert is undone if a later item
                        // fails.
                        _comm.Execute(trans);

                        i++;
                    }
                    else
                    {
                        // Removes only this function's row in its group. It does not advance i, so
                        // deletions that come before the first insert do not prevent the group
                        // wipe.
                        SqlQuery queryDelete = new SqlQuery(trans, "DELETE FROM personneltypesxvalidatorfcts WHERE TP_ID = >>TP_ID and  PRST_ID = >>PRST_ID and VS_ID = >>VS_ID and VEHT_ID = >>VEHT_ID and VF_ID = >>VF_ID");

                        IDataParameter __tp = queryDelete.DataBase.CreateParameter();
                        IDataParameter __prst = queryDelete.DataBase.CreateParameter();
                        IDataParameter __vs = queryDelete.DataBase.CreateParameter();
                        IDataParameter __veht = queryDelete.DataBase.CreateParameter();
                        IDataParameter __vf = queryDelete.DataBase.CreateParameter();

                        __tp.DbType = DbType.Decimal;
                        __tp.ParameterName = "TP_ID";
                        __tp.Value = TP_ID;

                        __prst.DbType = DbType.Decimal;
                        __prst.ParameterName = "PRST_ID";
                        __prst.Value = PRST_ID;


                        __vs.DbType = DbType.Decimal;
                        __vs.ParameterName = "VS_ID";
                        __vs.Value = VS_ID;

                        __veht.DbType = DbType.Decimal;
                        __veht.ParameterName = "VEHT_ID";
                        __veht.Value = VEHT_ID;

                        __vf.DbType = DbType.Decimal;
                        __vf.ParameterName = "VF_ID";
                        __vf.Value = VF_ID;

                        queryDelete.Parameters.Add(__tp);
                        queryDelete.Parameters.Add(__prst);
                        queryDelete.Parameters.Add(__vs);
                        queryDelete.Parameters.Add(__veht);
                        queryDelete.Parameters.Add(__vf);

                        queryDelete.ParseQuery();
                        queryDelete.ExecuteNonQuery();
                    }
                    
                }
                // Commits only after every item has been processed.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back all deletes and inserts of this call before the exception is
                // rethrown.
                trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Here pDelete and pInsert hold VF_ID values as strings. Deletion and insertion follow
        /// these lists instead of each item's DELETE flag, and a second pass then renumbers the
        /// sort order.
        /// </summary>
        public void ADDValidatorFunctions(Collections.CrossReferenceCollection pColl, List<string> pDelete, List<string> pInsert)
        {
            Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                foreach (CrossReference _crossReference in pColl)
                {
                    decimal VF_ID = _crossReference.ID;
                    decimal TP_ID = _crossReference.MASTERID;
                    decimal PRST_ID = _crossReference.SLAVEID;
                    DateTime REGDATE = _crossReference.REGDATE;
                    string REGUSER = _crossReference.REGUSER;
                    Boolean DELETE = _crossReference.DELETE;
                    decimal VS_ID = (decimal)_crossReference.KEYTHREE;
                    decimal VEHT_ID = (decimal)_crossReference.KEYFOUR;

                    #region Delete
                    // Runs fully during the first outer iteration. Every VF_ID in pDelete is
                    // removed from the first item's four-key group, and the list is emptied as it
                    // goes, so the caller's list is empty afterwards. Convert.ToInt32 throws on a
                    // non-numeric entry, which triggers the rollback.
                    if (pDelete.Count != 0)
                    {
                        while (pDelete.Count != 0)
                        {
                            SqlQuery query = new SqlQuery(trans, "DELETE FROM personneltypesxvalidatorfcts WHERE TP_ID = >>TP_ID and  PRST_ID = >>PRST_ID and VS_ID = >>VS_ID and VEHT_ID = >>VEHT_ID and VF_ID = >>VF_ID");
                            query.AddParameter("TP_ID", TP_ID);
                            query.AddParameter("PRST_ID", PRST_ID);
                            query.AddParameter("VS_ID", VS_ID);
                            query.AddParameter("VEHT_ID", VEHT_ID);
                            query.AddParameter("VF_ID", Convert.ToInt32(pDelete[0]));
                            query.ExecuteNonQuery();
                            // Removes the first entry equal to pDelete[0], which is that same head
                            // element, so the loop ends when the list is empty.
                            pDelete.Remove(pDelete[0]);
                        }
                    }
                    #endregion

                    #region Insert
                    // Because pDelete is already empty at this point, an item is inserted only
                    // when its ID's decimal ToString text is in pInsert. Example: ID 5 matches
                    // "5".
                    if (pInsert.Contains(_crossReference.ID.ToString()) && !pDelete.Contains(_crossReference.ID.ToString()))
                    {
                        SqlQuery queryGetValue = new SqlQuery(trans, QUERYSELECTPTVF_SORTORDER);

                        IDataParameter _p1 = queryGetValue.DataBase.CreateParameter();
                        IDataParameter _p2 = queryGetValue.DataBase.CreateParameter();
                        IDataParameter _p3 = queryGetValue.DataBase.CreateParameter();
                        IDataParameter _p4 = queryGetValue.DataBase.CreateParameter();

                        _p1.DbType = DbType.Decimal;
                        _p1.ParameterName = "TP_ID";
                        _p1.Value = TP_ID;

                        _p2.DbType = DbType.Decimal;
                        _p2.ParameterName = "PRST_ID";
                        _p2.Value = PRST_ID;

                        _p3.DbType = DbType.Decimal;
                        _p3.ParameterName = "VS_ID";
                        _p3.Value = VS_ID;

                        _p4.DbType = DbType.Decimal;
                        _p4.ParameterName = "VEHT_ID";
                        _p4.Value = VEHT_ID;

                        queryGetValue.Parameters.Add(_p1);
                        queryGetValue.Parameters.Add(_p2);
                        queryGetValue.Parameters.Add(_p3);
                        queryGetValue.Parameters.Add(_p4);

                        queryGetValue.ParseQuery();

                        // Computes the next sort order the same way as the first overload. The
                        // renumbering pass below then replaces it.
                        decimal MaxValue = Convert.ToDecimal(queryGetValue.ExecuteScalar());

                        if (MaxValue == 0)
                        {
                            MaxValue = 1;
                        }
                        else
                        {
                            MaxValue++;
                        }

                        InsertCommand _comm = new InsertCommand("PERSONNELTYPESXVALIDATORFCTS");
                        _comm.Fields.Add("TP_ID", TP_ID);
                        _comm.Fields.Add("PRST_ID", PRST_ID);
                        _comm.Fields.Add("VF_ID", VF_ID);
                        _comm.Fields.Add("VS_ID", VS_ID);
                        _comm.Fields.Add("VEHT_ID", VEHT_ID);
                        // As in the first overload, the instance's ACT_CODE is used for every
                        // inserted row.
                        _comm.Fields.Add("ACT_CODE", ACT_CODE);
                        _comm.Fields.Add("PTVF_SORTORDER", MaxValue);
                        _comm.Execute(trans);
                    }

                }

                // Renumbers the sort order of every item in pColl as 1, 2, 3 and so on, in
                // collection order. Example: three items get 1, 2 and 3, whatever was assigned
                // above. An item that has no row simply updates nothing.
                decimal SORT_ID = 1;
                foreach (CrossReference _crossReference in pColl)
                {
                    decimal VF_ID = _crossReference.ID;
                    decimal TP_ID = _crossReference.MASTERID;
                    decimal PRST_ID = _crossReference.SLAVEID;
                    decimal VS_ID = (decimal)_crossReference.KEYTHREE;
                    decimal VEHT_ID = (decimal)_crossReference.KEYFOUR;

                    UpdateCommand command = new UpdateCommand("PERSONNELTYPESXVALIDATORFCTS");
                    command.Fields.Add("PTVF_SORTORDER", SORT_ID);
                    command.Condition = " WHERE VF_ID = <<VF_ID AND TP_ID = <<TP_ID AND PRST_ID = <<PRST_ID AND VS_ID = <<VS_ID AND VEHT_ID = <<VEHT_ID ";
                    command.Conditions.Add("VF_ID", VF_ID);
                    command.Conditions.Add("TP_ID", TP_ID);
                    command.Conditions.Add("PRST_ID", PRST_ID);
                    command.Conditions.Add("VS_ID", VS_ID);
                    command.Conditions.Add("VEHT_ID", VEHT_ID);
                    command.Execute(trans);

                    SORT_ID++;
                }
                // Commits deletions, inserts and renumbering together, so a failure in any pass
                // leaves the table unchanged.
                trans.Commit();
                #endregion
            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Obter lista de Funções do Operador.
        /// </summary>
        /// <returns></returns>
        public Interface.IObject[] GetValidatorFunctions()
        {
            // Lists every function with status 'A' as VF_ID and VF_DESC pairs, built through the
            // CrossReferenceList type.
            return Base.Object.List(typeof(CrossReferenceList), "SELECT VF_ID,VF_DESC FROM VALIDATORFUNCTIONS WHERE VF_STATUS = 'A'");

        }

        public Interface.IObject[] GetBoundValidatorFunctions(decimal pTP_ID, decimal pPRST_ID, decimal pVS_ID, decimal pVEHT_ID)
        {
            // Returns the functions linked to exactly this four-key group. The decimal keys are
            // concatenated into the SQL text. VF_STATUS is not filtered, so bound functions appear
            // whatever their status.
            return Base.Object.List(typeof(CrossReferenceList), "SELECT PTVF.VF_ID,VF.VF_DESC FROM PERSONNELTYPESXVALIDATORFCTS PTVF JOIN VALIDATORFUNCTIONS VF ON PTVF.VF_ID = VF.VF_ID WHERE PTVF.TP_ID = " + pTP_ID + " AND PTVF.PRST_ID = " + pPRST_ID + " AND PTVF.VS_ID = " + pVS_ID + " AND PTVF.VEHT_ID = " + pVEHT_ID);
        }

        /// <summary>
        /// Copies all links from the origin TP_ID to the destination inside one transaction. The
        /// destination's existing links are optionally cleared first.
        /// </summary>
        public void CopyFunctions(int pTransportProviderId_Orig, int pTransportProviderId_Dest,
                                  bool pClearTargetCompany)
        {
            Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());

            string __SQLQuery = string.Empty;

            try
            {

                #region CÓPIA DOS ESTADOS DA FUNCAO

                // Limpa a tabela pro tp destino caso seja informado no form
                if (pClearTargetCompany)
                {

                    // Removes every link of the destination TP_ID, across all personnel types,
                    // states and vehicles. It runs in the same transaction, so it is undone if the
                    // copy fails.
                    __SQLQuery = string.Format(@"DELETE FROM PERSONNELTYPESXVALIDATORFCTS
                                          WHERE TP_ID = {0}", pTransportProviderId_Dest);

                    SqlQuery deletevsFunctions = new SqlQuery(trans, __SQLQuery);

                    deletevsFunctions.ExecuteNonQuery();

                }

                // Copia a tabela pro tp destino caso não exista cadatrado anteriormente com as mesmas keys de primary key do registro atual da tabela

                __SQLQuery = string.Format(@"INSERT INTO PERSONNELTYPESXVALIDATORFCTS
                                                (TP_ID, PRST_ID, VF_ID, VS_ID, VEHT_ID, ACT_CODE, PTVF_SORTORDER)
                                            SELECT {1} AS TP_ID, PRST_ID, VF_ID, VS_ID, VEHT_ID, ACT_CODE, PTVF_SORTORDER
                                            FROM PERSONNELTYPESXVALIDATORFCTS PTVF
                                            WHERE TP_ID = {0}
                                              AND NOT EXISTS(SELECT 1
                                                               FROM PERSONNELTYPESXVALIDATORFCTS PTVFAUX
                                                              WHERE PTVFAUX.TP_ID = {1}
                                                                AND PTVFAUX.PRST_ID = PTVF.PRST_ID
                                                                AND PTVFAUX.VF_ID   = PTVF.VF_ID
                                                                AND PTVFAUX.VS_ID   = PTVF.VS_ID
                                                                AND PTVFAUX.VEHT_ID = PTVF.VEHT_ID)
                                            ORDER BY VEHT_ID, PRST_ID, VF_ID, VS_ID", pTransportProviderId_Orig, pTransportProviderId_Dest);

                // The INSERT built above copies each origin row under the destination TP_ID and
                // keeps its ACT_CODE and sort order. It skips any row whose PRST_ID, VF_ID, VS_ID
                // and VEHT_ID already exist for the destination. Example: if the destination
                // already has PRST 2, VF 7, VS 1, VEHT 3, that origin row is not copied, and the
                // destination keeps its own action code for it. After a clear, nothing is skipped.
                SqlQuery insertFunctions = new SqlQuery(trans, __SQLQuery);

                insertFunctions.ExecuteNonQuery();


                #endregion

                // Commito a alteração para gravar as alterações
                trans.Commit();
            }
            catch (Exception)
            {
                //Faz o rollback na alteração caso haja falha
                trans.Rollback();
                //reliza a propagação da exceção
                throw;
            }
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Id da Empresa.
        /// </summary>
        [PropertyDetails("Empresa", VarType.Decimal, 0),PrimaryKey]
        public decimal TP_ID
        {
            get { return this._TP_ID; }
            set { this._TP_ID = value; }
        }

        /// <summary>
        /// Descrição Empresa.
        /// </summary>
        [PropertyDetails("Descrição", VarType.String, 25)]
        public string TP_DESCSHORT
        {
            // Builds a TransportProviders from TP_ID on every read and returns its TP_DESC.
            // Nothing is cached.
            get
            {
                TransportProviders _transp = new TransportProviders(TP_ID);
                return _transp.TP_DESC;
            }
        }

        /// <summary>
        /// Descrição Operador.
        /// </summary>
        [PropertyDetails("Cargo", VarType.String, 25)]
        public string PRST_DESC
        {
            get
            {
                // Builds a PersonnelTypes from PRST_ID on each read.
                PersonnelTypes _persType = new PersonnelTypes(PRST_ID);
                return _persType.PRST_DESC;
            }
        }

        /// <summary>
        /// Id do Operador.
        /// </summary>
        [PropertyDetails("Cargo ID", VarType.Decimal, 0), PrimaryKey]
        public decimal PRST_ID
        {
            get { return this._PRST_ID; }
            set { this._PRST_ID = value; }
        }

        [PropertyDetails("Função do Validador", VarType.Decimal, 0), PrimaryKey]
        public decimal VF_ID
        {
            get { return this._VF_ID; }
            set { this._VF_ID = value; }
        }

        /// <summary>
        /// Descrição Função do Operador.
        /// </summary>
        [PropertyDetails("Descrição Função do Validador", VarType.String, 35)]
        public string VF_DESC
        {
            get
            {
                // Returns an empty string when the constructed object's VF_ID is 0, and otherwise
                // returns its description.
                ValidatorFunctions _validadorFunction = new ValidatorFunctions(this._VF_ID);
                if (_validadorFunction.VF_ID != 0)
                {
                    return _validadorFunction.VF_DESC;
                }
                else
                {
                    return "";
                }
            }
        }

        public string VS_DESC
        {
            get
            {
                // Looks up the state from _VS_ID on every read. A null short description becomes
                // an empty string.
                ValidatorStates _validadorState = new ValidatorStates(this._VS_ID);
                if (_validadorState.VS_SHORTDESC != null)
                {
                    return _validadorState.VS_SHORTDESC;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Part of the five-column key used by Update and by the ADDValidatorFunctions deletes and
        /// renumbering.
        /// </summary>
        [PropertyDetails("Estado do Validador", VarType.Decimal, 0), PrimaryKey]
        public decimal VS_ID
        {
            get
            {
                return this._VS_ID;
            }
            set { this._VS_ID = value; }
        }

        [PropertyDetails("Veículo", VarType.String, 25)]
        public string VEHT_DESC
        {
            get
            {
                // Looks up the vehicle type on every read. A null description becomes an empty
                // string.
                VehicleTypes _vehicleType = new VehicleTypes(this._VEHT_ID);
                if (_vehicleType.VEHT_DESC != null)
                {
                    return _vehicleType.VEHT_DESC;
                }
                else
                {
                    return "";
                }
            }
        }

        [PropertyDetails("Veículo Id", VarType.Decimal, 0), PrimaryKey]
        public decimal VEHT_ID
        {
            get
            {
                return this._VEHT_ID;
            }
            set { this._VEHT_ID = value; }
        }

        /// <summary>
        /// Stored in the table as a number. ACT_DESC turns it into a label.
        /// </summary>
        [PropertyDetails("Ação", VarType.Decimal, 0)]
        public decimal ACT_CODE
        {
            get { return this._ACT_CODE; }
            set { this._ACT_CODE = value; }
        }

        public string ACT_DESC
        {
            get
            {
                // Derives the label from _ACT_CODE each time. Example: code 1 gives "Forçado", and
                // codes 2, 3 or 5 all give "Biometrico". This matches the CASE in
                // CONST_Grid_ValidatorFunctionsXPersonnelTypes.
                if (_ACT_CODE == 0)
                {
                    _ACT_DESC = "Normal";
                }
                else if (_ACT_CODE == 1)
                {
                    _ACT_DESC = "Forçado";
                }
                else if (_ACT_CODE == 4)
                {
                    _ACT_DESC = "Prestador";
                }
                else 
                {
                    _ACT_DESC = "Biometrico";
                }

                return _ACT_DESC;
            }
            // The stored value is replaced at the next read of the getter, so setting this never
            // changes what ACT_DESC returns.
            set { this._ACT_DESC = value; }
        }

        /// <summary>
        /// Ordenação.
        /// </summary>
        [PropertyDetails("Ordenação", VarType.Decimal, 0)]
        public decimal PTVF_SORTORDER
        {
            // Position of this function within its four-key group. ADDValidatorFunctions assigns
            // it, and Update can change it.
            get { return this._PTVF_SORTORDER; }
            set { this._PTVF_SORTORDER = value; }
        }

        #endregion

    }
}
