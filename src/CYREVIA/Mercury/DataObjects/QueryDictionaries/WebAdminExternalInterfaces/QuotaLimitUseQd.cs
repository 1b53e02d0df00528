/*
 * Holds read-only SQL texts in two groups: quota rule listings, and queries over software types,
 * versions and version dependencies. The quota rule listing resolves each rule's issuer,
 * application, and daily and monthly quota types. Each property returns a freshly concatenated
 * string and runs nothing itself. A version is keyed by the pair SF_ID and SFV_ID, and a
 * dependency links a parent pair to a child pair. So qListSoftwareVersionDependency shows links
 * already stored, while qListDependency offers the versions that could still be linked to the same
 * parent. The texts use DECODE, LPAD and || concatenation, so they need a database that supports
 * them.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	/// <summary>
	/// Query texts for usage quota rules and for software types, versions and their dependencies;
	/// parameters are written as &gt;&gt;NAME and are filled in by the caller before execution.
	/// </summary>
	public static class QuotaLimitUseQd
	{
		#region qList

		/// <summary>
		/// Lists quota rule headers with their issuer and application, joined by inner joins, so a
		/// rule whose issuer or application row is missing is left out.
		/// </summary>
		public static string qList
		{
			get
			{
				// Start and end are built as day/month with two-digit padding, so day 5 and month
				// 3 give 05/03; no year is stored in these columns.
				return " \r\n" +
                       "\t\t\t       SELECT AAURM.AAURM_ID,\r\n" +
                       "                        AAURM.ISS_ID, \r\n" +
                       "                        ISS.ISS_DESCSHORT,\r\n" +
                       "                        AAURM.APP_ID,\r\n" +
                       "                        APP.APP_DESCSHORT,\r\n" +
                       "                        LPAD(AAURM.AAURM_DDSTART,2,'0') || '/' || LPAD(AAURM.AAURM_MMSTART,2,'0') DATAINICIO,\r\n" +
                       "                        LPAD(AAURM.AAURM_DDEND,2,'0') || '/' || LPAD(AAURM.AAURM_MMEND ,2,'0') DATAFIM,\r\n" +
                       "                        (SELECT UQT.UQT_CODE FROM APPLICATIONALTERNATEUSERULEDT AAURD JOIN USEQUOTATYPE UQT ON AAURD.UQT_CODE = UQT.UQT_CODE WHERE AAURD.AAURM_ID = AAURM.AAURM_ID AND AAURD.PUT_ID = 1) AS TIPOCOTADIARIO_CODE,        \r\n" +
                       "                        (SELECT UQT.UQT_DESC FROM APPLICATIONALTERNATEUSERULEDT AAURD JOIN USEQUOTATYPE UQT ON AAURD.UQT_CODE = UQT.UQT_CODE WHERE AAURD.AAURM_ID = AAURM.AAURM_ID AND AAURD.PUT_ID = 1) AS TIPOCOTADIARIO,\r\n" +
                       "                        (SELECT UQT.UQT_CODE FROM APPLICATIONALTERNATEUSERULEDT AAURD JOIN USEQUOTATYPE UQT ON AAURD.UQT_CODE = UQT.UQT_CODE WHERE AAURD.AAURM_ID = AAURM.AAURM_ID AND AAURD.PUT_ID = 4)AS TIPOCOTAMENSAL_CODE,\r\n" +
                       "                        (SELECT UQT.UQT_DESC FROM APPLICATIONALTERNATEUSERULEDT AAURD JOIN USEQUOTATYPE UQT ON AAURD.UQT_CODE = UQT.UQT_CODE WHERE AAURD.AAURM_ID = AAURM.AAURM_ID AND AAURD.PUT_ID = 4)AS TIPOCOTAMENSAL,\r\n" +
                       "                        \r\n" +
                       "                        DECODE (AAURM_STATUS,\r\n" +
                       "                                'I', 'INATIVO',\r\n" +
                       "                                'A', 'ATIVO') AS AAURM_STATUS\r\n" +
                       "                    FROM APPLICATIONALTERNATEUSERULEMT AAURM\r\n" +
                       "                    JOIN ISSUERS ISS\r\n" +
                       "                    ON ISS.ISS_ID = AAURM.ISS_ID\r\n" +
                       "                    JOIN APPLICATIONS APP\r\n" +
                       "                    ON APP.APP_ID = AAURM.APP_ID";
			}
		}

		#endregion

		#region qTypeList

		/// <summary>
		/// Returns only active software types.
		/// </summary>
		public static string qTypeList
		{
			// Unlike qList, this text already has a WHERE clause, so an appended condition must
			// begin with AND. There is no ORDER BY, so types come back in whatever order the
			// database picks.
			get
			{
				return " \r\n" +
                       "\t\t\t        SELECT SFT_ID,                           \r\n" +
                       "                           SFT_DESC \r\n" +
                       "\t\t\t          FROM SOFTWARETYPES                     \r\n" +
                       "                     WHERE SFT_STATUS = 'A'";
			}
		}

		#endregion

		#region qGetSoftwareVersions

		/// <summary>
		/// Fetches a single version by its composite key, SF_ID together with SFV_ID; both
		/// parameters must be supplied.
		/// </summary>
		public static string qGetSoftwareVersions
		{
			// Returns the same sixteen columns, in the same order, as qListSoftwareVersions, so
			// one row mapper can read both. The two texts differ only in the extra SFV_ID
			// condition. No status is tested, so inactive versions are returned too.
			get
			{
				return " \r\n" +
                       "\t\t\t        SELECT SF_ID,\r\n" +
                       "                           SFV_ID,\r\n" +
                       "                           SFV_MAJORVERSION,\r\n" +
                       "                           SFV_MINORVERSION,\r\n" +
                       "                           SFV_RELEASE,\r\n" +
                       "                           SFV_BUILD,\r\n" +
                       "                           SFV_STARTDATE,\r\n" +
                       "                           SFV_ENDDATE,\r\n" +
                       "                           SFV_DESC,\r\n" +
                       "                           SFV_PATH,\r\n" +
                       "                           SFV_STATUS,\r\n" +
                       "                           SFV_REGDATE,\r\n" +
                       "                           SFV_REGUSER,\r\n" +
                       "                           SFV_SIMULTANEOUSUSE,\r\n" +
                       "                           SFV_SIMULTANEOUSENDDATE,\r\n" +
                       "                           SFV_SIMULTANEOUSWARNINGMSG                           \r\n" +
                       "\t\t\t          FROM SOFTWAREVERSIONS                      \r\n" +
                       "                     WHERE SF_ID = >>SF_ID\r\n" +
                       "                       AND SFV_ID = >>SFV_ID";
			}
		}

		#endregion

		#region qListSoftwareVersions

		/// <summary>
		/// Lists every version of one software item, whatever its status.
		/// </summary>
		public static string qListSoftwareVersions
		{
			// With only SF_ID bound, a software item with no versions gives an empty result rather
			// than an error. There is no ORDER BY, so versions are not sorted by their major,
			// minor, release and build numbers.
			get
			{
				return " \r\n" +
                       "\t\t\t        SELECT SF_ID,\r\n" +
                       "                           SFV_ID,\r\n" +
                       "                           SFV_MAJORVERSION,\r\n" +
                       "                           SFV_MINORVERSION,\r\n" +
                       "                           SFV_RELEASE,\r\n" +
                       "                           SFV_BUILD,\r\n" +
                       "                           SFV_STARTDATE,\r\n" +
                       "                           SFV_ENDDATE,\r\n" +
                       "                           SFV_DESC,\r\n" +
                       "                           SFV_PATH,\r\n" +
                       "                           SFV_STATUS,\r\n" +
                       "                           SFV_REGDATE,\r\n" +
                       "                           SFV_REGUSER,\r\n" +
                       "                           SFV_SIMULTANEOUSUSE,\r\n" +
                       "                           SFV_SIMULTANEOUSENDDATE,\r\n" +
                       "                           SFV_SIMULTANEOUSWARNINGMSG                           \r\n" +
                       "\t\t\t          FROM SOFTWAREVERSIONS                      \r\n" +
                       "                     WHERE SF_ID = >>SF_ID";
			}
		}

		#endregion

		#region qListSoftwareVersionDependency

		/// <summary>
		/// Lists the active child versions that one parent version depends on. SF_DESC here holds
		/// the child's version joined with dots, so major 2, minor 1, release 0 and build 7 give
		/// 2.1.0.7.
		/// </summary>
		public static string qListSoftwareVersionDependency
		{
			// The joins run from the link to the child version and then to the child's software,
			// so SF_ID, SF_COD and SFV_DESC describe the child, not the parent. A link whose child
			// version or software row is missing is dropped by the inner joins. Only SFVD_STATUS
			// is tested, so the child version and its software are returned whatever their own
			// status.
			get
			{
				return " \r\n" +
                       "\t\t\t        SELECT SFVD.SFVD_ID,\r\n" +
                       "                           SF.SF_ID,\r\n" +
                       "                           SF.SF_COD,\r\n" +
                       "                           SFV.SFV_MAJORVERSION || '.' || SFV.SFV_MINORVERSION || '.' || SFV.SFV_RELEASE || '.' || SFV.SFV_BUILD AS SF_DESC,\r\n" +
                       "                           SFV.SFV_DESC,\r\n" +
                       "                           SFVD.SFV_ID_PARENT,\r\n" +
                       "                           SFVD.SF_ID_CHILD,                           \r\n" +
                       "                           SFVD.SFV_ID_CHILD,                           \r\n" +
                       "                           SFVD.SFVD_STATUS,\r\n" +
                       "                           SFVD.SFVD_REGDATE,\r\n" +
                       "                           SFVD.SFVD_REGUSER\r\n" +
                       "\t\t\t          FROM SOFTWAREVERSIONDEPENDENCY SFVD \r\n" +
                       "                     INNER JOIN SOFTWAREVERSIONS SFV\r\n" +
                       "                        ON SFVD.SF_ID_CHILD = SFV.SF_ID\r\n" +
                       "                       AND SFVD.SFV_ID_CHILD = SFV.SFV_ID                            \r\n" +
                       "                     INNER JOIN SOFTWARES SF \r\n" +
                       "                        ON SFV.SF_ID = SF.SF_ID\r\n" +
                       "                     WHERE SF_ID_PARENT = >>SF_ID_PARENT\r\n" +
                       "                       AND SFV_ID_PARENT = >>SFV_ID_PARENT\r\n" +
                       "                       AND SFVD.SFVD_STATUS = 'A'";
			}
		}

		#endregion

		#region qListDependency

		/// <summary>
		/// Offers candidate dependencies for a parent version. SF_ID is returned as SF_ID_SFV_ID,
		/// for example 12_3, so a single combo value carries both key parts, and callers must split
		/// it on the underscore.
		/// </summary>
		public static string qListDependency
		{
			// NOT (...) removes the parent version itself, and NOT EXISTS removes every version
			// already stored as a child of this parent, so the list shrinks as dependencies are
			// added. Example: for parent 12_3 with a stored child 12_5, rows 12_3 and 12_5 are
			// left out. Row 12_4 is offered if both its software and version are active. Other
			// versions of the same software stay eligible.
			get
			{
				// Each of >>SF_ID and >>SFV_ID appears twice, once in the self-exclusion and once
				// inside NOT EXISTS, so the caller's substitution must replace every occurrence
				// and not just the first.
				return " \r\n" +
                       "\t\t\t        SELECT SF.SF_ID || '_' || SFV.SFV_ID AS SF_ID,\r\n" +
                       "                           SF.SF_COD || ' - ' || SFV.SFV_MAJORVERSION || '.' || SFV.SFV_MINORVERSION || '.' || SFV.SFV_RELEASE || '.' || SFV.SFV_BUILD AS SF_DESC\r\n" +
                       "\t\t\t          FROM SOFTWARES SF\r\n" +
                       "                    INNER JOIN SOFTWAREVERSIONS SFV                      \r\n" +
                       "                        ON SF.SF_ID = SFV.SF_ID\r\n" +
                       "                     WHERE NOT (SFV.SF_ID = >>SF_ID\r\n" +
                       "                       AND SFV.SFV_ID = >>SFV_ID)\r\n" +
                       "                       AND NOT EXISTS (SELECT 1\r\n" +
                       "                                         FROM SOFTWAREVERSIONDEPENDENCY SFVD\r\n" +
                       "                                        WHERE SFVD.SF_ID_PARENT = >>SF_ID\r\n" +
                       "                                          AND SFVD.SFV_ID_PARENT = >>SFV_ID\r\n" +
                       "                                          AND SFVD.SF_ID_CHILD = SFV.SF_ID\r\n" +
                       "                                          AND SFVD.SFV_ID_CHILD = SFV.SFV_ID)\r\n" +
                       "                       AND SF.SF_STATUS = 'A'\r\n" +
                       "                       AND SFV.SFV_STATUS = 'A'";
			}
		}

		#endregion
	}
}
