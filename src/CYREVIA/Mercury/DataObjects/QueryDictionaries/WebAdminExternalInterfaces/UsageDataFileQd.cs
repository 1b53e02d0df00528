/*
 * Builds one query that shows processed usage data files and failed ones as a single list. UNION
 * ALL stacks USAGEDATAFILE and USAGEDATAFILEERRORS rows inside a derived table. The outer SELECT
 * only reorders the shared columns and ends in WHERE 1 = 1, so appended filters apply to both
 * sources alike.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class UsageDataFileQd
    {
        /// <summary>
        /// The error branch renames its UDFE_ columns to the UDF_ names, and both halves list their
        /// columns in the same order so they line up by position. UNION ALL keeps duplicate rows.
        /// For processed files, device and type are inner-joined, dropping a file without a
        /// matching device. For error files they are left-joined by serial number, so an error row
        /// with an unknown serial still appears with NULL DV_ID and device columns.
        /// </summary>
        public static string qList
        {
            get
            {
                return @"SELECT UDF_FILEDATE, 
                                UDF_STATUS, 
                                UDF_FILENAME, 
                                UDF_FILESIZE,
                                UDF_ERRORTYPE,
                                DVT_DESC,
                                DP_ID,
                                TP_ID,
                                VEH_ID,
                                DV_ID,
                                DVT_ID,
                                DV_SERIAL
                           FROM (SELECT UDF.UDF_FILEDATE, 
                                        UDF.UDF_STATUS, 
                                        UDF.UDF_FILENAME, 
                                        UDF.UDF_FILESIZE,
                                        UDF.UDF_ERRORTYPE,
                                        UDF.DP_ID,
                                        UDF.TP_ID,
                                        UDF.VEH_ID,
                                        DV.DV_ID,
                                        DV.DVT_ID,
                                        DV.DV_SERIAL,
                                        DVT.DVT_DESC
                                   FROM USAGEDATAFILE UDF 
                                  INNER JOIN DEVICES DV 
                                     ON DV.DV_ID = UDF.DV_ID
                                  INNER JOIN DEVICETYPES DVT 
                                     ON DVT.DVT_ID = UDF.DVT_ID                                  
                                  UNION ALL
                                 SELECT UDF.UDFE_FILEDATE AS UDF_FILEDATE, 
                                        UDF.UDFE_STATUS AS UDF_STATUS, 
                                        UDF.UDFE_FILENAME AS UDF_FILENAME, 
                                        UDF.UDFE_FILESIZE AS UDF_FILESIZE,
                                        UDF.UDFE_ERRORTYPE AS UDF_ERRORTYPE,
                                        UDF.DP_ID,
                                        UDF.TP_ID,
                                        UDF.VEH_ID,
                                        DV.DV_ID,
                                        DVT.DVT_ID,
                                        DV.DV_SERIAL,
                                        DVT.DVT_DESC
                                   FROM USAGEDATAFILEERRORS UDF 
                                   LEFT JOIN DEVICES DV 
                                     ON DV.DV_SERIAL = UDF.DV_SERIAL
                                   LEFT JOIN DEVICETYPES DVT 
                                     ON DVT.DVT_ID = UDF.DVT_ID)
                                  WHERE 1 = 1";

            }
        }
    }
}
