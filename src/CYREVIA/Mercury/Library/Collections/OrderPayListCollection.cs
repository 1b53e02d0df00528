using System.Collections;

using CYREVIA.Mercury.Library.Class;


namespace CYREVIA.Mercury.Library.Collections
{
    using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.Security;
	
	
	

	/// <summary>
	/// Classe de coleções de Ordens de Recarga, por fornecedor e de acordo com filtro (usado somente na gravação de condição de pagto).
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada. Não sofreu migração ainda", false)]
	/// </summary>
	[Serializable()]
	public sealed class OrderPayListCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="OrderPayListCollection"/> e a preenche com todos os valores da tabela, por fornecedor e de acordo com filtro
        /// que já deve vir acompanhado de  <b> AND </b>
		/// </summary>
		public OrderPayListCollection (Provider pProvider, string pFilter, int pNumberOfRegs, int pPage) : this (" AND A.PRV_ID = " + pProvider.PRV_ID + pFilter, pNumberOfRegs, pPage)
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="OrderPayListCollection"/> e a preenche com todos os valores da tabela, de acordo com filtro
        /// que já deve vir acompanhado de  <b> AND </b>
		/// </summary>
		public OrderPayListCollection (string pFilter, int pNumberOfRegs, int pPage) 
            : base ( typeof (Order), pNumberOfRegs, pPage, @"SELECT DISTINCT
                ROM.PRV_ID ,
                ROM.ROM_TRANID, 
                ROM.ROM_SEQNBR, 
                ROM.ROM_REMOTEORDERDATE, 
                ROM.ROM_MEMODATE, 
                ROM.ROM_EXPDATE, 
                ROM.ROM_STATUS, 
                (SELECT SUM (ROD_AMOUNT) FROM RECHARGEORDERDT ROD 
                      WHERE
	                 ROM.ROM_TRANID = ROD.ROM_TRANID AND ROM.PRV_ID = ROD.PRV_ID AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR ) BALANCE, 
                ROM.PRV_ID_SRV ,
                ROM.ROM_ADMINTAX, 
                ROM.ROM_RECEIPTNBR, 
                ROM.COM_ID, 
                ROM.COM_SEQNBR,
                ROM.ROPT_ID, 
                PM.PM_CODE,
                PM.PM_DESC,
                ROM.RVG_ID
            FROM 
                RECHARGEORDERMT ROM LEFT OUTER JOIN RECHARGEPROVIDERACCOUNTDT RPDA ON ROM.PRV_ID = RPDA.PRV_ID AND ROM.ROM_TRANID = RPDA.RPAD_ROMTRANID AND RPDA.RPAD_DC = 'D'
                LEFT OUTER JOIN RECHARGEPROVIDERPAYMENTDETAILS RPPD ON RPDA.PRV_ID = RPPD.PRV_ID AND RPDA.RPAD_TRANID = RPPD.RPAD_TRANID
                LEFT OUTER JOIN PAYMENTMODES PM ON RPPD.PM_CODE = PM.PM_CODE
            WHERE 
                ROM.ROM_RECSTAT = 'A'  " + pFilter + " ORDER BY ROM.ROM_RECEIPTNBR DESC" )
		{
		}
	}
}
