/*
 * Maps one row of the TIMELIMITS table, a described time window with start and end times plus
 * numeric flags for each weekday and three kinds of holiday, to a persistable object. An instance
 * is filled either by loading a row by id (a parameterised SELECT whose DataRow goes to
 * ReflectRow) or by Build, which sets every property and mirrors the same values into Row through
 * BuildRow. Add and Update first reject a start time that is not before the end time, then send
 * all columns to the database. Add draws a fresh id from Max.NextValue before inserting, while
 * Update keeps the id and uses it only in the WHERE condition.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Each property carries attributes giving a display label, a VarType, a length and flags such
    /// as Required or PrimaryKey, so renaming or retyping a column means updating its attributes as
    /// well as the Add and Update field lists.
    /// </summary>
    [global::System.Serializable]
    [ClassDetails("Limites de Tempo")]
    public sealed class TimeLimits : CYREVIA.Mercury.Library.Base.Object
    {
        #region Propriedades
		/// <summary>
		/// The column list matches the properties one to one. The &gt;&gt;TL_ID marker is filled by
		/// the Fields.Add("TL_ID", ...) call in the loading constructor. Update's condition uses a
		/// &lt;&lt; marker and binds it through Conditions instead.
		/// </summary>
		private const string QUERYSELECTTIMELIMITS = "SELECT TL_ID,TL_DESC,TL_STATIME,TL_ENDTIME,TL_MONDAY,TL_TUESDAY,TL_WEDNESDAY,TL_THURSDAY,TL_FRIDAY,TL_SATURDAY,TL_SUNDAY,TL_SCHOOLHOLIDAY,TL_OFFHOLIDAY,TL_OPTIONALHOLIDAY,TL_STATUS,TL_REGDATE,TL_REGUSER FROM TIMELIMITS WHERE TL_ID = >>TL_ID";
        /// <summary>
        /// Any id set before Add is discarded, because Add overwrites TL_ID with Max.NextValue just
        /// before inserting.
        /// </summary>
        private decimal _TL_ID;
        
            [PropertyDetails("Id", VarType.Decimal, -1)]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Required()]
            [PrimaryKey()]
            [Hidden(true,true,true)]
            public decimal TL_ID
            {
                 get { return _TL_ID; }
                 set { _TL_ID = value;}
            }
        private string _TL_DESC;
        
            [PropertyDetails("Descrição", VarType.String, 50)]
            [Required()]
            public string TL_DESC
            {
                 get { return _TL_DESC; }
                 set { _TL_DESC = value;}
            }
        private DateTime _TL_STATIME;
        
            /// <summary>
            /// The regular expression accepts HH:mm text from 00:00 to 23:59, but the property is a
            /// full DateTime. The checks in Add and Update compare whole DateTime values, so the
            /// date part of start and end also decides the result.
            /// </summary>
            [PropertyDetails("Hora Inicial", VarType.Time, 5, InterfaceType.Time)]
            [RegularExpression(@"^([0-1][0-9]|[2][0-3]):([0-5][0-9])$", "Formato de horário incorreto")]
            public DateTime TL_STATIME
            {
                 get { return _TL_STATIME; }
                 set { _TL_STATIME = value;}
            }
        private DateTime _TL_ENDTIME;
        
            [PropertyDetails("Hora Final", VarType.Time, 5, InterfaceType.Time)]
            [RegularExpression(@"^([0-1][0-9]|[2][0-3]):([0-5][0-9])$", "Formato de horário incorreto")]
            [UniLine]
            public DateTime TL_ENDTIME
            {
                 get { return _TL_ENDTIME; }
                 set { _TL_ENDTIME = value;}
            }
        private decimal _TL_MONDAY;
        
            /// <summary>
            /// Each day flag is a decimal shown as a checkbox with default "0" and is written as an
            /// ItemType.Number column. The other eight day and holiday flags follow the same
            /// pattern.
            /// </summary>
            [PropertyDetails("Segunda", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_MONDAY
            {
                 get { return _TL_MONDAY; }
                 set { _TL_MONDAY = value;}
            }
        private decimal _TL_TUESDAY;
        
            [PropertyDetails("Terça", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_TUESDAY
            {
                 get { return _TL_TUESDAY; }
                 set { _TL_TUESDAY = value;}
            }
        private decimal _TL_WEDNESDAY;
        
            [PropertyDetails("Quarta", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_WEDNESDAY
            {
                 get { return _TL_WEDNESDAY; }
                 set { _TL_WEDNESDAY = value;}
            }
        private decimal _TL_THURSDAY;
        
            [PropertyDetails("Quinta", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_THURSDAY
            {
                 get { return _TL_THURSDAY; }
                 set { _TL_THURSDAY = value;}
            }
        private decimal _TL_FRIDAY;
        
            [PropertyDetails("Sexta", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_FRIDAY
            {
                 get { return _TL_FRIDAY; }
                 set { _TL_FRIDAY = value;}
            }
        private decimal _TL_SATURDAY;
        
            [PropertyDetails("Sábado", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_SATURDAY
            {
                 get { return _TL_SATURDAY; }
                 set { _TL_SATURDAY = value;}
            }
        private decimal _TL_SUNDAY;
        
            [PropertyDetails("Domingo", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_SUNDAY
            {
                 get { return _TL_SUNDAY; }
                 set { _TL_SUNDAY = value;}
            }
        private decimal _TL_SCHOOLHOLIDAY;
        
            /// <summary>
            /// The three holiday flags use the same checkbox and Number storage as the weekday
            /// flags. Build assigns them in the same way, apart from the optional one, which it
            /// assigns last.
            /// </summary>
            [PropertyDetails("Feriado Escolar", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_SCHOOLHOLIDAY
            {
                 get { return _TL_SCHOOLHOLIDAY; }
                 set { _TL_SCHOOLHOLIDAY = value;}
            }
        private decimal _TL_OFFHOLIDAY;
        
            [PropertyDetails("Feriado Nacional", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_OFFHOLIDAY
            {
                 get { return _TL_OFFHOLIDAY; }
                 set { _TL_OFFHOLIDAY = value;}
            }
        private decimal _TL_OPTIONALHOLIDAY;
        
            [PropertyDetails("Feriado Facultativo", VarType.Decimal, -1, InterfaceType.CheckBox,"0")]
            [global::CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
            [Hidden(true,false,false)]
            public decimal TL_OPTIONALHOLIDAY
            {
                 get { return _TL_OPTIONALHOLIDAY; }
                 set { _TL_OPTIONALHOLIDAY = value;}
            }
        private string _TL_STATUS;
        
            /// <summary>
            /// The status is one character, picked from BaseStatusCollection. The collection
            /// constructors taking All = false keep only rows whose TL_STATUS is 'A', so any other
            /// code drops a record from those lists.
            /// </summary>
            [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
            [Required()]
            public string TL_STATUS
            {
                 get { return _TL_STATUS; }
                 set { _TL_STATUS = value;}
            }
        private DateTime _TL_REGDATE;
        
            /// <summary>
            /// The default value is the string "REGDATE", not a date. Add and Update write whatever
            /// TL_REGDATE currently holds, so a value that was never set is stored as
            /// DateTime.MinValue.
            /// </summary>
            [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
            [System.ComponentModel.DefaultValue("REGDATE")]
            [Hidden(false, true, true)]
            public DateTime TL_REGDATE
            {
                 get { return _TL_REGDATE; }
                 set { _TL_REGDATE = value;}
            }
        private string _TL_REGUSER;
        
            [PropertyDetails("Usuário Registro", VarType.String, 20)]
            [System.ComponentModel.DefaultValue("REGUSER")]
            [Hidden(false,true,true)]
            public string TL_REGUSER
            {
                 get { return _TL_REGUSER; }
                 set { _TL_REGUSER = value;}
            }
        #endregion

        #region Construtores
            #region public TimeLimits(...) : base()

            /// <summary>
            /// Binds the id as a Number into the &gt;&gt;TL_ID marker, reads a single DataRow
            /// through a database handle from Instance.CreateDatabase, and lets the base ReflectRow
            /// copy the row's columns into this instance.
            /// </summary>
            public TimeLimits(decimal pTl_id)
            {   
                    CYREVIA.Framework.DataBase.SelectCommand oCommand = new SelectCommand(QUERYSELECTTIMELIMITS);
                    oCommand.Fields.Add("TL_ID", pTl_id,ItemType.Number);
                    System.Data.DataRow oRow = oCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    ReflectRow(oRow);
            }

            /// <summary>
            /// Forwards every argument in order to Build, so the properties and Row are filled
            /// without touching the database.
            /// </summary>
            public TimeLimits(decimal pTl_id,string pTl_desc, DateTime pTl_statime, DateTime pTl_endtime, decimal pTl_monday, decimal pTl_tuesday, decimal pTl_wednesday, decimal pTl_thursday, decimal pTl_friday, decimal pTl_saturday, decimal pTl_sunday, decimal pTl_schoolholiday, decimal pTl_offholiday, decimal pTl_Optionalholiday, string pTl_status, DateTime pTl_regdate, string pTl_reguser)
            { 
                Build(pTl_id,pTl_desc,pTl_statime,pTl_endtime,pTl_monday,pTl_tuesday,pTl_wednesday,pTl_thursday,pTl_friday,pTl_saturday,pTl_sunday,pTl_schoolholiday,pTl_offholiday,pTl_Optionalholiday,pTl_status,pTl_regdate,pTl_reguser);
            }

            #endregion

            #region public TimeLimits()

            /// <summary>
            /// This leaves every field at its default: decimals 0, strings null, DateTimes
            /// MinValue. Calling Add straight away throws, because MinValue &gt;= MinValue fails
            /// the time check.
            /// </summary>
            public TimeLimits()
            {
                
            }
            #endregion
        #endregion

        
        #region public void Build(...)
    /// <summary>
    /// Gera uma instância de limites de tempo
    /// </summary>
    /// <param name="pTl_id">Codigo do limites de tempo</param>
    /// <param name="pTl_desc">Descrição dos limites de tempo</param>
    /// <param name="pTl_statime">Hora de inicio</param>
    /// <param name="pTl_endtime">Hora fim</param>
    /// <param name="pTl_monday">Segunda feira</param>
    /// <param name="pTl_tuesday">Terça  feira</param>
    /// <param name="pTl_wednesday">Quarta feira</param>
    /// <param name="pTl_thursday">Quinta feira</param>
    /// <param name="pTl_friday">Sexta feira</param>
    /// <param name="pTl_saturday">Sabado</param>
    /// <param name="pTl_sunday">Domigo</param>
    /// <param name="pTl_schoolholiday">Feriado escolar</param>
    /// <param name="pTl_offholiday">Feriado nacional</param>
    /// <param name="pTl_optionalholiday">Feriado facultativo</param>
    /// <param name="pTl_status">Status da instância de limites de tempo</param>
    /// <param name="pTl_regdate">Data de registro</param>
    /// <param name="pTl_reguser"> Usuario que registrou</param>
    public void Build(decimal pTl_id,string pTl_desc, DateTime pTl_statime, DateTime pTl_endtime, decimal pTl_monday, decimal pTl_tuesday, decimal pTl_wednesday, decimal pTl_thursday, decimal pTl_friday, decimal pTl_saturday, decimal pTl_sunday, decimal pTl_schoolholiday, decimal pTl_offholiday, decimal pTl_optionalholiday, string pTl_status, DateTime pTl_regdate, string pTl_reguser)
            {
                    // Build sets the properties from the arguments and then passes the same
                    // arguments to BuildRow. This keeps the object's properties and the base Row
                    // in step.
                    TL_ID = pTl_id;
                    TL_DESC = pTl_desc;
                    TL_STATIME = pTl_statime;
                    TL_ENDTIME = pTl_endtime;
                    TL_MONDAY = pTl_monday;
                    TL_TUESDAY = pTl_tuesday;
                    TL_WEDNESDAY = pTl_wednesday;
                    TL_THURSDAY = pTl_thursday;
                    TL_FRIDAY = pTl_friday;
                    TL_SATURDAY = pTl_saturday;
                    TL_SUNDAY = pTl_sunday;
                    TL_SCHOOLHOLIDAY = pTl_schoolholiday;
                    TL_OFFHOLIDAY = pTl_offholiday;
                    TL_STATUS = pTl_status;
                    TL_REGDATE = pTl_regdate;
                    TL_REGUSER = pTl_reguser;
                    // This assignment comes after status and registration because the setters are
                    // independent, so the order has no effect.
                    TL_OPTIONALHOLIDAY = pTl_optionalholiday;
                    // Row comes from the base class. BuildRow receives the raw arguments rather
                    // than the properties, although after the assignments above both hold the same
                    // values.
                    BuildRow(Row, pTl_id,pTl_desc,pTl_statime,pTl_endtime,pTl_monday,pTl_tuesday,pTl_wednesday,pTl_thursday,pTl_friday,pTl_saturday,pTl_sunday,pTl_schoolholiday,pTl_offholiday,pTl_optionalholiday,pTl_status,pTl_regdate,pTl_reguser); 
            }
            #endregion

        #region public void Add()
/// <summary>
        /// Efetua a inserção
        /// </summary>

public void Add()
{
    // The flag separates the time-validation failure from every other failure. The validation
    // exception is rethrown unchanged, while database or id errors are wrapped with a general
    // message.
    bool OpException = false;
    try
    {
        // Equal times are rejected too. For example, 08:00 to 17:30 passes, but 08:00 to 08:00 or
        // 18:00 to 06:00 on the same date throws.
        if (TL_STATIME >= TL_ENDTIME)
        {
            OpException = true;
            // Add reports this failure with a code string, while Update uses a readable sentence.
            // Callers that test the message must handle both.
            throw new Exception("TIMELIMIT_INVALIDTIMES");
        }
        // The new id is stored on the instance before the insert runs. If Execute then fails,
        // TL_ID still holds the number drawn here.
        TL_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("TIMELIMITS", "TL_ID");
        CYREVIA.Framework.DataBase.InsertCommand oCommand = new InsertCommand("TIMELIMITS");
        oCommand.Fields.Add("TL_ID", TL_ID,ItemType.Number);
        oCommand.Fields.Add("TL_DESC", TL_DESC);
        // The start and end times are sent as ItemType.Date, so the full DateTime values,
        // including the date part, reach the database.
        oCommand.Fields.Add("TL_STATIME", TL_STATIME,ItemType.Date);
        oCommand.Fields.Add("TL_ENDTIME", TL_ENDTIME,ItemType.Date);
        oCommand.Fields.Add("TL_MONDAY", TL_MONDAY,ItemType.Number);
        oCommand.Fields.Add("TL_TUESDAY", TL_TUESDAY,ItemType.Number);
        oCommand.Fields.Add("TL_WEDNESDAY", TL_WEDNESDAY,ItemType.Number);
        oCommand.Fields.Add("TL_THURSDAY", TL_THURSDAY,ItemType.Number);
        oCommand.Fields.Add("TL_FRIDAY", TL_FRIDAY,ItemType.Number);
        oCommand.Fields.Add("TL_SATURDAY", TL_SATURDAY,ItemType.Number);
        oCommand.Fields.Add("TL_SUNDAY", TL_SUNDAY,ItemType.Number);
        oCommand.Fields.Add("TL_SCHOOLHOLIDAY", TL_SCHOOLHOLIDAY,ItemType.Number);
        oCommand.Fields.Add("TL_OFFHOLIDAY", TL_OFFHOLIDAY, ItemType.Number);
        oCommand.Fields.Add("TL_OPTIONALHOLIDAY", TL_OPTIONALHOLIDAY,ItemType.Number);
        oCommand.Fields.Add("TL_STATUS", TL_STATUS);
        oCommand.Fields.Add("TL_REGDATE", TL_REGDATE,ItemType.Date);
        oCommand.Fields.Add("TL_REGUSER", TL_REGUSER);
        // Each call gets its own database handle from Instance.CreateDatabase, and no transaction
        // covers the id generation together with the insert.
        oCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
    }
    catch (Exception Error)
    {
        // Non-validation errors are wrapped in a plain Exception, with the original kept as
        // InnerException.
        if (!OpException)
            throw new Exception("Erro ao inserir um tempo limite", Error);
        else
            throw Error;
    }
}
        #endregion

        #region Atualiza / Exclui / Adiciona

            #region public void Update()

        /// <summary>
        /// Efetua a atualização
        /// </summary>
        public void Update()
        {
            // This flag works as in Add: the time-validation exception passes through unchanged
            // and other errors are wrapped.
            bool OpException = false;
            try
            {
                if (TL_STATIME >= TL_ENDTIME)
                {
                    OpException = true;
                    throw new Exception("Hora Inicial deve ser menor que Hora Final");
                }
                // TL_ID is missing from the SET fields, so the key never changes. Registration
                // date and user are overwritten with whatever the instance currently holds.
                CYREVIA.Framework.DataBase.UpdateCommand oCommand = new UpdateCommand("TIMELIMITS");
                oCommand.Fields.Add("TL_DESC", TL_DESC);
                oCommand.Fields.Add("TL_STATIME", TL_STATIME,ItemType.Date);
                oCommand.Fields.Add("TL_ENDTIME", TL_ENDTIME,ItemType.Date);
                oCommand.Fields.Add("TL_MONDAY", TL_MONDAY,ItemType.Number);
                oCommand.Fields.Add("TL_TUESDAY", TL_TUESDAY,ItemType.Number);
                oCommand.Fields.Add("TL_WEDNESDAY", TL_WEDNESDAY,ItemType.Number);
                oCommand.Fields.Add("TL_THURSDAY", TL_THURSDAY,ItemType.Number);
                oCommand.Fields.Add("TL_FRIDAY", TL_FRIDAY,ItemType.Number);
                oCommand.Fields.Add("TL_SATURDAY", TL_SATURDAY,ItemType.Number);
                oCommand.Fields.Add("TL_SUNDAY", TL_SUNDAY,ItemType.Number);
                oCommand.Fields.Add("TL_SCHOOLHOLIDAY", TL_SCHOOLHOLIDAY,ItemType.Number);
                oCommand.Fields.Add("TL_OFFHOLIDAY", TL_OFFHOLIDAY,ItemType.Number);
                oCommand.Fields.Add("TL_OPTIONALHOLIDAY",TL_OPTIONALHOLIDAY ,ItemType.Number);
                oCommand.Fields.Add("TL_STATUS", TL_STATUS);
                oCommand.Fields.Add("TL_REGDATE", TL_REGDATE,ItemType.Date);
                oCommand.Fields.Add("TL_REGUSER", TL_REGUSER);
                // The condition limits the update to the row whose key equals this instance's
                // TL_ID. The bound value is supplied by the Conditions entry on the next line.
                oCommand.Condition ="WHERE TL_ID = <<TL_ID";
                oCommand.Conditions.Add("TL_ID", TL_ID, ItemType.Number);
                // If no row has this TL_ID, the update affects nothing. The shown code does not
                // check how many rows changed.
                oCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                
            }
            catch (Exception Error)
            {
                // Unlike Add, which wraps errors in a plain Exception, this wraps them in
                // CYREVIAException, though with the same message text Add uses.
                if (!OpException)
                    throw new CYREVIAException("Erro ao inserir um tempo limite", Error);
                else
                    throw Error;
            }
        }
            #endregion

        #endregion
    }
}
