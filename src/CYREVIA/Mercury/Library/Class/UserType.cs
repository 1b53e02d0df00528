/*
 * Maps one row of the USERTYPES table to an object and reads and writes it through the
 * CYREVIA.Framework.DataBase command classes. An instance is either loaded by id in the
 * one-argument constructor, which runs QUERYUSERTYPE and hands the row to Row and ReflectRow, or
 * filled in memory through Build or the shorter constructors. Add draws the next UT_ID and
 * inserts, Update rewrites every other column keyed by UT_ID, and the static List and
 * getUserTypeByUT_ID read active rows only. Age limits are held as decimals where zero stands for
 * a database null, both when Build reads them and when Add and Update write them.
 */
using System;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;
using System.Data;
using Object = System.Object;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Tipo Usuário <UserType> {UT_ID,CTY_ID,UT_TYPE,UT_DESC,UT_STATUS,UT_REGDATE,UT_REGUSER,USRUT_SEQNBR,UT_MINAGEALLOWED,UT_MAXAGEALLOWED}
    /// ***** Alterações *****
    /// 05/09/2012 - Inclusão dos parâmetros <UT_MINAGEALLOWED> e <UT_MAXAGEALLOWED> e comando na QUERYUSERTYPE
    /// </summary>
    [Serializable, ClassDetails("Tipos de Usuários", "UsertypesxApplications")]
    public sealed class UserType : Base.Object
    {
        #region FIELDS

        /// <summary>
        /// Declaração da Query COMBO.
        /// </summary>
        public const string CONST_PopulateCombo =
            "SELECT UT_ID,UT_DESC FROM USERTYPES WHERE UT_STATUS = 'A'";

        /// <summary>
        /// Returns the UT_ID of each active link in USERSXUSERTYPES for the user passed as USR_ID;
        /// the name after &gt;&gt; is the parameter name a caller must supply, as the constructor
        /// does for UT_ID with Fields.Add.
        /// </summary>
        public const string CONST_Get_UT_ID_By_USR_ID =
             "SELECT USERTYPES.UT_ID " +
                                              "FROM USERSXUSERTYPES " +
                                                    "JOIN USERTYPES " +
                                                        "ON USERSXUSERTYPES.UT_ID = USERTYPES.UT_ID " +
                                              "WHERE USR_ID = >>USR_ID AND USRUT_STATUS = 'A'";

        /// <summary>
        /// Same text as QUERY_Get_UserTypes_By_UT_ID and as the inline query in getUserTypeByUT_ID,
        /// so the three must be edited together if they are to stay alike.
        /// </summary>
        public const string CONST_Get_UserTypes_By_UT_ID =
              "SELECT UT_ID,UT_DESC,CTY_ID,UT_TYPE, " +
                                                                "UT_STATUS,UT_MINAGEALLOWED,UT_MAXAGEALLOWED " +
                                                              "FROM USERTYPES " +
                                                              "WHERE UT_STATUS = 'A' " +
                                                                "AND UT_ID = >>UT_ID " +
                                                              "ORDER BY UT_ID";

        /// <summary>
        /// The inner join on CARDTYPES supplies CTY_DESC and drops any user type whose CTY_ID has
        /// no card type; {0} takes extra criteria, and WHERE 1 = 1 lets each of them start with
        /// AND.
        /// </summary>
        public const string CONST_Grid_UserType_New =
            "SELECT A.UT_ID,A.CTY_ID,B.CTY_DESC,A.UT_TYPE,A.UT_DESC,A.UT_STATUS,A.UT_REGDATE,A.UT_REGUSER " +
                                                        "FROM USERTYPES A " +
                                                        "INNER JOIN CARDTYPES B ON B.CTY_ID = A.CTY_ID " +
                                                        "WHERE 1 = 1 " +
                                                        "{0}";

        /// <summary>
        /// The private QUERY_ constants repeat or extend the public CONST_ ones, and each name
        /// after QUERY_ matches one SelectType member.
        /// </summary>
        private const string QUERY_Get_UT_ID_By_USR_ID =
             "SELECT USERTYPES.UT_ID " +
                                              "FROM USERSXUSERTYPES " +
                                                    "JOIN USERTYPES " +
                                                        "ON USERSXUSERTYPES.UT_ID = USERTYPES.UT_ID " +
                                              "WHERE USR_ID = >>USR_ID AND USRUT_STATUS = 'A'";

        /// <summary>
        /// Reads USERTYPES alone, keeps only active rows and orders them by UT_ID.
        /// </summary>
        private const string QUERY_Grid_UserType =
              "SELECT UT_ID,CTY_ID,UT_TYPE,UT_DESC, " +
                                                            "UT_STATUS,UT_REGDATE,UT_REGUSER " +
                                                    "FROM USERTYPES WHERE UT_STATUS = 'A' " +
                                                    "ORDER BY UT_ID";

        /// <summary>
        /// Has no {0} slot and no status filter, so inactive types are returned as well.
        /// </summary>
        private const string QUERY_Grid_UserType_New =
            "SELECT A.UT_ID,A.CTY_ID,B.CTY_DESC,A.UT_TYPE,A.UT_DESC,A.UT_STATUS,A.UT_REGDATE,A.UT_REGUSER " +
                                                        "FROM USERTYPES A " +
                                                        "INNER JOIN CARDTYPES B ON B.CTY_ID = A.CTY_ID " +
                                                        "WHERE 1 = 1";

        private const string QUERY_PopulateCombo =
            "SELECT UT_ID,UT_DESC FROM USERTYPES WHERE UT_STATUS = 'A'";

        private const string QUERY_Get_UserTypes_By_UT_ID =
              "SELECT UT_ID,UT_DESC,CTY_ID,UT_TYPE, " +
                                                                "UT_STATUS,UT_MINAGEALLOWED,UT_MAXAGEALLOWED " +
                                                              "FROM USERTYPES " +
                                                              "WHERE UT_STATUS = 'A' " +
                                                                "AND UT_ID = >>UT_ID " +
                                                              "ORDER BY UT_ID";

        /// <summary>
        /// The only query here that reads the age limits together with the registration columns;
        /// because it filters on UT_STATUS = 'A', an inactive UT_ID matches no row.
        /// </summary>
        private const string QUERYUSERTYPE =
            "SELECT UT_ID,CTY_ID,UT_TYPE,UT_DESC,UT_STATUS,UT_REGDATE,UT_REGUSER,UT_MINAGEALLOWED,UT_MAXAGEALLOWED FROM USERTYPES " +
            "WHERE UT_ID = >>UT_ID and UT_STATUS = 'A'"; 

        /// <summary>
        /// Backing fields for the properties below; the decimals start at 0 and the strings at null
        /// until set.
        /// </summary>
        private decimal  _UT_ID;
        private decimal  _CTY_ID;
        private decimal  _UT_TYPE;
        private string   _UT_DESC;
        private string   _UT_STATUS;
        private DateTime _UT_REGDATE;
        private string   _UT_REGUSER;
        private decimal  _USRUT_SEQNBR;
        private decimal  _UT_MINAGEALLOWED;
        private decimal  _UT_MAXAGEALLOWED;
  
        #endregion
        #region PROPERTYS
        /// <summary>
        /// Propiedade UT_ID.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1), Required,Hidden(false,false,true),PrimaryKey, Attributes.ReadOnly]
        public decimal UT_ID
        {
            get
            {
                return this._UT_ID;
            }
            set
            {
                this._UT_ID = value;
            }
        }

        /// <summary>
        /// The combo box for CTY_ID is filled from CardTypeCollection, showing CTY_DESC and storing
        /// CTY_ID; unlike UT_TYPE it carries no Required attribute.
        /// </summary>
        [PropertyDetails("Tipo de Cartão", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.CardTypeCollection", "CTY_DESC", "CTY_ID")]
        public decimal CTY_ID
        {
            get
            {
                return this._CTY_ID;
            }
            set
            {
                this._CTY_ID = value;
            }
        }

        /// <summary>
        /// The attribute names UserTypeCollection with UT_DESC as display and UT_ID as value, so
        /// UT_TYPE holds the id of a user type; getUserTypeByUT_ID returns this value.
        /// </summary>
        [PropertyDetails("Tipo", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.UserTypeCollection", "UT_DESC", "UT_ID"), Required]
        public decimal UT_TYPE
        {
            get
            {
                return this._UT_TYPE;
            }
            set
            {
                this._UT_TYPE = value;
            }
        }

        [PropertyDetails("Descrição", VarType.String, 15), Required]
        public string UT_DESC
        {
            get
            {
                return this._UT_DESC;
            }
            set
            {
                this._UT_DESC = value;
            }
        }

        /// <summary>
        /// Status codes come from BaseStatusCollection; every query in this class filters on 'A',
        /// so any other code hides the type from List, the combo query and the id lookups.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE"), Required]
        public string UT_STATUS
        {
            get
            {
                return this._UT_STATUS;
            }
            set
            {
                this._UT_STATUS = value;
            }
        }

        /// <summary>
        /// The DefaultValue attribute holds the text "REGDATE" rather than a date; Add and Update
        /// write whatever the property holds.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), DefaultValue("REGDATE"), Hidden(true,true,true)]
        public DateTime UT_REGDATE
        {
            get
            {
                return this._UT_REGDATE;
            }
            set
            {
                this._UT_REGDATE = value;
            }
        }

        [PropertyDetails("Usuário Registro", VarType.String, 20), DefaultValue("REGUSER"), Hidden(true,true,true)]
        public string UT_REGUSER
        {
            get
            {
                return this._UT_REGUSER;
            }
            set
            {
                this._UT_REGUSER = value;
            }
        }

        /// <summary>
        /// Carries no attributes, and in this class only the four-argument constructor sets it;
        /// Build, Add and Update do not use it.
        /// </summary>
        public decimal USRUT_SEQNBR
        {
            get { return this._USRUT_SEQNBR; }
            set { this._USRUT_SEQNBR = value; }
        }

        /// <summary>
        /// A value of 0 means no limit: Add leaves the column out of the insert and Update writes
        /// null for it.
        /// </summary>
        [PropertyDetails("Idade Mínima", VarType.Decimal, 2),Hidden(false,false,false)]
        public decimal UT_MINAGEALLOWED
        {
            get { return this._UT_MINAGEALLOWED; }
            set { this._UT_MINAGEALLOWED = value; }
        }

        [PropertyDetails("Idade Máxima", VarType.Decimal, 3), Hidden(false, false, false)]
        public decimal UT_MAXAGEALLOWED
        {
            get { return this._UT_MAXAGEALLOWED; }
            set { this._UT_MAXAGEALLOWED = value; }
        }

        #endregion
        #region SELECTTYPE
        /// <summary>
        /// Each member shares its name with the suffix of one QUERY_ constant above.
        /// </summary>
        public enum SelectType
        {
            Get_UT_ID_By_USR_ID,
            Get_UserTypes_By_UT_ID,
            Grid_UserType,
            Grid_UserType_New,
            PopulateCombo
        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Construtor Select Overload
        /// </summary>
        public UserType(decimal pUt_id)
        {
            // Loads the active row for pUt_id and gives the same DataRow to Row and to ReflectRow;
            // USRUT_SEQNBR is not among the selected columns.
            SelectCommand lCommand      =   new SelectCommand(QUERYUSERTYPE);
            lCommand.Fields.Add("UT_ID", pUt_id, ItemType.Decimal);
            DataRow lrow                =   lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.Row                    =   lrow;
            this.ReflectRow(lrow);
        }

        /// <summary>
        /// Construtor Data Overload
        /// </summary>
        public UserType(decimal pUt_id, decimal pCty_id, decimal pUt_type, string pUt_desc, string pUt_status, DateTime pUt_regdate, string pUt_reguser, Object pUt_minageallowed, Object pUt_maxageallowed)
        {
            // Delegates to Build, so this constructor and Build share the DBNull-to-zero handling
            // of the age limits.
            Build(pUt_id, pCty_id, pUt_type, pUt_desc, pUt_status, pUt_regdate, pUt_reguser, pUt_minageallowed, pUt_maxageallowed);
        }

        /// <summary>
        /// Construtor Data Overload (PopulateCombo)
        /// </summary>
        public UserType(decimal pUt_id, string pUt_desc, decimal pUt_type,object pUsrut_seqnbr)
        {
            // Sets only the columns of the List query; Convert.ToDecimal turns a null
            // pUsrut_seqnbr into 0 but throws InvalidCastException for DBNull.Value.
            UT_ID       =   pUt_id;
            UT_DESC     =   pUt_desc;
            UT_TYPE     =   pUt_type;
            _USRUT_SEQNBR   =   Convert.ToDecimal(pUsrut_seqnbr);
        }

        /// <summary>
        /// Construtor Data Overload (PopulateCombo)
        /// </summary>
        public UserType(decimal pUt_type, string pUt_desc)
        {
            // Sets only type and description; UT_ID and the other fields keep their defaults.
            UT_TYPE     =   pUt_type;
            UT_DESC     =   pUt_desc;
        }

        /// <summary>
        /// Construtor default.
        /// </summary>
        public UserType()
        { }
        #endregion
        #region METHODS

        /// <summary>
        /// Popula a classe com as propriedades passadas
        /// </summary>
        public void Build(decimal pUt_id, decimal pCty_id, decimal pUt_type, string pUt_desc, string pUt_status, DateTime pUt_regdate, string pUt_reguser, Object pUt_minageallowed, Object pUt_maxageallowed)
        {
            UT_ID = pUt_id; 
            CTY_ID = pCty_id; 
            UT_TYPE = pUt_type;
            UT_DESC = pUt_desc; 
            UT_STATUS = pUt_status;
            UT_REGDATE = pUt_regdate;
            UT_REGUSER = pUt_reguser;
            // DBNull.Value becomes 0 so that a missing limit reads as no limit, and any other
            // value must be convertible by Convert.ToDecimal or it throws; a DBNull minimum with a
            // maximum of 18 gives UT_MINAGEALLOWED 0 and UT_MAXAGEALLOWED 18.
            UT_MINAGEALLOWED = pUt_minageallowed == DBNull.Value ? 0 : Convert.ToDecimal(pUt_minageallowed);
            UT_MAXAGEALLOWED = pUt_maxageallowed == DBNull.Value ? 0 : Convert.ToDecimal(pUt_maxageallowed);
            // BuildRow receives the raw arguments, including any DBNull age limit, rather than the
            // converted property values.
            this.BuildRow(this.Row, pUt_id, pCty_id, pUt_type, pUt_desc, pUt_status, pUt_regdate, pUt_reguser, pUt_minageallowed, pUt_maxageallowed);
        }

        /// <summary>
        /// Inserção.
        /// </summary>
        public void Add()
        {
            try
            {
                // A fresh id from DataBase.Max.NextValue replaces any UT_ID already set, and the
                // object keeps that id even if the insert below fails.
                UT_ID = DataBase.Max.NextValue("USERTYPES", "UT_ID");

                InsertCommand lCommand = new InsertCommand("USERTYPES");
                lCommand.Fields.Add("UT_ID", UT_ID, ItemType.Decimal);
                lCommand.Fields.Add("CTY_ID", CTY_ID, ItemType.Decimal);
                lCommand.Fields.Add("UT_TYPE", UT_TYPE, ItemType.Decimal);
                lCommand.Fields.Add("UT_DESC", UT_DESC, ItemType.String);
                lCommand.Fields.Add("UT_STATUS", UT_STATUS, ItemType.String);
                lCommand.Fields.Add("UT_REGDATE", UT_REGDATE, ItemType.Date);
                lCommand.Fields.Add("UT_REGUSER", UT_REGUSER, ItemType.String);
                // Zero limits are left out of the insert, so those columns get whatever the table
                // gives a column not named in an INSERT.
                if (UT_MINAGEALLOWED != 0)
                    lCommand.Fields.Add("UT_MINAGEALLOWED", UT_MINAGEALLOWED, ItemType.Decimal);
                if (UT_MAXAGEALLOWED != 0)
                    lCommand.Fields.Add("UT_MAXAGEALLOWED", UT_MAXAGEALLOWED, ItemType.Decimal);

                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure, including one from NextValue, is rethrown with this message and the
                // original exception as InnerException.
                throw new Exception("Erro ao inserir um tipo de usuário", ex);
            }
        }

        /// <summary>
        /// Atualização.
        /// </summary>
        public void Update()
        {
            try
            {

                // UT_ID is not among the updated fields; it only selects the row through the
                // condition below, so the key cannot be changed by this method.
                UpdateCommand lCommand = new UpdateCommand("USERTYPES");
                lCommand.Fields.Add("CTY_ID", CTY_ID, ItemType.Decimal);
                lCommand.Fields.Add("UT_TYPE", UT_TYPE, ItemType.Decimal);
                lCommand.Fields.Add("UT_DESC", UT_DESC, ItemType.String);
                lCommand.Fields.Add("UT_STATUS", UT_STATUS, ItemType.String);
                lCommand.Fields.Add("UT_REGDATE", UT_REGDATE, ItemType.Date);
                lCommand.Fields.Add("UT_REGUSER", UT_REGUSER, ItemType.String);
                // As in Add, a zero limit means "no limit set", so it is written as null and a
                // limit already stored is cleared.
                lCommand.Fields.Add("UT_MINAGEALLOWED", UT_MINAGEALLOWED != 0 ? (object)UT_MINAGEALLOWED : DBNull.Value, ItemType.Decimal);
                lCommand.Fields.Add("UT_MAXAGEALLOWED", UT_MAXAGEALLOWED != 0 ? (object)UT_MAXAGEALLOWED : DBNull.Value, ItemType.Decimal);

                // <<UT_ID pairs with the name given to Conditions.Add, as >> names pair with
                // Fields in the select queries.
                lCommand.Condition = "WHERE UT_ID = <<UT_ID";
                lCommand.Conditions.Add("UT_ID", UT_ID, ItemType.Decimal);
                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um tipo de usuário", ex);
            }
        }

        /// <summary>
        /// Lista de tipo de usuários. Não exibe tipos inativos.
        /// </summary>
        public static IObject[] List()
        {

            // The four selected columns come in the order of the (decimal, string, decimal,
            // object) constructor's parameters, with the literal -1 in the USRUT_SEQNBR position;
            // the WHERE clause is passed as a separate argument.
            return Base.Object.List(typeof(UserType), "SELECT USERTYPES.UT_ID,USERTYPES.UT_DESC,USERTYPES.UT_TYPE,-1 FROM USERTYPES ", " WHERE UT_STATUS = 'A'");
        }

        public static decimal getUserTypeByUT_ID(decimal pUT_ID)
        {
            DataTable dtbl;
            decimal retorno=0;
            Base.ReturnData.List_Data_Parameters lParam = new Base.ReturnData.List_Data_Parameters();
            lParam.Add("UT_ID",pUT_ID);

            // Runs the same text as QUERY_Get_UserTypes_By_UT_ID with UT_ID bound from lParam;
            // only the first row's UT_TYPE is used.
            dtbl = Base.ReturnData.ReturnDataTable
            ("SELECT UT_ID,UT_DESC,CTY_ID,UT_TYPE, " +
                                                                "UT_STATUS,UT_MINAGEALLOWED,UT_MAXAGEALLOWED " +
                                                              "FROM USERTYPES " +
                                                              "WHERE UT_STATUS = 'A' " +
                                                                "AND UT_ID = >>UT_ID " +
                                                              "ORDER BY UT_ID",lParam);
            // A missing or inactive UT_ID leaves retorno at 0.
            if (dtbl.Rows.Count > 0)
                retorno=Convert.ToDecimal(dtbl.Rows[0]["UT_TYPE"]);

            return retorno;
        }

        #endregion
    }
}
