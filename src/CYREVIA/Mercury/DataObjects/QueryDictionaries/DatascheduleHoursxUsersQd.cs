/*
 * Holds SQL text for DatascheduleHoursxUsers, where each row ties an external user (EUSR_ID) and
 * name, document and birth data to a slot (DSH_ID). The load query picks one row by DSHU_ID
 * through a {0} format item.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{

    public static class DatascheduleHoursxUsersQd   
    {
        public static string qLoadDatascheduleHoursxUsers
        {
            get 
            {
                return @" select * from DatascheduleHoursxUsers  WHERE DSHU_ID = {0} ";
            }
        }
        /// <summary>
        /// The list and count queries read every row, including those whose DSHU_STATUS is not 'A'.
        /// </summary>
        public static string qDatascheduleHoursxUsersList
        {
            get 
            {
                return @" 
			                 SELECT  DSHU_ID
	  		                       , DSH_ID
	  		                       , EUSR_ID
	  		                       , DSHU_NAME
	  		                       , DSHU_DOCUMENT1
	  		                       , DSHU_DOCUMENT2
	  		                       , DSHU_BIRTHDATE
	  		                       , DSHU_NAMEMOTHER
	  		                       , DSHU_NAMEFATHER
	  		                       , DSHU_STATUS
	  		                       , DSHU_REGDATE
	  		                       , DSHU_REGUSER
			                    from DatascheduleHoursxUsers";
            }
        }

        public static string qDatascheduleHoursxUsersCount
        {
            get
            {
                return @" select count(*) from DatascheduleHoursxUsers";
            }
        }
    }
}
