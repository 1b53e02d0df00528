/*
 * Puts a range of seal numbers on a hotlist and keeps one header row per roll in SEALSHOTLISTMT. A
 * caller first sets SEL_INIT_NUMBER, SEL_FINAL_NUMBER, HLR_ID and SEL_REGUSER.
 * ValidateSealNumbers, tied to SEL_INIT_NUMBER by CustomValidator, can reject the range before
 * that. Add finds every roll overlapping the range, writes one header per roll and caches each
 * roll's bounds. It then writes one SEALSHOTLISTDT row per seal number, pointing at its roll's
 * header, all in one transaction. The constructors either load a header by id or fill the object
 * through Build, and Update rewrites a header's roll and reason.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;

using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;


namespace CYREVIA.Mercury.Library.Class
{

    [Serializable()]
    [ClassDetails("Hotlist de Selos")]
    [EditPage("wfm_SealsHotList_Det.aspx")]
    public sealed class SealsHotlistMt : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Loads one header by id; the &gt;&gt;SHLMT_ID marker is filled from the Fields entry of
        /// the same name. The range columns are not selected, so a header loaded this way carries
        /// no seal range.
        /// </summary>
        private const string QUERYSEALSHOTLISTMT = "SELECT SHLMT_ID,SEL_ID,HLR_ID FROM SEALSHOTLISTMT WHERE shlmt_id = >>SHLMT_ID";
        /// <summary>
        /// Finds every seal roll that overlaps the requested range, so a range spanning several
        /// rolls yields one SEL_ID value per roll and Add writes one header per roll.
        /// </summary>
        private const string QUERYADD = "SELECT DISTINCT(SEL_ID) FROM SEALS WHERE SEL_INIT_NUMBER <= >>SEL_FINAL_NUMBER " +
                                        " AND SEL_FINAL_NUMBER >= >>SEL_INIT_NUMBER";
        /// <summary>
        /// Reads one roll's first and last seal number; Add runs it inside its transaction for each
        /// roll that QUERYADD returned.
        /// </summary>
        private const string QUERYDRTEMP = "SELECT SEL_INIT_NUMBER, SEL_FINAL_NUMBER FROM SEALS WHERE SEL_ID = >>SEL_ID";
        private const string QUERYSELTEMP = "SELECT SEL_ID FROM SEALS WHERE >>I  BETWEEN SEL_INIT_NUMBER AND SEL_FINAL_NUMBER";
        /// <summary>
        /// Counts the rolls that contain the requested first number; zero means that end of the
        /// range lies in no roll.
        /// </summary>
        private const string QUERYCOUNT1 = "SELECT COUNT(1) FROM SEALS WHERE >>SEL_INIT_NUMBER BETWEEN SEL_INIT_NUMBER AND SEL_FINAL_NUMBER";
        /// <summary>
        /// Same check as QUERYCOUNT1, for the requested last number.
        /// </summary>
        private const string QUERYCOUNT2 = "SELECT COUNT(1) FROM SEALS WHERE >>SEL_FINAL_NUMBER BETWEEN SEL_INIT_NUMBER AND SEL_FINAL_NUMBER";
        /// <summary>
        /// Counts the seals in the range that already have a detail row in SEALSHOTLISTDT, whatever
        /// their status or header.
        /// </summary>
        private const string QUERYCOUNT3 = @"SELECT COUNT(1) FROM SEALSHOTLISTDT WHERE SEALSHOTLISTDT.SEL_NUMBER BETWEEN >>SEL_INIT_NUMBER " +
                                            " AND >>SEL_FINAL_NUMBER ";

        /// <summary>
        /// Add overwrites this with each new header id, so after Add it holds the id generated for
        /// the last roll.
        /// </summary>
        private decimal _SHLMT_ID;
        private decimal _SEL_ID;
        private decimal _HLR_ID;
        /// <summary>
        /// Bounds of the range to hotlist, both inclusive; Add uses them to create detail rows, and
        /// neither Add nor Update writes them to the header table.
        /// </summary>
        private decimal _SEL_INIT_NUMBER;
        private decimal _SEL_FINAL_NUMBER;
        private String _SEL_REGUSER;

        // Construtor
        public SealsHotlistMt(decimal pShlmt_id)
        {

            // Runs QUERYSEALSHOTLISTMT on its own database connection and hands the single
            // returned row to ReflectRow.
            SelectCommand dsCommand = new SelectCommand(QUERYSEALSHOTLISTMT);

            dsCommand.Fields.Add("SHLMT_ID", pShlmt_id);
            ReflectRow(dsCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));

        }

        //Empty Constructor
        public SealsHotlistMt()
        {
        }

        public SealsHotlistMt(decimal pShlmt_id, decimal pSel_id, decimal pHlr_id)
        {
            // Fills the object through BuildLine, so the range properties end up zero.
            BuildLine(pShlmt_id, pSel_id, pHlr_id);
        }

        public void BuildLine(decimal pShlmt_id, decimal pSel_id, decimal pHlr_id)
        {
            // The current range values are read as arguments before Build resets them, so BuildRow
            // gets them while the properties end as zero; on a fresh object both are zero anyway.
            Build(pShlmt_id, pSel_id, pHlr_id, SEL_INIT_NUMBER, SEL_FINAL_NUMBER, "");
        }

        public void Build(decimal pShlmt_id, decimal pSel_id, decimal pHlr_id, decimal pSEL_INIT_NUMBER, decimal pSEL_FINAL_NUMBER, String pSEL_REGUSER)
        {
            // The key fields go to the properties, while the range and user are cleared; the
            // passed range and user values reach only the row built by BuildRow.
            SHLMT_ID = pShlmt_id;
            SEL_ID = pSel_id;
            HLR_ID = pHlr_id;
            SEL_INIT_NUMBER = 0;
            SEL_FINAL_NUMBER = 0;
            SEL_REGUSER = "";

            BuildRow(this.Row, pShlmt_id, pSel_id, pHlr_id, pSEL_INIT_NUMBER, pSEL_FINAL_NUMBER, pSEL_REGUSER);
        }

        /// <summary>
        /// Writes the whole hotlist entry for the current range in one transaction: headers first,
        /// then one detail per seal number. Example: rolls A (1..100) and B (101..200) with range
        /// 95..105 give two headers and eleven details, 95..100 under A's header and 101..105 under
        /// B's.
        /// </summary>
        public void Add()
        {
            //iniciando transacao
            Transaction trans = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            try
            {
                SelectCommand dComm = new SelectCommand(QUERYADD);
                dComm.Fields.Add("SEL_INIT_NUMBER", SEL_INIT_NUMBER);
                dComm.Fields.Add("SEL_FINAL_NUMBER", SEL_FINAL_NUMBER);
                dComm.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                // Each row is one distinct SEL_ID of a roll overlapping the range; with no rows,
                // no header is written and, for a non-empty range, the first detail lookup fails
                // and everything rolls back.
                System.Data.DataTable dt = dComm.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                // All three are keyed by the roll id as text: dHash gives the header id created
                // for that roll, and bHash and eHash give the roll's first and last seal number.
                // DISTINCT in QUERYADD keeps the keys unique, which Hashtable.Add requires.
                System.Collections.Hashtable dHash = new System.Collections.Hashtable();
                System.Collections.Hashtable bHash = new System.Collections.Hashtable();
                System.Collections.Hashtable eHash = new System.Collections.Hashtable();
                //gravando o range do lote na SealsHotlistMt
                var selList = new String[dt.Rows.Count]; int i = 0;
                foreach (System.Data.DataRow dRow in dt.Rows)
                {
                    var dbitems = new System.Collections.Generic.List<DBItem>();
                    dbitems.Add(new DBItem("SEL_ID", Convert.ToDecimal(dRow["SEL_ID"].ToString()), ItemType.Number));
                     
                    // The next header id comes from Max.NextValue for SEALSHOTLISTMT.SHLMT_ID,
                    // given the roll's SEL_ID as an extra item. It is stored in the field so that
                    // the insert below reads it through SHLMT_ID.
                    _SHLMT_ID = Max.NextValue("SEALSHOTLISTMT", "SHLMT_ID", dbitems);

                    dHash.Add(dRow["SEL_ID"].ToString(), _SHLMT_ID);
                    //inicio insert SEALSHOTLISTMT
                    InsertCommand rList = new InsertCommand("SEALSHOTLISTMT");
                    rList.Fields.Add("SHLMT_ID", SHLMT_ID);
                    rList.Fields.Add("SEL_ID", Convert.ToDecimal(dRow["SEL_ID"].ToString()));
                    // Every header written by one Add shares the same reason.
                    rList.Fields.Add("HLR_ID", HLR_ID);
                    // Runs on the transaction, so the headers stay uncommitted until every detail
                    // has been written.
                    rList.Execute(trans);

                    //inicio SealsHotlistDt
                    SelectCommand comm = new SelectCommand(QUERYDRTEMP);
                    comm.Fields.Add("SEL_ID", dRow["SEL_ID"].ToString());
                    // Reads through the same transaction; each roll returned by QUERYADD is looked
                    // up here by its id.
                    System.Data.DataRow bRow = comm.ReturnDataRow(trans);
                    bHash.Add(dRow["SEL_ID"].ToString(), bRow["SEL_INIT_NUMBER"].ToString());
                    eHash.Add(dRow["SEL_ID"].ToString(), bRow["SEL_FINAL_NUMBER"].ToString());
                    // Keeps the rolls in query order; the lookup below takes the first roll in
                    // this order that contains a number.
                    selList[i] = dRow["SEL_ID"].ToString();
                    i++;
                }

                // Inclusive on both ends, so 1000..1002 writes three details. If the first number
                // is larger than the last, no details are written, while the headers are still
                // inserted.
                for (decimal pos = _SEL_INIT_NUMBER; pos <= _SEL_FINAL_NUMBER; pos++)
                {
                    String selId = string.Empty;

                    // Scans the cached bounds instead of querying per number. A number in no
                    // cached roll leaves selId empty, so the dHash lookup yields null and the
                    // whole Add rolls back.
                    foreach (String key in selList)
                    {
                        Decimal dIni = Convert.ToDecimal(bHash[key]);
                        Decimal dFin = Convert.ToDecimal(eHash[key]);
                        if (pos >= dIni && pos <= dFin)
                        {
                            selId = key;
                            break;
                        }
                    }
                    SelectCommand shldt = new SelectCommand(QUERYSELTEMP);
                    shldt.Fields.Add("I", pos);
                    shldt.ReturnScalar(trans);

                    //gravando o range de selo do lote na SealsHotlistDt
                    InsertCommand rDt = new InsertCommand("SEALSHOTLISTDT");
                    // Links the detail to the header created for its roll in the loop above.
                    rDt.Fields.Add("SHLMT_ID", Convert.ToDecimal(dHash[selId].ToString()));
                    rDt.Fields.Add("SEL_ID", Convert.ToDecimal(selId));
                    rDt.Fields.Add("SEL_NUMBER", pos);
                    rDt.Fields.Add("SHLDT_DATETIME", DateTime.Now, ItemType.Date);
                    // New details start with status "A", and SEL_REGUSER is written as the
                    // registering user.
                    rDt.Fields.Add("SHLDT_STATUS", "A", ItemType.String);
                    rDt.Fields.Add("SHLDT_REGDATE", DateTime.Now, ItemType.Date);
                    rDt.Fields.Add("SHLDT_REGUSER", SEL_REGUSER, ItemType.String);

                    rDt.Execute(trans);
                }
                // Commits only after every header and every detail has been written.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Any failure undoes every header and detail written so far, then rethrows with
                // the original exception inside.
                trans.Rollback();
                throw new Exception("Erro ao inserir os selos na Hotlist", ex);
            }
        }

        /// <summary>
        /// Rewrites only the roll and reason of the header whose id is SHLMT_ID, on its own
        /// connection and without a transaction; the detail rows are left untouched.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand updateCommand = new UpdateCommand("SEALSHOTLISTMT");
                updateCommand.Fields.Add("SEL_ID", SEL_ID);
                updateCommand.Fields.Add("HLR_ID", HLR_ID);

                updateCommand.Condition = " WHERE SHLMT_ID = <<SHLMT_ID";
                updateCommand.Conditions.Add("SHLMT_ID", SHLMT_ID);
                updateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar a hotlist de selos", ex);
            }
        }

        /// <summary>
        /// Returns "RANGE_INVALIDO" when the first or last number lies in no roll and
        /// "SELO_HOTLIST" when any number in the range already has a detail row. Returns an empty
        /// string when both checks pass. Only the two ends are tested against rolls.
        /// </summary>
        public String ValidateSealNumbers(int pType)
        {
            SelectCommand comm = new SelectCommand(QUERYCOUNT1);
            comm.Fields.Add("SEL_INIT_NUMBER", _SEL_INIT_NUMBER);
            object count1 = comm.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            SelectCommand c2 = new SelectCommand(QUERYCOUNT2);
            c2.Fields.Add("SEL_FINAL_NUMBER", _SEL_FINAL_NUMBER);
            object count2 = c2.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            // The counts are compared as text, so any non-zero count passes; the hotlist query
            // runs only when both ends lie in a roll.
            if (count1.ToString() == "0" || count2.ToString() == "0")
                return "RANGE_INVALIDO";
            else
            {
                SelectCommand c3 = new SelectCommand(QUERYCOUNT3);
                c3.Fields.Add("SEL_INIT_NUMBER", _SEL_INIT_NUMBER);
                c3.Fields.Add("SEL_FINAL_NUMBER", _SEL_FINAL_NUMBER);
                object count3 = c3.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                if (count3.ToString() != "0")
                    return "SELO_HOTLIST";
            }

            return "";
        }

        /// <summary>
        /// Header key; Add fills it from Max.NextValue.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal)]
        [PrimaryKey, Hidden(false, false, true), ReadOnly]
        public decimal SHLMT_ID
        {
            get { return _SHLMT_ID; }
            set { _SHLMT_ID = value; }
        }

        /// <summary>
        /// The roll the header belongs to, also marked as a key.
        /// </summary>
        [Hidden(false, true, true), PropertyDetails("Rolo", VarType.Decimal), PrimaryKey]
        public decimal SEL_ID
        {
            get { return _SEL_ID; }
            set { _SEL_ID = value; }
        }

        /// <summary>
        /// Hotlist reason, chosen from a combo filled by HotlistReasonCollection that shows
        /// HLR_DESC and stores HLR_ID.
        /// </summary>
        [Required]
        [PropertyDetails("Razão da Hotlist", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.HotlistReasonCollection", "HLR_DESC", "HLR_ID")]
        public decimal HLR_ID
        {
            get { return _HLR_ID; }
            set { _HLR_ID = value; }
        }

        /// <summary>
        /// First number of the range; its CustomValidator names ValidateSealNumbers, which checks
        /// both ends and the whole range.
        /// </summary>
        [HiddenDataGrid]
        [PropertyDetails("Número Inicial", VarType.Decimal)]
        [Required]
        [CustomValidator("ValidateSealNumbers")]
        [Hidden(true, false, false)]
        public decimal SEL_INIT_NUMBER
        {
            get { return _SEL_INIT_NUMBER; }
            set { _SEL_INIT_NUMBER = value; }
        }

        [Required]
        [HiddenDataGrid]
        [PropertyDetails("Número Final", VarType.Decimal)]
        [Hidden(true, false, false)]
        public decimal SEL_FINAL_NUMBER
        {
            get { return _SEL_FINAL_NUMBER; }
            set { _SEL_FINAL_NUMBER = value; }
        }

        /// <summary>
        /// User that Add writes into each detail row's SHLDT_REGUSER.
        /// </summary>
        [System.ComponentModel.DefaultValue("REGUSER")]
        [HiddenDataGrid]
        [Hidden(true, true, true)]
        [PropertyDetails("Usuário Registro", VarType.Decimal)]
        public String SEL_REGUSER
        {
            get { return _SEL_REGUSER; }
            set { _SEL_REGUSER = value; }
        }

    }
}
