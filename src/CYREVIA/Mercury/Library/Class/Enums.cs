/*
 * Shared enumerations and integer constants for this library: security object identifiers grouped
 * under a static class, plus value sets for providers, recharge records, remittance files, phones,
 * bills and users. Nothing here holds state or logic. Int casts and comparisons see only the
 * numeric values, so changing a value changes the numbers other code receives. Reordering members
 * that have no explicit value does the same.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System.ComponentModel;
    using System;

    /// <summary>
    /// Static holder that only groups the menu constants and the two nested enums; it cannot be
    /// instantiated.
    /// </summary>
    public static class SecurityObject
    {
        /// <summary>
        /// These are const ints, so their values are copied into calling assemblies at compile
        /// time. Those callers must be rebuilt to see a changed number.
        /// </summary>
        public struct MenuCorporate
        {
            public const int liMenuProvider = 0x641;
            public const int lnkSubFirst = 0x642;
            public const int lnkProviderForm = 0x643;
            public const int lnkProviderAccount = 0x644;
            public const int liMenuCards = 0x645;
            public const int lnkCardSubGroup = 0x646;
            public const int lnkGroupForm = 0x647;
            public const int lnkGroupList = 0x648;
            public const int lnkSubCards = 0x649;
            public const int lnkCardCancel = 0x64a;
            public const int lnkCardStatement = 0x64b;
            public const int lnkCardList = 0x64c;
            /// <summary>
            /// Out of sequence: the other values here run consecutively from 0x641 to 0x656, and
            /// this one is 0x65a. A new entry needs a value outside both to stay distinct.
            /// </summary>
            public const int lnkReportCardBalance = 0x65a;
            public const int liMenuOrders = 0x64d;
            public const int lnkSubOrders = 0x64e;
            public const int lnkCardOrders = 0x64f;
            public const int lnkRechargeOrders = 0x650;
            public const int lnkSubHistory = 0x651;
            public const int lnkOrderHistory = 0x652;
            public const int lnkSubImports = 0x653;
            public const int lnkInstruction = 0x654;
            public const int lnkProcess = 0x655;
            public const int lnkStatus = 0x656;
        }

        /// <summary>
        /// No explicit values, so WCO is 0 and Corporative is 4; inserting or reordering members
        /// shifts these numbers.
        /// </summary>
        public enum SO_CLASS
        {
            WCO,
            WC,
            WA,
            ExpertPortal,
            Corporative
        }

        public enum SecurityObjectID
        {
            UCA_TELA_FUNCIONAL_CHECK_CARTAO_TEMPORARIO = 0x28e,
            ESCALAS_ARQUIVO_IMPORTAR_BOTAOPROCESSAR = 0x293,
            /// <summary>
            /// Written in decimal while its neighbours use hex; 680 equals 0x2A8.
            /// </summary>
            PESQUISAR_PELO_N_INTERNO_CARTAO = 680,
            VIEW_CARDEXTRACT = 0x578,
            VIEW_FILTER_ORDER = 0x672,
            VIEW_FILTER_NUMBERCARD = 0x673,
            VIEW_FILTER_STATUS = 0x674,
            VIEW_FILTER_PERIOD = 0x675,
            Portal_VTEmpresarial = 0x640
        }
    }

    public enum ProviderxProviderType
    {
        [Description("Id - VT Empresarial")]
        VtEmpresarial = 10,
    }

    /// <summary>
    /// Undefined is -1 and no member is 0, so default(RechargeInfoMode) or an unset field is an
    /// unnamed value, not Undefined.
    /// </summary>
    public enum RechargeInfoMode
    {
        Undefined = -1,
        Deficient = 4,
        Elderly = 3,
        Operator = 1,
        Student = 2,
        Rechargeable = 5,
        OtherGratuitousness = 6,
        System = 7
    }

    /// <summary>
    /// As in RechargeInfoMode, no member is 0, so the default value matches neither Undefined nor
    /// any document type.
    /// </summary>
    public enum RechargeInfoDocumentType
    {
        CPF = 6,
        RNE = 2,
        RG = 1,
        Undefined = -1,
        CNPJ = 8,
        ProviderGroupsDesc = 86,
        RUT = 95,
        NIT = 96,
        RA = 9
    }

    /// <summary>
    /// Description text is DescriptionAttribute metadata, seen only by code that reads it through
    /// reflection; ToString still returns the member name, such as Active.
    /// </summary>
    public enum RechargeInfoStatus
    {
        [Description("Ativo")]
        Active = 65,
        [Description("Inativo")]
        Inactive = 73,
        [Description("Demitido")]
        Excluded = 68
    }

    public enum PurseType
    {
        A = 65,
        B = 66
    }

    [Flags]
    public enum ProviderStatusType
    {
        [Description("Ativo")]
        Active = 65,
        [Description("Inativo")]
        Inactive = 73,
        [Description("Bloqueado")]
        Blocked = 66,
        [Description("Cadastro Liberado")]
        Waiting = 87,
        [Description("Funcionários Liberados")]
        FuncLib = 76,
        [Description("Cadastro Finalizado")]
        FuncClosed = 70,
        [Description("Bloqueio Venda")]
        SaleBlocked = 83,
        [Description("Bloqueio Uso e Venda")]
        UseAndSaleBlocked = 85
    }

    public enum ProviderUniqueFunc
    {
        PersonalUsage = 1,
        PersonWithEmployees = 2,
        Enterprise = 3
    }

    public enum ProviderUpdateType
    {
        [Description("Atualiza Coleção")]
        UpdateCollections = 1,
        [Description("Não Atualiza e não Insere na Coleção")]
        Nothing = 2
    }

    /// <summary>
    /// Implicit values 0 to 3 in declaration order, so GetInfo_ORACLE is the default.
    /// </summary>
    public enum SelectType
    {
        GetInfo_ORACLE,
        GetInfo_SQL,
        PopulateCombo,
        PopulateCombo_By_PRVT_CODE
    }

    /// <summary>
    /// NotSent is 0, so a default or unset value reads as NotSent.
    /// </summary>
    public enum StatusArquivoDeRemessa
    {
        [Description("Não enviado")]
        NotSent = 0,
        [Description("Enviado")]
        Sent = 1,
        [Description("Registrado")]
        Registered = 2,
        [Description("Cancelado")]
        Cancelled = 3,
        [Description("Rejeitado")]
        Rejected = 4,
        [Description("Baixado")]
        Downloaded = 5,
        [Description("Cancelamento pendente")]
        PendingCancellation = 6
    }

    /// <summary>
    /// Unknown is 0, so the default value is Unknown.
    /// </summary>
    public enum TelephoneType
    {
        [Description("Desconhecido")]
        Unknown = 0,
        [Description("Residencial")]
        Residential = 1,
        [Description("Comercial")]
        Commercial = 2,
        [Description("Celular")]
        Mobile = 3,
        [Description("Fax")]
        Fax = 4
    }

    /// <summary>
    /// CardOrder is 0x43 (67) and Bill is 0x42 (66); neither is 0, so default(TipoBoleto) names
    /// neither.
    /// </summary>
    public enum TipoBoleto
    {
        [Description("Pedido de Cartão")]
        CardOrder = 0x43,
        [Description("Fatura")]
        Bill = 0x42
    }

    public enum TransportProviderRatesStatus
    {
        [Description("Ativo")]
        Ativo = 65,
        [Description("Inativo")]
        Inativo = 73
    }

    public enum TypeConstructor
    {
        RECHARGEINFO = 1,
        CARDSXUSERS = 2
    }

    public enum UserStatusType
    {
        [Description("Ativo")]
        Active = 65,
        [Description("Inativo")]
        Inactive = 73
    }

    public enum WebNewsStatus
    {
        [Description("Ativo")]
        Ativo = 65,
        [Description("Inativo")]
        Inativo = 73
    }
}
