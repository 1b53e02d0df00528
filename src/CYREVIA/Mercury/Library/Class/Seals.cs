/*
 * Each instance stands for one roll of seals, a numbered range from SEL_INIT_NUMBER to
 * SEL_FINAL_NUMBER kept as one row of the SEALS table. An instance is loaded by its SEL_ID or
 * filled from raw column values through Build. Add inserts a new roll, Update rewrites its range
 * and registration data, and DistribuctionUpdate also writes the provider, status, delivery and
 * receipt columns. Static isValid checks one seal number against active rolls and the hotlist
 * detail table, ValidateSealNumbers rejects ranges that overlap another roll, and ReturnPrv_Id
 * maps a seal number to its roll's provider. Every database call opens its own database through
 * DataBase.Instance.CreateDatabase(), so no two calls share a transaction.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Tabela generica
    /// </summary>
    [Serializable]
    [EditPage("wfm_Seals_Det.aspx")]
    [ClassDetails("Selos")]
    public sealed class Seals : Base.Object
    {
        /// <summary>
        /// Reads one roll by primary key, with the value added under the name SEL_ID filling the
        /// &gt;&gt;SEL_ID marker. The columns come in the same order as the parameters of Build.
        /// </summary>
        const string QUERYSEALS =
            "SELECT SEL_ID,SEL_INIT_NUMBER,SEL_FINAL_NUMBER,PRV_ID,SEL_STATUS," +
            "SEL_DELIVEREDBY,SEL_REGDATE,SEL_DTDELIVERY,SEL_REGUSER,SEL_RECEIVEDBY," +
            "SEL_DTRECEIVE " +
            "FROM SEALS " +
            "WHERE sel_id = >>SEL_ID";

        /// <summary>
        /// The value bound to &gt;&gt;SEL_ID here is a seal number, not a roll id. The query counts
        /// active ('A') rolls whose range contains it, so 150 against an active roll 100–200 counts
        /// 1.
        /// </summary>
        const string QUERYCOUNT =
            "SELECT COUNT(1) FROM SEALS WHERE  >>SEL_ID BETWEEN SEALS.SEL_INIT_NUMBER AND SEALS.SEL_FINAL_NUMBER AND SEALS.SEL_STATUS = 'A'";


        /// <summary>
        /// Finds the active roll that contains the number. The join to SEALSHOTLISTDT matches on
        /// both the roll id and SEL_NUMBER equal to the number, so SEL_NUMBER comes back non-null
        /// only when that exact seal is listed.
        /// </summary>
        const string QUERYSELEC =
            "SELECT SEALS.SEL_ID, SEALS.SEL_DTDELIVERY,SEALSHOTLISTDT.SEL_NUMBER " +
            "FROM SEALS " +
            "LEFT JOIN SEALSHOTLISTMT ON SEALS.SEL_ID = SEALSHOTLISTMT.SEL_ID " +
            "LEFT JOIN SEALSHOTLISTDT ON SEALSHOTLISTDT.SEL_ID = SEALS.SEL_ID AND SEALSHOTLISTDT.SEL_NUMBER = >>SEL_ID " +
            "WHERE  >>SEL_ID BETWEEN SEALS.SEL_INIT_NUMBER AND SEALS.SEL_FINAL_NUMBER AND SEALS.SEL_STATUS = 'A'";

        /// <summary>
        /// A range counts as taken when either of its endpoints falls inside another roll's range,
        /// or when it contains another roll's initial number.
        /// For example, existing 100–200 and new 150–300 gives a count of 1. The roll's own SEL_ID
        /// is excluded so saving an edited roll does not collide with itself. Status is not
        /// filtered, so inactive rolls also block a range.
        /// </summary>
        const string QUERYVALIDATESEAL =
            "SELECT COUNT(1) FROM SEALS WHERE (>>SEL_INIT_NUMBER BETWEEN SEL_INIT_NUMBER AND SEL_FINAL_NUMBER  OR >>SEL_FINAL_NUMBER BETWEEN SEL_INIT_NUMBER AND SEL_FINAL_NUMBER  OR SEL_INIT_NUMBER BETWEEN >>SEL_INIT_NUMBER AND >>SEL_FINAL_NUMBER ) AND SEL_ID <> >>SEL_ID";

        /// <summary>
        /// Status is not filtered here, so an inactive roll that contains the number can also
        /// supply the provider.
        /// </summary>
        const string QUERYRETURNPRVID =
            "SELECT PRV_ID FROM SEALS WHERE >>SEAL_NUMBER BETWEEN SEALS.SEL_INIT_NUMBER AND  SEALS.SEL_FINAL_NUMBER";

        #region Attributes

        /// <summary>
        /// Build skips nullable columns that arrive as DBNull, so such fields keep their defaults:
        /// null strings and DateTime.MinValue dates.
        /// </summary>
        private decimal _SEL_ID;
        private decimal _SEL_INIT_NUMBER;
        private decimal _SEL_FINAL_NUMBER;
        /// <summary>
        /// -1 means "no provider". It stays -1 when Build receives DBNull for PRV_ID, and it is the
        /// same marker ReturnPrv_Id returns.
        /// </summary>
        private decimal _PRV_ID = -1;
        private string _SEL_STATUS;
        private string _SEL_DELIVEREDBY;
        private DateTime _SEL_REGDATE;
        private DateTime _SEL_DTDELIVERY;
        private string _SEL_REGUSER;
        private string _SEL_RECEIVEDBY;
        private DateTime _SEL_DTRECEIVE;

        #endregion

        #region Public Region

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="pSel_id">Campo a ser Filtrado</param>
        public Seals(decimal pSel_id)
        {
            // The row returned for this id is passed to ReflectRow of the base class.
            var vSelectCommand = new Framework.DataBase.SelectCommand(QUERYSEALS);
            vSelectCommand.Fields.Add("SEL_ID", pSel_id);
            ReflectRow(vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }


        /// <summary>
        /// Construtor
        /// </summary>
        public Seals()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="pSel_id"></param>
        /// <param name="pSel_init_number"></param>
        /// <param name="pSel_final_number"></param>
        /// <param name="pPrv_id"></param>
        /// <param name="pSel_status"></param>
        /// <param name="pSel_deliveredby"></param>
        /// <param name="pSel_regdate"></param>
        /// <param name="pSel_dtdelivery"></param>
        /// <param name="pSel_reguser"></param>
        /// <param name="pSel_receivedby"></param>
        /// <param name="pSel_dtreceive"></param>
        public Seals(decimal pSel_id,
            decimal pSel_init_number,
            decimal pSel_final_number,
            object pPrv_id,
            string pSel_status,
            object pSel_deliveredby,
            object pSel_regdate,
            object pSel_dtdelivery,
            object pSel_reguser,
            object pSel_receivedby,
            object pSel_dtreceive)
        {
            // Takes the same values as Build, in the same order, and delegates to it.
            Build(pSel_id, pSel_init_number, pSel_final_number, pPrv_id,
                    pSel_status, pSel_deliveredby, pSel_regdate, pSel_dtdelivery,
                    pSel_reguser, pSel_receivedby, pSel_dtreceive);
        }

        /// <summary>
        /// Nullable columns are typed object, so values read straight from a data row, DBNull
        /// included, can be passed in. The id, both range numbers and the status are assigned
        /// without a DBNull check.
        /// </summary>
        public void Build(decimal pSel_id,
            decimal pSel_init_number,
            decimal pSel_final_number,
            object pPrv_id,
            string pSel_status,
            object pSel_deliveredby,
            object pSel_regdate,
            object pSel_dtdelivery,
            object pSel_reguser,
            object pSel_receivedby,
            object pSel_dtreceive)
        {
            SEL_ID = pSel_id;
            SEL_INIT_NUMBER = pSel_init_number;
            SEL_FINAL_NUMBER = pSel_final_number;
            if (pPrv_id != DBNull.Value)
            {
                // Convert.ToDecimal accepts any convertible value, such as an int or a numeric
                // string.
                PRV_ID = Convert.ToDecimal(pPrv_id);
            }
            SEL_STATUS = pSel_status;
            if (pSel_deliveredby != DBNull.Value)
            {
                SEL_DELIVEREDBY = pSel_deliveredby.ToString();
            }
            if (pSel_regdate != DBNull.Value)
            {
                // A direct unboxing cast: a value that is not a boxed DateTime throws
                // InvalidCastException.
                SEL_REGDATE = (DateTime)pSel_regdate;
            }
            if (pSel_dtdelivery != DBNull.Value)
            {
                SEL_DTDELIVERY = (DateTime)pSel_dtdelivery;
            }
            if (pSel_reguser != DBNull.Value)
            {
                SEL_REGUSER = pSel_reguser.ToString();
            }
            if (pSel_receivedby != DBNull.Value)
            {
                SEL_RECEIVEDBY = pSel_receivedby.ToString();
            }
            if (pSel_dtreceive != DBNull.Value)
            {
                SEL_DTRECEIVE = (DateTime)pSel_dtreceive;
            }
            // BuildRow receives the raw arguments, DBNull included, not the converted property
            // values.
            this.BuildRow(this.Row, new[]{pSel_id, pSel_init_number, pSel_final_number, pPrv_id,
                    pSel_status, pSel_deliveredby, pSel_regdate, pSel_dtdelivery,
                    pSel_reguser, pSel_receivedby, pSel_dtreceive});
        }

        /// <summary>
        /// Inserts only the range, status, registration date and registration user. PRV_ID and the
        /// delivery and receipt columns are left for DistribuctionUpdate. Any failure is rethrown
        /// with the original exception as the inner one.
        /// </summary>
        public void Add()
        {
            try
            {
                // The new key is stored on the instance before the insert runs, so SEL_ID already
                // holds it even if the insert then fails.
                SEL_ID = DataBase.Max.NextValue("SEALS", "SEL_ID");

                var vInsert =
                    new Framework.DataBase.InsertCommand("SEALS");


                vInsert.Fields.Add("SEL_ID", SEL_ID);
                vInsert.Fields.Add("SEL_INIT_NUMBER", SEL_INIT_NUMBER);
                vInsert.Fields.Add("SEL_FINAL_NUMBER", SEL_FINAL_NUMBER);
                vInsert.Fields.Add("SEL_STATUS", SEL_STATUS, Framework.DataBase.ItemType.String);
                vInsert.Fields.Add("SEL_REGDATE", SEL_REGDATE, Framework.DataBase.ItemType.Date);
                vInsert.Fields.Add("SEL_REGUSER", SEL_REGUSER, Framework.DataBase.ItemType.String);


                vInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception vEx)
            {
                throw new Exception("Erro ao inserir um selo", vEx);
            }
        }

        /// <summary>
        /// Changes only the range and the registration columns of the row matched by SEL_ID.
        /// Status, provider and delivery data are left as they are.
        /// </summary>
        public void Update()
        {
            try
            {
                var vUpdate =
                    new Framework.DataBase.UpdateCommand("SEALS");

                vUpdate.Fields.Add("SEL_INIT_NUMBER", SEL_INIT_NUMBER);
                vUpdate.Fields.Add("SEL_FINAL_NUMBER", SEL_FINAL_NUMBER);
                vUpdate.Fields.Add("SEL_REGDATE", SEL_REGDATE, Framework.DataBase.ItemType.Date);
                vUpdate.Fields.Add("SEL_REGUSER", SEL_REGUSER, Framework.DataBase.ItemType.String);
                // <<SEL_ID in the condition is filled from the Conditions entry with the same
                // name, not from Fields.
                vUpdate.Condition = " WHERE SEL_ID = <<SEL_ID";
                vUpdate.Conditions.Add("SEL_ID", SEL_ID);

                vUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception vEx)
            {
                throw new Exception("Erro ao atualizar um selo", vEx);
            }
        }

        /// <summary>
        /// Writes every column except SEL_ID from the current properties. A date that Build saw as
        /// DBNull is sent as DateTime.MinValue, and an unset provider is sent as -1.
        /// </summary>
        public void DistribuctionUpdate()
        {
            try
            {
                var vUpdate =
                    new Framework.DataBase.UpdateCommand("SEALS");

                vUpdate.Fields.Add("SEL_INIT_NUMBER", SEL_INIT_NUMBER);
                vUpdate.Fields.Add("SEL_FINAL_NUMBER", SEL_FINAL_NUMBER);
                vUpdate.Fields.Add("PRV_ID", PRV_ID);
                vUpdate.Fields.Add("SEL_STATUS", SEL_STATUS, Framework.DataBase.ItemType.String);
                vUpdate.Fields.Add("SEL_DELIVEREDBY", SEL_DELIVEREDBY, Framework.DataBase.ItemType.String);
                vUpdate.Fields.Add("SEL_DTDELIVERY", SEL_DTDELIVERY, Framework.DataBase.ItemType.Date);
                vUpdate.Fields.Add("SEL_RECEIVEDBY", SEL_RECEIVEDBY, Framework.DataBase.ItemType.String);
                vUpdate.Fields.Add("SEL_DTRECEIVE", SEL_DTRECEIVE, Framework.DataBase.ItemType.Date);
                vUpdate.Fields.Add("SEL_REGDATE", SEL_REGDATE, Framework.DataBase.ItemType.Date);
                vUpdate.Fields.Add("SEL_REGUSER", SEL_REGUSER, Framework.DataBase.ItemType.String);
                vUpdate.Condition = " WHERE SEL_ID = <<SEL_ID";
                vUpdate.Conditions.Add("SEL_ID", SEL_ID);

                vUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception vEx)
            {
                throw new Exception("Erro ao atualizar os dados de distribuição do Selo", vEx);
            }
        }

        /// <summary>
        /// pSEL_ID is a seal number. The checks run in order and stop at the first hit: no active
        /// roll contains it (SELO_INVALIDO), the roll has no delivery date (SELO_NAO_FOI_ENTREGUE),
        /// or the number is in the hotlist detail (SELO_HOTLIST). An empty string means the seal
        /// passed every check.
        /// </summary>
        public static string isValid(decimal pSEL_ID)
        {
            var vSelectCommand = new Framework.DataBase.SelectCommand(QUERYCOUNT);
            vSelectCommand.Fields.Add("SEL_ID", pSEL_ID);
            var result = vSelectCommand.ReturnScalar(DataBase.Instance.CreateDatabase());

            // Comparing the text "0" works whatever numeric type the database returns for COUNT.
            if (result.ToString() == "0")
                return "SELO_INVALIDO";

            vSelectCommand = new Framework.DataBase.SelectCommand(QUERYSELEC);
            vSelectCommand.Fields.Add("SEL_ID", pSEL_ID);
            // The count above guarantees a containing active roll exists. Only the row returned
            // here is checked for delivery and hotlist status.
            var vDrSeals = vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Example: number 150 in active roll 100–200 with a delivery date and no hotlist entry
            // passes both checks below and returns "".
            if (vDrSeals["SEL_DTDELIVERY"] == DBNull.Value)
                return "SELO_NAO_FOI_ENTREGUE";

            if (vDrSeals["SEL_NUMBER"] != DBNull.Value)
                return "SELO_HOTLIST";

            return "";

        }

        /// <summary>
        /// Validar se faixa de Selos já esta cadastrada
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public string ValidateSealNumbers(int pType)
        {
            // Binds the instance's current range and id. A roll not yet added keeps SEL_ID 0
            // unless it was set, so only a row with id 0 would be excluded from the comparison.
            var vSelect = new Framework.DataBase.SelectCommand(QUERYVALIDATESEAL);

            vSelect.Fields.Add("SEL_INIT_NUMBER", SEL_INIT_NUMBER);
            vSelect.Fields.Add("SEL_FINAL_NUMBER", SEL_FINAL_NUMBER);
            vSelect.Fields.Add("SEL_ID", SEL_ID);
            


            object vScalar = vSelect.ReturnScalar(DataBase.Instance.CreateDatabase());
            // A nonzero count means the range collides with another roll. An empty string means
            // the range is free, matching the codes isValid uses.
            if (vScalar.ToString() != "0")
            {
                return "SELO_CADASTRADO";
            }

            return "";
        }

        /// <summary>
        /// Método para retornar o Pedido apartir de um selo.
        /// </summary>
        /// <param name="SEAL_NUMBER"></param> 
        /// <returns>decimal</returns>
        /// <returns>PRV_ID</returns>
        public static decimal ReturnPrv_Id(decimal SEAL_NUMBER)
        {
            var vSelect = new Framework.DataBase.SelectCommand(QUERYRETURNPRVID);
            vSelect.Fields.Add("SEAL_NUMBER", SEAL_NUMBER);

            object vScalar = vSelect.ReturnScalar(DataBase.Instance.CreateDatabase());
            // When several rolls contain the number, the scalar comes from whichever row the
            // database returns first. A roll without a provider yields -1, the "no provider" marker.
            if (vScalar == DBNull.Value)
                return -1;
            // The database value is converted with Convert.ToDecimal, whatever numeric type it
            // arrives as.
            return Convert.ToDecimal(vScalar);
        }


        #endregion
        #region Propriedades

        /// <summary>
        /// The key is read-only on the edit page, and Add assigns it.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal)]
        [PrimaryKey]
        [ReadOnly]
        [Hidden(false, false, true)]
        public decimal SEL_ID
        {
            get { return _SEL_ID; }
            set { _SEL_ID = value; }
        }

        /// <summary>
        /// The CustomValidator names ValidateSealNumbers, which checks both endpoints of the range
        /// even though it is attached to the initial number.
        /// </summary>
        [PropertyDetails("Número Inicial", VarType.Decimal)]
        [CustomValidator("ValidateSealNumbers")]
        [Required]
        public decimal SEL_INIT_NUMBER
        {
            get { return _SEL_INIT_NUMBER; }
            set { _SEL_INIT_NUMBER = value; }
        }

        [PropertyDetails("Numero Final", VarType.Decimal)]
        [Required]
        public decimal SEL_FINAL_NUMBER
        {
            get { return _SEL_FINAL_NUMBER; }
            set { _SEL_FINAL_NUMBER = value; }
        }

        /// <summary>
        /// Keeps the -1 "no provider" value until a provider is chosen or loaded.
        /// </summary>
        [PropertyDetails("Provider ", VarType.String, 1, InterfaceType.ComboBox,
            "CYREVIA.Mercury.Library.Collections.ProviderPostAttendantCollection", "PRV_DESC", "PRV_ID")]
        [Hidden(false, true, true)]
        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }

        /// <summary>
        /// 'A' is the status value that QUERYCOUNT and QUERYSELEC treat as an active roll.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox,
            "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Hidden(false, true, false)]
        public string SEL_STATUS
        {
            get { return _SEL_STATUS; }
            set { _SEL_STATUS = value; }
        }

        [PropertyDetails("Entregue Por", VarType.String, 40)]
        [Hidden(false, true, true)]
        public string SEL_DELIVEREDBY
        {
            get { return _SEL_DELIVEREDBY; }
            set { _SEL_DELIVEREDBY = value; }
        }

        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [Hidden(false, true, true)]
        [HiddenDataGrid]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime SEL_REGDATE
        {
            get { return _SEL_REGDATE; }
            set { _SEL_REGDATE = value; }
        }

        [Hidden(false, true, true)]
        [PropertyDetails("Data Entrega", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime SEL_DTDELIVERY
        {
            get { return _SEL_DTDELIVERY; }
            set { _SEL_DTDELIVERY = value; }
        }

        [HiddenDataGrid]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        public string SEL_REGUSER
        {
            get { return _SEL_REGUSER; }
            set { _SEL_REGUSER = value; }
        }

        [Hidden(false, true, true)]
        [PropertyDetails("Recebido Por", VarType.String, 40)]
        public string SEL_RECEIVEDBY
        {
            get { return _SEL_RECEIVEDBY; }
            set { _SEL_RECEIVEDBY = value; }
        }

        [Hidden(false, true, true)]
        [PropertyDetails("Data Recebimento", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime SEL_DTRECEIVE
        {
            get { return _SEL_DTRECEIVE; }
            set { _SEL_DTRECEIVE = value; }
        }
        #endregion
    }
}
