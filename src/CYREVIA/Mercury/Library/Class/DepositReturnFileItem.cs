using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Item (DEPOSITRETURNFILESDT row) of a deposit return file. DepositReturnFile.ITEM creates it
    /// from the file name; DepositReturnFileItemCollection builds it from the row it selects
    /// (DRF_ID, DFD_ID, DFD_STATUS, DFD_REGDATE, DFD_BANKAGENCY, DFD_IDENTIFIER, DFD_CASHVALUE,
    /// DFD_PYODERVALUE, DFD_TOTALVALUE, DFD_SOURCE, PRV_ID).
    /// </summary>
    [Serializable]
    public sealed class DepositReturnFileItem
    {
        public DepositReturnFileItem(string pFileName)
        {
            FILENAME = pFileName;
        }

        public DepositReturnFileItem(decimal DRF_ID, decimal DFD_ID, string DFD_STATUS, DateTime DFD_REGDATE,
                                     object DFD_BANKAGENCY, object DFD_IDENTIFIER, decimal DFD_CASHVALUE,
                                     decimal DFD_PYODERVALUE, decimal DFD_TOTALVALUE, object DFD_SOURCE, decimal PRV_ID)
        {
            this.DRF_ID = DRF_ID;
            this.ID = DFD_ID;
            this.STATUS = DFD_STATUS;
            this.REGDATE = DFD_REGDATE;
            this.BANKAGENCY = Convert.ToString(DFD_BANKAGENCY);
            this.IDENTIFIER = Convert.ToString(DFD_IDENTIFIER);
            this.CASHVALUE = DFD_CASHVALUE;
            this.PYODERVALUE = DFD_PYODERVALUE;
            this.TOTALVALUE = DFD_TOTALVALUE;
            this.SOURCE = Convert.ToString(DFD_SOURCE);
            this.PRV_ID = PRV_ID;
        }

        /// <summary>
        /// Nome do arquivo.
        /// </summary>
        public string FILENAME { get; set; }
        public decimal DRF_ID { get; set; }
        public decimal ID { get; set; }
        public string STATUS { get; set; }
        public DateTime REGDATE { get; set; }
        public string BANKAGENCY { get; set; }
        public string IDENTIFIER { get; set; }
        public decimal CASHVALUE { get; set; }
        public decimal PYODERVALUE { get; set; }
        public decimal TOTALVALUE { get; set; }
        public string SOURCE { get; set; }
        public decimal PRV_ID { get; set; }
    }
}
