namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Code values of the person's registration tables, as Users.InsertPreUser writes them:
    /// address type (ADDRESSTYPES.AT_ID), document type (DOCUMENTTYPES.DT_ID), e-mail type
    /// (EMAILTYPES.EMT_ID), telephone type (TELEPHONETYPES.TT_ID) and user-type category
    /// (USERTYPES.UT_TYPE).
    /// </summary>
    public static class TableUserAddresses
    {
        public enum ADDTYPE
        {
            /// <summary>The main address (type 1, the one the recharge import checks for).</summary>
            ADDTYPEBillAdd = 1
        }
    }

    public static class TableUserDocuments
    {
        public enum DTIDValues
        {
            /// <summary>RG, as RechargeInfoDocumentType.RG.</summary>
            IDIssuerRegistrationNumber = 1,
            /// <summary>CPF, as RechargeInfoDocumentType.CPF.</summary>
            IDIndividualTaxpayerRegistry = 6
        }
    }

    public static class TableUserEmail
    {
        public enum EMTYPEValues
        {
            EmTypeEmail = 1
        }
    }

    public static class TableUserTelephones
    {
        public enum TLTYPEValues
        {
            TlTypeHomeTelephone = 1
        }
    }

    public static class TableUserTypes
    {
        public enum UTIDValues
        {
            UTIDValuesstudent = (int)EnumUsers.STUDENTS
        }
    }
}
