/*
 * Carries one CLEARINGORDER record as plain properties, with attributes describing each field: a
 * label, a VarType and a length, plus required, hidden, read-only and key markers. The class holds
 * no database logic. Its one constant selects the distinct effective dates of orders with
 * CLO_STATUS 'P', and the one-argument constructor builds an object carrying only such a date.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{

    /// <summary>
    /// Serializable, so instances can pass through .NET serialization. ClassDetails attaches a
    /// description text.
    /// </summary>
    [Serializable()]
    [ClassDetails("Descrição para ClearingOrder")]
    public class ClearingOrder
    {

        #region Constantes
        /// <summary>
        /// DISTINCT returns each date once, even when many 'P' orders share it.
        /// </summary>
        public const string CONST_Distinct_CLO_EFFECTDATE   = "SELECT DISTINCT CLO_EFFECTDATE FROM CLEARINGORDER WHERE CLO_STATUS = 'P'";
        #endregion

        #region Atributos
        private decimal _CLR_ID;
        private decimal _TP_ID;
        private decimal _CLO_CLEARINGVALUE;
        private decimal _CLO_DEBITSVALUE;
        private decimal _CLO_TOTALVALUE;
        private DateTime _CLO_CALCDATE;
        private DateTime _CLO_EFFECTDATE;
        private string _CLO_STATUS;
        private DateTime _CLO_REGDATE;
        private string _CLO_REGUSER;
        #endregion

        #region Construtores
        /// <summary>
        /// Sets only CLO_EFFECTDATE. Every other property keeps its default: 0, null or
        /// DateTime.MinValue.
        /// </summary>
        public ClearingOrder(DateTime pCLO_EFFECTDATE)
        {
            CLO_EFFECTDATE  = pCLO_EFFECTDATE;
        }

        /// <summary>
        /// Full constructor that assigns all ten values through their properties.
        /// </summary>
        public ClearingOrder(decimal pCLR_ID, decimal pTP_ID, decimal pCLO_CLEARINGVALUE, decimal pCLO_DEBITSVALUE, decimal pCLO_TOTALVALUE, DateTime pCLO_CALCDATE, DateTime pCLO_EFFECTDATE, string pCLO_STATUS, DateTime pCLO_REGDATE, string pCLO_REGUSER)
        {
            CLR_ID               = pCLR_ID;
            TP_ID               = pTP_ID;
            CLO_CLEARINGVALUE   = pCLO_CLEARINGVALUE;
            CLO_DEBITSVALUE     = pCLO_DEBITSVALUE;
            CLO_TOTALVALUE      = pCLO_TOTALVALUE;
            CLO_CALCDATE        = pCLO_CALCDATE;
            CLO_EFFECTDATE      = pCLO_EFFECTDATE;
            CLO_STATUS          = pCLO_STATUS;
            CLO_REGDATE         = pCLO_REGDATE;
            CLO_REGUSER         = pCLO_REGUSER;
        }
        #endregion

        #region Propriedades
        
        /// <summary>
        /// CLR_ID and TP_ID both carry PrimaryKey, so the key is the pair of them.
        /// </summary>
        [PropertyDetails("Identificação",VarType.Decimal,-1)]
        [Required]
        [Hidden(true, false, true)]
        [ReadOnly(true, true)]
        [PrimaryKey]
        public decimal CLR_ID
        {
            get { return _CLR_ID; }
            set { _CLR_ID = value; }
        }
        
        [Required]
        [PropertyDetails("Identificação",VarType.Decimal,-1)]
        [Hidden(true, false, true)]
        [ReadOnly(true, true)]
        [PrimaryKey]
        public decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CLO_CLEARINGVALUE
        {
            get { return _CLO_CLEARINGVALUE; }
            set { _CLO_CLEARINGVALUE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CLO_DEBITSVALUE
        {
            get { return _CLO_DEBITSVALUE; }
            set { _CLO_DEBITSVALUE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CLO_TOTALVALUE
        {
            // Stored as given; nothing here derives it from CLO_CLEARINGVALUE and CLO_DEBITSVALUE.
            get { return _CLO_TOTALVALUE; }
            set { _CLO_TOTALVALUE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime CLO_CALCDATE
        {
            get { return _CLO_CALCDATE; }
            set { _CLO_CALCDATE = value; }
        }
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime CLO_EFFECTDATE
        {
            get { return _CLO_EFFECTDATE; }
            set { _CLO_EFFECTDATE = value; }
        }
        
        /// <summary>
        /// Required. Its PropertyDetails declares length 10, InterfaceType.ComboBox, a collection
        /// type name, and the member names DESC and CODE.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 10, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Required]
        public string CLO_STATUS
        {
            get { return _CLO_STATUS; }
            set { _CLO_STATUS = value; }
        }
        
        /// <summary>
        /// DefaultValue holds the text REGDATE, not a date. The same applies to REGUSER on
        /// CLO_REGUSER.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, 10, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime CLO_REGDATE
        {
            get { return _CLO_REGDATE; }
            set { _CLO_REGDATE = value; }
        }
        
        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário Registro", VarType.String, 15)]
        public string CLO_REGUSER
        {
            get { return _CLO_REGUSER; }
            set { _CLO_REGUSER = value; }
        }

        #endregion

    }

}
