/*
 * Declares status and type enumerations with explicit numeric values. CryptogramResultStatus and
 * SamCryptogramResultStatus hold identical values but are distinct types, so converting one to the
 * other needs a cast.
 */
namespace CYREVIA.MessageBroker.MercuryStructs
{
    /// <summary>
    /// No member is 0, so a default-initialized field of this type holds an unnamed value.
    /// </summary>
    public enum DebitOperationStatus
    {
        NotLocked = 5555,
        Sucess = 9999,
        Error = 6666,
        UnexpectedError = 7777
    }

    public enum DeviceTypes
    {
        POS = 1,
        Validador = 2
    }

    public enum ValidationBatchStatus
    {
        Process = 0,
        NoProcess = 1,
        ProcessError = 2
    }

    public enum ValidationStatus
    {
        ResultOK = 0x9000,
        ResultNotVerified = 0xFF00,
        ResultError = 0xFF,
    }

    public enum CryptogramResultStatus
    {
        Success = 0,
        Failure = 11,
        NoBalance = 12
    }


    public enum SamCryptogramResultStatus
    {
        Success = 0,
        Failure = 11,
        NoBalance = 12
    }

    public enum SignatureStatus
    {
        ProcessOK = 0,
        ProcessError = 1,
        NoProcess = 2
    }

    public enum RechargeType
    {
        Online = 0x01,
        Offline = 0x02
    }
}
