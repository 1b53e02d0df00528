/*
 * Declares the numeric codes the message broker shares: message identifiers below 500, OS-level
 * message identifiers and error codes from 500 upward, result codes, and a few sizes and limits.
 * Every member is a const, so its value is copied into each assembly that uses it at compile time,
 * and a change here reaches other assemblies only after they are rebuilt. Most codes are int, but
 * a few are byte, and some values appear under more than one name.
 */
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    public static class Constants
    {
        #region Message Constants 
        /// <summary>
        /// Codes in this region are not contiguous: 3, 4, 6, 9 and 12, among others, have no
        /// constant, so a value can't be inferred from its neighbours.
        /// </summary>
        public const int MSG_OPEN_POS = 1;
        public const int MSG_CLOSE_POS = 2;
        /// <summary>
        /// Typed byte, and equal to MSG_CLOSE_POS (2); because a byte constant converts to int, the
        /// two can't both appear as case labels in one switch on an int.
        /// </summary>
        public const byte VTRANS_CLOSEBATCH = 2;
        public const int MS_CONFIRM_RECHARGE = 5;
        public const int MSG_CONFIRM_SALE = 7;
        /// <summary>
        /// Named as a length rather than a message, yet placed among the message codes; its value 8
        /// is not used by any message constant in this region.
        /// </summary>
        public const int BIT_LENGTH = 8;
        public const int MSG_CASHFLOW = 10;
        public const int MSG_LOGIN = 11;
        public const int MSG_UPDATE_STUDENTS = 13;
        public const int MSG_CONFIRM_UPDATE_STUDENTS = 14;
        public const int MSG_ORDER_PAYMENT = 15;
        public const int MSG_CONFIRM_ORDER_PAYMENT = 16;
        public const int MSG_GET_LAST_RECEIPT = 17;
        public const int MSG_VERIFIES_HOTLIST = 19;
        public const int MSG_CONFIRM_HOTLIST = 20;
        public const int MSG_REQUEST_HEADER_FOOTER = 21;
        public const int MSG_PASSWORD_REGISTER = 22;
        public const int MSG_SEND_TRANS_OFFLINE = 23;
        public const int MSG_GET_AMOUNT_TO_CANCEL = 25;
        public const int MSG_CONFIRM_SALE_CANCEL = 27;
        public const int MSG_CARD_REACTIVATION = 28;
        public const int MSG_GET_DATETIME = 29;
        public const int MSG_GETTRANSPORTPROVIDERS = 33;
        public const int MSG_GET_LAST_CLOSE = 39;
        public const int MSG_GET_AVAILABLE_BALANCE = 40;
        public const int MSG_GET_PARTIAL_CLOSE = 41;
        public const int MSG_GET_SALE_WITHOUT_CARD = 45;
        public const int MSG_CONFIRM_SALE_WITHOUT_CARD = 46;
        public const int MSG_EXISTS_PENDING_SALE = 47;
        public const int MSG_GET_CARD_INFORMATION = 48;
        public const int MSG_CONFIRM_RECHARGEFULLTANK = 50;
        public const int MSG_GET_RECHARGE = 51;
        public const int MSG_GET_RECHARGE_TANK = 52;
        public const int MSG_GET_CARD_APP_PARAMETERS = 53;
        public const int MSG_GET_RECEIPT_ONLINE_CARD = 54;
        public const int MSG_GET_SALE = 55;
        public const int MSG_POS_VERSION = 56;
        public const int MSG_SALE_CANCEL_REQUEST = 57;
        public const int MSG_VERIFYOPERATORPASSWORD = 58;
        public const int MSG_CHECK_SOFTWARE_VERSION = 59;
        public const int MSG_CARD_UPDATE = 60;
        public const int MSG_CARD_UPDATE_CONFIRM = 61;
        public const int MSG_UPDATE_SAMM2 = 62;
        public const int MSG_CONFIRM_SAMM2 = 63;
        public const int MSG_LEDSETTIGNS = 65;
        public const int MSG_GETDISPLAYS = 66;
        public const int MSG_GETOPERATORFUNCTION = 67;
        public const int MSG_GETLASTRECHARGE = 68;
        public const int MSG_REQUESTPROBE = 69;
        public const int MSG_GET_LINES = 71;
        public const int MSG_GET_LINE_ZONE_PRICE = 72;
        public const int MSG_SALE_ZONE_APP = 73;
        public const int MSG_CONFIRM_SALE_ZONE_APP = 74;
        public const int MSG_GET_AMOUNT_TO_CANCEL_ZONE_APP = 75;
        public const int MSG_CANCEL_SALE_ZONE_APP = 76;
        public const int MSG_CONFIRM_CANCEL_SALE_ZONE_APP = 77;
        public const int MSG_CLEAR_SALE_ZONE_APP = 81;
        public const int MSG_CONFIRM_CLEAR_SALE_ZONE_APP = 82;
        public const int MSG_SCHEDULED_PAYMENT_TYPES_LIST = 84;
        public const int MSG_SCHEDULED_PAYMENT_PENDING = 85;
        public const int MSG_SCHEDULED_PAYMENT_CONFIRM = 86;
        public const int MSG_CRT_INPROCESS = 87;
        public const int MSG_CRT_ENDPROCESS = 89;
        public const int MSG_LAST_TRANSACTION = 96;
        public const int MSG_INACTIVE_SALE = 97;
        public const int MSG_OPENTRANSACTION = 99;
        public const int MSG_RECEIVE_LOG = 101;
        public const int MSG_GET_COLLECT = 102;
        public const int MSG_GET_MASTER_COLLECT = 105;
        public const int MSG_CONFIRM_COLLECT = 106;
        public const int MSG_GET_USER_INFORMATION = 107;
        public const int MSG_PENDING_CREDITS = 108;
        public const int MSG_ORDER_PAYMENT_CANC = 109;
        public const int MSG_CONFIRM_ORDER_PAYMENT_CANC = 110;
        public const int MSG_CHECK_VERSIONPOSNEW = 111;
        public const int MSG_CARD_SUPERVISOR = 112;
        public const int MSG_SALE_REQUESTGROUPED = 114;
        public const int MSG_CLOSE_SALE_REQUESTGROUPED = 115;
        public const int MSG_PAYMENT_GROUPED_SALE = 116;
        public const int MSG_CHECK_RECEIPTS = 117;
        public const int MSG_CANCELSALEWITHOUTCARD = 118;
        public const int MSG_SEARCH_SALE_WITHOUT_CARD = 119;
        public const int MSG_GET_SALE_WITHOUT_CARD_PRV = 120;
        public const int MSG_GET_LAST_RECEIPT_PRV = 121;
        public const int MSG_REQUESTELETRONICDEBIT = 125;
        public const int MSG_CONFIRMELETRONICDEBIT = 126;
        public const int MSG_LOGINPOSOFFLINE = 127;
        public const int MSG_CLOSEPOSOFFLINE = 128;
        public const int MSG_TRANSACTIONPOSOFFLINE = 129;
        public const int MSG_RENEWGRATUITY = 130;
        public const int MSG_CONFIRMRENEWGRATUITY = 131;
        public const int MSG_PROBEMONITOR = 132;
        public const int MSG_SCM_GETAVAILABLEMENU = 133;
        public const int MSG_BLOCK_UNBLOCK_POS = 135;
        public const int MSG_LIMIT_ALERT = 136;
        public const int MSG_AUTHENTICATION = 137;
        public const int MSG_VTRANS_PROCESS = 140;
        public const int MSG_PROCESS_SIGNATURE = 141;
        public const int MSG_SAM_CREDITTRANSFER = 142;
        public const int MSG_TRANSFER_DEBIT = 143;
        public const int MSG_CONFIRM_TRANSFER_DEBIT = 144;
        /// <summary>
        /// The last numbered message code in this run; after it only PENDENT_TRANSACTION (152) and
        /// the byte commands 205 and 254 remain below 500.
        /// </summary>
        public const int MSG_VTRANS_EXTERNALBATCH = 145;
        //
        // New constants up to 500. OS Level constants are above 500
        //
        
        public const int PENDENT_TRANSACTION =152;

        //Desbloqueio de cartões hotlist
        public const byte CMD_CONFIRMHOTLIST_PHYSICALBALANCE = 205;
        /// <summary>
        /// Declared byte, so it can be passed straight to a byte parameter such as the pMessageID
        /// of the enqueue delegates; 254 leaves only 255 above it in byte range.
        /// </summary>
        public const byte CMD_CRC_ERROR = 254;
        #endregion

        #region OS Level Constants 
        /// <summary>
        /// From here on every value is 256 or more, beyond byte range, so none can go into a byte
        /// pMessageID without an explicit unchecked cast that wraps it: an int variable holding 500
        /// cast to byte becomes 244.
        /// </summary>
        public const int MSG_EXTERNALSALE = 500;
        public const int MSG_EXTERNALSALECANCEL = 501;
        public const int MSG_EXTERNALREFUND = 502;
        public const int MSG_HMEXTERNALRECHARGE = 503;
        public const int MSG_EXTERNALRECHARGECONFIRM = 504;
        public const int MSG_EXTERNALRECHARGECANCEL = 505;
        public const int MSG_EXTERNALRECHARGEUPDATECARD = 506;
        public const int MSG_EXTERNALAVAILABLEBALANCETOSALE = 507;
        public const int MSG_EXTERNALSAMRECHARGE = 508;
        public const int MSG_EXTERNALSAMCREDITLOAD = 509;
        public const int MSG_CHECKMIFBASICINFO = 510;
        public const int MSG_CRIPTEXTERNALSALE = 511;
        public const int MSG_EXTERNALRECONLINE = 512;
        public const int MSG_UPDATESAM = 513;
        public const int MSG_CONFIRMUPDATESAM = 514;
        public const int MSG_EXTERNALSUBESAMRECHARGE = 515;
        public const int MSG_MASTERKEYREQUEST = 516;
        public const int MSG_LINKCARDDOCUMENT = 517;
        public const int MSG_PERIODTRANSACTION = 518; //CompletePeriodTransaction
        public const int MSG_EXTERNALFLEXRECHARGELIST = 519;
        public const int MSG_EXTERNALCONFIRMTRANSACTION = 520;
        public const int MSG_EXTERNALPERIODSALE = 521;
        public const int MSG_EXTERNALOFFLINETRANSACTIONS = 522;
        public const int MSG_LINKCARDMULTIDOCUMENTS = 523;
        public const int MSG_EXTERNALCARDINFORMATION = 524;
        public const int MSG_GETEXTERNALRECHARGE = 525;
        public const int MSG_EXTERNALRECHARGEAPPLIST = 526;
        public const int MSG_EXTERNALRECHARGEORDER = 527;
        public const int MSG_AVAILABLEQUOTAINFORMATION = 528;
        public const int MSG_CARDRECHARGEINFORMATION = 529;
        public const int MSG_EXTERNALSALEWITHCARD = 530;
        public const int MSG_EXTERNALGETPRODUCTINFO = 531;
        public const int MSG_EXTERNALQRCODESALE = 532;
        public const int MSG_EXTERNALQRCODESALECANCEL = 533;
        public const int MSG_EXTERNALQRCODEREVALIDATE = 534;
        public const int MSG_CARDMIGRATION = 535;
        public const int MSG_CONFIRMCARDMIGRATION = 536;
        /// <summary>
        /// Numbering jumps from 536 to 701; 701 to 704 form a separate run.
        /// </summary>
        public const int MSG_MOBILEREQUESTAPPLICATION = 701;
        public const int MSG_MONETELTRANSACTION = 702;
        public const int MSG_APPPERSOSTART = 703;
        public const int MSG_ABTSALE = 704;

        public const int COMMAND_TIMEOUT = 30; //timeout of 30 seconds for commands.

        /// <summary>
        /// Error codes start at 256, one past the largest byte, so no byte-typed code can equal
        /// them.
        /// </summary>
        public const int ERR_INVALID_COMMAND = 256;//1.00
        public const int ERR_DB_PROCEDURE = 257;//1.00

        /// <summary>
        /// These three share values with MSG_EXTERNALRECONLINE (512), MSG_UPDATESAM (513) and
        /// MSG_CONFIRMUPDATESAM (514), so an int alone can't tell them apart and a single switch
        /// can't name both members of a pair.
        /// </summary>
        public const int MSG_BLEXCEPTION = 512;
        public const int MSG_WRONGROUTE = 513;
        public const int ERR_CREDITPROVIDER = 514;
        /// <summary>
        /// 65535 is 0xFFFF, the largest UInt16, so this code still fits a 16-bit field.
        /// </summary>
        public const int ERR_UNEXPECTED = 65535;//1.00

        #endregion


        //Terminal Status Results
        public const int RES_OK = 0;

        /// <summary>
        /// Same value as RES_OK, and 0 is also default(int), so an int result that was never
        /// assigned compares equal to both.
        /// </summary>
        public const int MS_TRANS_APPROVED = 0;

        #region SCM Constants 
        /// <summary>
        /// At 10000 it is larger than every other code in this class except ERR_UNEXPECTED.
        /// </summary>
        public const int ERR_SCM_CONSTANT = 10000;
        #endregion

        /// <summary>
        /// A literal, so it doesn't track any change in the layout of THeaderMessage by itself.
        /// </summary>
        public const int THEADER_MESSAGE_SIZE = 22;

        #region CreditProvider Validation constants
        /// <summary>
        /// Similar names, unrelated values: ERR_CRTERRORLISTLIMIT is 160, which no message code
        /// above uses, while CRT_ERRORLISTLIMIT is 20, the same number as MSG_CONFIRM_HOTLIST.
        /// </summary>
        public const int ERR_CRTERRORLISTLIMIT = 160;
        public const int CRT_ERRORLISTLIMIT = 20;
        #endregion
    }
}
