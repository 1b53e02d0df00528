/*
 * Holds the four numbers that identify an M0 card for SAM and formats them as one display string
 * and one storage string.
 */
using System;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class {

    /// <summary>
    /// Classe para armazenar os dados do cartão M0 para SAM
    /// </summary>
    public class SamM0Card : CYREVIA.Mercury.Library.Base.Object {

        #region "Class Variables"


        private decimal _iss_id;
        private decimal _cd_id;
        private decimal _crn_snr;
        private decimal _crs_id;

        #endregion

        #region "Properties"

        public decimal ISS_ID {
            get { return this._iss_id; }
            set { this._iss_id = value; }
        }

        public decimal CD_ID {
            get { return this._cd_id; }
            set { this._cd_id = value; }
        }

        public decimal CRN_SNR {
            get { return this._crn_snr; }
            set { this._crn_snr = value; }
        }

        public decimal CRS_ID {
            get { return this._crs_id; }
            set { this._crs_id = value; }
        }

        //para ser apresentado na tela
        public string CARDCODE {
            // With CRS_ID 3, ISS_ID 1, CD_ID 5 and CRN_SNR 1234, this gives "Série: 3 M0:
            // 01.05.00001234". PadLeft only adds zeros, so longer numbers stay whole, and a
            // decimal with a scale such as 1.0 prints as "1.0".
            get { return "Série: " + this.CRS_ID + " M0: " + this.ISS_ID.ToString().PadLeft(2, '0') + "." + this.CD_ID.ToString().PadLeft(2, '0') + "." + this.CRN_SNR.ToString().PadLeft(8, '0'); }
        }

        //para ser armazenado no banco
        public string CARDVALUE {
            // Same text as CARDCODE without the series part, so 01.05.00001234 for the values
            // above.
            get { return this.ISS_ID.ToString().PadLeft(2, '0') + "." + this.CD_ID.ToString().PadLeft(2, '0') + "." + this.CRN_SNR.ToString().PadLeft(8, '0'); }
        }

        #endregion

        #region "Constructor / Destructor"

        /// <summary>
        /// The series id comes first here, while CARDVALUE starts with the issuer id.
        /// </summary>
        public SamM0Card(decimal pCrs_id, decimal pIss_id, decimal pCd_id, decimal pCrd_snr) {

            this._cd_id = pCd_id;
            this._crn_snr = pCrd_snr;
            this._iss_id = pIss_id;
            this._crs_id = pCrs_id;
        }

        #endregion
    }
}
