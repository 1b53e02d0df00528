/*
 * Read-only pairing of payment modes with payment details. Each instance holds the two codes and
 * their two descriptions. List returns one entry for each link row whose payment mode is active.
 * No insert, update or single-row load exists here, so instances come only from List or the
 * constructor.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library
{
    [Serializable]
    public sealed class PModesXPDetails : CYREVIA.Mercury.Library.Base.Object
    {
        #region Atributos
        private decimal _PM_CODE;
        private decimal _PD_CODE;
        private string _PM_DESC;
        private string _PD_DESC;
        #endregion

        #region Construtores

        public decimal PM_CODE
        {
            get
            {
                return this._PM_CODE;
            }
            set
            {
                this._PM_CODE = value;
            }
        }

        public decimal PD_CODE
        {
            get
            {
                return this._PD_CODE;
            }
            set
            {
                this._PD_CODE = value;
            }
        }
        public string PM_DESC
        {
            get
            {
                return this._PM_DESC;
            }
            set
            {
                this._PM_DESC = value;
            }
        }
        public string PD_DESC
        {
            get
            {
                return this._PD_DESC;
            }
            set
            {
                this._PD_DESC = value;
            }
        }

        /// <summary>
        /// Parameter order matches the column order selected in List (PM_CODE, PD_CODE, PM_DESC,
        /// PD_DESC), and each argument is copied straight into its field.
        /// </summary>
        public PModesXPDetails(decimal pPM_CODE, decimal pPD_CODE, string pPM_DESC, string pPD_DESC)
        {
            this._PM_CODE = pPM_CODE;
            this._PD_CODE = pPD_CODE;
            this._PM_DESC = pPM_DESC;
            this._PD_DESC = pPD_DESC;
        }

        #endregion

        #region Métodos Estáticos
        /// <summary>
        /// The query goes to the base List as four string pieces in one array. It joins the link
        /// table to both PAYMENTMODES and PAYMENTDETAILS and keeps only rows whose payment mode has
        /// PM_STATUS 'A'. A detail's own status is not checked, and a link row whose mode or detail
        /// code has no match is dropped by the inner joins.
        /// </summary>
        public static IObject[] List()
        {
            return Base.Object.List(typeof(PModesXPDetails), new object[] { "SELECT PAYMENTMODES.PM_CODE, PAYMENTDETAILS.PD_CODE, PM_DESC, PD_DESC FROM PAYMENTMODESXPAYMENTDETAILS ", 
            " JOIN PAYMENTMODES ON PAYMENTMODESXPAYMENTDETAILS.PM_CODE = PAYMENTMODES.PM_CODE ", 
            " JOIN PAYMENTDETAILS ON PAYMENTMODESXPAYMENTDETAILS.PD_CODE = PAYMENTDETAILS.PD_CODE", 
            " WHERE PAYMENTMODES.PM_STATUS = 'A' "});
        }
        #endregion

    }
}
