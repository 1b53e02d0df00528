/*
 * Maps one STUDENTTYPES row to an object and reads, inserts and updates it through the
 * Framework.DataBase command classes. Loading by id picks an Oracle or a non-Oracle query, and
 * both return APP_ID as one composite number: the issuer padded to three digits followed by the
 * application padded to five. The in-memory _APP_ID can therefore hold either that composite or a
 * plain application id, with -1 meaning none. The ISS_ID setter, Add and Update split a composite
 * back into issuer and application before writing, and parts equal to zero are written as null.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using System.ComponentModel;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>    
    /// Table: STUDENTTYPES    
    /// Primary Key: STUTP_ID
    /// </summary>
    [Serializable()]
    [ClassDetails("Tipos de Estudantes")]
    public sealed class StudentTypes : Base.Object
    {
        #region Constants

        /// <summary>
        /// Returns only active ('A') types as id and description pairs, ordered by description.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT STUTP_ID, STUTP_DESC 
                                       FROM STUDENTTYPES 
                                       WHERE STUTP_STATUS = 'A' 
                                       ORDER BY STUTP_DESC";


        #endregion
        #region Atributes
        private decimal _STUTP_ID;
        private string _STUTP_DESC;
        private string _STUTP_REGUSER;
        private string _STUTP_STATUS;
        /// <summary>
        /// Holds -1 when the issuer was loaded as DBNull.
        /// </summary>
        private decimal _ISS_ID;
        /// <summary>
        /// Holds either the composite issuer-plus-application number built by the load queries or a
        /// plain application id; -1 means none.
        /// </summary>
        private decimal _APP_ID;
        private DateTime _STUTP_REGDATE;
        #endregion

        #region Query Constructor

        /// <summary>
        /// Builds the composite with lpad and concatenation. For example, ISS_ID 12 and APP_ID 345
        /// give '012' || '00345' = '01200345', which casts to 1200345; the issuer's leading zero is
        /// lost and seven digits remain, so the ISS_ID setter tests for length 7. &gt;&gt;STUTP_ID
        /// is bound through Fields.Add.
        /// </summary>
        private const string ORACLE_QUERYCONSTRUCTOR = @"
            SELECT STUTP_ID, STUTP_DESC, STUTP_STATUS, STUTP_REGDATE, STUTP_REGUSER,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID FROM STUDENTTYPES WHERE STUTP_ID = >>STUTP_ID order by ISS_ID,APP_ID";

        /// <summary>
        /// Builds the same composite as the Oracle query, using Replicate and LEN for the zero
        /// padding.
        /// </summary>
        private const string SQL_QUERYCONSTRUCTOR = @"
            SELECT STUTP_ID, STUTP_DESC, STUTP_STATUS, STUTP_REGDATE, STUTP_REGUSER,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID FROM STUDENTTYPES WHERE STUTP_ID = >>STUTP_ID order by ISS_ID,APP_ID";

        #endregion
        #region Methods

        /// <summary>
        /// Sets only the id and description; the other fields keep their defaults, and no row is
        /// built.
        /// </summary>
        public StudentTypes(decimal pSTUTP_ID, string pSTUTP_DESC)
        {
            _STUTP_ID = pSTUTP_ID;
            _STUTP_DESC = pSTUTP_DESC;
        }

        /// <summary>
        /// Passes null for issuer and application. null is not DBNull.Value, so Build runs
        /// Convert.ToDecimal on them, which gives 0 rather than the -1 sentinel.
        /// </summary>
        public StudentTypes(decimal pStutp_id, string pStutp_desc, string pStutp_status, DateTime pStutp_regdate, string pStutp_reguser)
        {
            Build(pStutp_id, pStutp_desc, pStutp_status, pStutp_regdate, pStutp_reguser, null, null);
        }

        public StudentTypes(decimal stutp_id, string stutp_desc, string stutp_status, DateTime stutp_regdate, string stutp_reguser, object iss_id, object app_id)
        {
            Build(stutp_id, stutp_desc, stutp_status, stutp_regdate, stutp_reguser, iss_id, app_id);
        }

        public StudentTypes(decimal pSTUTP_ID)
        {
            // Uses the Oracle text when the database type is Oracle and the other query for any
            // other type, then binds the key to the >>STUTP_ID placeholder.
            Framework.DataBase.SelectCommand oCommand = DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle ? new Framework.DataBase.SelectCommand(ORACLE_QUERYCONSTRUCTOR) : new  Framework.DataBase.SelectCommand(SQL_QUERYCONSTRUCTOR);
           
            oCommand.Fields.Add("STUTP_ID", pSTUTP_ID);

            DataRow drwGeneric = oCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // The fields are filled from the returned row by ReflectRow, not by Build.
            ReflectRow(drwGeneric);
        }

        public void Build(decimal pStutp_id, string pStutp_desc, string pStutp_status, DateTime pStutp_regdate, string pStutp_reguser, object pIss_id, object pApp_id)
        {
            _STUTP_ID = pStutp_id;
            _STUTP_DESC = pStutp_desc;
            _STUTP_STATUS = pStutp_status;
            _STUTP_REGUSER = pStutp_reguser;
            _STUTP_REGDATE = pStutp_regdate;
            // DBNull becomes the -1 sentinel, which the APP_ID getter reports as 0; any other
            // value must be convertible to decimal or this throws.
            _APP_ID = pApp_id != DBNull.Value ? Convert.ToDecimal(pApp_id) : -1;
            _ISS_ID = pIss_id != DBNull.Value ? Convert.ToDecimal(pIss_id) : -1;

            // Only five values go to BuildRow; issuer and application are not in the row.
            BuildRow(Row, new object[] { pStutp_id, pStutp_desc, pStutp_status, pStutp_regdate, pStutp_reguser });
        }
        #endregion

        #region Overrides Methods
        public StudentTypes()
        {
        }
        #endregion

        #region Properties
        [Required]
        [PrimaryKey]
        [Attributes.ReadOnly]
        [PropertyDetails("Id", VarType.Decimal, 10)]
        [Hidden(false, false, true)]
        public decimal STUTP_ID
        {
            get
            {
                return _STUTP_ID;
            }
            set
            {
                _STUTP_ID = value;
            }
        }
        [Required]
        [PropertyDetails("Descrição", VarType.String, 30)]
        public string STUTP_DESC
        {
            get
            {
                return _STUTP_DESC;
            }
            set
            {
                _STUTP_DESC = value;
            }
        }

        [PropertyDetails("Emissor", VarType.Decimal, -1)]
        [HiddenDataGrid(true)]
        [Hidden(true, true, true)]
        public decimal ISS_ID
        {
            get
            {
                return _ISS_ID;
            }
            set
            {

                // When _APP_ID's text has seven or more characters, it is treated as a composite
                // and the assigned value is ignored. The issuer becomes the first three characters
                // of PadLeftAppID's result; for the text 01200345 that is 012, which is 12.
                if (_APP_ID.ToString().Length == 7)
                {
                    _ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));

                }
                else if (_APP_ID.ToString().Length > 7)
                {
                    _ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));

                }
                else
                {
                    
                    // Shorter values, including the sentinels -1 and 0, let the assigned value
                    // through.
                    _ISS_ID = value;
                }

            }
        }

        [PropertyDetails("Aplicação", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG", true, "Selecione")]
        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
        public decimal APP_ID
        {
            get
            {
                // Hides the -1 sentinel as 0. Add and Update therefore test _APP_ID directly to
                // tell the two apart.
                if (_APP_ID == -1)
                {
                    return 0;
                }
                return _APP_ID;
            }
            set
            {
                _APP_ID = value;
            }
        }




        [Required]
        [PropertyDetails("Status", VarType.String, 10, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string STUTP_STATUS
        {
            get
            {
                return _STUTP_STATUS;
            }
            set
            {
                _STUTP_STATUS = value;
            }
        }

        [DefaultValue("REGUSER")]
        [Required]
        [PropertyDetails("Usuário Registro", VarType.String, 10)]
        [Hidden(false, true, true)]
        public string STUTP_REGUSER
        {
            get
            {
                return _STUTP_REGUSER;
            }
            set
            {
                _STUTP_REGUSER = value;
            }
        }
        [Required]
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, 10, InterfaceType.Date)]
        [Hidden(false, true, true)]
        public DateTime STUTP_REGDATE
        {
            get
            {
                return _STUTP_REGDATE;
            }
            set
            {
                _STUTP_REGDATE = value;
            }
        }


        #endregion
        #region Add Method
        /// <summary>
        /// Inserts record in database
        /// </summary>
        public void Add()
        {
            try
            {
                // Any value other than the sentinels is split, whatever its length. Substring(3,
                // 5) needs at least eight characters from PadLeftAppID; a shorter result throws,
                // and the throw is wrapped below.
                if (_APP_ID.ToString() != "-1" && _APP_ID.ToString() != "0")
                {
                    // Computed before either property is assigned, while _APP_ID still holds the
                    // composite. For 01200345 this gives 345.
                    var lApp_id = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                    // While _APP_ID still holds a composite, the setter re-derives the same issuer
                    // from it. For a shorter id, the value computed here is kept.
                    ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                    APP_ID = lApp_id;
                }
                else
                {
                    // Clears both parts so they are stored as null below; the ISS_ID setter
                    // accepts 0 because the sentinel's text is short.
                    ISS_ID = 0;
                    APP_ID = 0;
                }
                // Overwrites any id already set with the next key from Max.NextValue for this
                // table and column.
                STUTP_ID = Max.NextValue("STUDENTTYPES", "STUTP_ID");
                Framework.DataBase.InsertCommand oCommand = new Framework.DataBase.InsertCommand("STUDENTTYPES");
                oCommand.Fields.Add("STUTP_ID", STUTP_ID);
                oCommand.Fields.Add("STUTP_DESC", STUTP_DESC);
                oCommand.Fields.Add("STUTP_STATUS", STUTP_STATUS);
                oCommand.Fields.Add("STUTP_REGDATE", STUTP_REGDATE);
                oCommand.Fields.Add("STUTP_REGUSER", STUTP_REGUSER);
                // A zero issuer or application is written as a database null rather than 0.
                oCommand.Fields.Add("ISS_ID", ISS_ID.ToString() == "0" ? null : (object) ISS_ID);
                oCommand.Fields.Add("APP_ID", APP_ID.ToString() == "0" ? null : (object) APP_ID);
                oCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Wraps every failure, including a bad split above, keeping the original as the
                // inner exception.
                throw new Exception("Erro ao inserir um tipo de estudante", ex);
            }
        }
        #endregion
        #region Update Method
        /// <summary>
        /// Updates record in database
        /// </summary>
        public void Update()
        {
            try
            {
                // Only values longer than five characters are split. The sentinels -1 and 0 are
                // cleared. Values of one to five characters are kept as a plain application id,
                // and ISS_ID is left unchanged.
                if (_APP_ID.ToString().Length > 5)
                {
                    var lApp_id = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                    ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
                    APP_ID = lApp_id;
                }
                else if (_APP_ID.ToString() == "-1" || _APP_ID.ToString() == "0")
                {
                    ISS_ID = 0;
                    APP_ID = 0;
                }
                Framework.DataBase.UpdateCommand oCommand = new Framework.DataBase.UpdateCommand("STUDENTTYPES");
                oCommand.Fields.Add("STUTP_DESC", STUTP_DESC);
                oCommand.Fields.Add("STUTP_STATUS", STUTP_STATUS);
                oCommand.Fields.Add("STUTP_REGDATE", STUTP_REGDATE);
                oCommand.Fields.Add("STUTP_REGUSER", STUTP_REGUSER);
                oCommand.Fields.Add("ISS_ID", ISS_ID.ToString() == "0" ? null : (object) ISS_ID);
                oCommand.Fields.Add("APP_ID", APP_ID.ToString() == "0" ? null : (object) APP_ID);
                // STUTP_ID is not among the updated fields, so the key never changes; it is bound
                // only to the <<STUTP_ID condition.
                oCommand.Condition = "WHERE STUTP_ID = <<STUTP_ID";
                oCommand.Conditions.Add("STUTP_ID", STUTP_ID);
                oCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um tipo de estudante", ex);
            }
        }
        #endregion
    }

}
