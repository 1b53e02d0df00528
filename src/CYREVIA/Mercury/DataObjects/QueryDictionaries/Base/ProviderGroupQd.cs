namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class ProviderGroupQd
    {
        /// <summary>
        /// Number of groups of the provider with that description and status.
        /// </summary>
        public static string qCheckGroupExists
        {
            get
            {
                return @"SELECT COUNT(*) 
                           FROM PROVIDERGROUPS 
                          WHERE PRV_ID = >>PRV_ID 
                            AND PRVGRP_DESC = >>PRVGRP_DESC 
                            AND PRVGRP_STATUS = >>PRVGRP_STATUS";
            }
        }
    }
}
