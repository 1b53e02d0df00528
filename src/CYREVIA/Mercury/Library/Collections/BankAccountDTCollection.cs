using System;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de BankAccountDT.
    /// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class BankAccountDTCollection : CollectionBase
    {
        /// <summary>
        /// Construtor padrão de BankAccountDTCollection.
        /// </summary>
        public BankAccountDTCollection(): base()
        {
        }

        /// <summary>
        /// Construtor de BankAccountDTCollection.
        /// </summary>
        /// <param name="Page">Página.</param>
        /// <param name="NumberofRegs">Número de registros por página.</param>
        /// <param name="BAM_ID">Conta Bancaria</param>
        /// <param name="Filter">
        /// Condição para realizar um filtro na pesquisa, exemplo:
        /// WHERE
        ///     BAM_TRANID = "condição"
        ///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        /// pesquisará todos os registros.
        ///	<para/> Exemplo: BankAccountDTCollection collApplicationFunctions =
        /// new BankAccountDTCollection( "");
        ///	<para/> Ou vazio collApplicationFunctions = new BankAccountDTCollection( );
        /// </param>
        public BankAccountDTCollection(int Page, int NumberofRegs, string Filter, decimal BAM_ID): base(typeof(CYREVIA.Mercury.Library.Class.BankAccountDT), NumberofRegs, Page, new object[] {
                "SELECT BAM_ID,BAD_TRANID,BAD_DATE,BAD_OPERATIONTYPE,BAD_KEY1,BAD_VALUE,BAD_KEY2,BAD_KEY3,BAD_KEY4,BAD_KEY5,BAD_KEY6,BAD_KEY7,BAD_BANKCONFIRMATION "
                + "FROM BANKACCOUNTDT WHERE BAM_ID = " + BAM_ID + Filter + " ORDER BY BAM_ID,BAD_TRANID,BAD_DATE"
        }) {
        }

        /// <summary>
        /// Construtor de BankAccountDTCollection.
        /// </summary>
        /// <param name="Page">Página.</param>
        /// <param name="NumberofRegs">Número de registros por página.</param>
        /// <param name="Filter">
        /// Condição para realizar um filtro na pesquisa, exemplo:
        /// WHERE
        ///     BAM_TRANID = "condição"
        ///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        ///	<para/> Exemplo: BankAccountDTCollection collApplicationFunctions =
        /// new BankAccountDTCollection( "");
        ///	<para/> Ou vazio collApplicationFunctions = new BankAccountDTCollection( );
        /// </param>
        public BankAccountDTCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.BankAccountDT), NumberofRegs, Page, new object[] {
                "SELECT BAM_ID,BAD_TRANID,BAD_DATE,BAD_OPERATIONTYPE,BAD_KEY1,BAD_VALUE,BAD_KEY2,BAD_KEY3,BAD_KEY4,BAD_KEY5,BAD_KEY6,BAD_KEY7,BAD_BANKCONFIRMATION "
                + "FROM BANKACCOUNTDT " + Filter + " ORDER BY BAM_ID,BAD_TRANID,BAD_DATE"
        })
        {
        }

        /// <summary>
        /// Filter and ORDER_BY are appended as given, with no space or keyword between them, so
        /// ORDER_BY must bring its own leading space and ORDER BY clause; an empty ORDER_BY adds no
        /// ordering. The table is aliased BA, so column names in either string may carry the BA
        /// prefix but not the table name. Example: Filter "WHERE BA.BAM_ID = 7" and ORDER_BY "
        /// ORDER BY BA.BAD_DATE" give "...FROM BANKACCOUNTDT BA WHERE BA.BAM_ID = 7 ORDER BY
        /// BA.BAD_DATE". A string fourth argument selects this overload; a decimal selects the
        /// BAM_ID one.
        /// </summary>
        public BankAccountDTCollection(int Page, int NumberofRegs, string Filter, string ORDER_BY)
            : base(typeof(CYREVIA.Mercury.Library.Class.BankAccountDT), NumberofRegs, Page, new object[] {
                "SELECT BA.BAM_ID,BA.BAD_TRANID,BA.BAD_DATE,BA.BAD_OPERATIONTYPE,BA.BAD_KEY1,BA.BAD_VALUE,"+
                "BA.BAD_KEY2,BA.BAD_KEY3,BA.BAD_KEY4,BA.BAD_KEY5,BA.BAD_KEY6,BA.BAD_KEY7,"+
                "BA.BAD_BANKCONFIRMATION FROM BANKACCOUNTDT BA " + Filter + ORDER_BY
        })
        {
        }



    }
}
