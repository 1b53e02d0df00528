/*
 * Holds one tax detail record in memory: its header and detail ids, start date, percentage,
 * condition value, status and registration data. The constructor passes all eight values to Build,
 * which copies them into the properties. Nothing here reads from or writes to the database, so the
 * caller supplies every value.
 */
using System;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public class RechargeTaxesDt : Base.Object
    {
        #region Variable declaration
        /// <summary>
        /// RTXM_ID and RTXD_ID together identify a detail; ScheduledPaymentsXRechTaxesDt.ReturnISS
        /// joins RECHARGETAXESDT on both columns.
        /// </summary>
        private decimal _RTXM_ID;
        private decimal _RTXD_ID;
        private DateTime _RTXD_STARTDATE;
        /// <summary>
        /// Stored exactly as passed; no range check or scaling is done in this class.
        /// </summary>
        private decimal _RTXD_PERCENTAGE;
        private decimal _RTXD_CONDITION;
        private String _RTXD_STATUS;
        private DateTime _RTXD_REGDATE;
        private String _RTXD_REGUSER;
        #endregion

        #region Getters and Setting
        /// <summary>
        /// This is the only constructor, so every instance starts with all eight fields set; there
        /// is no parameterless form.
        /// </summary>
        public RechargeTaxesDt(decimal pRTXM_ID, decimal pRTXD_ID, DateTime pRTXD_STARTDATE, decimal pRTXD_PERCENTAGE, decimal pRTXD_CONDITION, String pRTXD_STATUS, DateTime pRTXD_REGDATE, String pRTXD_REGUSER)
        {
            Build(pRTXM_ID, pRTXD_ID, pRTXD_STARTDATE, pRTXD_PERCENTAGE, pRTXD_CONDITION, pRTXD_STATUS, pRTXD_REGDATE, pRTXD_REGUSER);
        }

        public decimal RTXM_ID
        {
            get
            {
                return _RTXM_ID;
            }
            set
            {
                _RTXM_ID = value;
            }
        }

        public decimal RTXD_ID
        {
            get
            {
                return _RTXD_ID;
            }
            set
            {
                _RTXD_ID = value;
            }
        }

        public DateTime RTXD_STARTDATE
        {
            get
            {
                return _RTXD_STARTDATE;
            }
            set
            {
                _RTXD_STARTDATE = value;
            }
        }

        public decimal RTXD_PERCENTAGE
        {
            get
            {
                return _RTXD_PERCENTAGE;
            }
            set
            {
                _RTXD_PERCENTAGE = value;
            }
        }

        public decimal RTXD_CONDITION
        {
            get
            {
                return _RTXD_CONDITION;
            }
            set
            {
                _RTXD_CONDITION = value;
            }
        }

        public String RTXD_STATUS
        {
            get
            {
                return _RTXD_STATUS;
            }
            set
            {
                _RTXD_STATUS = value;
            }
        }

        public DateTime RTXD_REGDATE
        {
            get
            {
                return _RTXD_REGDATE;
            }
            set
            {
                _RTXD_REGDATE = value;
            }
        }

        public String RTXD_REGUSER
        {
            get
            {
                return _RTXD_REGUSER;
            }
            set
            {
                _RTXD_REGUSER = value;
            }
        }
        #endregion

        #region Built
        /// <summary>
        /// Method that brings information from RECHARGETAXESDT
        /// </summary>
        /// <param name="pRTXM_ID">Tax Header ID</param>
        /// <param name="pRTXD_ID">Tax Details ID</param>
        /// <param name="pRTXD_STARTDATE">Start Date</param>
        /// <param name="pRTXD_PERCENTAGE">Percentage</param>
        /// <param name="pRTXD_CONDITION">Minimum Value</param>
        /// <param name="pRTXD_STATUS">Status</param>
        /// <param name="pRTXD_REGDATE">Registration date</param>
        /// <param name="pRTXD_REGUSER">Registration user</param>
        public void Build(decimal pRTXM_ID, decimal pRTXD_ID, DateTime pRTXD_STARTDATE, decimal pRTXD_PERCENTAGE, decimal pRTXD_CONDITION, String pRTXD_STATUS, DateTime pRTXD_REGDATE, String pRTXD_REGUSER)
        {
            // Can be called again on an existing object to overwrite all eight values at once. The
            // setters are plain assignments, and any exception is rethrown wrapped with its own
            // message and the original as inner exception.
            try
            {
                this.RTXM_ID = pRTXM_ID;
                this.RTXD_ID = pRTXD_ID;
                this.RTXD_STARTDATE = pRTXD_STARTDATE;
                this.RTXD_PERCENTAGE = pRTXD_PERCENTAGE;
                this.RTXD_CONDITION = pRTXD_CONDITION;
                this.RTXD_STATUS = pRTXD_STATUS;
                this.RTXD_REGDATE = pRTXD_REGDATE;
                this.RTXD_REGUSER = pRTXD_REGUSER;
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao construir o detalhe da taxa de desconto", e);

            }
        }
        #endregion
    }
}
