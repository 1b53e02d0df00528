namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    // Returns oeprator license to decrypt
    public delegate bool GetCryptOperatorLicenceDelegate(byte pOperatorID, out byte[] pOperatorLicense);
}
