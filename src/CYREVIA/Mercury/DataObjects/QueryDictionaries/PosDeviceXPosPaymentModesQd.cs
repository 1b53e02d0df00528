/*
 * Returns SQL text that pairs payment-mode codes with devices from POS_DEVICEXPAYMENTMODES, joined
 * to POS_DEVICE to add PD_DESC. Links whose PD_CODE has no device row are left out, and WHERE 1 =
 * 1 accepts appended AND conditions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosDeviceXPosPaymentModesQd
    {
        public static string qPosDeviceXPosPaymentModes
        {
            get
            {
                return @" 
                        SELECT
                            PDPPM.PPM_CODE,
                            PDPPM.PD_CODE,
                            PD.PD_DESC
                        FROM
                                  POS_DEVICEXPAYMENTMODES PDPPM 
                            INNER JOIN POS_DEVICE PD                            ON PDPPM.PD_CODE = PD.PD_CODE
                        WHERE 1 = 1
                        ";
            }
        }
    }
}
