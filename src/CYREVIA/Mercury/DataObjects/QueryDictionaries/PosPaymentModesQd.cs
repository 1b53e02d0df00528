/*
 * Holds the SQL text for POS_PAYMENTMODES as static read-only properties. Placeholders written as
 * >>NAME are bound by callers to fields of the same name. The list, count and delete queries end
 * their WHERE clause with 1 = 1, so callers can append AND filters. The lookup by code returns
 * only rows with status 'T' or 'A'.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosPaymentModesQd
    {
        /// <summary>
        /// Selects every column of a payment mode. With nothing appended, it returns all rows.
        /// </summary>
        public static string qPosPaymentModes
        {
            get
            {
                return 
                    @"
                        SELECT
                            PPM_CODE,
                            PPM_SHORTDESC,
                            PPM_LONGDESC,
                            PPM_OPENDRAWER,
                            PPM_CALCCHANGE,
                            PPM_VALIDTOTAL,
                            PPM_NEEDCONFIRMATION,
                            PPM_STATUS,
                            PPM_REGDATE,
                            PPM_REGUSER
                        FROM
                            POS_PAYMENTMODES PPM
                        WHERE
                            1 = 1
                        "; 
            }
        }



        /// <summary>
        /// Matches one PPM_CODE and gives no rows unless that mode's status is 'T' or 'A'.
        /// </summary>
        public static string qListById
        {
            get
            {
                return
                    @"
                        SELECT
                            PPM_CODE,
                            PPM_SHORTDESC,
                            PPM_LONGDESC,
                            PPM_OPENDRAWER,
                            PPM_CALCCHANGE,
                            PPM_VALIDTOTAL,
                            PPM_NEEDCONFIRMATION,
                            PPM_STATUS,
                            PPM_REGDATE,
                            PPM_REGUSER
                        FROM
                            POS_PAYMENTMODES PPM
                        WHERE
                                PPM_CODE      = >>PPM_CODE
                            AND PPM_STATUS IN ('T','A')
                        ";
            }
        } 

        /// <summary>
        /// Counts the rows whose code differs from the bound PPM_CODE, so the row being updated is
        /// not counted. Appended AND conditions narrow the count.
        /// </summary>
        public static string qPosPaymentModesCheckExistsForUpdate
        {
            get
            {
                return
                    @"
                        SELECT 
							COUNT(PPM_CODE)	                            
						FROM 
							POS_PAYMENTMODES
						WHERE								
							1 = 1
	                        AND PPM_CODE <> >>PPM_CODE           
						";
            }
        }

        public static string qPosPaymentModesWithoutFilter
        {
            get
            {
                return
                    @"
                        SELECT
                            PPM_CODE,
                            PPM_SHORTDESC,
                            PPM_LONGDESC,
                            PPM_OPENDRAWER,
                            PPM_CALCCHANGE,
                            PPM_VALIDTOTAL,
                            PPM_NEEDCONFIRMATION,
                            PPM_STATUS,
                            PPM_REGDATE,
                            PPM_REGUSER
                         /*  (SELECT DISTINCT PDPM_AMNTMIN FROM POS_DEVICEXPAYMENTMODES PDPM WHERE PDPM.PPM_CODE = PPM.PPM_CODE) AS PDPM_AMNTMIN,
                            (SELECT DISTINCT PDPM_AMNTMAX FROM POS_DEVICEXPAYMENTMODES PDPM WHERE PDPM.PPM_CODE = PPM.PPM_CODE) AS PDPM_AMNTMAX,
                            (SELECT DISTINCT PDPM_CERTIFICATE FROM POS_DEVICEXPAYMENTMODES PDPM WHERE PDPM.PPM_CODE = PPM.PPM_CODE) AS PDPM_CERTIFICATE
                        */
                        FROM
                            POS_PAYMENTMODES PPM
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Deletes every payment mode unless the caller appends AND conditions after 1 = 1.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return
                    @"
                        DELETE FROM 
                            POS_PAYMENTMODES
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
