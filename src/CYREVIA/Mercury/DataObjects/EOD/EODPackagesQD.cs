/*
 * Supplies SQL text that reads the EVI_CODE values recorded for one EOD package id, keeping only
 * rows whose status is 'A'.
 */
namespace CYREVIA.Mercury.DataObjects.EOD
{
    public static class EODPackagesQd
    {
        public static string qGetEODPackages
        {
            get
            {
                // Each get returns this text with the >>EPKG_ID token still unfilled.
                return @"
                        SELECT 
							EVI_CODE
						FROM 
							EOD_PACKAGES
						WHERE
							EPKG_ID         = >>EPKG_ID
	                        AND	EPKG_STATUS	= 'A'
						";
            }
        }
    }
}
