using System;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    /// <summary>
    /// Reply status definitions
    /// </summary>
    public static class StatusConstants
    {
        /// <summary>
        /// Ticket inactive, but maded confirmation (for open or for close ticket) - beyond of compatible operation of Protocol.
        /// </summary>
        public const Byte STATUS_INACTIVE = 2;
        /// <summary>
        /// Hardware Error
        /// </summary>
        public const ushort ERR_HMERROR = 1000;
        /// <summary>
        /// Communication error with CRD - ADM ($01 - Received from CRD/ADM)
        /// </summary>
        public const ushort ERR_CRDPRVCONNECTION = 32777;
        /// <summary>
        /// unknown error
        /// </summary>
        public const ushort ERR_UNEXPECTED = 65535;
        /// <summary>
        /// Communication error with secure card module ($02 - Received from Secure card module)
        /// </summary>
        public const ushort ERR_SCMPRVCONNECTION = 32778;
        /// <summary>
        /// All right operation
        /// </summary>
        public const ushort NO_ERROR = 0;
        /// <summary>
        /// time-out expired before the execution of the command
        /// </summary>
        public const Byte OUT_OF_EXECUTIONTIMER = 3;
        /// <summary>
        /// Pending transaction
        /// </summary>
        public const ushort PENDENT_TRANSACTION = 10152;
        /// <summary>
        /// Data base Stored Procedure Error
        /// </summary>
        public const ushort ERR_DB_PROCEDURE = 257;
        /// <summary>
        /// Phone operator Error
        /// </summary>
        public const ushort ERR_PHONEOPERATOR = 65534;
        /// <summary>
        /// Transaction already canceled
        /// </summary>
        public const ushort TRANSACTION_ALREADY_CANCELED = 10059;
    }

    /// <summary>
    /// Query constants
    /// </summary>
    public static class MessagesConstants
    {
        /// <summary>
        /// Sale operation request.
        /// </summary>
        public const Byte CMD_SALEREQUEST = 10;
        /// <summary>
        /// Transaction confirmation request.
        /// </summary>
        public const Byte CMD_CONFIRMTRANSACTION = 11;
        /// <summary>
        /// Available balance to sale query.
        /// </summary>
        public const Byte CMD_AVAILABLEBALANCETOSALE = 12;
        /// <summary>
        /// Amount to cancel query.
        /// </summary>
        public const Byte CMD_AMOUNTTOCANCEL = 13;
        /// <summary>
        /// Closs session to be inactivated request.
        /// </summary>
        public const Byte CMD_HM_INACTIVETRANSACTION = 14;
        /// <summary>
        /// Sale cancel operation request.
        /// </summary>
        public const Byte CMD_SALECANCELREQUEST = 15;
        /// <summary>
        /// Commuter Open session request.
        /// </summary>
        public const Byte CMD_HMOPENSESSION = 17;
        /// <summary>
        /// Recharge operation request.
        /// </summary>
        public const Byte CMD_HMRECHARGEREQUEST = 19;
        /// <summary>
        /// Refund request.
        /// </summary>
        public const Byte CMD_HM_REFUND = 20;
        /// <summary>
        /// Requisition reactivation.
        /// </summary>
        public const Byte CMD_HM_REACTIVATE = 21;
        /// <summary>
        /// Requisition renovation.
        /// </summary>
        public const Byte CMD_HM_RENOVATION = 22;
        /// <summary>
        /// Commuter close session rerquest
        /// </summary>
        public const Byte CMD_HMCLOSESESSION = 23;
        /// <summary>
        /// Date and time request.
        /// </summary>
        public const Byte CMD_GETDATETIME = 26; 
        /// <summary>
        /// Open session sam confirmation.
        /// </summary>
        public const Byte CMD_SAM_CONFIRM = 34;
        /// <summary>
        /// Card sale request
        /// </summary>
        public const Byte CMD_CARDSALE = 38;
        /// <summary>
        /// QRCode sale operation request.
        /// </summary>
        public const Byte CMD_QRCODESALE = 40;
        /// <summary>
        /// QRCode sale cancel operation request.
        /// </summary>
        public const Byte CMD_QRCODESALECANCEL = 44;
        /// <summary>
        /// QRCode revalidate operation request.
        /// </summary>
        public const Byte CMD_QRCODEREVALIDATE = 38;
        /// <summary>
        /// Update SAM in demand
        /// </summary>
        public const Byte CMD_UPDATESAM = 100;
        /// <summary>
        /// Get Credits from Sub sam request.
        /// </summary>
        public const Byte CMD_SUBESAMGETCREDIT = 103;
        /// <summary>
        /// Sam confirmation to take (or do not take) credits from Sub sam
        /// </summary>
        public const Byte CMD_SAMCONFIRMCREDIT = 104;
        /// <summary>
        /// SAM request master key
        /// </summary>
        public const Byte CMD_MASTERKEYREQUEST = 105;
        /// <summary>
        /// Confirm SAM update in demand
        /// </summary>
        public const Byte CMD_CONFIRMUPDATESAM = 106;
        /// <summary>
        /// SUB-SAM credit load request
        /// </summary>
        public const Byte CMD_SUBESAMCREDITLOAD = 113;
        /// <summary>
        ///902   Transit card sale online message
        /// </summary>
        public const Byte CMD_SALEONLINE = 114;
        /// <summary>
        /// 904, Transit card recharge online message
        /// </summary>
        public const Byte CMD_RECHARGEONLINE = 115;
        /// <summary>
        /// 928, Transit card and SAM card Opening of session online message
        /// </summary>
        public const Byte CMD_OPENSESSIONONLINE = 128;
        /// <summary>
        /// 944, Transit card Validation and debit recharge online message
        /// </summary>
        public const Byte CMD_RECHARGEONLINEVALIDATOR = 144;
        /// <summary>
        /// Points of sale authorization request
        /// </summary>
        public const int CMD_AUTHORIZATION_POS = 176;
        /// <summary>
        /// SAM load amounts through digital certificate
        /// </summary>
        public const Byte CMD_SAMGETCREDITS = 177;
        /// <summary>
        /// Obtaion of flexible recharge amount list request
        /// </summary>
        public const Byte CMD_GETFLEXRECHARGELIST = 178;
        /// <summary>
        /// Connection test through digital certificate
        /// </summary>
        public const int CMD_PROBE = 179;

        /// <summary>
        /// Insert offline transactions request
        /// </summary>
        public const int CMD_INSERTOFFLINETRANSACTIONS = 180;

        /// <summary>
        /// Query list data base structure for decode cyrevia protocol messages
        /// </summary>
        public const int CMD_TABLE_STRUCT = 181;

        /// <summary>
        /// Component update request. It is typed int although the value fits in a byte, so it needs
        /// an explicit cast wherever a byte command is expected.
        /// </summary>
        public const int CMD_UPDATE_COMPONENT = 182;
        /// <summary>
        /// Offline session opening. It pairs with CMD_CLOSESESSIONOFFLINE (184), just as the online
        /// pair uses 128 and 208.
        /// </summary>
        public const int CMD_OPENSESSIONOFFLINE = 183;
        /// <summary>
        /// Offline session closing. It must stay distinct from the online close (208) and the
        /// partial online close (229).
        /// </summary>
        public const int CMD_CLOSESESSIONOFFLINE = 184;
        /// <summary>
        /// Database update request. It is typed int, like its neighbours 182 to 184.
        /// </summary>
        public const int CMD_UPDATE_DATABASES = 185;
        /// <summary>
        /// Recharge retrieval. It is typed byte, unlike the int codes around it, so comparing it
        /// with an int code widens it implicitly.
        /// </summary>
        public const byte CMD_GETRECHARGE = 186;
        /// <summary>
        /// Password change request.
        /// </summary>
        public const int CMD_CHANGEPSW = 187;

        /// <summary>
        /// Stock query. 188 and 189 are declared int, while 190 onward are declared byte.
        /// </summary>
        public const int CMD_STOCK = 188;
        /// <summary>
        /// Cash flow query.
        /// </summary>
        public const int CMD_CASHFLOW = 189;
        /// <summary>
        /// Card information query. Value 191 is not assigned between this code and the next.
        /// </summary>
        public const byte CMD_GETCARDINFORMATION = 190;
        /// <summary>
        /// Links a card to a document.
        /// </summary>
        public const byte CMD_LINKCARDDOCUMENT = 192;
        /// <summary>
        /// Checks Mifare credits. QRCodeTAGType values apply only to this command.
        /// </summary>
        public const byte CMD_VERIFYMIFARECREDITS = 193;
        /// <summary>
        /// Remote point of sale update. Values 196 to 204 are unassigned before the commuter codes
        /// start at 205.
        /// </summary>
        public const byte CMD_REMOTEPOSUPDATE = 194;
        /// <summary>
        /// Forced point of sale update.
        /// </summary>
        public const byte CMD_FORCEUPDATEPOS = 195;
        /// <summary>
        /// Commuter Request sale
        /// </summary>
        public const byte CMD_HM_SALEREQUEST = 205;
        /// <summary>
        /// Confirmation transaction commuter transaction
        /// </summary>
        public const byte CMD_HM_CONFIRMTRANSACTION = 206;
        /// <summary>
        /// Cancel commuter transaction
        /// </summary>
        public const byte CMD_HM_CANCELTRANSACTION = 207;
        /// <summary>
        /// Close session online
        /// </summary>
        public const int CMD_CLOSESESSIONONLINE = 208;

        /// <summary>
        /// Get a client ticket pending list
        /// </summary>
        public const byte CMD_GETPENDINGBILLETS = 209;

        /// <summary>
        /// Payment of the remainder of a client ticket
        /// </summary>
        public const byte CMD_INTEGRALBILLET = 210;

        /// <summary>
        /// Heald payment of a customer bill
        /// </summary>
        public const byte CMD_PARCIALBILLET = 211;

        /// <summary>
        /// create ticket sale
        /// </summary>
        public const int CMD_CREATEBILLET = 212;

        /// <summary>
        /// Per-terminal limits query. Like every command code here, it must fit in one byte and
        /// stay below 249, because 249 to 255 are reserved for errors raised while receiving a
        /// request.
        /// </summary>
        public const byte CMD_AVAILABLELIMITS = 213;

        /// <summary>
        /// Dispenser batch codes run 214 to 216 in the order create, close, detail.
        /// </summary>
        public const byte CMD_CREATEDISPENSERBATCH = 214;
        /// <summary>
        /// Closes a dispenser batch opened with CMD_CREATEDISPENSERBATCH.
        /// </summary>
        public const byte CMD_CLOSEDISPENSERBATCH = 215;
        /// <summary>
        /// Detail query for a dispenser batch.
        /// </summary>
        public const byte CMD_DETAILDISPENSERBATCH = 216;

        /// <summary>
        /// Sale made for a period.
        /// </summary>
        public const byte CMD_PERIOD_SALE = 217;
        /// <summary>
        /// Recharge made for a period. It follows the period sale code directly.
        /// </summary>
        public const byte CMD_PERIOD_RECHARGE = 218;

        /// <summary>
        /// Phone top-up codes span 219 to 224. The list query comes before the sale.
        /// </summary>
        public const byte CMD_PHONE_PRODUCT_LIST = 219;
        /// <summary>
        /// Phone product sale. Its status is confirmed with CMD_CONFIRM_PHONETRANSACTION (222).
        /// </summary>
        public const byte CMD_PHONE_PRODUCT_SALE = 220;
        /// <summary>
        /// Inactivates a transaction. This is separate from CMD_HM_INACTIVETRANSACTION (14), which
        /// inactivates a session.
        /// </summary>
        public const byte CMD_INACTIVATE_TRANSACTION = 221;
        /// <summary>
        /// Confirms a phone top-up sale started with code 220.
        /// </summary>
        public const byte CMD_CONFIRM_PHONETRANSACTION = 222;
        /// <summary>
        /// Debit adjustment request.
        /// </summary>
        public const byte CMD_DEBITADJUST = 223;
        /// <summary>
        /// Phone provider list query. It was placed after the phone sale codes rather than next to
        /// the product list.
        /// </summary>
        public const byte CMD_PHONE_PROVIDER_LIST = 224;

        /// <summary>
        /// Recharge order request. The recharge app codes run 225 to 227.
        /// </summary>
        public const byte CMD_RECHARGEORDER = 225;
        /// <summary>
        /// Recharge app list query.
        /// </summary>
        public const byte CMD_RECHARGEAPPLIST = 226;
        /// <summary>
        /// Available recharge quota query.
        /// </summary>
        public const byte CMD_AVAILABLERECHARGEQUOTA = 227;

        /// <summary>
        /// Card recharge information query. It is distinct from CMD_GETCARDINFORMATION (190).
        /// </summary>
        public const byte CMD_GETCARDRECHARGEINFORMATION = 228;
        /// <summary>
        /// Partial close of an online session. The highest assigned command code is 229, which
        /// leaves 230 to 248 free below the reserved error range.
        /// </summary>
        public const byte CMD_PARTIALCLOSESESSIONONLINE = 229;
        #region Erros na altura do recebimento das requisições
        /// <summary>
        /// Erro ao tentar enviar a mensagem feita pelo computador 
        /// </summary>
        public const Byte CMD_MSG_REJECT_ERROR = 249; 
        /// <summary>
        /// Erro na descompressão do comando
        /// </summary>
        public const Byte CMD_DECOMPRESS_ERROR = 251;
        /// <summary>
        /// Erro ao decriptografar a requisicao
        /// </summary>
        public const Byte CMD_DECRYPT_ERROR = 252;
        /// <summary>
        /// Erro na definição do endereço base na resposta de um comando
        /// </summary>
        public const Byte CMD_DEFINEPROCESS_ERROR = 253;
        /// <summary>
        /// Message with error CRC
        /// </summary>
        public const Byte CMD_CRC_ERROR = 254;
        /// <summary>
        /// Unknown command
        /// </summary>
        public const Byte CMD_UNKNOW_COMMAND = 255;
        #endregion

        /// <summary>
        /// Definicao do tipo caracter usada em um campo da tabela de estrutura de dados de retorno da funcao de consulta de estrutura do banco de dados (CMD_TABLE_STRUCT)
        /// </summary>
        public const int TYPE_CHAR = 0x01;
        /// <summary>
        /// Definicao do tipo caracter varchar2 usada em um campo da tabela de estrutura de dados de retorno da funcao de consulta de estrutura do banco de dados (CMD_TABLE_STRUCT)
        /// </summary>
        public const int TYPE_VARCHAR2 = 0x02;
        /// <summary>
        /// Definicao do tipo data usada em um campo da tabela de estrutura de dados de retorno da funcao de consulta de estrutura do banco de dados (CMD_TABLE_STRUCT)
        /// </summary>
        public const int TYPE_DATE = 0x03;
        /// <summary>
        /// Definicao do tipo caracter byte (8 bits) usada em um campo da tabela de estrutura de dados de retorno da funcao de consulta de estrutura do banco de dados (CMD_TABLE_STRUCT)
        /// </summary>
        public const int TYPE_BYTE = 0x04;
        /// <summary>
        /// Definicao do tipo caracter word (16 bits) usada em um campo da tabela de estrutura de dados de retorno da funcao de consulta de estrutura do banco de dados (CMD_TABLE_STRUCT)
        /// </summary>
        public const int TYPE_WORD = 0x05;
        /// <summary>
        /// Definicao do tipo caracter dword (32 bits) usada em um campo da tabela de estrutura de dados de retorno da funcao de consulta de estrutura do banco de dados (CMD_TABLE_STRUCT)
        /// </summary>
        public const int TYPE_DWORD = 0x06;
    }

    /// <summary>
    /// Create PAYMENT_MODE list to use CYREVIA protocol <sequence_number> when execute HM_SALEREQUEST and CARDSALE commands
    /// </summary>
    public enum PaymentMode
    {
        /// <summary>
        /// Paymant mode type money
        /// </summary>
        Money = 1,
        /// <summary>
        /// Paymant mode type bank card debit
        /// </summary>
        BankCardDebit = 2,
        /// <summary>
        /// Paymant mode type bank card credit
        /// </summary>
        BankCardCredit = 3
    }


    /// <summary>
    /// Log type to processmessage
    /// </summary>
    public enum POsLogType
    {
        /// <summary>
        /// Priority that the log messages will be processed
        /// </summary>
        Priority = 0,

        /// <summary>
        /// The levels rise from Low (1) to Higth (3), so a higher number means a more urgent log
        /// message. Priority alone uses 0.
        /// </summary>
        Low = 1,
        /// <summary>
        /// Middle log level.
        /// </summary>
        Moderate = 2,
        /// <summary>
        /// Highest log level. The member name is used as spelled, since renaming it would break
        /// callers that refer to it.
        /// </summary>
        Higth = 3,
    }

    /// <summary>
    /// Create QRCodeTAGType list related by read tag pos, 
    /// it's apply only at CMD_VERIFYMIFARECREDITS command
    /// </summary>
    public enum QRCodeTAGType
    {
        /// <summary>
        /// Metadata
        /// </summary>
        Metadata = 0,

        /// <summary>
        /// Raw Value
        /// </summary>
        RawValue = 1
    }

    /// <summary>
    /// Create a NotificationType list to masage queue excevutation
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// Values start at 1, so default(NotificationType), which is 0, matches no named member.
        /// </summary>
        Information = 1,
        /// <summary>
        /// Alert sits between Information and Error, so the values ascend with severity.
        /// </summary>
        Alert = 2,
        /// <summary>
        /// Most severe notification kind.
        /// </summary>
        Error = 3
    }
}
