/*
 * Declares one list type per business class, each built by handing CollectionBase the element
 * Type, optional paging numbers and the SQL SELECT text wrapped in an object array. The SQL is
 * assembled by string concatenation when the constructor runs, so any caller-supplied Filter
 * becomes literal SQL at a fixed place in the statement. Many types offer a parameterless
 * constructor, a paged constructor taking Page, NumberofRegs and Filter, and some add a Boolean or
 * owner-based constructor. ReloadPeriodDTCollection picks an Oracle or non-Oracle dialect by
 * asking the database object from CreateDatabase() for its DataBaseType. Every type except
 * LockedCardCollection is marked Obsolete with the error flag set, so any reference to it fails
 * compilation; LockedCardCollection raises only a warning and can also record an owner object
 * through its private constructor.
 */
using System;
using System.Collections;
using CYREVIA.Framework.DataBase;
using System.Runtime.CompilerServices;
using System.Data.OracleClient;
namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Reads rows of PROVIDERTYPES as ProviderType objects. Because the Obsolete error flag is
    /// true, the compiler rejects any use of this type until that attribute is changed.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class ProviderTypeCollection : CollectionBase
    {
        #region Constructors
        public ProviderTypeCollection() : base() { }
        /// <summary>
        /// Filter is appended straight after the table name, so it must be empty or a full clause
        /// carrying its own keyword, e.g. "WHERE PRVT_STATUS = 'A'". NumberofRegs is passed to the
        /// base ahead of Page, the reverse of this constructor's own parameter order.
        /// </summary>
        public ProviderTypeCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.ProviderType), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"PRVT_CODE,PRVT_DESC,"+
							"PRVT_STATUS,PRVT_REGDATE,PRVT_REGUSER "+
							"FROM PROVIDERTYPES "+Filter})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads rows of RECHARGEPROVIDERADJUST as RechargeProviderAdjust objects; the Obsolete error
    /// flag blocks compilation of any reference.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class RechargeProviderAdjustCollection : CollectionBase
    {
        #region Constructors
        public RechargeProviderAdjustCollection() : base() { }
        /// <summary>
        /// No ORDER BY is added, so row order is whatever Filter requests or the database returns;
        /// any sorting has to be written into Filter after its WHERE part.
        /// </summary>
        public RechargeProviderAdjustCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.RechargeProviderAdjust), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"RPAJ_ID,PRV_ID,ROM_TRANID,"+
							"ROM_SEQNBR,ROD_SEQNBR,PAJT_ID,"+
							"RPAD_TRANID,RPAJ_DC,RPAJ_AMOUNT,"+
							"RPAJ_STATUS,RPAJ_REGDATE,RPAJ_REGUSER "+
							"FROM RECHARGEPROVIDERADJUST "+Filter})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads REGION rows as Region objects, either paged with a free Filter or through the Boolean
    /// constructor that sorts by description.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class RegionCollection : CollectionBase
    {
        #region Constructors
        public RegionCollection() : base() { }
        /// <summary>
        /// Filter forms the entire tail of the statement after "FROM REGION ", so an empty Filter
        /// selects every row unsorted.
        /// </summary>
        public RegionCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.Region), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"REG_ID,REG_DESC,REG_STATUS,REG_REGDATE,"+
							"REG_REGUSER "+
							"FROM REGION "+Filter})
        {
        }
        /// <summary>
        /// Puts 1000 in the NumberofRegs slot and 1 in the Page slot. With All true the tail is "
        /// ORDER BY REG_DESC "; with All false it becomes "WHERE REG_STATUS = 'A' ORDER BY REG_DESC
        /// ", keeping only status 'A' rows.
        /// </summary>
        public RegionCollection(Boolean All)
            : base(typeof(CYREVIA.Mercury.Library.Class.Region), 1000, 1,
                new object[] { 
                        "SELECT " + 
							"REG_ID,REG_DESC,REG_STATUS,REG_REGDATE,"+
							"REG_REGUSER "+
							"FROM REGION "+(All ? " " : "WHERE REG_STATUS = 'A'")+" ORDER BY REG_DESC "})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads REISSUECONTROL rows as ReIssueControl objects; the Obsolete error flag blocks any use.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class ReIssueControlCollection : CollectionBase
    {
        #region Constructors
        public ReIssueControlCollection() : base() { }
        /// <summary>
        /// Filter follows the table name directly and is the only place a WHERE or ORDER BY can
        /// come from.
        /// </summary>
        public ReIssueControlCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.ReIssueControl), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"RIC_ID,RIC_REGDATE,RIC_REGUSER,"+
							"USR_ID,RIC_HL_ISS_ID,RIC_HL_CD_ID,"+
							"RIC_HL_CRD_SNR,RIC_NEW_ISS_ID,RIC_NEW_CD_ID,"+
							"RIC_NEW_CRD_SNR,RIC_HL_CARDCREDITS,RIC_STATUS,"+
							"RIC_REQUEST_DATE "+
							"FROM REISSUECONTROL "+Filter})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads RELEASEDCREDIT rows as ReleasedCredit objects, always newest registration first.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class ReleasedCreditCollection : CollectionBase
    {
        #region Constructors
        public ReleasedCreditCollection() : base() { }
        /// <summary>
        /// Filter sits between the table name and a fixed "ORDER BY RCT_REGDATE DESC", so it may
        /// hold a WHERE clause but not its own ORDER BY. Example: Filter "WHERE CRS_ID = 5" yields
        /// "... FROM RELEASEDCREDIT WHERE CRS_ID = 5 ORDER BY RCT_REGDATE DESC".
        /// </summary>
        public ReleasedCreditCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.ReleasedCredit), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"RCT_SEQNBR,CRS_ID,CRS_CREDITTYPE,"+
							"RCT_AMOUNT,RCT_DC,RCT_REGDATE,"+
							"RCT_REGUSER,RCT_STATUS,RCT_DATEINI "+
							"FROM RELEASEDCREDIT "+Filter+" ORDER BY RCT_REGDATE DESC"})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads RELOADPERIODDT rows as ReloadPeriodDT objects, with APP_ID replaced by a number that
    /// combines ISS_ID and APP_ID.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class ReloadPeriodDTCollection : CollectionBase
    {
        #region Constructors
        public ReloadPeriodDTCollection() : base() { }
        /// <summary>
        /// CreateDatabase() is called while the argument list is built, before the base constructor
        /// runs, to choose the dialect. Both branches left-pad ISS_ID to 3 digits and APP_ID to 5
        /// digits, join them and cast to decimal: ISS_ID 7 and APP_ID 42 give "007" + "00042" =
        /// "00700042", read as 700042. Oracle uses lpad and ||, the other branch Replicate and +.
        /// </summary>
        public ReloadPeriodDTCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.ReloadPeriodDT), NumberofRegs, Page,
                new object[] { (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle) ? "SELECT " + 
							"RPM_YEAR,RPM_PERIOD,ISS_ID,"+
							"Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,"+
							"RPD_MAXRELOADS,RPD_MAXAMOUNT,RPD_STATUS,"+
							"RPD_REGDATE,RPD_REGUSER,RTP_ID,"+
							"RMD_ID "+
							"FROM RELOADPERIODDT  "+Filter
                                                        :
                                                        "SELECT " +
							"RPM_YEAR,RPM_PERIOD,ISS_ID,"+
							"Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,"+
							"RPD_MAXRELOADS,RPD_MAXAMOUNT,RPD_STATUS,"+
							"RPD_REGDATE,RPD_REGUSER,RTP_ID,"+
							"RMD_ID "+
							"FROM RELOADPERIODDT  "+Filter } )
        {
        }
        /// <summary>
        /// Uses the base overload without paging arguments and makes the same dialect choice as the
        /// paged constructor; the statement has no WHERE or ORDER BY, so every row of the table is
        /// selected.
        /// </summary>
        public ReloadPeriodDTCollection(Boolean All)
            : base(typeof(CYREVIA.Mercury.Library.Class.ReloadPeriodDT),
                new object[] { (CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle) ? "SELECT " + 
							"RPM_YEAR,RPM_PERIOD,ISS_ID,"+
							"Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,"+
							"RPD_MAXRELOADS,RPD_MAXAMOUNT,RPD_STATUS,"+
							"RPD_REGDATE,RPD_REGUSER,RTP_ID,"+
							"RMD_ID "+
							"FROM RELOADPERIODDT "+(All ? " " : "")
                                                        :
                                                        "SELECT " +
							"RPM_YEAR,RPM_PERIOD,ISS_ID,"+
							"Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,"+
							"RPD_MAXRELOADS,RPD_MAXAMOUNT,RPD_STATUS,"+
							"RPD_REGDATE,RPD_REGUSER,RTP_ID,"+
							"RMD_ID "+
							"FROM RELOADPERIODDT "+(All ? " " : "") } )
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads RELOADPERIODMT rows as ReloadPeriodMT objects; the Obsolete error flag blocks any use.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class ReloadPeriodMTCollection : CollectionBase
    {
        #region Constructors
        public ReloadPeriodMTCollection() : base() { }
        /// <summary>
        /// Filter is the complete tail after the table name; empty Filter selects all rows without
        /// sorting.
        /// </summary>
        public ReloadPeriodMTCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.ReloadPeriodMT), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"RPM_YEAR,RPM_PERIOD,RPM_START,"+
							"RPM_END,RPM_STATUS,RPM_REGUSER,"+
							"RPM_REGDATE "+
							"FROM RELOADPERIODMT "+Filter})
        {
        }
        /// <summary>
        /// Passes no paging numbers and adds no WHERE clause, so all RELOADPERIODMT rows are
        /// requested.
        /// </summary>
        public ReloadPeriodMTCollection(Boolean All)
            : base(typeof(CYREVIA.Mercury.Library.Class.ReloadPeriodMT),
                new object[] { 
                        "SELECT " + 
							"RPM_YEAR,RPM_PERIOD,RPM_START,"+
							"RPM_END,RPM_STATUS,RPM_REGUSER,"+
							"RPM_REGDATE "+
							"FROM RELOADPERIODMT "+(All ? " " : "")})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads RELOADQUOTAS rows as ReloadQuotas objects; the Obsolete error flag blocks any use.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class ReloadQuotasCollection : CollectionBase
    {
        #region Constructors
        public ReloadQuotasCollection() : base() { }
        /// <summary>
        /// Filter is appended after the table name and must bring its own WHERE or ORDER BY
        /// keywords.
        /// </summary>
        public ReloadQuotasCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.ReloadQuotas), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"RQ_ID,RQ_DESC,RQ_MAXRELOADS,"+
							"RQ_MAXAMOUNT,RQ_STATUS,RQ_REGDATE,"+
							"RQ_REGUSER "+
							"FROM RELOADQUOTAS "+Filter})
        {
        }
        /// <summary>
        /// The statement ends at the table name, with no paging numbers, filter or sort, whatever
        /// value All holds.
        /// </summary>
        public ReloadQuotasCollection(Boolean All)
            : base(typeof(CYREVIA.Mercury.Library.Class.ReloadQuotas),
                new object[] { 
                        "SELECT " + 
							"RQ_ID,RQ_DESC,RQ_MAXRELOADS,"+
							"RQ_MAXAMOUNT,RQ_STATUS,RQ_REGDATE,"+
							"RQ_REGUSER "+
							"FROM RELOADQUOTAS"})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads REMOTEPRINTERS rows as RemotePrinters objects; unlike most types here it carries no
    /// Serializable attribute.
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class RemotePrintersCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// Filter.Length is read, so a null Filter throws NullReferenceException here rather than
        /// yielding a query; an empty Filter leaves the statement ending at the table name.
        /// </summary>
        public RemotePrintersCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.RemotePrinters), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"RP_ID,RP_DESCSHORT,RP_DESCLONG,"+
							"RP_STATUS,RP_REGDATE,RP_REGUSER "+
							"FROM REMOTEPRINTERS " + (Filter.Length != 0 ? " AND " + Filter : "") } )
        {
        }
        public RemotePrintersCollection() : base() { }
        #endregion
    }

    /// <summary>
    /// Reads SAMAPPGROUPS rows as SamAppGroups objects with just three columns; the Obsolete error
    /// flag blocks any use.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class SamAppGroupsCollection : CollectionBase
    {
        #region Constructors
        public SamAppGroupsCollection() : base() { }
        /// <summary>
        /// Filter is the whole tail after "FROM SAMAPPGROUPS ".
        /// </summary>
        public SamAppGroupsCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.SamAppGroups), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"SAG_ID,SAG_CREDITTYPE,SAG_DESC "+
							"FROM SAMAPPGROUPS "+Filter})
        {
        }
        /// <summary>
        /// Requests every SAMAPPGROUPS row without paging numbers; the All value does not alter the
        /// statement.
        /// </summary>
        public SamAppGroupsCollection(Boolean All)
            : base(typeof(CYREVIA.Mercury.Library.Class.SamAppGroups),
                new object[] { 
                        "SELECT " + 
							"SAG_ID,SAG_CREDITTYPE,SAG_DESC "+
							"FROM SAMAPPGROUPS" })
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads SAMACCOUNT rows shaped as SamM0Card objects; this type is not sealed, so it can be
    /// derived from, and it has no parameterless constructor.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public class SamM0CardCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// The statement is fixed: only rows with STP_ID = 3, with STP_ID and SAM_SNR renamed to
        /// CD_ID and CRD_SNR, sorted by the four selected columns by position. Page and
        /// NumberofRegs still reach the base, but Filter is not part of the text.
        /// </summary>
        public SamM0CardCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.SamM0Card), NumberofRegs, Page,
                new object[] { 
                        @"SELECT CRS_ID, ISS_ID, STP_ID CD_ID, SAM_SNR CRD_SNR FROM
                                                                                            SAMACCOUNT  WHERE STP_ID = 3 ORDER BY 1,2,3,4"})
        {
        }

        #endregion
    }

    /// <summary>
    /// Reads SEALS rows as Seals objects; the Obsolete error flag blocks any use.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class SealsCollection : CollectionBase
    {
        #region Constructors
        public SealsCollection() : base() { }
        /// <summary>
        /// Filter follows the table name directly; any condition or ordering must be written in it
        /// with its keyword.
        /// </summary>
        public SealsCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.Seals), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"SEL_ID,SEL_INIT_NUMBER,SEL_FINAL_NUMBER,PRV_ID,"+
							"SEL_STATUS,SEL_DELIVEREDBY,SEL_REGDATE,SEL_DTDELIVERY,"+
							"SEL_REGUSER,SEL_RECEIVEDBY,SEL_DTRECEIVE "+
							"FROM SEALS "+Filter})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads SEALSHOTLISTDT rows as SealsHotlistDt objects; the Obsolete error flag blocks any use.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class SealsHotlistDtCollection : CollectionBase
    {
        #region Constructors
        public SealsHotlistDtCollection() : base() { }
        /// <summary>
        /// Filter is the entire remainder of the statement after the table name.
        /// </summary>
        public SealsHotlistDtCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.SealsHotlistDt), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"SHLMT_ID,SEL_ID,SEL_NUMBER,"+
							"SHLDT_DATETIME,SHLDT_DETECTDATE,SHLDT_STATUS,"+
							"SHLDT_REGDATE,SHLDT_REGUSER "+
							"FROM SEALSHOTLISTDT "+Filter})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads SEALSHOTLISTMT rows as SealsHotlistMt objects; the Obsolete error flag blocks any use.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class SealsHotlistMtCollection : CollectionBase
    {
        #region Constructors
        public SealsHotlistMtCollection() : base() { }
        /// <summary>
        /// Selects the three key columns; Filter supplies any WHERE or ORDER BY.
        /// </summary>
        public SealsHotlistMtCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.SealsHotlistMt), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"SHLMT_ID,SEL_ID,HLR_ID "+
							"FROM SEALSHOTLISTMT "+Filter})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads SECURITYUSERSGROUPS rows as SecurityUsersGroups objects, sorted by description.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class SecurityUsersGroupsCollection : CollectionBase
    {
        #region Constructors
        public SecurityUsersGroupsCollection() : base() { }
        /// <summary>
        /// Filter is placed before the fixed " ORDER BY SG_DESC", so it may only hold a WHERE
        /// clause; a second ORDER BY in Filter would be invalid SQL.
        /// </summary>
        public SecurityUsersGroupsCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.SecurityUsersGroups), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"SG_GROUPID,SG_DESC,SG_STATUS,"+
							"SG_REGDATE,SG_REGUSER "+
							"FROM SECURITYUSERSGROUPS "+Filter+" ORDER BY SG_DESC"})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads SOFTWARES rows as Softwares objects; not marked Serializable, and the Obsolete error
    /// flag blocks any use.
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class SoftwaresCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// Filter sits between the table name and " ORDER BY SF_DESC ", so results are always
        /// sorted by description.
        /// </summary>
        public SoftwaresCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.Softwares), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"SF_ID,SFT_ID,SF_COD,SF_DESC,"+
							"SF_PATH,SF_STATUS,SF_REGDATE,SF_REGUSER "+
							"FROM SOFTWARES "+Filter+" ORDER BY SF_DESC "})
        {
        }
        public SoftwaresCollection() : base() { }
        /// <summary>
        /// Requests every row with no paging numbers, WHERE or ORDER BY; All does not change the
        /// text.
        /// </summary>
        public SoftwaresCollection(Boolean All)
            : base(typeof(CYREVIA.Mercury.Library.Class.Softwares),
                new object[] { 
                        "SELECT " + 
							"SF_ID,SFT_ID,SF_COD,SF_DESC,"+
							"SF_PATH,SF_STATUS,SF_REGDATE,SF_REGUSER "+
							"FROM SOFTWARES "})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads SOFTWARETYPES rows as SoftwareTypes objects; there is no parameterless constructor.
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class SoftwareTypesCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// Filter goes between the table name and the fixed sort on SFT_DESC.
        /// </summary>
        public SoftwareTypesCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.SoftwareTypes), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"SFT_ID,SFT_DESC,SFT_STATUS,"+
							"SFT_REGDATE,SFT_REGUSER "+
							"FROM SOFTWARETYPES "+Filter+" ORDER BY SFT_DESC "})
        {
        }
        /// <summary>
        /// Fills the NumberofRegs slot with 1000 and the Page slot with 1. All true gives "FROM
        /// SOFTWARETYPES  ORDER BY SFT_DESC "; All false inserts "WHERE SFT_STATUS = 'A'" before
        /// the sort.
        /// </summary>
        public SoftwareTypesCollection(Boolean All)
            : base(typeof(CYREVIA.Mercury.Library.Class.SoftwareTypes), 1000, 1,
                new object[] { 
                        "SELECT " + 
							"SFT_ID,SFT_DESC,SFT_STATUS,"+
							"SFT_REGDATE,SFT_REGUSER "+
							"FROM SOFTWARETYPES "+(All ? " " : "WHERE SFT_STATUS = 'A'")+" ORDER BY SFT_DESC "})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads SOFTWAREVERSIONS rows as SoftwareVersions objects, including the four version number
    /// parts.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class SoftwareVersionsCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// Filter is the full tail after the table name; no sort is added.
        /// </summary>
        public SoftwareVersionsCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.SoftwareVersions), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"SF_ID,SFV_ID,SFV_MAJORVERSION,"+
							"SFV_MINORVERSION,SFV_RELEASE,SFV_BUILD,"+
							"SFV_STARTDATE,SFV_ENDDATE,SFV_DESC,"+
							"SFV_PATH,SFV_STATUS,SFV_REGDATE,"+
							"SFV_REGUSER "+
							"FROM SOFTWAREVERSIONS "+Filter})
        {
        }
        /// <summary>
        /// Requests every SOFTWAREVERSIONS row without paging numbers; ALL is not used in the text.
        /// </summary>
        public SoftwareVersionsCollection(Boolean ALL)
            : base(typeof(CYREVIA.Mercury.Library.Class.SoftwareVersions),
                new object[] { 
                        "SELECT " + 
							"SF_ID,SFV_ID,SFV_MAJORVERSION,"+
							"SFV_MINORVERSION,SFV_RELEASE,SFV_BUILD,"+
							"SFV_STARTDATE,SFV_ENDDATE,SFV_DESC,"+
							"SFV_PATH,SFV_STATUS,SFV_REGDATE,"+
							"SFV_REGUSER "+
							"FROM SOFTWAREVERSIONS "})
        {
        }
        public SoftwareVersionsCollection() : base() { }
        #endregion
    }

    /// <summary>
    /// Reads DEPOTS rows as Depots objects, always sorted by DP_DESC.
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class DepotsCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// Filter goes between "FROM DEPOTS " and " ORDER BY DP_DESC ", so it may hold a WHERE
        /// clause only.
        /// </summary>
        public DepotsCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.Depots), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"DP_ID,DP_DESC,DP_STATUS,DP_REGDATE,"+
							"DP_REGUSER,DP_IP,DP_OUTBOXPATH FROM DEPOTS "+Filter+" ORDER BY DP_DESC "})
        {
        }
        /// <summary>
        /// Both values of All give the same statement apart from one space: all depots, sorted by
        /// description, with no paging numbers.
        /// </summary>
        public DepotsCollection(Boolean All)
            : base(typeof(CYREVIA.Mercury.Library.Class.Depots),
                new object[] { 
                        "SELECT " + 
							"DP_ID,DP_DESC,DP_STATUS,DP_REGDATE,"+
							"DP_REGUSER,DP_IP,DP_OUTBOXPATH FROM DEPOTS  "+(All ? " " : "")+" ORDER BY DP_DESC " })
        {
        }
        public DepotsCollection() : base() { }
        #endregion
    }

    /// <summary>
    /// Reads HANDICAPEQUIPMENT rows as HandicappedEquipment objects; this type has only the paged
    /// constructor.
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class HandicappedEquipmentCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// Filter sits before the fixed " ORDER BY HCE_DESC ", so it must be empty or a WHERE
        /// clause.
        /// </summary>
        public HandicappedEquipmentCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.HandicappedEquipment), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"HCE_ID, HCE_DESC, HCE_STATUS, "+
                            "HCE_REGDATE, HCE_REGUSER "+
							"FROM HANDICAPEQUIPMENT " + Filter + " ORDER BY HCE_DESC "})
        {
        }
        #endregion
    }

    /// <summary>
    /// Joins USERS to ELDERLIES on USR_ID, keeping only rows whose E.UT_ID is 3, and sorts by the
    /// first column, U.USR_ID, highest first. Each constructor passes the statement as separate
    /// fragments, each ending in a space, so they read as one statement when concatenated in order.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class ElderiesCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// A collection of Elderly business objects.
        /// </summary>
        public ElderiesCollection()
            : base(typeof(CYREVIA.Mercury.Library.Class.Elderly),
                new object[] { "SELECT ",
								"U.USR_ID, ",
								"U.USR_NAME, ",
								"U.USR_GENDER, ",
								"U.USR_BIRTHDATE, ",
								"U.USR_NAMEMOTHER, ",
								"U.USR_COMMENT, ",
								"U.USR_PERSONALGAIN, ",
								"U.USR_FAMILYGAIN, ",
								"U.USR_STATUS, ",
								"U.CS_ID, ",
								"U.NAT_ID, ",
								"E.EY_DATE, ",
								"E.EY_REGISTRATIONDATE, ",
								"E.PRV_ID, ",
								"E.EY_ID, ",
								"E.EY_REGUSER, ",
								"E.EY_REGISTRATIONNBR, ",
								"E.LA_ID ",
                            "FROM USERS U ",
                            "INNER JOIN ELDERLIES E ",
                                "ON U.USR_ID = E.USR_ID ",
                                "AND E.UT_ID = 3 ",
                                "ORDER BY 1 DESC "})
        {
        }

        /// <summary>
        /// filtro follows "WHERE 1 = 1 ", so it must be empty or start with AND. Example: filtro
        /// "AND U.USR_STATUS = 'A'" gives "WHERE 1 = 1 AND U.USR_STATUS = 'A'  ORDER BY 1 DESC ";
        /// empty filtro keeps every joined row.
        /// </summary>
        public ElderiesCollection(string filtro)
            : base(typeof(CYREVIA.Mercury.Library.Class.Elderly),
                new object[] { "SELECT ",
								"U.USR_ID, ",
								"U.USR_NAME, ",
								"U.USR_GENDER, ",
								"U.USR_BIRTHDATE, ",
								"U.USR_NAMEMOTHER, ",
								"U.USR_COMMENT, ",
								"U.USR_PERSONALGAIN, ",
								"U.USR_FAMILYGAIN, ",
								"U.USR_STATUS, ",
								"U.CS_ID, ",
								"U.NAT_ID, ",
								"E.EY_DATE, ",
								"E.EY_REGISTRATIONDATE, ",
								"E.PRV_ID, ",
								"E.EY_ID, ",
								"E.EY_REGUSER, ",
								"E.EY_REGISTRATIONNBR, ",
								"E.LA_ID ",
                            "FROM USERS U ",
                            "INNER JOIN ELDERLIES E ",
                                "ON U.USR_ID = E.USR_ID ",
                                "AND E.UT_ID = 3 ",
                            "WHERE 1 = 1 " + filtro,
                                " ORDER BY 1 DESC "})
        {
        }

        /// <summary>
        /// numeroRegistros and numeroPagina are passed to the base in the same order as declared,
        /// unlike the Page, NumberofRegs constructors in the other types. filtro must begin with
        /// AND, as in the single-argument form.
        /// </summary>
        public ElderiesCollection(int numeroRegistros,
            int numeroPagina,
            string filtro)
            : base(typeof(CYREVIA.Mercury.Library.Class.Elderly), numeroRegistros, numeroPagina,
                new object[] { 
                            "SELECT ",
								"U.USR_ID, ",
								"U.USR_NAME, ",
								"U.USR_GENDER, ",
								"U.USR_BIRTHDATE, ",
								"U.USR_NAMEMOTHER, ",
								"U.USR_COMMENT, ",
								"U.USR_PERSONALGAIN, ",
								"U.USR_FAMILYGAIN, ",
								"U.USR_STATUS, ",
								"U.CS_ID, ",
								"U.NAT_ID, ",
								"E.EY_DATE, ",
								"E.EY_REGISTRATIONDATE, ",
								"E.PRV_ID, ",
								"E.EY_ID, ",
								"E.EY_REGUSER, ",
								"E.EY_REGISTRATIONNBR, ",
								"E.LA_ID ",
                            "FROM USERS U ",
                            "INNER JOIN ELDERLIES E ",
                                "ON U.USR_ID = E.USR_ID ",
                                "AND E.UT_ID = 3 ",
                            "WHERE 1 = 1 " + filtro,
                            "ORDER BY 1 DESC "})
        {
        }

        /// <summary>
        /// Paged form with no filter: the join condition E.UT_ID = 3 is the only restriction.
        /// </summary>
        public ElderiesCollection(int numeroRegistros,
            int numeroPagina)
            : base(typeof(CYREVIA.Mercury.Library.Class.Elderly), numeroRegistros, numeroPagina,
                new object[] { 
                            "SELECT ",
								"U.USR_ID, ",
								"U.USR_NAME, ",
								"U.USR_GENDER, ",
								"U.USR_BIRTHDATE, ",
								"U.USR_NAMEMOTHER, ",
								"U.USR_COMMENT, ",
								"U.USR_PERSONALGAIN, ",
								"U.USR_FAMILYGAIN, ",
								"U.USR_STATUS, ",
								"U.CS_ID, ",
								"U.NAT_ID, ",
								"E.EY_DATE, ",
								"E.EY_REGISTRATIONDATE, ",
								"E.PRV_ID, ",
								"E.EY_ID, ",
								"E.EY_REGUSER, ",
								"E.EY_REGISTRATIONNBR, ",
								"E.LA_ID ",
                            "FROM USERS U ",
                            "INNER JOIN ELDERLIES E ",
                                "ON U.USR_ID = E.USR_ID ",
                                "AND E.UT_ID = 3 ",
                                "ORDER BY 1 DESC "})
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads queued mail rows from SENDMAILS as EMail objects; only rows whose SMA_STATUS is 'N'
    /// are selected, and no paging numbers are passed.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class EMailCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// A collection of EMail business objects.
        /// </summary>
        public EMailCollection()
            : base(typeof(CYREVIA.Mercury.Library.Class.EMail),
                new object[] { "SELECT SMA_ID, ",
								"SMA_FROM, ",
								"SMA_TO, ",
								"SMA_SUBJECT, ",
								"SMA_BODY FROM SENDMAILS ",
                "WHERE SMA_STATUS = 'N'" })
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads the attendants of one HANDICAPPEDXATTENDANT owner as HandicappedAttendant objects.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada", true)]
    public sealed class HandicappedAttendantCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// Joins DOCUMENTTYPES on DT_ID to add DT_DESC; DT_ID is qualified because both tables have
        /// it. HC_ID is written into the WHERE text through ToString, and the status 'A' condition
        /// is a separate fragment that must follow it.
        /// </summary>
        public HandicappedAttendantCollection(Decimal HC_ID)
            : base(typeof(CYREVIA.Mercury.Library.Class.HandicappedAttendant),
                new object[] { "SELECT HC_ID, HCAT_ID, HANDICAPPEDXATTENDANT.DT_ID, HCAT_NAME, HCAT_DOCNBR, HCAT_OBS , DOCUMENTTYPES.DT_DESC ",
								"FROM HANDICAPPEDXATTENDANT JOIN DOCUMENTTYPES ON HANDICAPPEDXATTENDANT.DT_ID = DOCUMENTTYPES.DT_ID WHERE HC_ID = " + HC_ID.ToString(),
								" AND HCAT_STATUS = 'A'" })
        {
        }
        #endregion
    }

    /// <summary>
    /// Reads HANDICAPTYPES rows as HandicapTypes objects; only the paged constructor exists.
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class HandicapTypesCollection : CollectionBase
    {
        #region Constructors
        /// <summary>
        /// Filter goes between the table name and the fixed sort on HT_DESC.
        /// </summary>
        public HandicapTypesCollection(int Page, int NumberofRegs, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.HandicapTypes), NumberofRegs, Page,
                new object[] { 
                        "SELECT " + 
							"HT_ID, HT_DESC,HT_NAME,"+
							"HT_INTCODE,HT_VALIDITY,HT_PERMITATTENDANT,"+
							"HT_AUTHORIZED,HT_OBS,HT_STATUS,"+
							"HT_REGDATE,HT_REGUSER "+
							"FROM HANDICAPTYPES " + Filter + " ORDER BY HT_DESC "})
        {
        }
        #endregion
    }

    /// <summary>
    /// Lists the card keys (ISS_ID, CD_ID, CRD_SNR) of active users and active cards tied to a
    /// provider's recharge data where CRDUSR_RECEIVERNAME is null. Its Obsolete error flag is
    /// false, so using it compiles with a warning.
    /// </summary>
    [Serializable(), Obsolete("Não deve ser utilizada. Não sofreu migração ainda", false)]
    public sealed class LockedCardCollection : CollectionBase
    {
        #region Constructors

        /// <summary>
        /// Chains to the private constructor so the Provider is kept as owner. Grouping by user,
        /// provider, name and card key yields one row per card and user, sorted by user name;
        /// PRV_ID is written into the text by string conversion.
        /// </summary>
        public LockedCardCollection(CYREVIA.Mercury.Library.Class.Provider Provider)
            : this(Provider,
                new object[] { 
                        @"SELECT  
			D.ISS_ID,
			D.CD_ID,
			D.CRD_SNR
			FROM
			RECHARGEINFO A
			JOIN USERS B
			ON A.USR_ID = B.USR_ID
			JOIN CARDSXUSERS C 
			ON C.USR_ID = B.USR_ID
			JOIN 
			CARDS D 
			ON (C.ISS_ID = D.ISS_ID AND C.CD_ID = D.CD_ID AND C.CRD_SNR = D.CRD_SNR)
			WHERE 
			CRDUSR_RECEIVERNAME IS NULL
			AND
			USR_STATUS = 'A' and CRD_STATUS = 'A' 
			AND PRV_ID = " + Provider.PRV_ID + @"
			GROUP BY a.USR_ID, PRV_ID, USR_NAME, d.ISS_ID, d.CD_ID, d.CRD_SNR  
			ORDER BY USR_NAME "})
        {
        }

        /// <summary>
        /// Builds a new Provider from PRV_ID to act as owner. The extra join to RECHARGEINFOSTAFFS
        /// adds E.RISTF_HRID, and grouping by card key plus RISTF_HRID gives one row per card and
        /// staff value; no ORDER BY is applied.
        /// </summary>
        public LockedCardCollection(Decimal PRV_ID)
            : this(new CYREVIA.Mercury.Library.Class.Provider(PRV_ID),
                new object[] { 
                        @"SELECT  
			D.ISS_ID,
			D.CD_ID,
			D.CRD_SNR
      ,E.RISTF_HRID
			FROM
			RECHARGEINFO A
      JOIN RECHARGEINFOSTAFFS E
      ON A.RI_ID = E.RI_ID
			JOIN USERS B
			ON A.USR_ID = B.USR_ID
			JOIN CARDSXUSERS C 
			ON C.USR_ID = B.USR_ID
			JOIN 
			CARDS D 
			ON (C.ISS_ID = D.ISS_ID AND C.CD_ID = D.CD_ID AND C.CRD_SNR = D.CRD_SNR)
			WHERE 
			CRDUSR_RECEIVERNAME IS NULL
			AND
			USR_STATUS = 'A' AND CRD_STATUS = 'A' 
			AND A.PRV_ID = " + PRV_ID + @" GROUP BY d.ISS_ID, d.CD_ID, d.CRD_SNR, E.RISTF_HRID"})
        {
        }

        /// <summary>
        /// Goes to the base directly, so no owner is stored. RI_DOCNBR must not be null, as ToUpper
        /// is called on it; it is upper-cased and each apostrophe doubled before being placed
        /// inside quotes, e.g. "d'ar" becomes 'D''AR'. Only staff rows with RISTF_STATUS 'A' match.
        /// </summary>
        public LockedCardCollection(Decimal PRV_ID, String RI_DOCNBR)
            : base(typeof(CYREVIA.Mercury.Library.Class.LockedCard),
                new object[] { @"
SELECT 
	    C.ISS_ID, C.CD_ID, C.CRD_SNR
  FROM RECHARGEINFOSTAFFS RIS JOIN RECHARGEINFO RI ON RI.RI_ID = RIS.RI_ID
JOIN USERS U ON U.USR_ID = RI.USR_ID
JOIN CARDSXUSERS CUX ON CUX.USR_ID = U.USR_ID
JOIN CARDS C ON C.ISS_ID = CUX.ISS_ID
 AND C.CD_ID = CUX.CD_ID
 AND C.CRD_SNR = CUX.CRD_SNR
WHERE U.USR_STATUS = 'A'
AND C.CRD_STATUS = 'A'
AND RIS.RISTF_STATUS = 'A'
AND CUX.CRDUSR_RECEIVERNAME IS NULL
AND RIS.RISTF_DOCNBR = '" + RI_DOCNBR.ToUpper().Replace("'", "''") + @"' AND RI.PRV_ID = " + PRV_ID})
        {
        }

        /// <summary>
        /// The CD_ID IN list is filled with the text returned by RechargeInfo.ReturnCDID, given the
        /// provider and the CDIDRECHARGEINFO setting. It is evaluated while arguments are built,
        /// before the base constructor runs, and must read as SQL values. Filter comes after the
        /// PRV_ID condition, so it must be empty or start with AND. No owner is stored.
        /// </summary>
        public LockedCardCollection(CYREVIA.Mercury.Library.Class.Provider provider, int Page, int NumerOfReg, String Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.LockedCard), NumerOfReg, Page,
                new object[] { 
@"SELECT CRD.ISS_ID,
			         CRD.CD_ID,
			         CRD.CRD_SNR
			    FROM RECHARGEINFO RI
			    JOIN USERS USR
			      ON RI.USR_ID = USR.USR_ID
			    JOIN CARDSXUSERS CRDXUSR 
			      ON CRDXUSR.USR_ID = USR.USR_ID
			    JOIN CARDS CRD 
			      ON (CRDXUSR.ISS_ID = CRD.ISS_ID 
				  AND CRDXUSR.CD_ID = CRD.CD_ID 
				  AND CRDXUSR.CRD_SNR = CRD.CRD_SNR 
				  AND CRDXUSR.CD_ID in (", CYREVIA.Mercury.Library.Class.RechargeInfo.ReturnCDID(provider, CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("CDIDRECHARGEINFO", "VTWEB")), ")) ",
@"WHERE CRDXUSR.CRDUSR_RECEIVERNAME IS NULL
			     AND USR.USR_STATUS = 'A' 
				 AND CRD.CRD_STATUS = 'A' 
			     AND RI.PRV_ID = "+provider.PRV_ID+"  " + Filter + @"                 
			GROUP BY RI.USR_ID,
        			 RI.PRV_ID, 
					 USR.USR_NAME,
				     CRD.ISS_ID, 
					 CRD.CD_ID,
					 CRD.CRD_SNR  
			ORDER BY USR.USR_NAME "})
        {
        }

        /// <summary>
        /// Shared target of the first two public constructors: pQuery goes to the base unchanged
        /// with the LockedCard type and no paging numbers.
        /// </summary>
        private LockedCardCollection(CYREVIA.Mercury.Library.Base.Object pObject, params object[] pQuery)
            : base(typeof(CYREVIA.Mercury.Library.Class.LockedCard), pQuery)
        {
            // _Owner is set only after the base constructor returns.
            _Owner = pObject;
        }

        #endregion
    }
}
