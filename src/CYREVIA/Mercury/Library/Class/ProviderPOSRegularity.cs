using System;
using System.Data;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.DataBase;
using lib = CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using libdb = CYREVIA.Mercury.Library.DataBase;
using libbase = CYREVIA.Mercury.Library.Base;

using CYREVIA.Mercury.Library.Class;



namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// One instance stands for one rule row, keyed by the pair PRV_ID and PPR_ID.
    /// </summary>
    [ClassDetails("Descrição para Providerposregularity ")]
    [Serializable()]
    public sealed class ProviderPOSRegularity : libbase.Object
    {
        #region Attributes

        private decimal _PRV_ID;
        private decimal _PPR_ID;
        /// <summary>
        /// PPR_TYPE and PPR_QUANTITY together define the rule read by ReturnNextDates.
        /// </summary>
        private decimal _PPR_TYPE;
        private DateTime _PPR_INIDATE;
        private decimal _PPR_QUANTITY;
        private string _PPR_STATUS;
        private DateTime _PPR_REGDATE;
        private string _PPR_REGUSER;

        #endregion

        /// <summary>
        /// Filters on PRV_ID alone, not on PPR_ID, although a provider can have several rule rows.
        /// </summary>
        private static string QUERYPROVIDERPOSREGULARITY = "SELECT PRV_ID," +
                                                                    "PPR_ID," +
                                                                    "PPR_TYPE," +
                                                                    "PPR_INIDATE," +
                                                                    "PPR_QUANTITY," +
                                                                    "PPR_STATUS," +
                                                                    "PPR_REGDATE," +
                                                                    "PPR_REGUSER" +
                                                          " FROM PROVIDERPOSREGULARITY " +
                                                          "WHERE prv_id = >>PRV_ID ";

        #region Constructors

        /// <summary>
        /// Loads through the provider id only and passes the returned row to ReflectRow.
        /// </summary>
        public ProviderPOSRegularity(decimal PRV_ID)
        {
            SelectCommand cmd = new SelectCommand(QUERYPROVIDERPOSREGULARITY);
            cmd.Fields.Add("PRV_ID", PRV_ID, ItemType.Integer);

           	DataRow dr = cmd.ReturnDataRow(libdb.Instance.CreateDatabase());

            ReflectRow(dr);
        }
        /// <summary>
        /// Same as calling Build on an empty object.
        /// </summary>
        public ProviderPOSRegularity(decimal PRV_ID, decimal PPR_ID, decimal PPR_TYPE, DateTime PPR_INIDATE, decimal PPR_QUANTITY, String PPR_STATUS, DateTime PPR_REGDATE, String PPR_REGUSER)
        {
            Build(PRV_ID, PPR_ID, PPR_TYPE, PPR_INIDATE, PPR_QUANTITY, PPR_STATUS, PPR_REGDATE, PPR_REGUSER);
        }
        
        public ProviderPOSRegularity()
        {
        }
        
        public void Build(decimal PRV_ID, decimal PPR_ID, decimal PPR_TYPE, DateTime PPR_INIDATE, decimal PPR_QUANTITY, String PPR_STATUS, DateTime PPR_REGDATE, String PPR_REGUSER)
        {
            this.PRV_ID = PRV_ID;
            this.PPR_ID = PPR_ID;
            this.PPR_TYPE = PPR_TYPE;
            this.PPR_INIDATE = PPR_INIDATE;
            this.PPR_QUANTITY = PPR_QUANTITY;
            this.PPR_STATUS = PPR_STATUS;
            this.PPR_REGDATE = PPR_REGDATE;
            this.PPR_REGUSER = PPR_REGUSER;
            
            // The value array follows the select column order, starting with PRV_ID rather than
            // the rule id.
            BuildRow(this.Row, new object[]{PRV_ID, PPR_ID, PPR_TYPE, PPR_INIDATE, PPR_QUANTITY, PPR_STATUS, PPR_REGDATE, PPR_REGUSER});

        }
        #endregion

        #region public methods


        public void Add()
        {
            // PPR_ID is set through its property, and the sequence call is outside the try, so its
            // failures are not wrapped in CYREVIAException.
            this.PPR_ID = Sequence.NextValue("PPR_ID"); 
        
            try
            {
                InsertCommand cmd = new InsertCommand("PROVIDERPOSREGULARITY");
                cmd.Fields.Add("PRV_ID", PRV_ID, ItemType.Integer);
                cmd.Fields.Add("PPR_ID", PPR_ID, ItemType.Integer);
                cmd.Fields.Add("PPR_TYPE", PPR_TYPE, ItemType.Integer);
                cmd.Fields.Add("PPR_INIDATE", PPR_INIDATE, ItemType.Date);
                cmd.Fields.Add("PPR_QUANTITY", PPR_QUANTITY, ItemType.Integer);
                cmd.Fields.Add("PPR_STATUS", PPR_STATUS, ItemType.String);
                cmd.Fields.Add("PPR_REGDATE", PPR_REGDATE, ItemType.Date);
                cmd.Fields.Add("PPR_REGUSER", PPR_REGUSER, ItemType.String);
                cmd.Execute(lib.DataBase.Instance.CreateDatabase());

            }
            catch (Exception exp)
            {
                throw new CYREVIAException("Erro ao inserir", exp);
            }
        }
        
        public void Update()
        {
            try
            {
                // The condition is PRV_ID and PPR_ID, so only this rule row receives these values.
                UpdateCommand cmd = new UpdateCommand("PROVIDERPOSREGULARITY");
                cmd.Conditions.Add("PPR_ID", PPR_ID, ItemType.Integer);
                // Neither key column is among the written fields, so Update cannot move a rule to
                // another provider.
                cmd.Fields.Add("PPR_TYPE", PPR_TYPE, ItemType.Integer);
                cmd.Fields.Add("PPR_INIDATE", PPR_INIDATE, ItemType.Date);
                cmd.Fields.Add("PPR_QUANTITY", PPR_QUANTITY, ItemType.Integer);
                cmd.Fields.Add("PPR_STATUS", PPR_STATUS, ItemType.String);
                cmd.Fields.Add("PPR_REGDATE", PPR_REGDATE, ItemType.Date);
                cmd.Fields.Add("PPR_REGUSER", PPR_REGUSER, ItemType.String);
                cmd.Conditions.Add("PRV_ID", PRV_ID, ItemType.Integer);
				cmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PPR_ID = <<PPR_ID";
                cmd.Execute(lib.DataBase.Instance.CreateDatabase());

            }
            catch (Exception exp)
            {
                throw new CYREVIAException("Erro ao atualizar", exp);
            }
        }

        /// <summary>
        /// Builds a table of upcoming matching days for a provider, one row per rule hit, starting
        /// at the current moment and stopping once ten rows exist. Each day is checked against
        /// every usable rule in turn, so a day that satisfies two rules appears twice and counts
        /// twice toward the ten.
        /// </summary>
        public static DataTable ReturnNextDates(decimal PRV_ID)
        {
            DataTable oDT = new DataTable();
            // Columns added without a type are string columns, so the DateTime and DayOfWeek
            // values are stored as text.
            oDT.Columns.Add("Day");
            oDT.Columns.Add("DayofWeek");

            // Declared once for the whole walk, but each type 3 row reassigns it before use.
            decimal sequence = 0;

            DateTime dtNow = DateTime.Now;
            // Holidays are fetched from the 1st of the current month onward, so any holiday that
            // the nth-working-day check can meet is in dtHol.
            dtNow = new DateTime(dtNow.Year, dtNow.Month, 1);
            // The first-of-month date goes to the holiday query as text made by ToString with the
            // current culture.
            string dtNowAux = dtNow.ToString();

            SelectCommand cmdHoli = new SelectCommand(QUERYHOLIDAYS);
            cmdHoli.Fields.Add("HOL_DATE", dtNowAux, ItemType.Date);
            DataTable dtHol = cmdHoli.ReturnData(DataBase.Instance.CreateDatabase());

            int count = 0;
            // The walk starts at the current moment with its time of day, and AddDays keeps that
            // time, so every Day value carries it.
            DateTime dtLoop = DateTime.Now;

            libbase.ReturnData.List_Data_Parameters pars = new libbase.ReturnData.List_Data_Parameters();
            pars.Add("PRV_ID", PRV_ID);
            DataTable dt = libbase.ReturnData.ReturnDataTable(CONST_UsableProviderPOS, pars);

            // With no rules nothing can match, so the empty table is returned before the day loop
            // starts.
            if (dt.Rows.Count == 0)
                return oDT;

            while (count < 10)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // PPR_TYPE picks the rule kind; a row whose type is not 1, 2 or 3 never adds a
                    // date.
                    if (Convert.ToInt32(row["PPR_TYPE"]) == 1)
                    {
                        // Type 1: PPR_QUANTITY is a DayOfWeek number, Sunday 0 through Saturday 6;
                        // for example, 1 hits every Monday.
                        if (Convert.ToInt32(row["PPR_QUANTITY"]) == (int)dtLoop.DayOfWeek)
                        {
                            DataRow newRow = oDT.NewRow();
                            newRow["Day"] = dtLoop;
                            newRow["DayofWeek"] = dtLoop.DayOfWeek;
                            oDT.Rows.Add(newRow);

                            count++;
                        }
                    }
                    else if (Convert.ToInt32(row["PPR_TYPE"]) == 2)
                    {
                        // Type 2: the nth working day of dtLoop's month is recomputed for every
                        // day and rule, counting from the 1st, and the day hits only on that exact
                        // date.
                        DateTime dtAux = ReturnRegularDay(Convert.ToInt32(row["PPR_QUANTITY"]), dtHol, new DateTime(dtLoop.Year, dtLoop.Month, 1));

                        // Year, month and day are compared separately so the time of day in dtLoop
                        // does not matter.
                        if (dtLoop.Year == dtAux.Year && dtLoop.Month == dtAux.Month && dtLoop.Day == dtAux.Day)
                        {
                            DataRow newRow = oDT.NewRow();
                            newRow["Day"] = dtLoop;
                            newRow["DayofWeek"] = dtLoop.DayOfWeek;
                            oDT.Rows.Add(newRow);

                            count++;
                        }
                    }
                    else if (Convert.ToInt32(row["PPR_TYPE"]) == 3)
                    {
                        // sequence is taken from each row's PPR_QUANTITY, and the hits fall on
                        // PPR_INIDATE plus whole multiples of it. For example, with INIDATE the 1st
                        // and a quantity of 7, the hits fall on the 8th, the 15th, the 22nd and so on.
                        sequence = Convert.ToInt32(row["PPR_QUANTITY"]);
                        
                        DateTime dtSeq = Convert.ToDateTime(row["PPR_INIDATE"]);

                        // Trace with INIDATE the 1st, quantity 7 and dtLoop the 20th: aux starts
                        // on the 8th, 12 days behind; the ceiling of 12/7 is 2, so aux moves 14
                        // days to the 22nd and the 20th does not hit.
                        DateTime aux = dtSeq.AddDays(Convert.ToDouble(sequence));
                        // With a quantity of zero or less, aux is not advanced and stays at
                        // INIDATE plus that quantity.
                        if (sequence > 0 && aux.Date < dtLoop.Date)
                            aux = aux.AddDays(Math.Ceiling((dtLoop.Date - aux.Date).TotalDays / Convert.ToDouble(sequence)) * Convert.ToDouble(sequence));

                        // Days before INIDATE never hit; this part compares full DateTime values,
                        // time included, while the second part compares the calendar day only.
                        if (Convert.ToDateTime(row["PPR_INIDATE"]) <= dtLoop && (aux.Year == dtLoop.Year && aux.Month == dtLoop.Month && aux.Day == dtLoop.Day))
                        {
                            DataRow newRow = oDT.NewRow();
                            newRow["Day"] = dtLoop;
                            newRow["DayofWeek"] = dtLoop.DayOfWeek;
                            oDT.Rows.Add(newRow);

                            count++;
                            sequence += Convert.ToInt32(row["PPR_QUANTITY"]);
                        }
                    }
                }
                // After every rule has been checked, the walk moves to the next day; count rises
                // only on hits.
                dtLoop = dtLoop.AddDays(1);
            }

            return oDT;
        }

        /// <summary>
        /// Counts weekdays that are not holidays forward from dtAux, the 1st of a month, and
        /// returns the quantity-th one. For example, with the 1st on a Saturday and no holidays,
        /// quantity 3 counts Monday the 3rd, Tuesday the 4th and Wednesday the 5th, and returns the
        /// 5th. With quantity zero or less the loop is skipped and the 1st itself comes back.
        /// </summary>
        private static DateTime ReturnRegularDay(int quantity, DataTable dt, DateTime dtAux)
        {
            int count = 0;

            while (count < quantity)
            {
                if (dtAux.DayOfWeek != DayOfWeek.Saturday && dtAux.DayOfWeek != DayOfWeek.Sunday)
                {
                    if (!HasHoliday(dt, dtAux))
                    {
                        count++;

                        if (count == quantity)
                            return dtAux;
                    }
                }
                // Weekends and holidays still advance the date without counting, so the result can
                // fall in the next month when quantity exceeds the month's working days.
                dtAux = dtAux.AddDays(1);
            }
            return dtAux;
        }

        /// <summary>
        /// Scans the holiday rows one by one and returns on the first holiday that falls on the
        /// same calendar day as dtAux.
        /// </summary>
        private static bool HasHoliday(DataTable dt, DateTime dtAux)
        {
            foreach (DataRow row in dt.Rows)
            {
                DateTime dt2 = Convert.ToDateTime(row["HOL_DATE"]);

                // Both dates are formatted the same way, so only day, month and year are compared
                // and the time of day in either value is ignored.
                if (dt2.ToString("dd/MM/yyyy") == dtAux.ToString("dd/MM/yyyy"))
                {
                    return true;
                }
            }
            return false;
        }


        public static void InativeAll(decimal PRV_ID)
        {
            UpdateCommand cmd = new UpdateCommand("PROVIDERPOSREGULARITY");
            cmd.Fields.Add("PPR_STATUS", "I");
            cmd.Conditions.Add("PRV_ID", PRV_ID, ItemType.Integer);
            cmd.Condition = "WHERE PRV_ID = <<PRV_ID";
            cmd.Execute(lib.DataBase.Instance.CreateDatabase());
        }
        #endregion
        #region Properties
        
        
		/// <summary>
		/// PRV_ID and PPR_ID are both marked as primary key, matching the two conditions in Update.
		/// </summary>
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[PrimaryKey]
		[Hidden(false, false, true)]
		[ReadOnly]
		public decimal PRV_ID 
		{
            get { return this._PRV_ID; }
            set {
                this._PRV_ID = value;
            }
        }
        
        
		[PropertyDetails("Sequencial", VarType.Decimal, -1)]
		[PrimaryKey]
		[Hidden(false, false, true)]
		[ReadOnly]
		public decimal PPR_ID 
		{
            get { return this._PPR_ID; }
            set {
                this._PPR_ID = value;
            }
        }
        
        
		/// <summary>
		/// The value 1, 2 or 3 selects the rule kind used by ReturnNextDates.
		/// </summary>
		[PropertyDetails("Tipo", VarType.Decimal, -1)]
		public decimal PPR_TYPE 
		{
            get { return this._PPR_TYPE; }
            set {
                this._PPR_TYPE = value;
            }
        }
        
        
		[PropertyDetails("Data Início", VarType.DateTime, -1)]
		public DateTime PPR_INIDATE 
		{
            get { return this._PPR_INIDATE; }
            set {
                this._PPR_INIDATE = value;
            }
        }
        
        
		/// <summary>
		/// Its meaning depends on PPR_TYPE: a weekday number, a working-day ordinal or a day
		/// interval.
		/// </summary>
		[PropertyDetails("Quantidade", VarType.Decimal, -1)]
		public decimal PPR_QUANTITY 
		{
            get { return this._PPR_QUANTITY; }
            set {
                this._PPR_QUANTITY = value;
            }
        }
        
        
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string PPR_STATUS 
		{
            get { return this._PPR_STATUS; }
            set {
                this._PPR_STATUS = value;
            }
        }
        
        
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[Hidden(false,  true, true)]
        public DateTime PPR_REGDATE 
        { 
			get { return this._PPR_REGDATE; }
            set {
				this._PPR_REGDATE = value;
            }
        }
        
        
		[PropertyDetails("Usuário", VarType.String, 20)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false, true, true)]
        public string PPR_REGUSER 
        { 
			get { return this._PPR_REGUSER; }
            set {
				this._PPR_REGUSER = value;
            }
        }
        #endregion
        #region Enums

        public enum SelectType
        { 
            UsableProviderPOS
        }
        #endregion

        /// <summary>
        /// Fetches every holiday on or after the date bound to &gt;&gt;HOL_DATE, with all columns.
        /// </summary>
        private static string QUERYHOLIDAYS = "SELECT * FROM HOLIDAYS WHERE HOL_DATE >= >>HOL_DATE";

        /// <summary>
        /// Reads only the columns ReturnNextDates needs, for the provider bound to &gt;&gt;PRV_ID.
        /// </summary>
        public static string CONST_UsableProviderPOS = @"SELECT PPR_ID, PPR_TYPE, PPR_QUANTITY, PPR_INIDATE FROM PROVIDERPOSREGULARITY 
                                                    WHERE PPR_STATUS IN ('D', 'A') AND PRV_ID = >>PRV_ID";

    }
}
