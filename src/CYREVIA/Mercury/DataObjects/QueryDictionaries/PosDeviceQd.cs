/*
 * Provides the SQL text for the POS_DEVICE table, keyed by PD_CODE, as static string properties.
 * Every select here returns the same seventeen columns in the same order: the full list, the
 * lookup by code, the unfiltered list and the active list. The lookup and the active list keep
 * only rows with status 'T' or 'A'. The count text counts devices with other codes, and the delete
 * text removes rows. The >>PD_CODE token must be replaced with a value before any of this text is
 * executed.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosDeviceQd
    {
        /// <summary>
        /// Returns all devices through WHERE 1 = 1, so callers can narrow the result by appending
        /// AND conditions. qPosDeviceWithoutFilter returns the same columns and filter.
        /// </summary>
        public static string qPosDeviceQd
        {
            get
            {
                return @"
                        SELECT
                            PD_CODE, 
                            PL_CODE, 
                            PK_CODE, 
                            PD_DESC, 
                            PD_STATUS, 
                            PD_REGDATE, 
                            PD_REGUSER, 
                            PD_PWD, 
                            SD_ID, 
                            ISS_ID, 
                            STP_ID, 
                            SAM_SNR, 
                            PD_INTSNR, 
                            PD_LASTPSID, 
                            PD_SRNBR, 
                            PDT_ID, 
                            PD_SAMINTNBR
                        FROM
                            POS_DEVICE PD
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Matches one PD_CODE and also requires PD_STATUS to be 'T' or 'A'. A device in any other
        /// status comes back as an empty result.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            PD_CODE, 
                            PL_CODE, 
                            PK_CODE, 
                            PD_DESC, 
                            PD_STATUS, 
                            PD_REGDATE, 
                            PD_REGUSER, 
                            PD_PWD, 
                            SD_ID, 
                            ISS_ID, 
                            STP_ID, 
                            SAM_SNR, 
                            PD_INTSNR, 
                            PD_LASTPSID, 
                            PD_SRNBR, 
                            PDT_ID, 
                            PD_SAMINTNBR
                        FROM
                            POS_DEVICE PD
                        WHERE
                                PD_CODE      = >>PD_CODE
                            AND PD_STATUS IN ('T','A')
                        ";
            }
        }

        /// <summary>
        /// Counts devices whose PD_CODE differs from the given one. With four devices stored and
        /// &gt;&gt;PD_CODE naming one of them, the result is 3. With a code that is not stored, the
        /// result is 4.
        /// </summary>
        public static string qPosDeviceCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PD_CODE)	                            
						FROM 
							POS_DEVICE
						WHERE								
	                            1 = 1
	                        AND PD_CODE <> >>PD_CODE           
						";
            }
        }

        /// <summary>
        /// Same columns as the other device selects, with no condition beyond 1 = 1.
        /// </summary>
        public static string qPosDeviceWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            PD_CODE, 
                            PL_CODE, 
                            PK_CODE, 
                            PD_DESC, 
                            PD_STATUS, 
                            PD_REGDATE, 
                            PD_REGUSER, 
                            PD_PWD, 
                            SD_ID, 
                            ISS_ID, 
                            STP_ID, 
                            SAM_SNR, 
                            PD_INTSNR, 
                            PD_LASTPSID, 
                            PD_SRNBR, 
                            PDT_ID, 
                            PD_SAMINTNBR
                        FROM
                            POS_DEVICE PD
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Executed as returned, this removes every row of POS_DEVICE. Any condition appended with
        /// AND narrows it.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            POS_DEVICE
                        WHERE
                            1 = 1
						";
            }
        }
        /// <summary>
        /// Starts its WHERE with the status test instead of 1 = 1, so it returns only devices in
        /// status 'T' or 'A'. Anything appended must still begin with AND.
        /// </summary>
        public static string qActiveList
        {
            get
            {
                return @"
                        SELECT
                            PD_CODE, 
                            PL_CODE, 
                            PK_CODE, 
                            PD_DESC, 
                            PD_STATUS, 
                            PD_REGDATE, 
                            PD_REGUSER, 
                            PD_PWD, 
                            SD_ID, 
                            ISS_ID, 
                            STP_ID, 
                            SAM_SNR, 
                            PD_INTSNR, 
                            PD_LASTPSID, 
                            PD_SRNBR, 
                            PDT_ID, 
                            PD_SAMINTNBR
                        FROM
                            POS_DEVICE PD
                        WHERE
                            PD_STATUS IN ('T','A')
                        ";
            }
        }  

        

    }
}
