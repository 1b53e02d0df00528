namespace CYREVIA.Mercury.Library.Class
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Framework.Exceptions;
    using CYREVIA.Mercury.Library.Attributes;
    using CYREVIA.Mercury.Library.Base;
    using CYREVIA.Mercury.Library.Collections;
    using CYREVIA.Mercury.Library.DataBase;
    using CYREVIA.Mercury.Library.Interface;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Web.UI.WebControls;
    using ItemType = CYREVIA.Framework.DataBase.ItemType;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    /// <summary>
    /// Descrição para Providersstorexpos 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Providersstorexpos ")]
    public sealed class ProvidersStoreXPos : Base.Object
    {
        private const string QUERYPROVIDERSSTOREXPOS = @"SELECT PRVS_ID,PD_CODE,PRVSPD_ADMINTAX,PRVSPD_COMISSION,PRVSPD_SALESPOS,PRVSPD_SALESNEG,PRVSPD_STATUS,PRVSPD_REGDATE,PRVSPD_REGUSER, PRVSPD_SEQNBR,PRVSPD_INITVIG,PRVSPD_ENDVIG,PRVSPD_POSLIMITSALESPERDAY,PP_CODE,PRVSPD_SALDO,PRVSPD_SALDODAY,PRVSPD_DATEDAY FROM PROVIDERSSTOREXPOS WHERE PD_CODE = >>PD_CODE AND PRVSPD_STATUS IN ('A', 'I') AND PP_CODE = >>PP_CODE ORDER BY PRVSPD_SEQNBR DESC";
        /// <summary>
        /// Same selection as the query above but for rows with no product. They are matched by
        /// PP_CODE IS NULL instead of a parameter, since a null never compares equal with =.
        /// </summary>
        private const string QUERYPROVIDERSSTOREXPOSWITHOUTPRODUCT = @"SELECT PRVS_ID,PD_CODE,PRVSPD_ADMINTAX,PRVSPD_COMISSION,PRVSPD_SALESPOS,PRVSPD_SALESNEG,PRVSPD_STATUS,PRVSPD_REGDATE,PRVSPD_REGUSER, PRVSPD_SEQNBR,PRVSPD_INITVIG,PRVSPD_ENDVIG,PRVSPD_POSLIMITSALESPERDAY,PP_CODE,PRVSPD_SALDO,PRVSPD_SALDODAY,PRVSPD_DATEDAY FROM PROVIDERSSTOREXPOS WHERE PD_CODE = >>PD_CODE AND PRVSPD_STATUS IN ('A', 'I') AND PP_CODE IS NULL ORDER BY PRVSPD_SEQNBR DESC";
        /// <summary>
        /// Counts rows of any status and any product for one store and POS pair;
        /// ProcessAssociatedPOS inserts only when the count is zero.
        /// </summary>
        private const string QUERYCOUNT = @"SELECT COUNT(1) FROM PROVIDERSSTOREXPOS WHERE PRVS_ID = >>PRVS_ID AND PD_CODE = >>PD_CODE";
        /// <summary>
        /// Totals PTD_AMOUNT of the detail lines per POS, date and transaction number, for every
        /// POS linked to any store of the provider given by &gt;&gt;PRV_ID. BETWEEN includes both
        /// the begin and the end date. Detail lines are joined to their header on both PD_CODE and
        /// PTM_TRANNBR, so a transaction number is matched only within the same POS.
        /// </summary>
        private const string QUERYPROVIDERSSTOREXPOSDATA = @"SELECT POS_TRANMT.PD_CODE, SUM(POS_TRANDT.PTD_AMOUNT) AS SUMVALUE,POS_TRANMT.PTM_DATE, POS_TRANMT.PTM_TRANNBR  FROM POS_TRANMT 
                                        JOIN POS_TRANDT ON POS_TRANMT.PD_CODE = POS_TRANDT.PD_CODE
                                        AND POS_TRANMT.PTM_TRANNBR = POS_TRANDT.PTM_TRANNBR
                                        WHERE POS_TRANMT.PD_CODE IN 
                                        (SELECT PD_CODE FROM PROVIDERSSTOREXPOS WHERE PRVS_ID IN 
                                        (SELECT PRVS_ID FROM PROVIDERSXPROVIDERSSTORE WHERE PRV_ID = >>PRV_ID))
                                        AND PTM_DATE BETWEEN >>DATEBEGIN AND >>DATEEND
                                        GROUP BY POS_TRANMT.PD_CODE, POS_TRANMT.PTM_DATE, POS_TRANMT.PTM_TRANNBR";

        /// <summary>
        /// Reads PCTM_ENDVIG from the provider's closing record with the highest PCTM_ID.
        /// </summary>
        private const string QUERYPROVIDERCLOSEDTRANSMT = @"SELECT PCTM_ENDVIG FROM PROVIDERCLOSEDTRANSMT
                                    WHERE PCTM_ID = 
                                    (
                                    SELECT MAX(PCTM_ID) FROM PROVIDERCLOSEDTRANSMT WHERE PRV_ID = >>PRV_ID
                                    )";
        /// <summary>
        /// Lists the products linked to the location of a POS device. Add(true) inserts one row per
        /// product returned, so a product listed twice gives two rows.
        /// </summary>
        private const string QUERYPRODUCTSFORPDCODE = @"SELECT PP_CODE FROM POS_LOCATIONSXPRODUCTS
                                    WHERE PL_CODE IN (SELECT PL_CODE FROM POS_DEVICE WHERE PD_CODE = >>PD_CODE)";
        /// <summary>
        /// Returns each distinct store and POS pair whose POS has no row, in any status including
        /// C, for the given product. A POS that has the product under any one store is left out for
        /// all of its stores. A POS lacking the product and tied to two stores appears twice, so it
        /// gets one new row per store.
        /// </summary>
        private const string QUERYPOSWITHOUTPRODUCT = @"SELECT DISTINCT PRVS_ID,PD_CODE FROM PROVIDERSSTOREXPOS 
                                                        WHERE PD_CODE NOT IN (SELECT DISTINCT PD_CODE FROM PROVIDERSSTOREXPOS WHERE PP_CODE = >>PP_CODE)";

        /// <summary>
        /// Backing fields for the columns of PROVIDERSSTOREXPOS. Until set, numbers are 0 and dates
        /// are DateTime.MinValue, and the insert methods store a 0 in the fee and limit fields as
        /// null.
        /// </summary>
        decimal _PRVS_ID;
        decimal _PD_CODE;
        decimal _PRVSPD_ADMINTAX;
        decimal _PRVSPD_COMISSION;
        decimal _PRVSPD_SALESPOS;
        decimal _PRVSPD_SALESNEG;
        string _PRVSPD_STATUS;
        DateTime _PRVSPD_REGDATE;
        string _PRVSPD_REGUSER;
        decimal _PRVSPD_SEQNBR;
        DateTime _PRVSPD_INITVIG;
        DateTime _PRVSPD_ENDVIG;
        decimal _PRVSPD_POSLIMITSALESPERDAY;
        decimal _PP_CODE;
        decimal _PRVSPD_SALDO;
        decimal _PRVSPD_SALDODAY;
        DateTime _PRVSPD_DATEDAY;

        public ProvidersStoreXPos(decimal pd_code, decimal pp_code)
        {
            SelectCommand select = new SelectCommand(QUERYPROVIDERSSTOREXPOS);
            select.Fields.Add("PD_CODE", pd_code, ItemType.Number);
            select.Fields.Add("PP_CODE", pp_code, ItemType.String);

            DataRow Row = select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(Row);
        }

        /// <summary>
        /// Construtor que obtem os dados do POS sem produto associado
        /// </summary>
        /// <param name="pd_code">POS do ProvidersStoreXPos</param>
        public ProvidersStoreXPos(decimal pd_code)
        {
            SelectCommand select = new SelectCommand(QUERYPROVIDERSSTOREXPOSWITHOUTPRODUCT);
            select.Fields.Add("PD_CODE", pd_code, ItemType.Number);

            DataRow Row = select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // When the POS has no product-less row, ReflectRow is skipped and every property keeps
            // its default value. For example, PRVS_ID stays 0.
            if (Row != null)
                ReflectRow(Row);
        }

        /// <summary>
        /// Builds an object from values already in hand, without reading the database. The two
        /// validity dates are typed object so that a DBNull taken straight from a DataRow can be
        /// passed in.
        /// </summary>
        public ProvidersStoreXPos(decimal prvs_id, decimal pd_code, decimal prvspd_admintax, decimal prvspd_comission, decimal prvspd_salespos, decimal prvspd_salesneg, string prvspd_status, DateTime prvspd_regdate, string prvspd_reguser, decimal prvspd_seqnbr, object prvspd_initvig, object prvspd_endvig, decimal prvspd_poslimitsalesperday)
        {
            Build(prvs_id, pd_code, prvspd_admintax, prvspd_comission, prvspd_salespos, prvspd_salesneg, prvspd_status, prvspd_regdate, prvspd_reguser, prvspd_seqnbr, prvspd_initvig, prvspd_endvig, prvspd_poslimitsalesperday);
        }

        /// <summary>
        /// Empty object for callers that set the properties one by one before calling an Add
        /// method, as AddProductToPOS and ProcessAssociatedPOS do.
        /// </summary>
        public ProvidersStoreXPos()
        {

        }

        /// <summary>
        /// Constroi um novo objeto com as propriedades iniciais
        /// </summary>
        public void Build(decimal prvs_id, decimal pd_code, decimal prvspd_admintax, decimal prvspd_comission, decimal prvspd_salespos, decimal prvspd_salesneg, string prvspd_status, DateTime prvspd_regdate, string prvspd_reguser, decimal prvspd_seqnbr, object prvspd_initvig, object prvspd_endvig, decimal prvspd_poslimitsalesperday)
        {
            PRVS_ID = prvs_id;
            PD_CODE = pd_code;
            PRVSPD_ADMINTAX = prvspd_admintax;
            PRVSPD_COMISSION = prvspd_comission;
            PRVSPD_SALESPOS = prvspd_salespos;
            PRVSPD_SALESNEG = prvspd_salesneg;
            PRVSPD_STATUS = prvspd_status;
            PRVSPD_REGDATE = prvspd_regdate;
            PRVSPD_REGUSER = prvspd_reguser;
            PRVSPD_SEQNBR = prvspd_seqnbr;
            PRVSPD_POSLIMITSALESPERDAY = prvspd_poslimitsalesperday;

            // A DBNull date leaves the property untouched, so a new object keeps
            // DateTime.MinValue; any other value goes through Convert.ToDateTime.
            if (!(prvspd_initvig == System.DBNull.Value))
                PRVSPD_INITVIG = Convert.ToDateTime(prvspd_initvig);

            if (!(prvspd_endvig == System.DBNull.Value))
                PRVSPD_ENDVIG = Convert.ToDateTime(prvspd_endvig);

            // BuildRow receives the identifiers, fees, limits, status and registration data, but
            // not the sequence number or either validity date.
            BuildRow(Row, prvs_id, pd_code, prvspd_admintax, prvspd_comission, prvspd_salespos, prvspd_salesneg, prvspd_status, prvspd_regdate, prvspd_reguser, prvspd_poslimitsalesperday);
        }

        /// <summary>
        /// Inserts this object as one row tied to its own PP_CODE, after taking the next sequence
        /// number for its POS and store pair. Unlike Add, it also writes the balance columns. Any
        /// exception, including one from Max.NextValue, is rethrown as a CYREVIAException with the
        /// original as the inner exception.
        /// </summary>
        public void AddWithProduct()
        {
            List<DBItem> list = null;
            InsertCommand insert = null;

            try
            {
                list = new List<DBItem>();
                list.Add(new DBItem("PD_CODE", PD_CODE));
                list.Add(new DBItem("PRVS_ID", PRVS_ID));

                // PP_CODE is left out of the filter list passed to Max.NextValue. The result is
                // stored on the object as well as inserted.
                PRVSPD_SEQNBR = Max.NextValue("PROVIDERSSTOREXPOS", "PRVSPD_SEQNBR", list);

                insert = new InsertCommand("PROVIDERSSTOREXPOS");
                insert.Fields.Add("PRVS_ID", this.PRVS_ID, ItemType.Number);
                insert.Fields.Add("PD_CODE", this.PD_CODE, ItemType.Number);

                // A zero is written as null, for this amount, the next three and the daily limit
                // below. For example, a PRVSPD_COMISSION of 0 stores null while 1.5 stores 1.5, so
                // these columns never receive a 0 from here.
                if (PRVSPD_ADMINTAX == 0)
                    insert.Fields.Add("PRVSPD_ADMINTAX", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_ADMINTAX", this.PRVSPD_ADMINTAX, ItemType.Number);

                if (PRVSPD_COMISSION == 0)
                    insert.Fields.Add("PRVSPD_COMISSION", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_COMISSION", this.PRVSPD_COMISSION, ItemType.Number);

                if (PRVSPD_SALESPOS == 0)
                    insert.Fields.Add("PRVSPD_SALESPOS", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_SALESPOS", this.PRVSPD_SALESPOS, ItemType.Number);

                if (PRVSPD_SALESNEG == 0)
                    insert.Fields.Add("PRVSPD_SALESNEG", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_SALESNEG", this.PRVSPD_SALESNEG, ItemType.Number);

                insert.Fields.Add("PRVSPD_STATUS", this.PRVSPD_STATUS, ItemType.String);
                insert.Fields.Add("PRVSPD_REGDATE", this.PRVSPD_REGDATE, ItemType.Date);
                insert.Fields.Add("PRVSPD_REGUSER", this.PRVSPD_REGUSER, ItemType.String);
                insert.Fields.Add("PRVSPD_SEQNBR", this.PRVSPD_SEQNBR, ItemType.Number);
                // PRVSPD_ENDVIG is not part of the insert, so the new row gets no end date from
                // this object; the update methods set it only on the rows they close.
                insert.Fields.Add("PRVSPD_INITVIG", this.PRVSPD_INITVIG, ItemType.Date);

                if (PRVSPD_POSLIMITSALESPERDAY == 0)
                    insert.Fields.Add("PRVSPD_POSLIMITSALESPERDAY", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_POSLIMITSALESPERDAY", this.PRVSPD_POSLIMITSALESPERDAY, ItemType.Number);

                // PP_CODE is written as it stands, so an object whose PP_CODE was never set
                // inserts 0 rather than null.
                insert.Fields.Add("PP_CODE", this.PP_CODE, ItemType.Number);
                // The balance fields have no zero-to-null rule, so an object that never set them
                // inserts 0, 0 and DateTime.MinValue.
                insert.Fields.Add("PRVSPD_SALDO", this._PRVSPD_SALDO, ItemType.Number);
                insert.Fields.Add("PRVSPD_SALDODAY", this._PRVSPD_SALDODAY, ItemType.Number);
                insert.Fields.Add("PRVSPD_DATEDAY", this._PRVSPD_DATEDAY, ItemType.Date);

                insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Método para inserir um ProvidersStoreXPos
        /// </summary>
        public void Add()
        {
            // Defaults to linking the POS to every product of its location as well as adding the
            // product-less row.
            Add(true);
        }

        /// <summary>
        /// Inserts one row per product linked to the POS's location when pLnkAllProducts is true,
        /// then always one row without PP_CODE. Example: for a location with products 5 and 8,
        /// Add(true) runs three inserts (PP_CODE 5, PP_CODE 8, then one with no PP_CODE), each
        /// after its own Max.NextValue call. Add(false) runs only the last insert. The balance
        /// columns are not written on any of these inserts.
        /// </summary>
        public void Add(bool pLnkAllProducts)
        {
            try
            {
                InsertCommand insert = null;

                if (pLnkAllProducts)
                {
                    SelectCommand select = new SelectCommand(QUERYPRODUCTSFORPDCODE);
                    // The location is found through the POS_DEVICE row of this PD_CODE. A POS with
                    // no location products gives an empty table, and then only the product-less
                    // row is inserted.
                    select.Fields.Add("PD_CODE", PD_CODE);
                    DataTable _Table = select.ReturnData(DataBase.Instance.CreateDatabase());

                    foreach (DataRow _Row in _Table.Rows)
                    {
                        List<DBItem> list = new List<DBItem>();
                        list.Add(new DBItem("PD_CODE", PD_CODE));
                        list.Add(new DBItem("PRVS_ID", PRVS_ID));

                        // The sequence number is asked for again on each pass, after the previous
                        // product row has been inserted.
                        PRVSPD_SEQNBR = Max.NextValue("PROVIDERSSTOREXPOS", "PRVSPD_SEQNBR", list);

                        insert = new InsertCommand("PROVIDERSSTOREXPOS");
                        insert.Fields.Add("PRVS_ID", this.PRVS_ID, ItemType.Number);
                        insert.Fields.Add("PD_CODE", this.PD_CODE, ItemType.Number);

                        if (PRVSPD_ADMINTAX == 0)
                            insert.Fields.Add("PRVSPD_ADMINTAX", null, ItemType.Number);
                        else
                            insert.Fields.Add("PRVSPD_ADMINTAX", this.PRVSPD_ADMINTAX, ItemType.Number);

                        if (PRVSPD_COMISSION == 0)
                            insert.Fields.Add("PRVSPD_COMISSION", null, ItemType.Number);
                        else
                            insert.Fields.Add("PRVSPD_COMISSION", this.PRVSPD_COMISSION, ItemType.Number);

                        if (PRVSPD_SALESPOS == 0)
                            insert.Fields.Add("PRVSPD_SALESPOS", null, ItemType.Number);
                        else
                            insert.Fields.Add("PRVSPD_SALESPOS", this.PRVSPD_SALESPOS, ItemType.Number);

                        if (PRVSPD_SALESNEG == 0)
                            insert.Fields.Add("PRVSPD_SALESNEG", null, ItemType.Number);
                        else
                            insert.Fields.Add("PRVSPD_SALESNEG", this.PRVSPD_SALESNEG, ItemType.Number);

                        insert.Fields.Add("PRVSPD_STATUS", this.PRVSPD_STATUS, ItemType.String);
                        insert.Fields.Add("PRVSPD_REGDATE", this.PRVSPD_REGDATE, ItemType.Date);
                        insert.Fields.Add("PRVSPD_REGUSER", this.PRVSPD_REGUSER, ItemType.String);
                        insert.Fields.Add("PRVSPD_SEQNBR", this.PRVSPD_SEQNBR, ItemType.Number);
                        insert.Fields.Add("PRVSPD_INITVIG", this.PRVSPD_INITVIG, ItemType.Date);

                        if (PRVSPD_POSLIMITSALESPERDAY == 0)
                            insert.Fields.Add("PRVSPD_POSLIMITSALESPERDAY", null, ItemType.Number);
                        else
                            insert.Fields.Add("PRVSPD_POSLIMITSALESPERDAY", this.PRVSPD_POSLIMITSALESPERDAY, ItemType.Number);

                        // PP_CODE comes from the location's product row, not from this object's
                        // PP_CODE property.
                        insert.Fields.Add("PP_CODE", Convert.ToDecimal(_Row["PP_CODE"]), ItemType.Number);

                        insert.Execute(DataBase.Instance.CreateDatabase());
                    }
                }


                // This insert runs whether or not the product loop ran. It leaves out PP_CODE, so
                // the row gets no product value from this object.
                List<DBItem> _PRVSPD_SEQNBRList = new List<DBItem>();
                _PRVSPD_SEQNBRList.Add(new DBItem("PD_CODE", PD_CODE));
                _PRVSPD_SEQNBRList.Add(new DBItem("PRVS_ID", PRVS_ID));

                PRVSPD_SEQNBR = Max.NextValue("PROVIDERSSTOREXPOS", "PRVSPD_SEQNBR", _PRVSPD_SEQNBRList);

                insert = new InsertCommand("PROVIDERSSTOREXPOS");
                insert.Fields.Add("PRVS_ID", this.PRVS_ID, ItemType.Number);
                insert.Fields.Add("PD_CODE", this.PD_CODE, ItemType.Number);

                if (PRVSPD_ADMINTAX == 0)
                    insert.Fields.Add("PRVSPD_ADMINTAX", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_ADMINTAX", this.PRVSPD_ADMINTAX, ItemType.Number);

                if (PRVSPD_COMISSION == 0)
                    insert.Fields.Add("PRVSPD_COMISSION", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_COMISSION", this.PRVSPD_COMISSION, ItemType.Number);

                if (PRVSPD_SALESPOS == 0)
                    insert.Fields.Add("PRVSPD_SALESPOS", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_SALESPOS", this.PRVSPD_SALESPOS, ItemType.Number);

                if (PRVSPD_SALESNEG == 0)
                    insert.Fields.Add("PRVSPD_SALESNEG", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_SALESNEG", this.PRVSPD_SALESNEG, ItemType.Number);

                insert.Fields.Add("PRVSPD_STATUS", this.PRVSPD_STATUS, ItemType.String);
                insert.Fields.Add("PRVSPD_REGDATE", this.PRVSPD_REGDATE, ItemType.Date);
                insert.Fields.Add("PRVSPD_REGUSER", this.PRVSPD_REGUSER, ItemType.String);
                insert.Fields.Add("PRVSPD_SEQNBR", this.PRVSPD_SEQNBR, ItemType.Number);
                insert.Fields.Add("PRVSPD_INITVIG", this.PRVSPD_INITVIG, ItemType.Date);

                if (PRVSPD_POSLIMITSALESPERDAY == 0)
                    insert.Fields.Add("PRVSPD_POSLIMITSALESPERDAY", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_POSLIMITSALESPERDAY", this.PRVSPD_POSLIMITSALESPERDAY, ItemType.Number);

                insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Método para atualizar o registro no banco de dados.
        /// </summary>
        public void Update()
        {
            try
            {
                // The closed rows end one day before the new start. For example, a PRVSPD_INITVIG
                // of the 10th gives an end date of the 9th, and AddDays keeps the time of day.
                // PRVSPD_INITVIG must therefore hold the new start date before Update is called.
                PRVSPD_ENDVIG = PRVSPD_INITVIG.AddDays(-1);

                UpdateCommand update = new UpdateCommand("PROVIDERSSTOREXPOS");
                update.Fields.Add("PRVSPD_STATUS", "C", ItemType.String);
                update.Fields.Add("PRVSPD_ENDVIG", this.PRVSPD_ENDVIG, ItemType.Date);
                update.Condition = "WHERE PRVS_ID = <<PRVS_ID and PD_CODE = <<PD_CODE and PRVSPD_STATUS IN ('A', 'I') AND PP_CODE = <<PP_CODE";
                update.Conditions.Add("PRVS_ID", this.PRVS_ID, ItemType.Number);
                update.Conditions.Add("PD_CODE", this.PD_CODE, ItemType.Number);
                update.Conditions.Add("PP_CODE", this.PP_CODE, ItemType.String);
                update.Execute(DataBase.Instance.CreateDatabase());

                List<DBItem> _PRVSPD_SEQNBRList = new List<DBItem>();
                _PRVSPD_SEQNBRList.Add(new DBItem("PD_CODE", PD_CODE));
                _PRVSPD_SEQNBRList.Add(new DBItem("PRVS_ID", PRVS_ID));

                // AddWithProduct takes a sequence number again itself, so the inserted row carries
                // the value computed there, not this one.
                this.PRVSPD_SEQNBR = Max.NextValue("PROVIDERSSTOREXPOS", "PRVSPD_SEQNBR", _PRVSPD_SEQNBRList);
                this.PRVSPD_INITVIG = PRVSPD_INITVIG;
                this.PRVSPD_STATUS = PRVSPD_STATUS;
                // The new row reuses every property of this object, so the caller sets the new
                // fees, limits, status and start date before calling Update.
                this.AddWithProduct();
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao Atualizar", ex);
            }
        }

        public void UpdateWithoutProduct()
        {
            try
            {
                // Same close-and-reinsert steps as Update, but for the product-less row; the
                // closed rows end on the day before PRVSPD_INITVIG.
                PRVSPD_ENDVIG = PRVSPD_INITVIG.AddDays(-1);

                UpdateCommand update = new UpdateCommand("PROVIDERSSTOREXPOS");

                update.Fields.Add("PRVSPD_STATUS", "C", ItemType.String);
                update.Fields.Add("PRVSPD_ENDVIG", this.PRVSPD_ENDVIG, ItemType.Date);
                // Product-less rows are matched by PP_CODE IS NULL, so no PP_CODE condition value
                // is added.
                update.Condition = "WHERE PRVS_ID = <<PRVS_ID and PD_CODE = <<PD_CODE and PRVSPD_STATUS IN ('A', 'I') AND PP_CODE IS NULL";
                update.Conditions.Add("PRVS_ID", this.PRVS_ID, ItemType.Number);
                update.Conditions.Add("PD_CODE", this.PD_CODE, ItemType.Number);
                update.Execute(DataBase.Instance.CreateDatabase());

                List<DBItem> _PRVSPD_SEQNBRList = new List<DBItem>();
                _PRVSPD_SEQNBRList.Add(new DBItem("PD_CODE", PD_CODE));
                _PRVSPD_SEQNBRList.Add(new DBItem("PRVS_ID", PRVS_ID));

                // AddWithoutProduct does not take a sequence number of its own, so the value set
                // here is the one it inserts.
                this.PRVSPD_SEQNBR = Max.NextValue("PROVIDERSSTOREXPOS", "PRVSPD_SEQNBR", _PRVSPD_SEQNBRList);
                this.PRVSPD_INITVIG = PRVSPD_INITVIG;
                this.PRVSPD_STATUS = PRVSPD_STATUS;
                this.AddWithoutProduct();
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao Atualizar", ex);
            }
        }

        /// <summary>
        /// Inserts this object as a product-less row, using whatever PRVSPD_SEQNBR is already set.
        /// The insert leaves out PP_CODE, stores zero fees and limits as null, and writes the
        /// balance columns unchanged. Errors are rethrown as a CYREVIAException, which
        /// UpdateWithoutProduct wraps once more.
        /// </summary>
        private void AddWithoutProduct()
        {
            try
            {
                InsertCommand insert = null;

                List<DBItem> list = new List<DBItem>();
                list.Add(new DBItem("PD_CODE", PD_CODE));
                list.Add(new DBItem("PRVS_ID", PRVS_ID));

                insert = new InsertCommand("PROVIDERSSTOREXPOS");
                insert.Fields.Add("PRVS_ID", this.PRVS_ID, ItemType.Number);
                insert.Fields.Add("PD_CODE", this.PD_CODE, ItemType.Number);

                if (PRVSPD_ADMINTAX == 0)
                    insert.Fields.Add("PRVSPD_ADMINTAX", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_ADMINTAX", this.PRVSPD_ADMINTAX, ItemType.Number);

                if (PRVSPD_COMISSION == 0)
                    insert.Fields.Add("PRVSPD_COMISSION", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_COMISSION", this.PRVSPD_COMISSION, ItemType.Number);

                if (PRVSPD_SALESPOS == 0)
                    insert.Fields.Add("PRVSPD_SALESPOS", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_SALESPOS", this.PRVSPD_SALESPOS, ItemType.Number);

                if (PRVSPD_SALESNEG == 0)
                    insert.Fields.Add("PRVSPD_SALESNEG", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_SALESNEG", this.PRVSPD_SALESNEG, ItemType.Number);

                insert.Fields.Add("PRVSPD_STATUS", this.PRVSPD_STATUS, ItemType.String);
                insert.Fields.Add("PRVSPD_REGDATE", this.PRVSPD_REGDATE, ItemType.Date);
                insert.Fields.Add("PRVSPD_REGUSER", this.PRVSPD_REGUSER, ItemType.String);
                insert.Fields.Add("PRVSPD_SEQNBR", this.PRVSPD_SEQNBR, ItemType.Number);
                insert.Fields.Add("PRVSPD_INITVIG", this.PRVSPD_INITVIG, ItemType.Date);

                if (PRVSPD_POSLIMITSALESPERDAY == 0)
                    insert.Fields.Add("PRVSPD_POSLIMITSALESPERDAY", null, ItemType.Number);
                else
                    insert.Fields.Add("PRVSPD_POSLIMITSALESPERDAY", this.PRVSPD_POSLIMITSALESPERDAY, ItemType.Number);

                insert.Fields.Add("PRVSPD_SALDO", this._PRVSPD_SALDO, ItemType.Number);
                insert.Fields.Add("PRVSPD_SALDODAY", this._PRVSPD_SALDODAY, ItemType.Number);
                insert.Fields.Add("PRVSPD_DATEDAY", this._PRVSPD_DATEDAY, ItemType.Date);

                insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Lists POS devices that have no row at all in PROVIDERSSTOREXPOS, for any store, product
        /// or status.
        /// </summary>
        public static DataTable ReturnNotAssociatedPOS(decimal PRVS_ID)
        {
            SelectCommand select = new SelectCommand(@"SELECT PD_CODE, PD_DESC FROM POS_DEVICE WHERE PD_CODE NOT IN 
            (SELECT PD_CODE FROM PROVIDERSSTOREXPOS)");
            return select.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Lists the POS devices that have any row, in any status, for the given store. Because the
        /// store filter sits inside the IN subquery, each device appears once however many rows it
        /// has.
        /// </summary>
        public static DataTable ReturnAssociatedPOS(decimal PRVS_ID)
        {
            SelectCommand select = new SelectCommand(@"SELECT PD_CODE, PD_DESC FROM POS_DEVICE WHERE PD_CODE IN 
            (SELECT PD_CODE FROM PROVIDERSSTOREXPOS WHERE PRVS_ID = >>PRVS_ID )");
            select.Fields.Add("PRVS_ID", PRVS_ID);
            return select.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Same as the query above, but covers every store of the provider through
        /// PROVIDERSXPROVIDERSSTORE.
        /// </summary>
        public static DataTable ReturnAssociatedPOSFromProvider(decimal PRV_ID)
        {
            SelectCommand select = new SelectCommand(@"SELECT PD_CODE, PD_DESC FROM POS_DEVICE WHERE PD_CODE IN 
            (SELECT PD_CODE FROM PROVIDERSSTOREXPOS WHERE PRVS_ID IN (SELECT PRVS_ID FROM PROVIDERSXPROVIDERSSTORE WHERE PRV_ID = >>PRV_ID ))");
            select.Fields.Add("PRV_ID", PRV_ID);
            return select.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Returns the rows not marked C for all of the provider's stores, with the POS description
        /// and the product short description, ordered by POS and then product. The outer filter
        /// keeps product-less rows and rows whose product was found with a short description. It
        /// drops a row whose PP_CODE has no match in POS_PRODUCTS or whose PP_SHORTDESC is null.
        /// </summary>
        public static DataTable ReturnAssociatedPosFromProviderWithProducts(decimal PRV_ID)
        {
            SelectCommand select = new SelectCommand(@"SELECT *
                                                    FROM
                                                    (
	                                                    SELECT
		                                                    A.PRVS_ID,
		                                                    A.PD_CODE,
		                                                    B.PD_DESC,
		                                                    C.PP_SHORTDESC,
		                                                    A.PP_CODE,
		                                                    A.PRVSPD_ADMINTAX,
		                                                    A.PRVSPD_COMISSION,
		                                                    A.PRVSPD_SALESPOS,
		                                                    A.PRVSPD_SALESNEG,
		                                                    A.PRVSPD_POSLIMITSALESPERDAY,
		                                                    A.PRVSPD_STATUS
	                                                    FROM
		                                                    PROVIDERSSTOREXPOS A
			                                                    JOIN POS_DEVICE B ON A.PD_CODE = B.PD_CODE
			                                                    LEFT JOIN POS_PRODUCTS C ON A.PP_CODE = C.PP_CODE
	                                                    WHERE
			                                                    A.PRVS_ID IN (SELECT D.PRVS_ID FROM PROVIDERSXPROVIDERSSTORE D WHERE D.PRV_ID = >>PRV_ID)
		                                                    AND A.PRVSPD_STATUS != 'C'
                                                    ) AUX
                                                    WHERE ( (PP_SHORTDESC IS NULL AND PP_CODE IS NULL) OR (PP_SHORTDESC IS NOT NULL AND PP_CODE IS NOT NULL) )
                                                    ORDER BY PD_CODE, PP_CODE");
            select.Fields.Add("PRV_ID", PRV_ID);
            return select.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Adds a product to the POS that lack it. For each store and POS pair from
        /// QUERYPOSWITHOUTPRODUCT, it copies the owning provider's POS fees and limits, sets status
        /// A and both dates to now, and inserts the row through AddWithProduct. A new Dealer is
        /// built for every pair, even when several pairs share a provider.
        /// </summary>
        public static void AddProductToPOS(decimal pPP_CODE, string pRegUser)
        {
            SelectCommand select = null;
            Dealer _Provider = null;
            ProvidersStoreXPos _InsertProvXPos = null;

            //Verifica POS que não possuem o produto
            select = new SelectCommand(QUERYPOSWITHOUTPRODUCT);
            select.Fields.Add("PP_CODE", pPP_CODE);
            DataTable _Table = select.ReturnData(DataBase.Instance.CreateDatabase());

            foreach (DataRow _Row in _Table.Rows)
            {
                // The store's PRVS_ID is passed to ProvidersxProvidersStore.ProviderFromStore, and
                // its result is used to build the Dealer whose POS defaults are copied below.
                _Provider = new Dealer(ProvidersxProvidersStore.ProviderFromStore(Convert.ToDecimal(_Row["PRVS_ID"])));

                _InsertProvXPos = new ProvidersStoreXPos();
                _InsertProvXPos.PRVS_ID = Convert.ToDecimal(_Row["PRVS_ID"]);
                _InsertProvXPos.PRVSPD_ADMINTAX = _Provider.PRV_POSADMINTAX;
                _InsertProvXPos.PRVSPD_COMISSION = _Provider.PRV_POSCOMISSION;
                _InsertProvXPos.PRVSPD_SALESNEG = _Provider.PRV_POSLIMITSALESNEG;
                _InsertProvXPos.PRVSPD_SALESPOS = _Provider.PRV_POSLIMITSALESPOS;
                _InsertProvXPos.PRVSPD_POSLIMITSALESPERDAY = _Provider.PRV_POSLIMITSALESPERDAY;
                _InsertProvXPos.PRVSPD_STATUS = "A";
                _InsertProvXPos.PD_CODE = Convert.ToDecimal(_Row["PD_CODE"]);
                _InsertProvXPos.PP_CODE = pPP_CODE;
                _InsertProvXPos.PRVSPD_REGDATE = DateTime.Now;
                _InsertProvXPos.PRVSPD_REGUSER = pRegUser;
                // REGDATE and INITVIG each read DateTime.Now separately, so they can differ by the
                // time between the two reads.
                _InsertProvXPos.PRVSPD_INITVIG = DateTime.Now;

                _InsertProvXPos.AddWithProduct();
            }
        }

        /// <summary>
        /// Makes the store's POS set match lstItens. First every row of each POS missing from the
        /// list is deleted; then each listed POS with no row for the store gets new rows filled
        /// from the provider's POS defaults. Example: the store has POS 10 and 11 and the list
        /// holds 11 and 12. All rows of POS 10 are deleted, POS 11 is left as it is whatever its
        /// values, and rows for POS 12 are inserted.
        /// </summary>
        public static void ProcessAssociatedPOS(decimal PRV_ID, decimal PRVS_ID, List<ListItem> lstItens, string REGUSER)
        {
            string itens = string.Empty;
            foreach (ListItem itm in lstItens)
            {
                // Each Value is parsed as a decimal and printed with the invariant culture, so the
                // list reads like 11,12 with a dot for any decimals. A Value that can't be read as
                // a number throws here, before anything is deleted.
                itens = itens + Convert.ToDecimal(itm.Value).ToString(CultureInfo.InvariantCulture) + ",";
            }
            itens = itens.TrimEnd(',');
            // An empty list becomes 0, so the IN clause still parses and the delete step removes
            // every row of the store except any with PD_CODE 0.
            if (itens == string.Empty)
                itens = "0";

            // The POS codes to remove are read first and then deleted one at a time. Each delete
            // matches only the store and POS, so it removes every product row and every status for
            // that POS, closed C rows included.
            SqlQuery cmdDelete = new SqlQuery(DataBase.Instance.CreateDatabase(), "SELECT PD_CODE FROM PROVIDERSSTOREXPOS WHERE PRVS_ID = >>PRVS_ID AND PD_CODE NOT IN (" + itens + ")");
            cmdDelete.AddParameter("PRVS_ID", PRVS_ID);

            DataTable _TableDel = cmdDelete.ExecuteDataTable();
            foreach (DataRow _RowDel in _TableDel.Rows)
            {
                cmdDelete = new SqlQuery(DataBase.Instance.CreateDatabase(), "DELETE FROM PROVIDERSSTOREXPOS WHERE PRVS_ID = >>PRVS_ID AND PD_CODE = >>PD_CODE");
                cmdDelete.AddParameter("PRVS_ID", PRVS_ID);
                cmdDelete.AddParameter("PD_CODE", _RowDel["PD_CODE"]);
                cmdDelete.ExecuteNonQuery();
            }

            foreach (ListItem item in lstItens)
            {
                SelectCommand select = new SelectCommand(QUERYCOUNT);
                select.Fields.Add("PRVS_ID", PRVS_ID);
                select.Fields.Add("PD_CODE", item.Value);

                int count = Convert.ToInt32(select.ReturnScalar(DataBase.Instance.CreateDatabase()));
                // The count includes rows of any status, so a POS whose only rows are closed (C)
                // still counts as linked and gets no new row.
                if (count == 0)
                {
                    Dealer _Provider = new Dealer(PRV_ID);
                    ProvidersStoreXPos _InsertProvXPos = new ProvidersStoreXPos();
                    _InsertProvXPos.PRVS_ID = PRVS_ID;
                    _InsertProvXPos.PRVSPD_ADMINTAX = _Provider.PRV_POSADMINTAX;
                    _InsertProvXPos.PRVSPD_COMISSION = _Provider.PRV_POSCOMISSION;
                    _InsertProvXPos.PRVSPD_SALESNEG = _Provider.PRV_POSLIMITSALESNEG;
                    _InsertProvXPos.PRVSPD_SALESPOS = _Provider.PRV_POSLIMITSALESPOS;
                    _InsertProvXPos.PRVSPD_STATUS = "A";
                    _InsertProvXPos.PD_CODE = Convert.ToDecimal(item.Value);
                    _InsertProvXPos.PRVSPD_REGDATE = DateTime.Now;
                    _InsertProvXPos.PRVSPD_REGUSER = REGUSER;
                    _InsertProvXPos.PRVSPD_INITVIG = DateTime.Now;
                    _InsertProvXPos.PRVSPD_POSLIMITSALESPERDAY = _Provider.PRV_POSLIMITSALESPERDAY;

                    // Rows for all of the location's products are inserted unless one of the
                    // provider's types has a PRVT_CODE equal to the PRVTCODEPROVSTORE setting;
                    // then Add(false) inserts only the product-less row. The type check is
                    // repeated for every new POS, and the loop runs over all the types even after
                    // a match.
                    bool executed = true;
                    foreach (IObject obj in ProviderType.List(PRV_ID))
                    {
                        var type = (ProviderType)obj;
                        if (type.PRVT_CODE == Settings.ReturnSPValue("PRVTCODEPROVSTORE"))
                            executed = false;
                    }

                    _InsertProvXPos.Add(executed);
                }
            }
        }

        /// <summary>
        /// Runs the totals query for the provider between lastDate and closeDate, both included,
        /// giving one row per POS, date and transaction.
        /// </summary>
        public static DataTable ReturnOpenedPOS(DateTime lastDate, DateTime closeDate, decimal PRV_ID)
        {
            SelectCommand select = new SelectCommand(
                QUERYPROVIDERSSTOREXPOSDATA);
            select.Fields.Add("PRV_ID", PRV_ID);
            select.Fields.Add("DATEBEGIN", lastDate);
            select.Fields.Add("DATEEND", closeDate);
            return select.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Returns the end date of the provider's closing record with the highest PCTM_ID,
        /// converted with Convert.ToDateTime.
        /// </summary>
        public static DateTime ReturnLastTranDate(decimal PRV_ID)
        {
            SelectCommand select = new SelectCommand(
                QUERYPROVIDERCLOSEDTRANSMT);
            select.Fields.Add("PRV_ID", PRV_ID);
            return Convert.ToDateTime(select.ReturnScalar(DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// PRVS_ID is the only property in this class marked PrimaryKey; it is also marked
        /// read-only for the attribute-driven layer.
        /// </summary>
        [Attributes.ReadOnly]
        [PrimaryKey]
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        public decimal PRVS_ID
        {
            get { return _PRVS_ID; }
            set { _PRVS_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PD_CODE
        {
            get { return _PD_CODE; }
            set { _PD_CODE = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PRVSPD_ADMINTAX
        {
            get { return _PRVSPD_ADMINTAX; }
            set { _PRVSPD_ADMINTAX = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PRVSPD_COMISSION
        {
            get { return _PRVSPD_COMISSION; }
            set { _PRVSPD_COMISSION = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PRVSPD_SALESPOS
        {
            get { return _PRVSPD_SALESPOS; }
            set { _PRVSPD_SALESPOS = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PRVSPD_SALESNEG
        {
            get { return _PRVSPD_SALESNEG; }
            set { _PRVSPD_SALESNEG = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PRVSPD_POSLIMITSALESPERDAY
        {
            get { return _PRVSPD_POSLIMITSALESPERDAY; }
            set { _PRVSPD_POSLIMITSALESPERDAY = value; }
        }

        /// <summary>
        /// The combo box for this status is filled from BaseStatusCollection using its DESC and
        /// CODE columns. This class itself writes A on new rows from its static helpers and C on
        /// the rows the update methods close.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 2, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string PRVSPD_STATUS
        {
            get { return _PRVSPD_STATUS; }
            set { _PRVSPD_STATUS = value; }
        }

        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime PRVSPD_REGDATE
        {
            get { return _PRVSPD_REGDATE; }
            set { _PRVSPD_REGDATE = value; }
        }

        /// <summary>
        /// Start of validity. The update methods derive the end date of the rows they close from
        /// it, one day earlier.
        /// </summary>
        [PropertyDetails("Data Inicio Vig", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime PRVSPD_INITVIG
        {
            get { return _PRVSPD_INITVIG; }
            set { _PRVSPD_INITVIG = value; }
        }

        /// <summary>
        /// The insert methods never write this column; the update methods write it only on the rows
        /// they close.
        /// </summary>
        [PropertyDetails("Data Fim Vig", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime PRVSPD_ENDVIG
        {
            get { return _PRVSPD_ENDVIG; }
            set { _PRVSPD_ENDVIG = value; }
        }

        /// <summary>
        /// Set by Max.NextValue before every insert except on the AddWithoutProduct path, which
        /// inserts the value UpdateWithoutProduct set. A value assigned by a caller is therefore
        /// replaced before it reaches the table.
        /// </summary>
        public decimal PRVSPD_SEQNBR
        {
            get { return _PRVSPD_SEQNBR; }
            set { _PRVSPD_SEQNBR = value; }
        }

        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 25)]
        public string PRVSPD_REGUSER
        {
            get { return _PRVSPD_REGUSER; }
            set { _PRVSPD_REGUSER = value; }
        }

        /// <summary>
        /// Being a decimal, this property cannot hold a missing product; product-less rows are
        /// handled by the separate without-product constructor, update and insert methods instead.
        /// </summary>
        public decimal PP_CODE
        {
            get { return _PP_CODE; }
            set { _PP_CODE = value; }
        }

        /// <summary>
        /// The balance properties are written only by AddWithProduct and AddWithoutProduct, exactly
        /// as they stand.
        /// </summary>
        public decimal PRVSPD_SALDO
        {
            get { return _PRVSPD_SALDO; }
            set { _PRVSPD_SALDO = value; }
        }

        public decimal PRVSPD_SALDODAY
        {
            get { return _PRVSPD_SALDODAY; }
            set { _PRVSPD_SALDODAY = value; }
        }

        public DateTime PRVSPD_DATEDAY
        {
            get { return _PRVSPD_DATEDAY; }
            set { _PRVSPD_DATEDAY = value; }
        }

    }
}
