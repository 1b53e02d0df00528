namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosDeviceXPaymentModesQd
    {
        /// <summary>
        /// Deletes the payment mode PPM_CODE of the device PD_CODE.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"DELETE FROM POS_DEVICEXPAYMENTMODES 
                          WHERE PD_CODE = >>PD_CODE 
                            AND PPM_CODE = >>PPM_CODE";
            }
        }
    }
}
