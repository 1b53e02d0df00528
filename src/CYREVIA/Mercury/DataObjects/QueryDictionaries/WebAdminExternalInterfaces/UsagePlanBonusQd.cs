/*
 * Gathers SQL texts for usage-plan bonus masters (USAGEPLANBONUSMT) and their detail ranges
 * (USAGEPLANBONUSDT): open listings, a master delete, overlap checks for new validity periods and
 * value ranges, and a lookup of the masters valid on a given date. The two overlap checks return
 * the clashing active rows, so an empty result means the proposed range clashes with none.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class UsagePlanBonusQd
    {
        /// <summary>
        /// Lists bonus masters with no status filter; conditions beginning with AND can follow
        /// WHERE 1 = 1.
        /// </summary>
        public static string qUsagePlanBonusWithoutFilter
        {
            get
            {
                return @"
                        SELECT  
                            UPBMT.UPBMT_ID, UPBMT.UPBMT_DESC, UPBMT.UPBMT_VALIDITYEND, UPBMT.UPBMT_VALIDITYSTART, 
                            UPBMT.UPBMT_VALIDITYQTYDAY, UPBMT.UP_ID, UPBMT.UPBMT_STATUS, UPBMT.UPBMT_REGUSER, UPBMT.UPBMT_REGDATE
                        FROM
                            USAGEPLANBONUSMT UPBMT
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Joins each detail to its master, reference type and reference value type. All are inner
        /// joins, so a detail missing any of them is dropped.
        /// </summary>
        public static string qUsagePlanBonusDTWithoutFilter
        {
            get
            {
                return @"
                        SELECT  
                            UPBDT.UPBMT_ID, 
                            UPBDT.UPBDT_ID, UPBDT.UPBDT_DESC, UPBDT.UPBDT_MINVALUE, UPBDT.UPBDT_MAXVALUE, 
                            UPBDT.UPBDT_RETURNVALUE, UPBDT.UPBDT_STATUS, UPBRT.UPBRT_ID, UPBRT.UPBRT_DESC, UPBRVT.UPBRVT_ID, UPBRVT.UPBRVT_DESC                            
                        FROM
                            ((USAGEPLANBONUSMT UPBMT INNER JOIN USAGEPLANBONUSDT UPBDT ON UPBMT.UPBMT_ID = UPBDT.UPBMT_ID)
                            INNER JOIN USAGEPLANBONUSREFERENCETYPE UPBRT ON UPBDT.UPBRT_ID = UPBRT.UPBRT_ID)
                            INNER JOIN USAGEPLANBONUSREFVALUETYPE UPBRVT ON UPBDT.UPBRVT_ID = UPBRVT.UPBRVT_ID
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Run as written, this deletes every USAGEPLANBONUSMT row, since 1 = 1 is always true;
        /// only conditions appended with AND narrow it.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            USAGEPLANBONUSMT
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Finds active masters of the same UP_ID whose period overlaps the proposed start and end.
        /// All bounds are inclusive, so periods that only touch still clash: an existing 1 to 10
        /// and a new 10 to 20 match through the second case, since 10 lies within 10 to 20. The
        /// third case catches an existing period that wholly covers the new one.
        /// </summary>
        public static string qValidaPeriodUsagePlanMtExist
        {
            get
            {
                return @"
                        SELECT 
                            UPBMT.UPBMT_ID, UPBMT.UPBMT_VALIDITYSTART, UPBMT.UPBMT_VALIDITYEND
                        FROM
                            USAGEPLANBONUSMT UPBMT
                        WHERE
                            UPBMT.UPBMT_STATUS = 'A'
                            AND UPBMT.UP_ID = >>UP_ID
                            AND (
                                       (UPBMT.UPBMT_VALIDITYSTART >= >>UPBMT_VALIDITYSTART AND UPBMT.UPBMT_VALIDITYSTART <= >>UPBMT_VALIDITYEND)                                 
                                    OR (UPBMT.UPBMT_VALIDITYEND   >= >>UPBMT_VALIDITYSTART AND UPBMT.UPBMT_VALIDITYEND   <= >>UPBMT_VALIDITYEND)                                 
                                    OR (UPBMT.UPBMT_VALIDITYSTART <= >>UPBMT_VALIDITYSTART AND UPBMT.UPBMT_VALIDITYEND   >= >>UPBMT_VALIDITYEND)
                                    OR (UPBMT.UPBMT_VALIDITYSTART >= >>UPBMT_VALIDITYSTART AND UPBMT.UPBMT_VALIDITYEND   <= >>UPBMT_VALIDITYEND)
                                )                            
                        ";
            }
        }

        /// <summary>
        /// Applies the same inclusive overlap test to active value ranges under one UPBMT_ID: an
        /// existing 0 to 50 clashes with a new 50 to 100, while an existing 0 to 49 would not.
        /// </summary>
        public static string qValidaRangeUsagePlanDtExist
        {
            get
            {
                return @"
                        SELECT 
                            UPBDT.UPBDT_ID, UPBDT.UPBDT_MINVALUE, UPBDT.UPBDT_MAXVALUE
                        FROM
                            USAGEPLANBONUSDT UPBDT
                        WHERE
                            UPBDT.UPBDT_STATUS = 'A'
                            AND UPBDT.UPBMT_ID = >>UPBMT_ID
                            AND (
                                       (UPBDT.UPBDT_MINVALUE >= >>UPBDT_MINVALUE AND UPBDT.UPBDT_MINVALUE <= >>UPBDT_MAXVALUE)                                 
                                    OR (UPBDT.UPBDT_MAXVALUE >= >>UPBDT_MINVALUE AND UPBDT.UPBDT_MAXVALUE <= >>UPBDT_MAXVALUE)                                 
                                    OR (UPBDT.UPBDT_MINVALUE <= >>UPBDT_MINVALUE AND UPBDT.UPBDT_MAXVALUE >= >>UPBDT_MAXVALUE)
                                    OR (UPBDT.UPBDT_MINVALUE >= >>UPBDT_MINVALUE AND UPBDT.UPBDT_MAXVALUE <= >>UPBDT_MAXVALUE)
                                )                            
                        ";
            }
        }

        /// <summary>
        /// Returns active masters valid at RIUPAPP_REGDATE, with the start inclusive and the end
        /// exclusive, so a master ending exactly on that date is not returned. The text has no
        /// UP_ID filter, so all active masters covering the date come back.
        /// </summary>
        public static string qGetCurrentUsagePlanMt
        {
            get
            {
                return @"
                        SELECT 
                            UPBMT.UPBMT_ID
                        FROM
                            USAGEPLANBONUSMT UPBMT
                        WHERE
                            UPBMT.UPBMT_VALIDITYSTART <= >>RIUPAPP_REGDATE AND UPBMT.UPBMT_VALIDITYEND > >>RIUPAPP_REGDATE
                            AND UPBMT.UPBMT_STATUS = 'A'
                        ";
            }
        }
    }
}
