using System;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de Bank Account Master
    /// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class BankAccountMTCollection : CollectionBase
    {
        /// <summary>
        /// Construtor padrão de BankAccountMTCollection.
        /// </summary>
        public BankAccountMTCollection(): base()
        {
        }

        /// <summary>
        /// Construtor de BankAccountMTCollection.
        /// </summary>
        /// <param name="Page">Página.</param>
        /// <param name="NumberofRegs">Número de registros por página.</param>
        /// <param name="Filter">
        /// Condição para realizar um filtro na pesquisa, exemplo:
        /// WHERE
        ///     BAM_ID = "condição"
        ///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        /// pesquisará todos os registros.
        ///	<para/> Exemplo: BankAccountMTCollection collApplication = new
        /// BankAccountMTCollection( "");
        ///	<para/> Ou vazio collApplication = new BankAccountMTCollection( );
        /// </param>
        public BankAccountMTCollection(int Page, int NumberofRegs, string Filter, decimal TP_ID): base(typeof(CYREVIA.Mercury.Library.Class.BankAccountMT), NumberofRegs, Page, new object[] {
                @"SELECT BANKACCOUNTMT.BAM_ID,BAM_BALANCE,BAM_BALANCEUPDATED,BAM_REGUSER,BAM_ACTIVE,BAM_CREDIT,BAM_DEBIT, TRANSPORTPROVIDERS.TP_DESC 
                FROM BANKACCOUNTMT 
                JOIN TRANSPORTPROVIDERXBANKACCOUNTS on BANKACCOUNTMT.BAM_ID = TRANSPORTPROVIDERXBANKACCOUNTS.BAM_ID 
                JOIN TRANSPORTPROVIDERS ON TRANSPORTPROVIDERXBANKACCOUNTS.TP_ID = TRANSPORTPROVIDERS.TP_ID 
                WHERE  1=1 " + 
                (TP_ID != -1? " AND TRANSPORTPROVIDERS.TP_ID =" + TP_ID + " " + Filter : Filter + "  ORDER BY BANKACCOUNTMT.BAM_ID") 
        }) {
        }
    }
}
