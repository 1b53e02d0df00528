using System;
using System.ComponentModel;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Enumeration to AccountItemType
	/// </summary>
	[FlagsAttribute()] 
	public enum AccountItemType : int
	{
        /// <summary>
        /// Flags on char codes: 'C' and 'D' share bits, so bitwise combining them does not give
        /// distinct values.
        /// </summary>
        Credit = 'C', 
        Debit = 'D', 
	}
    #region BillStatus
    public enum BillStatus : int
    {
        [Description("Pendente")]
        Pending = 'N',
        [Description("Cancelado")]
        Cancel = 'D',
        [Description("Pago")]
        Pay = 'P'
    }
    #endregion
    #region CardStatusType
    /// <summary>
    /// Same display names as StatusType but different letters: Disabled is 'I' here, and 'T' means
    /// waiting rather than StatusType.Waiting.
    /// </summary>
    public enum CardStatusType : int
    {
        [Description("Ativo")]
        Enabled = 'A',
        [Description("Inativo")]
        Disabled = 'I',
        [Description("Em Lista de Restrição")]
        InHotlist = 'H',
        [Description("Aguardando")]
        Processing = 'T',
        [Description("Aguardando Migração")]
        WaitingMigrated = 'X',
        [Description("Migrado")]
        Migrated = 'C',
        [Description("Bloqueio Venda")]
        BlockSale = 'S',
        [Description("Bloqueio Uso e Venda")]
        BlockUseAndSale = 'U'
    }
   
    #endregion
	#region ClearingStatus
	
	/// <summary>
	/// Snapshot of a clearing run: whether one is running, when it started and its id.
	/// </summary>
	public struct ClearingStatus
	{
		public bool Busy;
		public DateTime ClearingStartDate;
		public int ClearingID;
	}
	
	#endregion
	#region CreditTransferType
	public enum CreditTransferType : int
	{
		Future = 1,
		Imediate = 2,
		FutureToProviderAccount = 3,
		ImediateToProviderAccount = 4,
		OnlyRecharge = 5
	}
	#endregion
    #region OrderConditions
    /// <summary>
    /// Condições para pedidos
    /// </summary>
    public enum OrderConditions : int
    {
        /// <summary>
        /// Plain numbered codes, not characters.
        /// </summary>
        NoAdminTax = 1,
        VemSocial = 2
    }
    
    #endregion   

    #region GenderType 
    /// <summary >
    ///Sexo types
    /// </summary>
    [FlagsAttribute()] 
    public enum GenderType : int
    {
        /// <summary >
        ///Male  genero masculino
        /// </summary>
        Male='M', 
        /// <summary >
        ///Female  genero feminino
        /// </summary>
        Female='F',
    }
    #endregion 
    #region OrderDetailTypeEnum 
    /// <summary>
    /// Lista dos tipos de detalhe do pedido
    /// </summary>
    [FlagsAttribute()]
    public enum OrderDetailTypeEnum : int
    {
        /// <summary>
        /// Has the Flags attribute, yet CreditOrder (3) equals RechargeOrder | CardOrder, so the
        /// values are exclusive codes and not combinable bits.
        /// </summary>
        RechargeOrder = 1,
        CardOrder = 2,
        CreditOrder = 3
    }
    #endregion
    #region OrderStatusType
    /// <summary>
    /// Lista dos status dos pedidos
    /// </summary>
    [FlagsAttribute()] 
    public enum OrderStatusType : int
    {
        /// <summary>
        /// 'C' is displayed as "Processo Abortado" despite the member name Creating.
        /// </summary>
        [Description("Processo Abortado")]
        Creating = 'C',
        [Description("Novo")]
        New = 'N',
        [Description("Liberado")]
        Released = 'R',
        [Description("Excluído")]
        Deleted = 'D',
        [Description("Pago")]
        Pay = 'P',
        [Description("Parcialmente Pago")]
        PayPartial = 'T',
        [Description("Pago e Liberado")]
        PayRelease = 'Q',
        [Description("Inconsistente")]
        Inconsistent = 'I',
        /// <summary>
        /// No status set (the field's default); Order stores such an order as 'N'.
        /// </summary>
        Null = 0,
    }
    #endregion
    #region CardOrderStatus 
    /// <summary >
    /// Lista dos status de pedido de cartão
    /// </summary>
    public enum CardOrderStatus : int
    {
        [Description("Novo")]
        New = 'N',
        [Description("Liberado")]
        Released = 'R',
        [Description("Excluído")]
        Deteled = 'D',
        /// <summary>
        /// ReleasedPay ('Q') shows the same text as Released, so the Description alone cannot tell
        /// them apart.
        /// </summary>
        [Description("Liberado")]
        ReleasedPay = 'Q',
        [Description("Pago")]
        Pay = 'P',
        [Description("Inconsistente")]
        Inconsistent = 'I',
        /// <summary>
        /// Empty Description: an undefined status shows as blank.
        /// </summary>
        [Description("")]
        Undefined = 'W',
       
        [Description("Pedido Atrelado")]
        Order = 'O'
    }
    #endregion
    #region OrderItemStatusType
    /// <summary >
    /// Status possíveis para um item de pedido
    /// </summary>
    public enum OrderItemStatusType : int
    {
        /// <summary >
        /// Aguardando Recarga
        /// </summary>
        [Description("Aguardando Recarga")]
        Imported = 0,
        /// <summary >
        /// Pronto para Recarga
        /// </summary>
        [Description("Pronto para Recarga")]
        EnvoyRecharge = 1,
        /// <summary >
        /// Recarregado Totalmente
        /// </summary>
        [Description("Recarregado Totalmente")]
        RechargedTotal = 2,
        /// <summary >
        /// Candidato a Devolução
        /// </summary>
        [Description("Candidato a Devolução")]
        CandidateDevolution = 3,
        /// <summary >
        /// Devolvido
        /// </summary>
        [Description("Devolvido")]
        Returned = 4,
        /// <summary >
        /// Transferido
        /// </summary>
        [Description("Transferido")]
        Transferred = 5,
        /// <summary >
        /// Candidato a Cancelamento
        /// </summary>
        [Description("Candidato a Cancelamento")]
        CandidateCancel = 6,
        /// <summary >
        /// Cancelado
        /// </summary>
        [Description("Cancelado")]
        Cancel = 7,
        /// <summary >
        /// Recarregado Parcialmente
        /// </summary>
        [Description("Recarregado Parcialmente")]
        RechargedParcial = 8,
        /// <summary >
        /// Crédito Expirado
        /// </summary>
        [Description("Crédito Expirado")]
        ExpiredCredit = 9,
        /// <summary >
        /// Expirado
        /// </summary>
        [Description("Expirado")]
        Expirated = 10,
        /// <summary>
        /// Values are sequential integers 0 to 11, stored as numbers, not letters.
        /// </summary>
        [Description("Reativado")]
        Reactivated = 11,
    }
    #endregion
    #region CardOrder Type 
    /// <summary >
    /// Lista dos tipos de pedido de cartão
    /// </summary>
    public enum ProviderCardType : int
    {
        Personal = 0,
        Provider = 1,
        PersonalxProvider = 2,
        ProviderCorporate = 3
    }
    #endregion

    #region LogonType
    /// <summary >
    /// Lista de tipos de Logon
    /// </summary>
    [FlagsAttribute()] 
    public enum LogonType : int
    {
        /// <summary>
        /// Flags attribute, but the values are sequential ids (ELDERSBPLOADER is 7, placed out of
        /// order) and are not meant to be combined.
        /// </summary>
        PF = 0, 
        PJ = 1, 
        ADM = 2, 
        ELDERS = 3,
        ELDERSBPLOADER = 7, 
        UCA = 4, 
        COORDENATORAP = 5,
        OPERATORAP = 6,
        TRANSPORT	 = 8,
        DEALERCPF =9,
        DEALERCNPJ = 10,
		RECHARGEPORTALVT = 11,
		RECHARGEPORTALSTU = 12,
        PRECADSTUDENTS = 13,
        PROVIDEREXCEPTIONSPJ = 14,
        PROVIDEREXCEPTIONSPF = 15
    }
    #endregion
    #region InsertCardType
    //Enumerador para carga do cartão (substitui o modo de compra e operacao para matricula.

    public enum InsertCardType:int
    {
        /// <summary>
        /// Numbers are out of declaration order and 6 is unused; None = -1 marks the absence of a
        /// type.
        /// </summary>
        [Description("SENIOR")]
        Elders = 3,
        [Description("VALE TRANSP")]
        RechargeInfo = 5,
        [Description("ESPECIAL")]
        Handicapped = 4,
        [Description("ESCOLAR")]
        Student = 2,
        [Description("PROFESSOR")]
        Professor = 9,
        [Description("FUNCIONAL")]
        Personnel = 1,
        [Description("USUÁRIO DE SISTEMA")]
        SystemUser = 7,
        [Description("COMUM")]
        Comum = 8,
        [Description("None")]
        None = -1



    }
    #endregion
    #region InsertByCSV
    public enum InsertTempType : int
    {
        /// <summary>
        /// Sequential ids from 1 to 9.
        /// </summary>
        USER = 1,
        DOCUMENTS = 2,
        ADDRESS = 3,
        TELEPHONES = 4,
        EMAILS = 5,
        HANDICAPPED = 6,
        HANDICAPPEDATTENDANT = 7,
        STUDENTS = 8,
        BATCH = 9
    }
    #endregion

    #region ConsortiumRatesStatus
    /// <summary>
    /// Status possíveis para uma tarifa do consórcio
    /// </summary>
    public enum ConsortiumRatesStatus : int
    {
        /// <summary>
        /// Single-letter codes 'A' and 'I', like CardStatusType.
        /// </summary>
        [Description("Ativo")]
        Ativo = 'A',
        [Description("Inativo")]
        Inativo = 'I'
    }
    #endregion
}
