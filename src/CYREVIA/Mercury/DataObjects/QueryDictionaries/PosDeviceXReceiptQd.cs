/*
 * Keeps the SQL text for POS_DEVICEXRECEIPT, which links a device's PD_CODE to a receipt's PR_CODE
 * along with a PRT_CODE, a date range, a time range, one column per weekday and a status. Two
 * plain selects return the link columns in different orders. One lookup needs both codes, another
 * lists a device's active receipts with their PR_DESC, and a third select joins POS_DEVICE to add
 * PD_DESC. Two count texts and a delete complete the set, along with a two-column device list read
 * from POS_DEVICE. The >>PD_CODE and >>PR_CODE tokens must be replaced with values before any text
 * is executed.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosDeviceXReceiptQd
    {
        /// <summary>
        /// Lists every link through WHERE 1 = 1. The day columns run Monday to Sunday, and
        /// PDR_REGUSER comes before PDR_REGDATE.
        /// </summary>
        public static string qPosDeviceXReceiptQd
        {
            get
            {
                return @"
                        SELECT
                            PD_CODE, 
                            PR_CODE, 
                            PRT_CODE, 
                            PDR_STARTDATE, 
                            PDR_ENDDATE, 
                            PDR_STARTTIME, 
                            PDR_ENDTIME, 
                            PDR_MONDAY, 
                            PDR_TUESDAY, 
                            PDR_WEDNESDAY, 
                            PDR_THURSDAY, 
                            PDR_FRIDAY, 
                            PDR_SATURDAY, 
                            PDR_SUNDAY, 
                            PDR_STATUS, 
                            PDR_REGUSER, 
                            PDR_REGDATE
                        FROM
                            POS_DEVICEXRECEIPT PDR
                        WHERE
                            1 = 1
                        ";
            }
        }
        /// <summary>
        /// Filters on PD_CODE rather than PR_CODE, returning one device's links in status 'T' or
        /// 'A' together with each receipt's PR_DESC. The plain JOIN is an inner join, so a link
        /// whose PR_CODE has no POS_RECEIPT row is left out. PDR.PR_CODE is qualified because both
        /// tables carry a PR_CODE column.
        /// </summary>
        public static string qListByReceiptID
        {
            get
            {
                return @"
                          SELECT
                            PD_CODE, 
                            PDR.PR_CODE,
                            PR_DESC,
                            PRT_CODE, 
                            PDR_STARTDATE, 
                            PDR_ENDDATE, 
                            PDR_STARTTIME, 
                            PDR_ENDTIME, 
                            PDR_MONDAY, 
                            PDR_TUESDAY, 
                            PDR_WEDNESDAY, 
                            PDR_THURSDAY, 
                            PDR_FRIDAY, 
                            PDR_SATURDAY, 
                            PDR_SUNDAY, 
                            PDR_STATUS, 
                            PDR_REGUSER, 
                            PDR_REGDATE
                        FROM
                            POS_DEVICEXRECEIPT PDR
                             JOIN POS_RECEIPT PR ON PR.PR_CODE = PDR.PR_CODE
                        WHERE                              
                             PDR_STATUS IN ('T','A')
                         AND PD_CODE = >>PD_CODE
                        ";
            }
        }

        /// <summary>
        /// Counts a row only when both its PR_CODE and its PD_CODE differ from the given values.
        /// For example, with &gt;&gt;PR_CODE 5 and &gt;&gt;PD_CODE 7, a row with PD 8 and PR 9
        /// counts, while rows with PD 7 and PR 9, or PD 8 and PR 5, do not.
        /// </summary>
        public static string qPosReceiptCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PR_CODE)	                            
						FROM 
							POS_DEVICEXRECEIPT
						WHERE								
	                            PR_CODE <> >>PR_CODE  
                            AND PD_CODE <> >>PD_CODE
						";
            }
        }

        /// <summary>
        /// Deletes every device-receipt link unless the caller appends AND conditions.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            POS_DEVICEXRECEIPT
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Returns the same rows as qPosDeviceXReceiptQd, but lists PDR_SUNDAY first among the day
        /// columns and PDR_REGDATE before PDR_REGUSER. Code that reads columns by position must
        /// follow the order of the text it ran.
        /// </summary>
        public static string qPosDeviceXReceipt
        {
            get
            {
                return @"
                        SELECT
                            PD_CODE,
                            PR_CODE,
                            PRT_CODE,
                            PDR_STARTDATE,
                            PDR_ENDDATE,
                            PDR_STARTTIME,
                            PDR_ENDTIME,
                            PDR_SUNDAY,
                            PDR_MONDAY,
                            PDR_TUESDAY,
                            PDR_WEDNESDAY,
                            PDR_THURSDAY,
                            PDR_FRIDAY,
                            PDR_SATURDAY,
                            PDR_STATUS,
                            PDR_REGDATE,
                            PDR_REGUSER
                        FROM
                            POS_DEVICEXRECEIPT PDR
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Needs both codes, and returns the link only while PDR_STATUS is 'T' or 'A'. At most the
        /// rows holding that exact pair come back.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            PD_CODE,
                            PR_CODE,
                            PRT_CODE,
                            PDR_STARTDATE,
                            PDR_ENDDATE,
                            PDR_STARTTIME,
                            PDR_ENDTIME,
                            PDR_SUNDAY,
                            PDR_MONDAY,
                            PDR_TUESDAY,
                            PDR_WEDNESDAY,
                            PDR_THURSDAY,
                            PDR_FRIDAY,
                            PDR_SATURDAY,
                            PDR_STATUS,
                            PDR_REGDATE,
                            PDR_REGUSER
                        FROM
                            POS_DEVICEXRECEIPT PDR
                        WHERE
                                PD_CODE      = >>PD_CODE 
                            AND PR_CODE     = >>PR_CODE
                            AND PDR_STATUS IN ('T','A')
                        ";
            }
        }

        /// <summary>
        /// Counts rows that hold exactly the given PD_CODE and PR_CODE pair, whatever their status.
        /// A result above zero means the pair is already stored.
        /// </summary>
        public static string qPosDeviceXReceiptCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PD_CODE)	                            
						FROM 
						    POS_DEVICEXRECEIPT
						WHERE			

					
	                        PD_CODE      = >>PD_CODE 
                        AND PR_CODE     = >>PR_CODE 
						";
            }
        }

        /// <summary>
        /// Adds PD_DESC from POS_DEVICE through an inner join, so links to a device code missing
        /// from POS_DEVICE are dropped. The PDR prefix keeps PD_CODE unambiguous, since both tables
        /// have that column.
        /// </summary>
        public static string qPosDeviceXReceiptWithoutFilter
        {
            get
            {
                return @"
                     
                      SELECT
                            PDR.PD_CODE,
                            PD_DESC,
                            PDR.PR_CODE,
                            PDR.PRT_CODE,
                            PDR.PDR_STARTDATE,
                            PDR.PDR_ENDDATE,
                            PDR.PDR_STARTTIME,
                            PDR.PDR_ENDTIME,
                            PDR.PDR_SUNDAY,
                            PDR.PDR_MONDAY,
                            PDR.PDR_TUESDAY,
                            PDR.PDR_WEDNESDAY,
                            PDR.PDR_THURSDAY,
                            PDR.PDR_FRIDAY,
                            PDR.PDR_SATURDAY,
                            PDR.PDR_STATUS,
                            PDR.PDR_REGDATE,
                            PDR.PDR_REGUSER
                        FROM
                            POS_DEVICEXRECEIPT PDR
                              JOIN POS_DEVICE PD ON PDR.PD_CODE = PD.PD_CODE 
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Reads POS_DEVICE rather than the link table, returning each PD_CODE with a DESCRIPTION
        /// made of the code, ' - ' and PD_DESC. For example, code P01 with description Lobby gives
        /// 'P01 - Lobby'.
        /// </summary>
        public static string qDeviceComboQuery
        {
            get
            {
                return @" SELECT PD_CODE, PD_CODE + ' - ' + PD_DESC as DESCRIPTION
                            FROM 
                                POS_DEVICE
                            WHERE
                                1 = 1
						";
            }
        }

    }
}
