/*
 * Holds Oracle query texts for an integration run log. They cover a check made before starting a
 * run, fetching one waiting manual request, and listing runs and their detail rows. They also list
 * trip data in detailed and summed form, log messages and trip detail lines. The queries share no
 * state, and each getter returns a fixed text. Several end in WHERE 1 = 1, which matches every row
 * and leaves the text ready for AND conditions to be appended.
 */
namespace CYREVIA.Mercury.DataObjects.DataObjectsQd
{
    public static class SAPIntegrationQd
    {
        public static string qCanRunQuery
        {
            get
            {
                // Selecting from DUAL yields exactly one row. OPEN_EXECS counts runs with status
                // 'O', and ISS_ID is the GENERAL system parameter of that code, which is null if
                // no such parameter row exists.
                return @"SELECT (SELECT COUNT(1) FROM SAPINTEGRATIONMT WHERE SIMT_STATUS = 'O') OPEN_EXECS,
                                (SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_CODE = 'ISS_ID' AND SP_TYPE = 'GENERAL') ISS_ID
                           FROM DUAL";
            }
        }
        public static string qGetManualExecRequest
        {
            get
            {
                // ROWNUM = 1 caps the result at one row, and there is no ORDER BY. When several
                // manual ('M') requests wait with status 'W', any one of them may be returned.
                // When none waits, the result is empty.
                return @"SELECT SIMT_ID, SIMT_ARGS
                           FROM SAPINTEGRATIONMT
                          WHERE SIMT_TYPE = 'M'
                            AND SIMT_STATUS = 'W'
                            AND ROWNUM = 1";
            }
        }
        public static string qList
        {
            get
            {
                // NVL reports missing total, success and error counts as 0, and SIMT_ID > 0 leaves
                // out rows with a zero or negative id.
                return @"SELECT SIMT_ID,
                                SIMT_START,
                                SIMT_END,
                                NVL(SIMT_TOTAL,0) SIMT_TOTAL,
                                NVL(SIMT_SUCCESS,0) SIMT_SUCCESS,
                                NVL(SIMT_ERROR,0) SIMT_ERROR,
                                SIMT_LAST_UDFID,
                                SIMT_TYPE,
                                SIMT_ARGS,
                                SIMT_STATUS,
                                SIMT_REGDATE,
                                SIMT_REGUSER
                           FROM SAPINTEGRATIONMT
                          WHERE SIMT_ID > 0";
            }
        }

        public static string qListDetails
        {
            get
            {
                // The last two conditions tie each result row to the exact service and trip stored
                // on the detail row. Without them, every service and trip of the file would repeat
                // for each detail row. DECODE maps LDR_ID 0 to 'IDA', 1 to 'VOLTA' and any other
                // value to 2.
                return @"SELECT UDF.TP_ID,
                                UDF.VEH_ID,
                                UDS.UDS_DTFINANCIAL,
                                UDS.UDS_CRDSRNMOT,
                                UDS.UDS_SHIFT,
                                LD.LD_DESCSHORT,
                                UDTM.UDTM_ID,
                                DECODE(UDTM.LDR_ID, 0, 'IDA', 1, 'VOLTA', 2) LDR_ID,
                                SIDT.SIDT_ID,
                                SIDT.SIMT_ID,
                                SIDT.SIDT_STATUS,
                                UPPER(UDF.UDF_FILENAME) UDF_FILENAME
                           FROM SAPINTEGRATIONMT SIMT
                          INNER JOIN SAPINTEGRATIONDT SIDT
                             ON SIDT.SIMT_ID = SIMT.SIMT_ID
                          INNER JOIN USAGEDATAFILE UDF
                             ON UDF.UDF_ID = SIDT.UDF_ID
                          INNER JOIN USAGEDATASERVICE UDS
                             ON UDS.UDF_ID = UDF.UDF_ID
                          INNER JOIN USAGEDATATRIPMT UDTM
                             ON UDTM.UDS_ID = UDS.UDS_ID
                          INNER JOIN LINEDETAILS LD
                             ON LD.LD_ID = UDTM.LD_ID
                          WHERE SIMT.SIMT_ID > 0
                            AND UDS.UDS_ID = SIDT.UDS_ID
                            AND UDTM.UDTM_ID = SIDT.UDTM_ID";
            }
        }

