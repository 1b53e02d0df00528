/*
 * Loads schools as Provider objects, keeping only providers linked to PROVIDERSXPROVIDERTYPES with
 * PRVT_CODE = 1 and left-joining active PROVIDERSINFO rows. The comma-list constructor calls
 * OnlyNumericIds twice, once to test for an empty result and once to build the IN list; when
 * nothing numeric is left it falls back to PRV_ID = -1. The paged constructors append Filter as-is
 * after WHERE 1=1, so it must begin with AND, and they pass PROVIDERS.PRV_ID to the base as the
 * paging column. The pDummy overload selects PRV_REGDATE in place of PRV_MAXNEGACCOUNTVALUE and
 * PRV_MIGRATIONSTATUS.
 */
using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleção destinada a retornar os dados referentes as escolas, utilizada pelo monitoramento
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class ProviderSchoolCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ProviderSchoolCollection"/> com escolas filtradas por código (várias no mesmo filtro)
		/// </summary>
        public ProviderSchoolCollection(string strProvidersByComma)
            : base(typeof(Provider), "SELECT DISTINCT\r\n\t\t\tPROVIDERS.PRV_ID, \r\n\t\t\tPROVIDERS.PRV_LONGDESC, \r\n\t\t\tPROVIDERS.PRV_DESC, \r\n\t\t\tPROVIDERS.PRV_SHORTDESC, \r\n\t\t\tPROVIDERS.PRV_CONTACT,   \r\n\t\t\tPASS.PRVINF_PSW, \r\n\t\t\tPROVIDERS.PRV_STATUS,  \r\n\t\t\tPASS.PRVINF_UPDATEPSW,  \r\n\t\t\tPROVIDERS.PRV_CONTACTDEPARTMENT,  \r\n\t\t\tPROVIDERS.PRV_RECEIVENEWS,  \r\n\t\t\tPROVIDERS.PRV_HOMEPAGE, \r\n\t\t\tPROVIDERS.PRV_CODE,  \r\n\t\t\tPROVIDERS.PRV_QTYCREDITS,  \r\n\t\t\tPROVIDERS.PRV_RAMOATIV,\r\n            PROVIDERS.PRV_ADMINTAX,\r\n            PROVIDERS.PRV_MINADMINTAX,\r\n            PROVIDERS.PRV_UNIQUEFUNC,\r\n            PASS.PRVINF_PRVSRVID,\r\n            PROVIDERS.PRV_CARDTYPE,\r\n            PROVIDERS.PRV_CARDVALUE,\r\n            PROVIDERS.PRV_CARDUSED,\r\n            PROVIDERS.PRV_COMMENT,\r\n            PROVIDERS.PRV_FEEDBACK,\r\n            PROVIDERS.PRV_CHARGECARD,\r\n            PROVIDERS.PRV_DELIVERY\r\n\t\t\tFROM PROVIDERS\r\n            INNER JOIN PROVIDERSXPROVIDERTYPES \r\n            ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = 1\r\n            LEFT JOIN PROVIDERSINFO PASS  \r\n\t\t\tON PROVIDERS.PRV_ID = PASS.PRV_ID  \r\n\t\t\tAND PASS.PRVINF_STATUS = 'A'\r\n\r\n\r\n" + (OnlyNumericIds(strProvidersByComma) != string.Empty ? "WHERE PROVIDERS.PRV_ID IN (" + OnlyNumericIds(strProvidersByComma) + ")" : "WHERE PROVIDERS.PRV_ID = -1") + " ORDER BY 1 DESC")
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="ProviderSchoolCollection"/> com escolas filtradas e com paginação
		/// </summary>
        public ProviderSchoolCollection(int page, int NumberOfRegs, string Filter)
            : base(typeof(Provider), "PROVIDERS.PRV_ID", NumberOfRegs, page, "SELECT \r\n\t\t\tDISTINCT\r\n\t\t\tPROVIDERS.PRV_ID, \r\n\t\t\tPROVIDERS.PRV_LONGDESC, \r\n\t\t\tPROVIDERS.PRV_DESC, \r\n\t\t\tPROVIDERS.PRV_SHORTDESC, \r\n\t\t\tPROVIDERS.PRV_CONTACT,   \r\n\t\t\tPASS.PRVINF_PSW, \r\n\t\t\tPROVIDERS.PRV_STATUS,  \r\n\t\t\tPASS.PRVINF_UPDATEPSW,  \r\n\t\t\tPROVIDERS.PRV_CONTACTDEPARTMENT,  \r\n\t\t\tPROVIDERS.PRV_RECEIVENEWS,  \r\n\t\t\tPROVIDERS.PRV_HOMEPAGE, \r\n\t\t\tPROVIDERS.PRV_CODE,  \r\n\t\t\tPROVIDERS.PRV_QTYCREDITS,  \r\n\t\t\tPROVIDERS.PRV_RAMOATIV,\r\n            PROVIDERS.PRV_ADMINTAX,\r\n            PROVIDERS.PRV_MINADMINTAX,\r\n            PROVIDERS.PRV_MAXNEGACCOUNTVALUE,\r\n            PROVIDERS.PRV_UNIQUEFUNC,\r\n            PASS.PRVINF_PRVSRVID,\r\n            PROVIDERS.PRV_CARDTYPE,\r\n            PROVIDERS.PRV_CARDVALUE,\r\n            PROVIDERS.PRV_CARDUSED,\r\n            PROVIDERS.PRV_COMMENT,\r\n            PROVIDERS.PRV_FEEDBACK,\r\n            PROVIDERS.PRV_CHARGECARD,\r\n            PROVIDERS.PRV_DELIVERY,\r\n            PROVIDERS.PRV_MIGRATIONSTATUS\r\n\t\t\tFROM PROVIDERS\r\n\t\t\tLEFT JOIN PROVIDERSINFO PASS  \r\n            ON PROVIDERS.PRV_ID = PASS.PRV_ID\r\n            AND PROVIDERS.PRV_STATUS = PASS.PRVINF_STATUS\r\n            AND PRVINF_STATUS = 'A'\r\n            INNER JOIN PROVIDERSXPROVIDERTYPES \r\n            ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = 1\r\n\t\t\tWHERE 1=1 " + Filter + " ORDER BY 1 DESC")
		{
		}
		
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ProviderSchoolCollection"/> e a preenche com somente os registros ativos da tabela, com paginação
		/// </summary>
        public ProviderSchoolCollection(int page, int NumberOfRegs, string Filter, bool pDummy)
            : base(typeof(Provider), "PROVIDERS.PRV_ID", NumberOfRegs, page, "SELECT \r\n\t\t\tDISTINCT\r\n\t\t\tPROVIDERS.PRV_ID, \r\n\t\t\tPROVIDERS.PRV_LONGDESC, \r\n\t\t\tPROVIDERS.PRV_DESC, \r\n\t\t\tPROVIDERS.PRV_SHORTDESC, \r\n\t\t\tPROVIDERS.PRV_CONTACT,   \r\n\t\t\tPASS.PRVINF_PSW, \r\n\t\t\tPROVIDERS.PRV_STATUS,  \r\n\t\t\tPASS.PRVINF_UPDATEPSW,  \r\n\t\t\tPROVIDERS.PRV_CONTACTDEPARTMENT,  \r\n\t\t\tPROVIDERS.PRV_RECEIVENEWS,  \r\n\t\t\tPROVIDERS.PRV_HOMEPAGE, \r\n\t\t\tPROVIDERS.PRV_CODE,  \r\n\t\t\tPROVIDERS.PRV_QTYCREDITS,  \r\n\t\t\tPROVIDERS.PRV_RAMOATIV,\r\n            PROVIDERS.PRV_ADMINTAX,\r\n            PROVIDERS.PRV_MINADMINTAX,\r\n            PROVIDERS.PRV_UNIQUEFUNC,\r\n            PASS.PRVINF_PRVSRVID,\r\n            PROVIDERS.PRV_CARDTYPE,\r\n            PROVIDERS.PRV_CARDVALUE,\r\n            PROVIDERS.PRV_CARDUSED,\r\n            PROVIDERS.PRV_COMMENT,\r\n            PROVIDERS.PRV_FEEDBACK,\r\n            PROVIDERS.PRV_CHARGECARD,\r\n            PROVIDERS.PRV_DELIVERY,\r\n            PROVIDERS.PRV_REGDATE\r\n\t\t\tFROM PROVIDERS\r\n\t\t\tLEFT JOIN PROVIDERSINFO PASS  \r\n            ON PROVIDERS.PRV_ID = PASS.PRV_ID\r\n            AND PROVIDERS.PRV_STATUS = PASS.PRVINF_STATUS\r\n            AND PRVINF_STATUS = 'A'\r\n            INNER JOIN PROVIDERSXPROVIDERTYPES \r\n            ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = 1\r\n\t\t\tWHERE 1=1 " + Filter + " ORDER BY 1 DESC")
        {
        }

		/// <summary>
		/// Retorna somente os códigos numéricos da lista separada por vírgulas
		/// </summary>
        private static string OnlyNumericIds(string pIds)
        {
            // The list holds each id re-rendered from its parsed long, so the SQL IN list gets
            // canonical digits rather than the caller's raw text.
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
            // pIds must not be null, since Split on null throws a NullReferenceException. Empty
            // pieces, such as those from "1,,2" or a trailing comma, fail to parse and are
            // skipped.
            foreach (string id in pIds.Split(','))
            {
                // The parsed value is written back out instead of the trimmed text, so "007"
                // becomes "7" and "+5" becomes "5".
                long value;
                // NumberStyles.Integer allows surrounding whitespace and one leading sign, and
                // nothing else. Decimals, thousands separators, letters and values beyond the long
                // range fail and are dropped. InvariantCulture keeps the result the same whatever
                // the thread culture is. For example, " 12, abc,7 ,-3" yields 12, 7 and -3.
                if (long.TryParse(id.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value))
                    ids.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // Returns "12,7,-3" for the example above. When every piece fails, it returns
            // string.Empty, which the constructor checks before choosing the PRV_ID = -1 branch.
            return string.Join(",", ids.ToArray());
        }
    }
}
