/*
 * Declares the crypto direction and HTTP method enumerations, the endpoint paths of two HTTP APIs
 * and two SAM type names.
 */
namespace CYREVIA.MessageBroker.MercuryStructs.SamBoxEthernetStructs
{
    public enum CryptoType
    {
        cTEncrypt, cTDecrypt
    }

    public enum HttpRequestMethods
    {
        Get,
        Post
    }

    public static class SamVirtualApiFunctions
    {
        public const string Authenticate = "/Auth/token";
        public const string GetKeys = "/sam/getkeys";
        public const string Sams = "/sam";
        public const string ReadApplication = "/sam/readapplications";
    }

    public static class SAMBoxEthSAMTypes
    {
        public const string CLSAM = "clsam";
        public const string MCOS = "mcos"; // PSAM actually
    }

    /// <summary>
    /// The first five paths have no leading slash and the last two do, so the address each produces
    /// depends on how the calling code joins it to a base URL.
    /// </summary>
    public static class SAMBoxEthFunctions
    {
        public const string SAMList = "sam";
        public const string Debit = "sam/debit";
        public const string SetSAMGroup = "sam/setsamgroup";
        public const string MirrorTransaction = "sam/mirrorTransaction";
        public const string SAMCreditTransfer = "sam/transfer";
        public const string SamEncipherqrcode = "/sam/encipherqrcode";
        public const string SetProductMCOS = "/sam/setProduct";
    }
}
