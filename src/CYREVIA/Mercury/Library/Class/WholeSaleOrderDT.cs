/*
 * Holds one wholesale order detail record (order id, recharge info id, amount, registration date,
 * user and status) and inserts it into WHOLESALEORDERDT. The constructor hands everything to
 * Build, which sets the properties and passes the same values to BuildRow for the base Row. Add
 * reads the properties rather than Row, and the setters do not touch Row, so values changed after
 * construction reach the insert but not Row. RI_DESC and RISTF_DOCNBR construct a new RechargeInfo
 * from _RI_ID on each read and store it in the shared RI field.
 */
using System;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Wholesaleorderdt 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Wholesaleorderdt ")]
    public sealed class WholeSaleOrderDT : Base.Object
    {
        #region Constantes da classe

        #region Select

        /// <summary>
        /// The {0} placeholder sits after the FROM clause, so whatever the caller formats in (such
        /// as a filter or ordering) is appended verbatim to the query.
        /// </summary>
        public const string CONST_Grid_WholeSale = @"SELECT WOM_ID, RI_ID, RI_DESC, 
                                                        ROD_AMOUNT, WOD_REGSTATUS, WOD_REGDATE 
                                                    FROM WHOLESALEORDERDT
                                                        {0}";

        #endregion
        
        #endregion

        #region Atributos

        private decimal _WOM_ID;
        private decimal _RI_ID;
        private decimal _ROD_AMOUNT;
        private DateTime _WOD_REGDATE;
        private string _WOD_REGUSER;
        private string _WOD_REGSTATUS;

        /// <summary>
        /// Reassigned on every read of RI_DESC or RISTF_DOCNBR, so it only ever holds the most
        /// recent lookup.
        /// </summary>
        private RechargeInfo RI;

        #endregion

        #region Construtores

        public WholeSaleOrderDT(decimal wom_id, decimal ri_id, decimal rod_amount, DateTime wod_regdate, string wod_reguser, string wod_regstatus)
        {
            // Delegating to Build keeps the properties and the base Row filled in one step from
            // the same arguments.
            Build(wom_id, ri_id, rod_amount, wod_regdate, wod_reguser, wod_regstatus);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Build
        /// </summary>
        public void Build(decimal wom_id, decimal ri_id, decimal rod_amount, DateTime wod_regdate, string wod_reguser, string wod_regstatus)
        {
            WOM_ID = wom_id;
            RI_ID = ri_id;
            ROD_AMOUNT = rod_amount;
            WOD_REGDATE = wod_regdate;
            WOD_REGUSER = wod_reguser;
            WOD_REGSTATUS = wod_regstatus;

            // The array follows the Build parameter order, WOM_ID first and WOD_REGSTATUS last,
            // and takes the parameters directly rather than re-reading the properties.
            BuildRow(Row, new object[] { wom_id, ri_id, rod_amount, wod_regdate, wod_reguser, wod_regstatus });
        }

        /// <summary>
        /// Add
        /// </summary>
        public void Add()
        {
            try
            {
                // Each field below pairs a column name with a property and an ItemType: decimals
                // map to Number, the DateTime to Date and the strings to Varchar.
                InsertCommand WholeSaleOrderDT = new InsertCommand("WHOLESALEORDERDT");

                WholeSaleOrderDT.Fields.Add("WOM_ID", WOM_ID, ItemType.Number);
                WholeSaleOrderDT.Fields.Add("RI_ID", RI_ID, ItemType.Number);
                WholeSaleOrderDT.Fields.Add("ROD_AMOUNT", ROD_AMOUNT, ItemType.Number);
                WholeSaleOrderDT.Fields.Add("WOD_REGDATE", WOD_REGDATE, ItemType.Date);
                WholeSaleOrderDT.Fields.Add("WOD_REGUSER", WOD_REGUSER, ItemType.Varchar);
                WholeSaleOrderDT.Fields.Add("WOD_REGSTATUS", WOD_REGSTATUS, ItemType.Varchar);

                // Each call passes a fresh database object from DataBase.Instance.CreateDatabase,
                // and Execute runs the insert against it.
                WholeSaleOrderDT.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                // Any failure, including connection errors, is rethrown as CYREVIAException with
                // the original as inner exception, so callers must inspect InnerException for the
                // cause.
                throw new CYREVIAException("Erro ao inserir", e);
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// WOM_ID - DESCRICAODOCAMPO
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal WOM_ID
        {
            get { return _WOM_ID; }
            set
            {
                _WOM_ID = value;
            }
        }

        /// <summary>
        /// RI_ID - DESCRICAODOCAMPO
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RI_ID
        {
            get { return _RI_ID; }
            set
            {
                _RI_ID = value;
            }
        }

        /// <summary>
        /// RI_DESC - DESCRICAODOCAMPO
        /// </summary>
        public string RI_DESC
        {
            get
            {
                // Because _RI_ID is read at call time, changing RI_ID through its setter changes
                // the description returned on the next read; every read pays for one RechargeInfo
                // construction.
                RI = new RechargeInfo(_RI_ID);
                return RI.RISTF_NAME;
            }
        }

        /// <summary>
        /// RISTF_DOCNBR - DESCRICAODOCAMPO
        /// </summary>
        public string RISTF_DOCNBR
        {
            get
            {
                // Builds a separate RechargeInfo for the same id, so reading both RI_DESC and
                // RISTF_DOCNBR constructs two instances.
                RI = new RechargeInfo(_RI_ID);
                return RI.RISTF_DOCNBR;
            }
        }

        /// <summary>
        /// ROD_AMOUNT - DESCRICAODOCAMPO
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal ROD_AMOUNT
        {
            get { return _ROD_AMOUNT; }
            set
            {
                _ROD_AMOUNT = value;
            }
        }

        /// <summary>
        /// Data Registro
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), DefaultValue("REGDATE"), Hidden(false, true, true)]
        public DateTime WOD_REGDATE
        {
            get { return _WOD_REGDATE; }
            set
            {
                _WOD_REGDATE = value;
            }
        }

        /// <summary>
        /// Usuário
        /// </summary>
        [PropertyDetails("Usuário", VarType.String, 40), DefaultValue("REGUSER"), Hidden(false, true, true)]
        public string WOD_REGUSER
        {
            // PropertyDetails declares a length of 40, but the setter stores any string as given,
            // including null.
            get { return _WOD_REGUSER; }
            set
            {
                _WOD_REGUSER = value;
            }
        }

        /// <summary>
        /// WOD_REGSTATUS - DESCRICAODOCAMPO
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 1)]
        public string WOD_REGSTATUS
        {
            // PropertyDetails declares a length of 1 for this value; nothing in the setter or in
            // Add checks it.
            get { return _WOD_REGSTATUS; }
            set
            {
                _WOD_REGSTATUS = value;
            }
        }
        #endregion
    }
}
