/*
 * Maps one row of the CARDTYPESXAPPLICATIONS table, keyed by CTY_ID, ISS_ID and APP_ID, to a
 * serializable object with five numeric sector and repeat settings. An instance is filled in one
 * of two ways. The three-key constructor selects the row and passes it to ReflectRow. Build sets
 * the properties and also passes the raw values to BuildRow with Row. Add and Update then write
 * the current property values through a database from DataBase.Instance.CreateDatabase(), and
 * rethrow any failure wrapped in a CYREVIAException.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using System;
using System.ComponentModel;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    [SystemParameters_Sys_Values("REC_CARD", 1)]
    [ClassDetails("Tipos Cartões")]
    public sealed class CardTypesxApplications : Base.Object
    {
        /// <summary>
        /// The three &gt;&gt;-prefixed placeholders match the field names added in the lookup
        /// constructor, and the selected columns are the eight that Build accepts.
        /// </summary>
        private const string QUERYCARDTYPESXAPPLICATIONS = "SELECT CTY_ID,ISS_ID,APP_ID,CTYAPP_MASTERSECIDMIN,CTYAPP_MASTERSECIDMAX," +
                                                                    "CTYAPP_BUSECIDMIN,CTYAPP_BUSECIDMAX,CTYAPP_REPEATQTY FROM CARDTYPESXAPPLICATIONS " +
                                                           "WHERE CTY_ID = >>CTY_ID AND ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID ";

        #region Campos

        private decimal _CTY_ID;
        private decimal _ISS_ID;
        private decimal _APP_ID;

        private decimal _CTYAPP_MASTERSECIDMIN;
        private decimal _CTYAPP_MASTERSECIDMAX;
        private decimal _CTYAPP_BUSECIDMIN;
        private decimal _CTYAPP_BUSECIDMAX;
        private decimal _CTYAPP_REPEATQTY;

        #endregion

        /// <summary>
        /// Arguments come in the order type, application, issuer, while Build and the
        /// eight-argument constructor take type, issuer, application; passing them in the wrong
        /// order looks up different keys.
        /// </summary>
        public CardTypesxApplications(decimal pCty_id, decimal pApp_id, decimal pIss_id)
        {
            SelectCommand objCommand = new SelectCommand(QUERYCARDTYPESXAPPLICATIONS);

            objCommand.Fields.Add("CTY_ID", pCty_id);
            objCommand.Fields.Add("APP_ID", pApp_id);
            objCommand.Fields.Add("ISS_ID", pIss_id);

            // All three key columns are matched, and the returned row is handed to ReflectRow to
            // populate this object.
            DataRow row = objCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(row);
        }

        public CardTypesxApplications(decimal pCty_id, decimal pIss_id, decimal pApp_id, object pCtyapp_mastersecidmin, object pCtyapp_mastersecidmax,
                                        object pCtyapp_busecidmin, object pCtyapp_busecidmax, object pCtyapp_repeatqty)
        {
            Build(pCty_id, pIss_id, pApp_id, pCtyapp_mastersecidmin, pCtyapp_mastersecidmax,
                        pCtyapp_busecidmin, pCtyapp_busecidmax, pCtyapp_repeatqty);
        }

        /// <summary>
        /// Leaves every key and setting at 0 until Build or the property setters fill them.
        /// </summary>
        public CardTypesxApplications()
        {
        }

        public void Build(decimal pCty_id, decimal pIss_id, decimal pApp_id, object pCtyapp_mastersecidmin, object pCtyapp_mastersecidmax,
                            object pCtyapp_busecidmin, object pCtyapp_busecidmax, object pCtyapp_repeatqty)
        {
            CTY_ID = pCty_id;
            ISS_ID = pIss_id;
            APP_ID = pApp_id;

            // DBNull becomes 0 for each setting. For example, a DBNull minimum gives
            // CTYAPP_MASTERSECIDMIN 0 and a boxed 12 gives 12; a plain null also gives 0 because
            // Convert.ToDecimal(null) returns 0.
            CTYAPP_MASTERSECIDMIN = pCtyapp_mastersecidmin == DBNull.Value ? 0 : Convert.ToDecimal(pCtyapp_mastersecidmin);
            CTYAPP_MASTERSECIDMAX = pCtyapp_mastersecidmax == DBNull.Value ? 0 : Convert.ToDecimal(pCtyapp_mastersecidmax);
            CTYAPP_BUSECIDMIN = pCtyapp_busecidmin == DBNull.Value ? 0 : Convert.ToDecimal(pCtyapp_busecidmin);
            CTYAPP_BUSECIDMAX = pCtyapp_busecidmax == DBNull.Value ? 0 : Convert.ToDecimal(pCtyapp_busecidmax);
            CTYAPP_REPEATQTY = pCtyapp_repeatqty == DBNull.Value ? 0 : Convert.ToDecimal(pCtyapp_repeatqty);

            // Row receives the raw arguments with DBNull kept, so it can hold DBNull where the
            // matching property holds 0.
            BuildRow(Row, new object[]{pCty_id, pIss_id, pApp_id, pCtyapp_mastersecidmin, pCtyapp_mastersecidmax, 
                                        pCtyapp_busecidmin, pCtyapp_busecidmax, pCtyapp_repeatqty});
        }

        public void Add()
        {
            try
            {
                // All eight columns are inserted from the current property values, so settings
                // that were DBNull when Build ran are written as 0.
                InsertCommand oCommand = new InsertCommand("CARDTYPESXAPPLICATIONS");

                oCommand.Fields.Add("CTY_ID", CTY_ID);
                oCommand.Fields.Add("ISS_ID", ISS_ID);
                oCommand.Fields.Add("APP_ID", APP_ID);

                oCommand.Fields.Add("CTYAPP_MASTERSECIDMIN", CTYAPP_MASTERSECIDMIN);
                oCommand.Fields.Add("CTYAPP_MASTERSECIDMAX", CTYAPP_MASTERSECIDMAX);
                oCommand.Fields.Add("CTYAPP_BUSECIDMIN", CTYAPP_BUSECIDMIN);
                oCommand.Fields.Add("CTYAPP_BUSECIDMAX", CTYAPP_BUSECIDMAX);
                oCommand.Fields.Add("CTYAPP_REPEATQTY", CTYAPP_REPEATQTY);

                oCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception.
                throw new CYREVIAException("Erro ao inserir", ex);
            }
        }

        public void Update()
        {
            try
            {
                UpdateCommand oCommand = new UpdateCommand("CARDTYPESXAPPLICATIONS");

                // ISS_ID and APP_ID are written back with the same values the WHERE clause filters
                // on, so the key columns keep their values. The _WHERE suffix keeps the condition
                // names separate from these SET field names.
                oCommand.Fields.Add("ISS_ID", ISS_ID);
                oCommand.Fields.Add("APP_ID", APP_ID);

                oCommand.Fields.Add("CTYAPP_MASTERSECIDMIN", CTYAPP_MASTERSECIDMIN);
                oCommand.Fields.Add("CTYAPP_MASTERSECIDMAX", CTYAPP_MASTERSECIDMAX);
                oCommand.Fields.Add("CTYAPP_BUSECIDMIN", CTYAPP_BUSECIDMIN);
                oCommand.Fields.Add("CTYAPP_BUSECIDMAX", CTYAPP_BUSECIDMAX);
                oCommand.Fields.Add("CTYAPP_REPEATQTY", CTYAPP_REPEATQTY);

                // CTY_ID needs no suffix because it appears only as a condition, never as a SET
                // field.
                oCommand.Condition = "WHERE CTY_ID = <<CTY_ID AND ISS_ID = <<ISS_ID_WHERE AND APP_ID = <<APP_ID_WHERE";
                oCommand.Conditions.Add("CTY_ID", CTY_ID);
                oCommand.Conditions.Add("ISS_ID_WHERE", ISS_ID);
                oCommand.Conditions.Add("APP_ID_WHERE", APP_ID);

                oCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao atualizar", ex);
            }
        }

        #region Propriedades

        /// <summary>
        /// CTY_ID, APP_ID and ISS_ID are the three properties marked PrimaryKey, matching the three
        /// columns used by the lookup query and by Update.
        /// </summary>
        [DefaultValue("PARENT")]
        [PrimaryKey()]
        [PropertyDetails("Tipos de Cartões", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.CardTypeCollection", "CTY_DESC", "CTY_ID")]
        public decimal CTY_ID
        {
            get { return _CTY_ID; }
            set { _CTY_ID = value; }
        }

        [PrimaryKey]
        [Hidden(true, true, true)]
        [PropertyDetails("Aplicação", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationCollection", "APP_DESCSHORT", "APP_ID", true, "Selecionar")]
        [Attributes.ReadOnly()]
        [DefaultValue("PARENT")]
        [Required(true)]
        public decimal APP_ID
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }

        [Hidden(true, true, true)]
        [PrimaryKey]
        [Required(true)]
        [PropertyDetails("Emissor", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID", true, "Selecionar")]
        [DefaultValue("PARENT")]
        [Attributes.ReadOnly()]
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        [PropertyDetails("Setor Minimo Principal", VarType.Decimal, 0)]
        public decimal CTYAPP_MASTERSECIDMIN
        {
            get { return _CTYAPP_MASTERSECIDMIN; }
            set { _CTYAPP_MASTERSECIDMIN = value; }
        }

        [PropertyDetails("Setor Máximo Principal", VarType.Decimal, 0)]
        public decimal CTYAPP_MASTERSECIDMAX
        {
            get { return _CTYAPP_MASTERSECIDMAX; }
            set { _CTYAPP_MASTERSECIDMAX = value; }
        }

        [PropertyDetails("Setor Mínimo de Backup", VarType.Decimal, 0)]
        public decimal CTYAPP_BUSECIDMIN
        {
            get { return _CTYAPP_BUSECIDMIN; }
            set { _CTYAPP_BUSECIDMIN = value; }
        }

        [PropertyDetails("Setor Máximo de Backup", VarType.Decimal, 0)]
        public decimal CTYAPP_BUSECIDMAX
        {
            get { return _CTYAPP_BUSECIDMAX; }
            set { _CTYAPP_BUSECIDMAX = value; }
        }

        [PropertyDetails("Quant.Repetições", VarType.Decimal, 0)]
        public decimal CTYAPP_REPEATQTY
        {
            get { return _CTYAPP_REPEATQTY; }
            set { _CTYAPP_REPEATQTY = value; }
        }
        #endregion
    }
}
