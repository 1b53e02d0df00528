/*
 * Manages GROUPCONDITIONS rows (description, status, registration date and user) and their links
 * to itinerary conditions in GROUPCONDITIONSXITICONDITIONS. A group is loaded by GC_ID through the
 * inherited ReflectRow or filled by Build, then written either by Add, which generates a new
 * GC_ID, or by Update. ADDItineraryCondition applies a collection of link changes inside one
 * transaction. GetItineraryCondition lists every itinerary condition, and
 * GetBoundItineraryCondition lists those already linked to a group.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.IO;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;
using ItemType = CYREVIA.Framework.DataBase.ItemType;


namespace CYREVIA.Mercury.Library.Class{
    /// <summary>
    /// The CrossReference attribute names ADDItineraryCondition, GetItineraryCondition and
    /// GetBoundItineraryCondition as strings, so a rename of any of those methods is not reflected
    /// in the attribute.
    /// </summary>
    [Serializable()]
    [Attributes.CrossReference("Condições de Itinerários", "ADDItineraryCondition", "GetItineraryCondition", "GetBoundItineraryCondition")]
   
    [ClassDetails("Descrição para Grupos de Condições de Itinerários")]
    public sealed class GroupConditions:Base.Object
    {
        #region Select

        public enum SelectType
        {
            Populate_Combo,
        };     

        /// <summary>
        /// Holds the same query text as QUERY_Populate_Combo; this copy is public and that one
        /// private.
        /// </summary>
        public const string CONST_Populate_Combo = @"SELECT GC_ID,GC_DESC
                                                      FROM GROUPCONDITIONS";

        private const string QUERY_Populate_Combo = @"SELECT GC_ID,GC_DESC
                                                      FROM GROUPCONDITIONS";


        #endregion

        #region Construtor
#region "Queries"
        private const string gConstructorQuery = @"SELECT GC_ID,GC_DESC,GC_STATUS,GC_REGDATE,GC_REGUSER FROM GROUPCONDITIONS WHERE GC_ID = >>GC_ID";
#endregion
        /// <summary>
        /// Loads the group by GC_ID and hands the returned row to the inherited ReflectRow.
        /// </summary>
        public GroupConditions(decimal pGC_ID)
        {
            SelectCommand lCMD = new SelectCommand(gConstructorQuery);
            lCMD.Fields.Add("GC_ID",pGC_ID,ItemType.Number);
            DataRow lRow = lCMD.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(lRow);
        }
        
        public GroupConditions(decimal pGc_id,string pGc_desc,string pGc_status,DateTime pGc_regdate,string pGc_reguser)
        {
            Build(pGc_id,pGc_desc,pGc_status,pGc_regdate,pGc_reguser);
        }

        public GroupConditions()
        {
        }
        #endregion

        #region Build
        /// <summary>
        /// Sets the properties, then passes the same values to the inherited BuildRow along with
        /// the base Row.
        /// </summary>
        public void Build(decimal pGc_id,string pGc_desc,string pGc_status,DateTime pGc_regdate,string pGc_reguser)
        {
            GC_ID = pGc_id;
            GC_DESC = pGc_desc;
            GC_STATUS = pGc_status;
            GC_REGDATE = pGc_regdate;
            GC_REGUSER = pGc_reguser;
            BuildRow(Row, pGc_id,pGc_desc,pGc_status,pGc_regdate,pGc_reguser);
        }
        #endregion

        #region add
        public void Add()
        {
            try
            {
                // Overwrites GC_ID with the value from DataBase.Max.NextValue, so any ID set
                // earlier is dropped and the caller can read the new key afterwards.
                GC_ID = DataBase.Max.NextValue("GROUPCONDITIONS","GC_ID");
                InsertCommand lCMD = new InsertCommand("GROUPCONDITIONS");
                lCMD.Fields.Add("GC_ID",GC_ID);
                lCMD.Fields.Add("GC_DESC",GC_DESC);
                lCMD.Fields.Add("GC_STATUS",GC_STATUS);
                lCMD.Fields.Add("GC_REGDATE",GC_REGDATE);
                lCMD.Fields.Add("GC_REGUSER",GC_REGUSER);
                lCMD.Execute(DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao atualizar",ex);
            }
        }
        #endregion

        #region update
        public void Update()
        {
            try
            {
                // Rewrites every column except GC_ID, which only selects the row.
                UpdateCommand lCMD = new UpdateCommand("GROUPCONDITIONS");
                lCMD.Fields.Add("GC_DESC",GC_DESC);
                lCMD.Fields.Add("GC_STATUS",GC_STATUS);
                lCMD.Fields.Add("GC_REGDATE",GC_REGDATE);
                lCMD.Fields.Add("GC_REGUSER",GC_REGUSER);
                lCMD.Condition = " WHERE GC_ID = <<GC_ID";
                lCMD.Conditions.Add("GC_ID",GC_ID);
                lCMD.Execute(DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao inserir",ex);
            }
        }
        #endregion
        /// <summary>
        /// Applies each entry of pColl inside one transaction that commits after the loop. Any
        /// failure rolls back every change made in the batch and rethrows. An empty collection
        /// commits without changes.
        /// </summary>
        public void ADDItineraryCondition(CrossReferenceCollection pColl)
        {            
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                int liFlagCount = 0;
                foreach (CrossReference lCR in pColl)
                {
                    decimal lID = lCR.ID;// intinerario
                    decimal lMasterID = lCR.MASTERID;
                    decimal lSeqNbr =1;
                    // Each entry's registration date and user overwrite this object's GC_REGDATE
                    // and GC_REGUSER, so after the call they hold the last entry's values.
                    GC_REGDATE = lCR.REGDATE;
                    GC_REGUSER = lCR.REGUSER;
                    bool lDelete = lCR.DELETE;
                    if (lDelete == false)
                    {
                        // Only the first kept entry clears its group's existing links, which turns
                        // the kept entries into a replacement list. Example: kept entries for
                        // conditions 3 and 5 under group 7 delete all links of group 7, then
                        // insert 3 and 5 with consecutive sequence numbers. The clear uses that
                        // first entry's MASTERID only.
                        if (liFlagCount == 0)
                        {
                            SqlQuery lSqlQuery = new SqlQuery(lTransaction, "DELETE FROM GROUPCONDITIONSXITICONDITIONS WHERE GC_ID = >>GC_ID");
                            lSqlQuery.AddParameter("GC_ID", lMasterID);
                            lSqlQuery.ExecuteNonQuery();
                        }
                        // Sequence numbers are drawn inside the same transaction, and the initial
                        // value of 1 is always replaced here.
                        lSeqNbr = DataBase.Max.NextValue("GROUPCONDITIONSXITICONDITIONS", "GCITIC_SEQNBR", lTransaction);

                        InsertCommand lInsertCommandD = new InsertCommand("GROUPCONDITIONSXITICONDITIONS");
                        lInsertCommandD.Fields.Add("GC_ID", lMasterID);
                        lInsertCommandD.Fields.Add("ITIC_ID", lID);
                        lInsertCommandD.Fields.Add("GCITIC_SEQNBR", lSeqNbr);
                        lInsertCommandD.Fields.Add("GCITIC_STATUS", "A");//Ativo
                        lInsertCommandD.Fields.Add("GCITIC_REGDATE", GC_REGDATE);
                        lInsertCommandD.Fields.Add("GCITIC_REGUSER", GC_REGUSER);
                        lInsertCommandD.Execute(lTransaction);
                        liFlagCount++;
                    }
                    else //DELETE
                    {
                        // A delete entry removes only the link of its group to this condition.
                        // Any non-deleted entries after it are still inserted, because the flag
                        // was already past zero.
                        SqlQuery lSqlQuery = new SqlQuery(lTransaction, "DELETE FROM GROUPCONDITIONSXITICONDITIONS WHERE GC_ID = >>GC_ID AND ITIC_ID = >>ITIC_ID");
                        lSqlQuery.AddParameter("GC_ID", lMasterID);
                        lSqlQuery.AddParameter("ITIC_ID", lID);
                        lSqlQuery.ExecuteNonQuery();                        

                    }

                }
                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                lTransaction.Rollback();
                throw ex;

            }

        }
        public IObject[] GetItineraryCondition()
        {
           // Returns every itinerary condition's ID and description for the cross-reference list.
           return List(typeof(CrossReferenceList),
                                     "SELECT ITIC_ID,ITIC_DESC FROM itineraryconditions");
        }
        public IObject[] GetBoundItineraryCondition(decimal pGC_ID)
        {
            // Joins the link table to itineraryconditions and keeps the rows whose GC_ID equals
            // pGC_ID, which is appended to the query text.
            return List(typeof(CrossReferenceList), 
                        "SELECT LIPXLIT.ITIC_ID,ITIC.ITIC_DESC FROM groupconditionsxiticonditions LIPXLIT JOIN itineraryconditions ITIC ON LIPXLIT.ITIC_ID = ITIC.ITIC_ID WHERE LIPXLIT.GC_ID=" + pGC_ID);
        }
        #region Properties
        /// <summary>
        /// Primary key. Add replaces it with a generated value, and Update uses it only as the row
        /// filter.
        /// </summary>
        [PropertyDetails("Id",VarType.Decimal,-1)]
        [Hidden(false,false,true)]
        [ReadOnly()]
        [PrimaryKey()]
        public decimal GC_ID
        {
            get{return _GC_ID;}
            set{_GC_ID=value;}
        }
        
        private decimal _GC_ID;
        
        [PropertyDetails("Descrição",VarType.String,50)]
        [Required()]
        public string GC_DESC
        {
            get{return _GC_DESC;}
            set{_GC_DESC=value;}
        }
        
        private string _GC_DESC;

        [PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]        
        public string GC_STATUS
        {
            get{return _GC_STATUS;}
            set{_GC_STATUS=value;}
        }
        
        private string _GC_STATUS;
        
        [PropertyDetails("Data Registro",VarType.DateTime,-1,InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime GC_REGDATE
        {
            get{return _GC_REGDATE;}
            set{_GC_REGDATE=value;}
        }
        
        private DateTime _GC_REGDATE;
        
        [PropertyDetails("Usuário",VarType.String,20)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string GC_REGUSER
        {
            get{return _GC_REGUSER;}
            set{_GC_REGUSER=value;}
        }
        
        private string _GC_REGUSER;
        #endregion
    }
}
