/*
 * Reads and writes rows of SCHEDULEDPAYMENTSXRECHTAXESDT, each tying an SP_ID to a tax detail pair
 * RTXM_ID/RTXD_ID with an SRTX_VALUE. Build loads one row by its three keys into the properties.
 * ReturnISS reads the SRTX_VALUE stored for an SP_ID whose tax header has RTXM_TYPE 1. Insert
 * writes a row inside the caller's transaction. Build and ReturnISS both keep their fetched row in
 * the inherited Row property, so the last call wins. Failures are rethrown wrapped in a new
 * Exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public class ScheduledPaymentsXRechTaxesDt : Base.Object
    {
        #region Properties
        private decimal _SP_ID;
        private decimal _RTXM_ID;
        private decimal _RTXD_ID;
        private decimal _SRTX_VALUE;
        /// <summary>
        /// Not filled by any method in this class; only its property setter assigns it.
        /// </summary>
        private RechargeTaxesMt _RechargeTaxesMt;
        #endregion

        #region Construct
        /// <summary>
        /// Leaves every value at zero and Row unloaded; Insert and ReturnISS work without a loaded
        /// row.
        /// </summary>
        public ScheduledPaymentsXRechTaxesDt()
        { }

        /// <summary>
        /// Loads immediately; if no row matches, the id properties stay zero rather than taking the
        /// passed keys.
        /// </summary>
        public ScheduledPaymentsXRechTaxesDt(decimal pSP_ID, decimal pRTXM_ID, decimal pRTXD_ID)
        {
            Build(pSP_ID, pRTXM_ID, pRTXD_ID);
        }
        #endregion

        #region Getters and Setters
        public decimal SP_ID
        {
            get
            {
                return _SP_ID;
            }
            set
            {
                _SP_ID = value;
            }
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

        public decimal SRTX_VALUE
        {
            get
            {
                return _SRTX_VALUE;
            }
            set
            {
                _SRTX_VALUE = value;
            }
        }

        public RechargeTaxesMt RechargeTaxesMt
        {
            get
            {
                return _RechargeTaxesMt;
            }
            set
            {
                _RechargeTaxesMt = value;
            }
        }
        #endregion

        #region Build Statement
        /// <summary>
        /// Converges all data to be used in the object
        /// </summary>
        /// <param name="pSP_ID">SP_ID</param>
        /// <param name="pRTXM_ID">RTXM_ID</param>
        /// <param name="pRTXD_ID">RTXD_ID</param>
        public void Build(decimal pSP_ID, decimal pRTXM_ID, decimal pRTXD_ID)
        {
            try 
            {
                String strSQL = "SELECT * FROM SCHEDULEDPAYMENTSXRECHTAXESDT WHERE SP_ID = >>SP_ID AND RTXM_ID = >>RTXM_ID AND RTXD_ID = >>RTXD_ID";
                SelectCommand oSelectCommand = new SelectCommand(strSQL);
                oSelectCommand.Fields.Add("SP_ID", pSP_ID);
                oSelectCommand.Fields.Add("RTXM_ID", pRTXM_ID);
                oSelectCommand.Fields.Add("RTXD_ID", pRTXD_ID);

                // The fetched row is kept in the inherited Row; the null check below covers keys
                // with no row.
                this.Row = oSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

                if (this.Row != null)
                {
                    // Ids pass through Convert.ToInt32, so they must fit a 32-bit integer; a
                    // larger value throws OverflowException, which the catch wraps.
                    this.SP_ID = Convert.ToInt32(this.Row["SP_ID"]);
                    this.RTXM_ID = Convert.ToInt32(this.Row["RTXM_ID"]);
                    this.RTXD_ID = Convert.ToInt32(this.Row["RTXD_ID"]);
                    // Converted straight to decimal, so SRTX_VALUE keeps its decimal places.
                    this.SRTX_VALUE = Convert.ToDecimal(this.Row["SRTX_VALUE"]);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao construir ScheduledPaymentsXRechTaxesDt", e);

            }
        }

        /// <summary>
        /// Replaces Row with its own result, so a row loaded earlier by Build is no longer in Row
        /// afterwards.
        /// </summary>
        public decimal ReturnISS(decimal pSP_ID)
        {
            try
            {
                // The joins through detail and header keep only values whose tax header has
                // RTXM_TYPE 1.
                String strSQL = @"SELECT 
                                    SRTX.SRTX_VALUE
                                FROM 
                                    SCHEDULEDPAYMENTSXRECHTAXESDT SRTX INNER JOIN  RECHARGETAXESDT RTXD ON SRTX.RTXM_ID = RTXD.RTXM_ID AND 
                                                                                                           SRTX.RTXD_ID = RTXD.RTXD_ID
                                    INNER JOIN RECHARGETAXESMT RTXM ON RTXD.RTXM_ID = RTXM.RTXM_ID                                                                           
                                WHERE 
                                    SRTX.SP_ID = >>SP_ID AND RTXM.RTXM_TYPE = 1";

                SelectCommand oSelectCommand = new SelectCommand(strSQL);
                oSelectCommand.Fields.Add("SP_ID", pSP_ID);

                this.Row = oSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

                if (this.Row != null)
                    return Convert.ToDecimal(this.Row["SRTX_VALUE"]);

                // Also 0 when no such value exists, so a stored zero and a missing row give the
                // same result.
                return 0;
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao construir ScheduledPaymentsXRechTaxesDt", e);

            }
        }

        /// <summary>
        /// Writes exactly the four given values. No key is generated and nothing is committed here,
        /// so the caller's transaction decides whether the row persists.
        /// </summary>
        public void Insert(Transaction pTransaction, decimal pSP_ID, decimal pRTXM_ID, decimal pRTXD_ID, decimal pSRTX_VALUE)
        {
            try
            {
                InsertCommand oInsertCommand = new InsertCommand("SCHEDULEDPAYMENTSXRECHTAXESDT");

                oInsertCommand.Fields.Add("SP_ID", pSP_ID);
                oInsertCommand.Fields.Add("RTXM_ID", pRTXM_ID);
                oInsertCommand.Fields.Add("RTXD_ID", pRTXD_ID);
                oInsertCommand.Fields.Add("SRTX_VALUE", pSRTX_VALUE);

                oInsertCommand.Execute(pTransaction);
            }
            catch (Exception exception)
            {
                // The original exception is kept as InnerException under a new message.
                throw new Exception("Erro ao inserir o registro no desconto do boleto.", exception);
            }
        }
        #endregion
    }
}
