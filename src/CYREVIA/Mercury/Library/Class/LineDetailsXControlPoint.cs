/*
 * Maps a row of LINEDETAILSXCONTROLPOINT, keyed by LD_ID, CP_ID and LDCP_SEQNBR, and reads and
 * writes it through the framework's select, insert and update commands, each run on a new database
 * from DataBase.Instance.CreateDatabase(). An object is loaded by key, filled from values through
 * Build, or created empty and filled through its properties. Add picks the next LDCP_SEQNBR and
 * places the new row after the highest LDCP_SEQUENCE of its LD_ID. Update writes the fields back
 * and, when a row of the same LD_ID already holds the wanted LDCP_SEQUENCE, first gives that row
 * this row's stored sequence, so the two swap places.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Pontos de Controle
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Pontos de Controle")]
    [SecuritySysMenu(97)]
    public sealed class LineDetailsXControlPoint : Base.Object
    {
        /// <summary>
        /// Each &gt;&gt;NAME placeholder matches a field added under that name before the query
        /// runs; the three conditions together select at most one row by its full key.
        /// </summary>
        private const string gQUERYCONSTRUCTOR = "SELECT LD_ID,CP_ID,LDCP_SEQNBR,LDCP_STATUS,LDCP_REGDATE,LDCP_REGUSER,LDCP_SEQUENCE,LDR_ID FROM LINEDETAILSXCONTROLPOINT WHERE LD_ID = >>LD_ID AND CP_ID = >>CP_ID AND LDCP_SEQNBR = >>LDCP_SEQNBR";

        /// <summary>
        /// Sorted descending, so row 0 holds the highest LDCP_SEQUENCE of the LD_ID, which Add uses
        /// to place a new row last.
        /// </summary>
        private const string gSELECT_LDCP_SEQUENCE = "Select LDCP_SEQUENCE from LINEDETAILSXCONTROLPOINT where LD_ID = >>LD_ID order by LDCP_SEQUENCE desc";

        /// <summary>
        /// Finds the key of the row of an LD_ID that currently holds a given LDCP_SEQUENCE; Update
        /// uses it to detect a clash.
        /// </summary>
        private const string gSELECT_LINEDETAILSXCONTROLPOINT_LDCP_SEQUENCE_LD_ID = "Select LD_ID ,CP_ID ,LDCP_SEQNBR from LINEDETAILSXCONTROLPOINT where LDCP_SEQUENCE = >>LDCP_SEQUENCE and LD_ID = >>LD_ID";

        /// <summary>
        /// Reads this row's stored sequence by its full key before Update overwrites it.
        /// </summary>
        private const string gSELECT_LINEDETAILSXCONTROLPOINT_LDCP_SEQNBR_LD_ID_CP_ID = "Select LD_ID ,CP_ID ,LDCP_SEQNBR,LDCP_SEQUENCE from LINEDETAILSXCONTROLPOINT where LD_ID = >>LD_ID AND CP_ID = >>CP_ID AND LDCP_SEQNBR = >>LDCP_SEQNBR";

        private decimal _LD_ID;

        private decimal _CP_ID;

        private decimal _LDCP_SEQNBR;

        private string _LDCP_STATUS;

        private DateTime _LDCP_REGDATE;

        private string _LDCP_REGUSER;

        private decimal _LDCP_SEQUENCE;

        private decimal _LDR_ID;

        /// <summary>
        /// Selects the row whose three key parts match and passes it to ReflectRow to fill the
        /// properties.
        /// </summary>
        public LineDetailsXControlPoint(decimal pLd_id, decimal pCp_id, decimal pLdcp_seqnbr)
        {
            SelectCommand vSelectCommand = new SelectCommand(gQUERYCONSTRUCTOR);
            vSelectCommand.Fields.Add("LD_ID", pLd_id, ItemType.Number);
            vSelectCommand.Fields.Add("CP_ID", pCp_id, ItemType.Number);
            vSelectCommand.Fields.Add("LDCP_SEQNBR", pLdcp_seqnbr, ItemType.Number);

            DataRow vDataRow = vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            ReflectRow(vDataRow);
        }

        /// <summary>
        /// pLDR_ID is an object so that a DBNull from a data row can be passed in unchanged.
        /// </summary>
        public LineDetailsXControlPoint(decimal pLd_id, decimal pCp_id, decimal pLldcp_seqnbr, string pLdcp_status, DateTime pLdcp_regdate, string pLdcp_reguser, decimal pLdcp_sequence, object pLDR_ID)
        {
            Build(pLd_id, pCp_id, pLldcp_seqnbr, pLdcp_status, pLdcp_regdate, pLdcp_reguser, pLdcp_sequence, pLDR_ID);
        }

        /// <summary>
        /// Every field keeps its type default: zero keys and sequence, null strings and
        /// DateTime.MinValue for the date.
        /// </summary>
        public LineDetailsXControlPoint()
        {
        }

        public void Build(decimal pLd_id, decimal pCp_id, decimal pLdcp_seqnbr, string pLdcp_status, DateTime pLdcp_regdate, string pLdcp_reguser, decimal pLdcp_sequence, object pLDR_ID)
        {
            LD_ID = pLd_id;
            CP_ID = pCp_id;
            LDCP_SEQNBR = pLdcp_seqnbr;
            LDCP_STATUS = pLdcp_status;
            LDCP_REGDATE = pLdcp_regdate;
            LDCP_REGUSER = pLdcp_reguser;
            LDCP_SEQUENCE = pLdcp_sequence;
            // A DBNull direction is skipped, so LDR_ID keeps its prior value (0 on a new object),
            // while the raw DBNull still goes into the row below.
            if (pLDR_ID != DBNull.Value)
                LDR_ID = Convert.ToDecimal(pLDR_ID);

            // The values follow the same column order as the select list of gQUERYCONSTRUCTOR.
            BuildRow(this.Row,
                new object[8] { 
                    pLd_id,
                    pCp_id,
                    pLdcp_seqnbr,
                    pLdcp_status,
                    pLdcp_regdate,
                    pLdcp_reguser,
                    pLdcp_sequence,
                    pLDR_ID
                });
        }

        public void Add()
        {
            try
            {
                // The existing sequences of the LD_ID are read before the insert, so the new row's
                // place comes from the rows already stored.
                SelectCommand vSelectCommand = new SelectCommand(gSELECT_LDCP_SEQUENCE);
                vSelectCommand.Fields.Add("LD_ID", LD_ID, ItemType.Number);
                DataTable vDataTable = vSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

                System.Collections.Generic.List<DBItem> param = new System.Collections.Generic.List<DBItem>();
                param.Add(new DBItem("LD_ID", LD_ID));
                param.Add(new DBItem("CP_ID", CP_ID));
                // Max.NextValue gets the table, the column and the LD_ID and CP_ID values, and its
                // result replaces any LDCP_SEQNBR the caller set.
                this.LDCP_SEQNBR = CYREVIA.Mercury.Library.DataBase.Max.NextValue("LINEDETAILSXCONTROLPOINT", "LDCP_SEQNBR", param);

                // Example: stored sequences 3, 2 and 1 give row 0 the value 3, so the new row gets
                // 4; with no rows for the LD_ID it gets 1.
                if (vDataTable.Rows.Count != 0)
                {
                    LDCP_SEQUENCE = Convert.ToDecimal(vDataTable.Rows[0]["LDCP_SEQUENCE"]) + 1;
                }
                else
                {
                    LDCP_SEQUENCE = 1;
                }

                InsertCommand vInsertCommand = new InsertCommand("LINEDETAILSXCONTROLPOINT");
                vInsertCommand.Fields.Add("LD_ID", LD_ID, ItemType.Number);
                vInsertCommand.Fields.Add("CP_ID", CP_ID, ItemType.Number);
                vInsertCommand.Fields.Add("LDCP_SEQNBR", LDCP_SEQNBR);
                vInsertCommand.Fields.Add("LDR_ID", LDR_ID);
                vInsertCommand.Fields.Add("LDCP_STATUS", LDCP_STATUS, ItemType.Text);
                vInsertCommand.Fields.Add("LDCP_REGDATE", LDCP_REGDATE, ItemType.Date);
                vInsertCommand.Fields.Add("LDCP_REGUSER", LDCP_REGUSER, ItemType.Text);
                vInsertCommand.Fields.Add("LDCP_SEQUENCE", LDCP_SEQUENCE, ItemType.Number);
                vInsertCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                // A failure in any of the reads or in the insert reaches the caller wrapped, with
                // the original as the inner exception.
                throw new Exception("Erro ao atualizar", e);
            }
        }

        public void Update()
        {
            try
            {
                UpdateCommand vUpdateCommand;

                // Looks for a row of the same LD_ID already at the wanted LDCP_SEQUENCE; when the
                // sequence was not changed, the row found is this row itself.
                SelectCommand vSelectCommand = new SelectCommand(gSELECT_LINEDETAILSXCONTROLPOINT_LDCP_SEQUENCE_LD_ID);
                vSelectCommand.Fields.Add("LDCP_SEQUENCE", LDCP_SEQUENCE, ItemType.Number);
                vSelectCommand.Fields.Add("LD_ID", LD_ID, ItemType.Number);
                DataTable vDataTable = vSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

                //tratar caso o registro exista re-posiciona para o registro original
                if (vDataTable.Rows.Count > 0)
                {
                    // Example: this row is stored at sequence 2 and asks for 5, which row B holds;
                    // B is first set to 2, then the final update writes 5 here, so the two swap.
                    // When the row found is this row, it is rewritten with its own stored
                    // sequence, which changes nothing.
                    vSelectCommand = new SelectCommand(gSELECT_LINEDETAILSXCONTROLPOINT_LDCP_SEQNBR_LD_ID_CP_ID);
                    vSelectCommand.Fields.Add("LDCP_SEQNBR", LDCP_SEQNBR, ItemType.Number);
                    vSelectCommand.Fields.Add("LD_ID", LD_ID, ItemType.Number);
                    vSelectCommand.Fields.Add("CP_ID", CP_ID, ItemType.Number);
                    DataTable vDataTable2 = vSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

                    vUpdateCommand = new UpdateCommand("LINEDETAILSXCONTROLPOINT");
                    // Rows[0] expects this row to exist under its key; an empty result throws here
                    // and is wrapped below.
                    vUpdateCommand.Fields.Add("LDCP_SEQUENCE", Convert.ToDecimal(vDataTable2.Rows[0]["LDCP_SEQUENCE"]), ItemType.Number);
                    vUpdateCommand.Condition = "WHERE LD_ID = <<LD_ID AND CP_ID = <<CP_ID AND LDCP_SEQNBR = <<LDCP_SEQNBR";
                    // These conditions take the key of the row found by the first query, not this
                    // row's key.
                    vUpdateCommand.Conditions.Add("LD_ID", vDataTable.Rows[0]["LD_ID"], ItemType.Number);
                    vUpdateCommand.Conditions.Add("CP_ID", vDataTable.Rows[0]["CP_ID"], ItemType.Number);
                    vUpdateCommand.Conditions.Add("LDCP_SEQNBR", vDataTable.Rows[0]["LDCP_SEQNBR"], ItemType.Number);
                    vUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
                }

                // The main write stores this row's fields under its own key; the three key parts
                // are never changed by Update.
                vUpdateCommand = new UpdateCommand("LINEDETAILSXCONTROLPOINT");
                vUpdateCommand.Fields.Add("LDCP_STATUS", LDCP_STATUS, ItemType.Text);
                vUpdateCommand.Fields.Add("LDCP_REGDATE", LDCP_REGDATE, ItemType.Date);
                vUpdateCommand.Fields.Add("LDCP_REGUSER", LDCP_REGUSER, ItemType.Text);
                vUpdateCommand.Fields.Add("LDCP_SEQUENCE", LDCP_SEQUENCE, ItemType.Number);
                vUpdateCommand.Fields.Add("LDR_ID", LDR_ID);
                vUpdateCommand.Condition = "WHERE LD_ID = <<LD_ID AND CP_ID = <<CP_ID AND LDCP_SEQNBR = <<LDCP_SEQNBR";
                vUpdateCommand.Conditions.Add("LD_ID", LD_ID, ItemType.Number);
                vUpdateCommand.Conditions.Add("CP_ID", CP_ID, ItemType.Number);
                vUpdateCommand.Conditions.Add("LDCP_SEQNBR", LDCP_SEQNBR, ItemType.Number);
                vUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                // A failure in either read or in either update reaches the caller wrapped, with
                // the original as the inner exception.
                throw new Exception("Erro ao inserir", e);
            }
        }

        [PrimaryKey]
        [System.ComponentModel.DefaultValue("PARENT")]
        [Hidden(false, false, true)]
        [PropertyDetails("Linha", VarType.Decimal, -1)]
        [ReadOnly]
        public decimal LD_ID
        {
            get { return _LD_ID; }
            set { _LD_ID = value; }
        }

        [PropertyDetails("Ponto de Controle", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ControlPointCollection", "CP_DESC", "CP_ID")]
        [PrimaryKey]
        public decimal CP_ID
        {
            get { return _CP_ID; }
            set { _CP_ID = value; }
        }

        [Hidden(false, false, true)]
        [PropertyDetails("Sequencial", VarType.Decimal, -1)]
        [PrimaryKey]
        [ReadOnly]
        public decimal LDCP_SEQNBR
        {
            get { return _LDCP_SEQNBR; }
            set { _LDCP_SEQNBR = value; }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LDCP_STATUS
        {
            get { return _LDCP_STATUS; }
            set { _LDCP_STATUS = value; }
        }

        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime LDCP_REGDATE
        {
            get { return _LDCP_REGDATE; }
            set { _LDCP_REGDATE = value; }
        }

        [PropertyDetails("Usuário", VarType.String, 20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string LDCP_REGUSER
        {
            get { return _LDCP_REGUSER; }
            set { _LDCP_REGUSER = value; }
        }

        /// <summary>
        /// Add and Update send it as a number; within one LD_ID it orders the control points from 1
        /// upwards.
        /// </summary>
        [Hidden(true, false, true)]
        [PropertyDetails("Ordem", VarType.String, 3)]
        public decimal LDCP_SEQUENCE
        {
            get { return _LDCP_SEQUENCE; }
            set { _LDCP_SEQUENCE = value; }
        }

        /// <summary>
        /// Stays 0 when Build got DBNull on a new object, and Add and Update then write that 0.
        /// </summary>
        [PropertyDetails("Direção", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineDirectionsCollection", "LDR_DESC", "LDR_ID")]
        public decimal LDR_ID
        {
            get { return _LDR_ID; }
            set { _LDR_ID = value; }
        }
    }
}
