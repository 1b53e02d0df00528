/*
 * Loads, builds and saves rows of GPSBARRIERSXLINEDETAILS, each tying a line (LD_ID) and direction
 * (LDR_ID) to a numbered section with an optional starting barrier, a fence type, descriptions,
 * status and a penalty value. Objects are filled either from the database, through the two query
 * constructors and the inherited ReflectRow, or in memory through Build. Add and Update both check
 * the section against the line's LD_SECTIONSQTY in LINEDETAILS before they write anything. Update
 * also gives this row's stored section to the first row it finds on the same line that already
 * holds the new section.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.IO;
using CYREVIA.Framework.Math;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;

namespace CYREVIA.Mercury.Library.Class{
    /// <summary>
    /// Each property matches a database column of the same name. Add, Update and both constructor
    /// queries list the columns one by one, so a new column has to be added to each of them.
    /// </summary>
    [Serializable()]
    [SecuritySysMenu(95)]
    [ClassDetails("Configuração para Seções GPS")]
    public sealed class GpsBarriersXLineDetails:Base.Object
    {
        #region Construtor
#region "Queries"
        /// <summary>
        /// Rows are ordered by direction, then section, then fence type. In that order 'I' ranks
        /// first, 'P' second, and 'F' or any other code last.
        /// </summary>
        private const string gConstructorQuery = @"SELECT GBLD_ID,GB_ID_FROM,GBLD_EFENCETYPE,LD_ID,LDR_ID,GBLD_SECTION,GBLD_LONGDESC,GBLD_SHORTDESC,GBLD_STATUS,GBLD_PENALTYVALUE,GBLD_REGDATE,GBLD_REGUSER 
                                                     FROM GPSBARRIERSXLINEDETAILS 
                                                    WHERE GBLD_ID = >>GBLD_ID AND LD_ID = >>LD_ID 
                                                    ORDER BY LDR_ID, 
                                                          GBLD_SECTION,
                                                          CASE WHEN GBLD_EFENCETYPE ='I' THEN 0
                                                               WHEN GBLD_EFENCETYPE ='P' THEN 2
                                                               WHEN GBLD_EFENCETYPE ='F' THEN 9 
                                                                 ELSE 9 END ";
#endregion
        /// <summary>
        /// Loads the record that matches both keys and hands the returned row to the inherited
        /// ReflectRow.
        /// </summary>
        public GpsBarriersXLineDetails(decimal pGBLD_ID,decimal pLD_ID)
        {
            SelectCommand lCMD = new SelectCommand(gConstructorQuery);
            lCMD.Fields.Add("GBLD_ID", pGBLD_ID);
            lCMD.Fields.Add("LD_ID", pLD_ID);
            DataRow lRow = lCMD.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(lRow);
        }

        /// <summary>
        /// Uses the same columns and ordering as the two-key query but filters only by line, so a
        /// line with several sections yields several rows in direction and section order.
        /// </summary>
        private const string gConstructorQuery2 = @"SELECT GBLD_ID,GB_ID_FROM,GBLD_EFENCETYPE,LD_ID,LDR_ID,GBLD_SECTION,GBLD_LONGDESC,GBLD_SHORTDESC,GBLD_STATUS,GBLD_PENALTYVALUE,GBLD_REGDATE,GBLD_REGUSER 
                                                      FROM GPSBARRIERSXLINEDETAILS 
                                                     WHERE LD_ID = >>LD_ID 
                                                  ORDER BY LDR_ID, 
                                                                    GBLD_SECTION,
                                                                    CASE WHEN GBLD_EFENCETYPE ='I' THEN 0
                                                                         WHEN GBLD_EFENCETYPE ='P' THEN 2
                                                                         WHEN GBLD_EFENCETYPE ='F' THEN 9 
                                                                         ELSE 9 END";
        /// <summary>
        /// Loads by line alone. ReflectRow receives the single DataRow that ReturnDataRow yields
        /// from the ordered result of gConstructorQuery2.
        /// </summary>
        public GpsBarriersXLineDetails(decimal pLD_ID)
        {
            SelectCommand lCMD = new SelectCommand(gConstructorQuery2);
            lCMD.Fields.Add("LD_ID", pLD_ID);
            DataRow lRow = lCMD.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(lRow);
        }


        /// <summary>
        /// Passes every value straight to Build. The decimal direction and the string short
        /// description arrive there typed as object, so a null short description ends up as an
        /// empty string.
        /// </summary>
        public GpsBarriersXLineDetails(decimal pGbld_id,decimal pGb_Id_From,string pGbld_EefenceType,decimal pLd_id,decimal pLdr_id,decimal pGbld_section,string pGbld_longdesc,string pGbld_shortdesc,string pGbld_status,decimal pGbld_penaltyvalue,DateTime pGbld_regdate,string pGbld_reguser)
        {
            Build(pGbld_id,pGb_Id_From,pGbld_EefenceType,pLd_id,pLdr_id,pGbld_section,pGbld_longdesc,pGbld_shortdesc,pGbld_status,pGbld_penaltyvalue,pGbld_regdate,pGbld_reguser);
        }
        
        /// <summary>
        /// Sets only the key and the long description, and every other property keeps its default
        /// (0, null or DateTime.MinValue). Calling Add on such an object throws at the section
        /// check because GBLD_SECTION is 0.
        /// </summary>
        public GpsBarriersXLineDetails(decimal pGbld_id,string pGbld_longdesc)
        {
            _GBLD_ID=pGbld_id;
            _GBLD_LONGDESC=pGbld_longdesc;
        }

        public GpsBarriersXLineDetails()
        {
        }
        #endregion

        #region Build
        /// <summary>
        /// Assigns the properties, normalising the direction and short description, then passes the
        /// original parameters to the inherited BuildRow along with the base Row. BuildRow gets the
        /// raw values, not the normalised ones. pLdr_id and pGbld_shortdesc are typed object, so a
        /// value read from a DataRow, DBNull included, can be passed without a cast.
        /// </summary>
        public void Build(decimal pGbld_id,decimal pGb_Id_From,string pEfenceType,decimal pLd_id,object pLdr_id,decimal pGbld_section,string pGbld_longdesc,object pGbld_shortdesc,string pGbld_status,decimal pGbld_penaltyvalue,DateTime pGbld_regdate,string pGbld_reguser)
        {
            GBLD_ID = pGbld_id;
            GB_ID_FROM = pGb_Id_From;
            _GBLD_EFENCETYPE = pEfenceType;
            LD_ID = pLd_id;
            // LDR_ID is set to 0 when pLdr_id is null or a database null.
            LDR_ID = (pLdr_id == null || pLdr_id == DBNull.Value) ? 0 : Convert.ToDecimal(pLdr_id);
            GBLD_SECTION = pGbld_section;
            GBLD_LONGDESC = pGbld_longdesc;
            // A null short description is stored as an empty string. DBNull.Value is not null
            // here, so it goes through ToString, which also gives an empty string.
            GBLD_SHORTDESC = (pGbld_shortdesc == null)?"":pGbld_shortdesc.ToString();
            GBLD_STATUS = pGbld_status;
            GBLD_PENALTYVALUE = pGbld_penaltyvalue;
            GBLD_REGDATE = pGbld_regdate;
            GBLD_REGUSER = pGbld_reguser;
            BuildRow(Row, pGbld_id,pGb_Id_From,pEfenceType,pLd_id,pLdr_id,pGbld_section,pGbld_longdesc,pGbld_shortdesc,pGbld_status,pGbld_penaltyvalue,pGbld_regdate,pGbld_reguser);
        }
        #endregion

        #region add
        /// <summary>
        /// Validates the section against the line's limit, then inserts a new row under a freshly
        /// generated GBLD_ID, replacing any ID the object carried.
        /// </summary>
        public void Add()
        {
            string lTipsScript = "";
            decimal lLdSection = 0;

            // Oracle needs NVL and other databases ISNULL. Either way, a NULL LD_SECTIONSQTY reads
            // as 0.
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                lTipsScript = @"SELECT NVL(LD_SECTIONSQTY, 0) FROM LINEDETAILS WHERE LD_ID = >>LD_ID";
            else
                lTipsScript = @"SELECT ISNULL(LD_SECTIONSQTY, 0) FROM LINEDETAILS WHERE LD_ID = >>LD_ID";

            SelectCommand lCMD1 = new SelectCommand(lTipsScript);
            lCMD1.Fields.Add("LD_ID", this.LD_ID);
            DataTable lDT = lCMD1.ReturnData(DataBase.Instance.CreateDatabase());

            // If the line has no LINEDETAILS row, lLdSection stays 0 and no upper limit applies.
            if (lDT.Rows.Count > 0)
            {
                lLdSection = Convert.ToDecimal(lDT.Rows[0][0]);
            }

            // A limit of 0 means there is no maximum. Example: with LD_SECTIONSQTY 5, section 6
            // throws and section 5 passes; with 0, any positive section passes.
            if (lLdSection > 0)
            {
                if (this.GBLD_SECTION > lLdSection)
                {
                    throw new Exception("Valor de Seção maior que o definido. Seção Máxima: " + Convert.ToString(lLdSection));
                }
            }

            // This runs after the upper-limit check and applies whatever the limit is: a section
            // of 0 or below always throws.
            if (this.GBLD_SECTION <= 0)
            {
                throw new Exception("Valor de Seção inválido ");
            }

            lCMD1.ClearFields_And_Conditions();

            try
            {
                // The key comes from DataBase.Max.NextValue for this table and column and
                // overwrites GBLD_ID on the object, so the caller can read the new key afterwards.
                GBLD_ID = DataBase.Max.NextValue("GPSBARRIERSXLINEDETAILS","GBLD_ID");
                InsertCommand lCMD = new InsertCommand("GPSBARRIERSXLINEDETAILS");
                lCMD.Fields.Add("GBLD_ID",GBLD_ID);
                lCMD.Fields.Add("LD_ID",LD_ID);
                // A starting barrier of 0 or less is written as NULL, so 0 acts as no barrier.
                if (this.GB_ID_FROM > 0)
                    lCMD.Fields.Add("GB_ID_FROM", GB_ID_FROM);
                else
                    lCMD.Fields.Add("GB_ID_FROM", DBNull.Value);

                // An empty fence type is written as NULL rather than as an empty string.
                if (this.GBLD_EFENCETYPE != string.Empty)
                    lCMD.Fields.Add("GBLD_EFENCETYPE", GBLD_EFENCETYPE);
                else
                    lCMD.Fields.Add("GBLD_EFENCETYPE", DBNull.Value);

                lCMD.Fields.Add("LDR_ID",LDR_ID);
                lCMD.Fields.Add("GBLD_SECTION",GBLD_SECTION);
                lCMD.Fields.Add("GBLD_LONGDESC",GBLD_LONGDESC);
                lCMD.Fields.Add("GBLD_SHORTDESC",GBLD_SHORTDESC);
                lCMD.Fields.Add("GBLD_STATUS",GBLD_STATUS);
                lCMD.Fields.Add("GBLD_PENALTYVALUE",GBLD_PENALTYVALUE);
                lCMD.Fields.Add("GBLD_REGDATE",GBLD_REGDATE);
                lCMD.Fields.Add("GBLD_REGUSER",GBLD_REGUSER);
                lCMD.Execute(DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao atualizar",ex);
            }
        }
        #endregion

        #region update
        /// <summary>
        /// Runs the same section checks as Add, then trades sections with a conflicting row on the
        /// same line, then writes every column of this row, located by GBLD_ID.
        /// </summary>
        public void Update()
        {
            string lTipsScript = "";
            decimal lLdSection = 0;

            if(DataBase.Instance.CreateDatabase().DataBaseType==DataBaseType.Oracle)
                lTipsScript = @"SELECT NVL(LD_SECTIONSQTY, 0) FROM LINEDETAILS WHERE LD_ID = >>LD_ID";
            else
                lTipsScript = @"SELECT ISNULL(LD_SECTIONSQTY, 0) FROM LINEDETAILS WHERE LD_ID = >>LD_ID";

            SelectCommand lCMD1 = new SelectCommand(lTipsScript);
            lCMD1.Fields.Add("LD_ID", this.LD_ID);
            DataTable lDT = lCMD1.ReturnData(DataBase.Instance.CreateDatabase());

            if (lDT.Rows.Count > 0)
            {
                lLdSection = Convert.ToDecimal(lDT.Rows[0][0]);
            }

            if (lLdSection > 0)
            {
                if (this.GBLD_SECTION > lLdSection)
                {
                    throw new Exception("Valor de Seção maior que o definido. Seção Máxima: " + Convert.ToString(lLdSection));
                }
            }

            if (this.GBLD_SECTION <= 0)
            {
                throw new Exception("Valor de Seção inválido ");
            }

            lCMD1.ClearFields_And_Conditions();

            try
            {
                // Looks for rows on the same line that already hold the requested section.
                SelectCommand lCMD2 =new SelectCommand("SELECT LD_ID ,GBLD_ID ,GBLD_SECTION FROM GPSBARRIERSXLINEDETAILS WHERE GBLD_SECTION = >>GBLD_SECTION AND LD_ID = >>LD_ID");
                 lCMD2.Fields.Add("GBLD_SECTION", GBLD_SECTION);
                 lCMD2.Fields.Add("LD_ID", LD_ID);
                 UpdateCommand lCMD;

                DataTable lDT1 = lCMD2.ReturnData(DataBase.Instance.CreateDatabase());
                // Only the first conflicting row is handled, and it receives the section this
                // record currently has in the database, so the two trade places. Example: this row
                // stores 2 and is set to 4 while another row holds 4; that row moves to 2, then
                // this row is written with 4. If the conflict is this row itself, it is rewritten
                // with its own stored section and nothing changes.
                if (lDT1.Rows.Count > 0)
                {
                    DataRow lConflictRow = lDT1.Rows[0];
                    lCMD2 = new SelectCommand("Select LD_ID ,GBLD_ID ,GBLD_SECTION from GPSBARRIERSXLINEDETAILS WHERE LD_ID = >>LD_ID AND GBLD_ID = >>GBLD_ID");
                    lCMD2.Fields.Add("LD_ID", LD_ID);
                    lCMD2.Fields.Add("GBLD_ID", GBLD_ID);

                    // Reads this record's stored section by LD_ID and GBLD_ID. The record must
                    // already exist on this line for Rows[0] to be present.
                    lDT1 = lCMD2.ReturnData(DataBase.Instance.CreateDatabase());

                    decimal ldTemp = Convert.ToDecimal(lDT1.Rows[0]["GBLD_SECTION"]);

                    lCMD = new UpdateCommand("GPSBARRIERSXLINEDETAILS");
                    lCMD.Fields.Add("GBLD_SECTION", ldTemp);
                    lCMD.Condition = "LD_ID = <<LD_ID AND GBLD_ID = <<GBLD_ID";
                    lCMD.Conditions.Add("LD_ID", lConflictRow["LD_ID"]);
                    lCMD.Conditions.Add("GBLD_ID", lConflictRow["GBLD_ID"]);
                    lCMD.Execute(DataBase.Instance.CreateDatabase());

                }

                // Writes every column except the key. LD_ID is among the fields written, so the
                // row can move to another line, while the condition matches on GBLD_ID alone.
                lCMD = new UpdateCommand("GPSBARRIERSXLINEDETAILS");
                lCMD.Fields.Add("LD_ID",LD_ID);
                if (this.GB_ID_FROM > 0)
                    lCMD.Fields.Add("GB_ID_FROM", GB_ID_FROM);
                else
                    lCMD.Fields.Add("GB_ID_FROM", DBNull.Value);

                if (this.GBLD_EFENCETYPE != string.Empty)
                    lCMD.Fields.Add("GBLD_EFENCETYPE", GBLD_EFENCETYPE);
                else
                    lCMD.Fields.Add("GBLD_EFENCETYPE", DBNull.Value);

                lCMD.Fields.Add("LDR_ID",LDR_ID);
                lCMD.Fields.Add("GBLD_SECTION",GBLD_SECTION);
                lCMD.Fields.Add("GBLD_LONGDESC",GBLD_LONGDESC);
                lCMD.Fields.Add("GBLD_SHORTDESC",GBLD_SHORTDESC);
                lCMD.Fields.Add("GBLD_STATUS",GBLD_STATUS);
                lCMD.Fields.Add("GBLD_PENALTYVALUE",GBLD_PENALTYVALUE);
                lCMD.Fields.Add("GBLD_REGDATE",GBLD_REGDATE);
                lCMD.Fields.Add("GBLD_REGUSER",GBLD_REGUSER);
                lCMD.Condition = "GBLD_ID = <<GBLD_ID";
                lCMD.Conditions.Add("GBLD_ID",GBLD_ID);
                lCMD.Execute(DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao inserir",ex);
            }
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Primary key together with LD_ID. Add replaces it with the next generated value, and
        /// Update uses it alone to find the row.
        /// </summary>
        [PropertyDetails("Id",VarType.Decimal,-1)]
        [Hidden(false,false,true)]
        [ReadOnly()]
        [PrimaryKey()]
        [HiddenDataGrid(true)]
        public decimal GBLD_ID
        {
            get{return _GBLD_ID;}
            set{_GBLD_ID=value;}
        }

        private decimal _GBLD_ID;

        /// <summary>
        /// Add and Update save zero or a negative value as NULL.
        /// </summary>
        [PropertyDetails("Barreira inicial", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.GpsBarriersCollection", "GB_LONGDESC", "GB_ID", true, "Selecione")]

        public decimal GB_ID_FROM
        {
            get { return _GB_ID_FROM; }
            set { _GB_ID_FROM = value; }
        }

        private decimal _GB_ID_FROM;

        /// <summary>
        /// This code drives the constructor queries' ordering: 'I' first, 'P' next, 'F' and any
        /// other code last. Add and Update save an empty value as NULL.
        /// </summary>
        [PropertyDetails("Tipo de Barreira", VarType.String, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.GpsBarriersEfenceTypesCollection", "DESC", "CODE")]
        [Required()]
        public string GBLD_EFENCETYPE
        {
            get { return _GBLD_EFENCETYPE; }
            set { _GBLD_EFENCETYPE = value; }
        }

        private string _GBLD_EFENCETYPE;
                
        /// <summary>
        /// Second key. The section limit is read from LINEDETAILS by this ID, and Update looks for
        /// section conflicts only within this line.
        /// </summary>
        [PropertyDetails("Linhas",VarType.Decimal,-1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.LineDetailsCollection","LD_DESC","LD_ID")]
        [Hidden(false,false,true)]
        [PrimaryKey()]
        [DefaultValue("PARENT")]
        public decimal LD_ID
        {
            get{return _LD_ID;}
            set{_LD_ID=value;}
        }
        
        private decimal _LD_ID;
        
        /// <summary>
        /// Must be above 0 and, when the line's LD_SECTIONSQTY is positive, no greater than it.
        /// Update swaps it with a row on the same line that already uses it.
        /// </summary>
        [PropertyDetails("Seção",VarType.Decimal,-1)]
        public decimal GBLD_SECTION
        {
            get{return _GBLD_SECTION;}
            set{_GBLD_SECTION=value;}
        }
        
        private decimal _GBLD_SECTION;
        
        /// <summary>
        /// Build sets it to 0 when given null or DBNull, and Add and Update write that 0 as it is.
        /// </summary>
        [PropertyDetails("Sentido",VarType.Decimal,-1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.LineDirectionsCollection","LDR_DESC","LDR_ID")]
        public decimal LDR_ID
        {
            get{return _LDR_ID;}
            set{_LDR_ID=value;}
        }
        
        private decimal _LDR_ID;
        
        [PropertyDetails("Descrição Longa",VarType.String,50)]
        public string GBLD_LONGDESC
        {
            get{return _GBLD_LONGDESC;}
            set{_GBLD_LONGDESC=value;}
        }
        
        private string _GBLD_LONGDESC;
        
        /// <summary>
        /// Build turns a null value into an empty string.
        /// </summary>
        [PropertyDetails("Descrição Curta",VarType.String,20)]
        public string GBLD_SHORTDESC
        {
            get{return _GBLD_SHORTDESC;}
            set{_GBLD_SHORTDESC=value;}
        }
        
        private string _GBLD_SHORTDESC;


        [PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
        public string GBLD_STATUS
        {
            get{return _GBLD_STATUS;}
            set{_GBLD_STATUS=value;}
        }
        
        private string _GBLD_STATUS;
        
        [PropertyDetails("Valor - Penalidade",VarType.Currency,-1)]
        public decimal GBLD_PENALTYVALUE
        {
            get{return _GBLD_PENALTYVALUE;}
            set{_GBLD_PENALTYVALUE=value;}
        }
        
        private decimal _GBLD_PENALTYVALUE;
        
        [PropertyDetails("Data Registro",VarType.DateTime,-1,InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime GBLD_REGDATE
        {
            get{return _GBLD_REGDATE;}
            set{_GBLD_REGDATE=value;}
        }
        
        private DateTime _GBLD_REGDATE;
        
        [PropertyDetails("Usuário",VarType.String,20)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string GBLD_REGUSER
        {
            get{return _GBLD_REGUSER;}
            set{_GBLD_REGUSER=value;}
        }
        
        private string _GBLD_REGUSER;
        #endregion
    }
}