        public static string qListDetailsTripAnalitic
        {
            get
            {
                // Gives one row per trip detail line, carrying file, service, trip, application
                // and boarding status data. APP_DESCSHORT joins the id and the description, so 12
                // and 'ABC' become '12 - ABC'. ZZIDSERV is the trip id as text.
                return @"SELECT UDF.TP_ID,
                                UDS.UDS_STADATE_VINC_COB,
                                UDF.UDF_RECEIVEDATE,                                
                                UDF.VEH_ID,                                
                                UDS.UDS_CRDSRNMOT,
                                UDS.UDS_SHIFT,
                                LD.LD_DESCSHORT,
                                UDTM.UDTM_ID,
                                DECODE(UDTM.LDR_ID, 0, 'IDA', 1, 'VOLTA', 2) LDR_ID,
                                (APP.APP_ID || ' - ' || APP.APP_DESCSHORT) APP_DESCSHORT,
                                BS.BS_DESC,
                                UDTD.FAREVALUE,
                                UDTD.TDT_QTYPSG,
                                UDTD.TDT_QTYVAL,
                                TO_CHAR(UDTM.UDTM_ID) ZZIDSERV,
                                UPPER(UDF.UDF_FILENAME) UDF_FILENAME
                           FROM USAGEDATAFILE UDF
                          INNER JOIN USAGEDATASERVICE UDS
                             ON UDS.UDF_ID = UDF.UDF_ID
                          INNER JOIN USAGEDATATRIPMT UDTM
                             ON UDTM.UDS_ID = UDS.UDS_ID
                          INNER JOIN LINEDETAILS LD
                             ON LD.LD_ID = UDTM.LD_ID
                          INNER JOIN USAGEDATATRIPDT UDTD
                             ON UDTD.UDTM_ID = UDTM.UDTM_ID
                          INNER JOIN APPLICATIONS APP
                             ON APP.ISS_ID = UDTD.APP_ISS_ID
                            AND APP.APP_ID = UDTD.APP_ID           
                          INNER JOIN BOARDINGSTATUS BS
                             ON BS.BS_ID = UDTD.BS_ID
                          WHERE 1 = 1";
            }
        }

        public static string qListDetailsTripSintetic
        {
            get
            {
                // SUM adds up the passenger and value quantities over the trip detail rows joined
                // below, while the other columns come from the file, service and trip.
                return @"SELECT UDF.TP_ID,
                                UDS.UDS_STADATE_VINC_COB,
                                UDF.UDF_RECEIVEDATE,
                                UDF.VEH_ID,
                                SUM(UDTD.TDT_QTYPSG) TDT_QTYPSG,
                                SUM(UDTD.TDT_QTYVAL) TDT_QTYVAL,
                                TO_CHAR(UDTM.UDTM_ID) ZZIDSERV,
                                UPPER(UDF.UDF_FILENAME) UDF_FILENAME
                           FROM USAGEDATAFILE UDF
                     INNER JOIN USAGEDATASERVICE UDS
                             ON UDS.UDF_ID = UDF.UDF_ID
                          INNER JOIN USAGEDATATRIPMT UDTM
                             ON UDTM.UDS_ID = UDS.UDS_ID
                          INNER JOIN USAGEDATATRIPDT UDTD
                             ON UDTD.UDTM_ID = UDTM.UDTM_ID
                             WHERE 1 = 1";
            }
        }

        public static string qListLog
        {
            get
            {
                // Returns log messages with their dates, unfiltered and unordered until conditions
                // are appended.
                return @"SELECT SIL_LOGMESSAGE,
                                SIL_LOGDATE
                           FROM SAPINTEGRATIONLOG
                          WHERE 1 = 1";
            }
        }

        public static string qListTripDetails
        {
            get
            {
                // Lists a trip's detail lines with their application, matched on both issuer and
                // id, and their boarding status description.
                return @"SELECT APP.APP_ID,
                                APP.APP_DESCSHORT,
                                BS.BS_DESC,
                                UDTD.FAREVALUE,
                                UDTD.TDT_QTYPSG,
                                UDTD.TDT_QTYVAL
                           FROM USAGEDATATRIPDT UDTD
                          INNER JOIN APPLICATIONS APP
                             ON APP.ISS_ID = UDTD.APP_ISS_ID
                            AND APP.APP_ID = UDTD.APP_ID
                          INNER JOIN BOARDINGSTATUS BS
                             ON BS.BS_ID = UDTD.BS_ID
                          WHERE 1 = 1";
            }
        }
    }

}
