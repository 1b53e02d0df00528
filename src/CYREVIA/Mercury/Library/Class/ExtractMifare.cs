/*
 * Carries one row of a Mifare debit extract as typed properties. The constructor takes the 22
 * column values in the collection's SELECT order and converts each to decimal, date or text. It
 * then passes the same raw values to the base row. The MF_* card columns sit beside the SAMACC_*
 * columns and the TOTALCREDIT, TOTALDEBIT and TOTALBALANCE totals. All of them are copied as read;
 * nothing here computes or checks them.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Mifare card debit of a credit series with its SAM account totals, as ExtractMifareCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class ExtractMifare : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Backing fields in the same order as the constructor's parameters: sixteen decimals, one
        /// date and five strings.
        /// </summary>
        private decimal _CSAD_CARDTYPE;
        private decimal _CRS_ID;
        private System.DateTime _CSAM_DATE;
        private decimal _MF_ISS_ID;
        private decimal _MF_CD_ID;
        private decimal _MF_CRD_SNR;
        private decimal _CSAM_TRANNBR;
        private decimal _AMOUNT;
        /// <summary>
        /// MF_CRYPT_SIGN is kept as text exactly as the row gives it; this class does not read or
        /// change its content.
        /// </summary>
        private string _MF_CRYPT_SIGN;
        private decimal _SAMTTP_ID;
        private string _USERNAME;
        private decimal _RECHARD;
        private string _SAMTTP_DESC;
        private decimal _SAMACC_CRS_ID;
        private decimal _SAMACC_ISS_ID;
        private decimal _SAMACC_STP_ID;
        private decimal _SAMACC_SAM_SNR;
        /// <summary>
        /// The three totals are stored independently. TOTALBALANCE is not derived from TOTALCREDIT
        /// and TOTALDEBIT here, so setting one leaves the others unchanged.
        /// </summary>
        private decimal _TOTALCREDIT;
        private decimal _TOTALDEBIT;
        private decimal _TOTALBALANCE;
        private string _SAMGRUPO;
        private string _CONFIRMADO;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public ExtractMifare(object pCsad_cardtype, object pCrs_id, object pCsam_date, object pMf_iss_id, object pMf_cd_id, object pMf_crd_snr, object pCsam_trannbr, object pAmount, object pMf_crypt_sign, object pSamttp_id, object pUsername, object pRechard, object pSamttp_desc, object pSamacc_crs_id, object pSamacc_iss_id, object pSamacc_stp_id, object pSamacc_sam_snr, object pTotalcredit, object pTotaldebit, object pTotalbalance, object pSamgrupo, object pConfirmado)
        {
            // Convert.ToDecimal gives 0 for null but throws InvalidCastException for DBNull. Every
            // numeric column must therefore be non-NULL in the query result, or the object cannot
            // be built.
            this.CSAD_CARDTYPE = Convert.ToDecimal(pCsad_cardtype);
            this.CRS_ID = Convert.ToDecimal(pCrs_id);
            // A DBNull CSAM_DATE likewise throws, while a plain null would become
            // DateTime.MinValue.
            this.CSAM_DATE = Convert.ToDateTime(pCsam_date);
            this.MF_ISS_ID = Convert.ToDecimal(pMf_iss_id);
            this.MF_CD_ID = Convert.ToDecimal(pMf_cd_id);
            this.MF_CRD_SNR = Convert.ToDecimal(pMf_crd_snr);
            this.CSAM_TRANNBR = Convert.ToDecimal(pCsam_trannbr);
            this.AMOUNT = Convert.ToDecimal(pAmount);
            // Text columns map null and DBNull to an empty string, so an unset CONFIRMADO or
            // SAMGRUPO reads as "".
            this.MF_CRYPT_SIGN = Convert.ToString(pMf_crypt_sign);
            this.SAMTTP_ID = Convert.ToDecimal(pSamttp_id);
            this.USERNAME = Convert.ToString(pUsername);
            this.RECHARD = Convert.ToDecimal(pRechard);
            this.SAMTTP_DESC = Convert.ToString(pSamttp_desc);
            this.SAMACC_CRS_ID = Convert.ToDecimal(pSamacc_crs_id);
            this.SAMACC_ISS_ID = Convert.ToDecimal(pSamacc_iss_id);
            this.SAMACC_STP_ID = Convert.ToDecimal(pSamacc_stp_id);
            this.SAMACC_SAM_SNR = Convert.ToDecimal(pSamacc_sam_snr);
            this.TOTALCREDIT = Convert.ToDecimal(pTotalcredit);
            this.TOTALDEBIT = Convert.ToDecimal(pTotaldebit);
            this.TOTALBALANCE = Convert.ToDecimal(pTotalbalance);
            this.SAMGRUPO = Convert.ToString(pSamgrupo);
            this.CONFIRMADO = Convert.ToString(pConfirmado);

            // The base row receives the raw values in parameter order. A column added to the
            // SELECT must be added to the parameters, the conversions and this array, all at the
            // same position.
            this.BuildRow(this.Row, new object[] { pCsad_cardtype, pCrs_id, pCsam_date, pMf_iss_id, pMf_cd_id, pMf_crd_snr, pCsam_trannbr, pAmount, pMf_crypt_sign, pSamttp_id, pUsername, pRechard, pSamttp_desc, pSamacc_crs_id, pSamacc_iss_id, pSamacc_stp_id, pSamacc_sam_snr, pTotalcredit, pTotaldebit, pTotalbalance, pSamgrupo, pConfirmado });
        }

        /// <summary>
        /// Like every property here, the setter only changes the backing field and does not touch
        /// the Row filled in the constructor. After a set, the two can differ.
        /// </summary>
        public decimal CSAD_CARDTYPE
        {
            get { return this._CSAD_CARDTYPE; }
            set { this._CSAD_CARDTYPE = value; }
        }

        public decimal CRS_ID
        {
            get { return this._CRS_ID; }
            set { this._CRS_ID = value; }
        }

        public System.DateTime CSAM_DATE
        {
            get { return this._CSAM_DATE; }
            set { this._CSAM_DATE = value; }
        }

        public decimal MF_ISS_ID
        {
            get { return this._MF_ISS_ID; }
            set { this._MF_ISS_ID = value; }
        }

        public decimal MF_CD_ID
        {
            get { return this._MF_CD_ID; }
            set { this._MF_CD_ID = value; }
        }

        public decimal MF_CRD_SNR
        {
            get { return this._MF_CRD_SNR; }
            set { this._MF_CRD_SNR = value; }
        }

        public decimal CSAM_TRANNBR
        {
            get { return this._CSAM_TRANNBR; }
            set { this._CSAM_TRANNBR = value; }
        }

        public decimal AMOUNT
        {
            get { return this._AMOUNT; }
            set { this._AMOUNT = value; }
        }

        public string MF_CRYPT_SIGN
        {
            get { return this._MF_CRYPT_SIGN; }
            set { this._MF_CRYPT_SIGN = value; }
        }

        public decimal SAMTTP_ID
        {
            get { return this._SAMTTP_ID; }
            set { this._SAMTTP_ID = value; }
        }

        public string USERNAME
        {
            get { return this._USERNAME; }
            set { this._USERNAME = value; }
        }

        public decimal RECHARD
        {
            get { return this._RECHARD; }
            set { this._RECHARD = value; }
        }

        public string SAMTTP_DESC
        {
            get { return this._SAMTTP_DESC; }
            set { this._SAMTTP_DESC = value; }
        }

        public decimal SAMACC_CRS_ID
        {
            get { return this._SAMACC_CRS_ID; }
            set { this._SAMACC_CRS_ID = value; }
        }

        public decimal SAMACC_ISS_ID
        {
            get { return this._SAMACC_ISS_ID; }
            set { this._SAMACC_ISS_ID = value; }
        }

        public decimal SAMACC_STP_ID
        {
            get { return this._SAMACC_STP_ID; }
            set { this._SAMACC_STP_ID = value; }
        }

        public decimal SAMACC_SAM_SNR
        {
            get { return this._SAMACC_SAM_SNR; }
            set { this._SAMACC_SAM_SNR = value; }
        }

        public decimal TOTALCREDIT
        {
            get { return this._TOTALCREDIT; }
            set { this._TOTALCREDIT = value; }
        }

        public decimal TOTALDEBIT
        {
            get { return this._TOTALDEBIT; }
            set { this._TOTALDEBIT = value; }
        }

        public decimal TOTALBALANCE
        {
            get { return this._TOTALBALANCE; }
            set { this._TOTALBALANCE = value; }
        }

        public string SAMGRUPO
        {
            get { return this._SAMGRUPO; }
            set { this._SAMGRUPO = value; }
        }

        public string CONFIRMADO
        {
            get { return this._CONFIRMADO; }
            set { this._CONFIRMADO = value; }
        }
    }
}
