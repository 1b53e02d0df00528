/*
 * Declares a paged collection of Class.PayDeposit records built from deposit return file detail
 * rows whose Dfd_Status is 'U'. Each detail row is paired with a provider id that is parsed out of
 * its identifier. Because the SQL text is chosen at construction from the type of the database
 * that DataBase.Instance.CreateDatabase() returns, the target database must be reachable when the
 * collection is created.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public class PayDepositCollection : CollectionBase
    {
        /// <summary>
        /// The Oracle branch uses substr and the other branch uses substring. Both take 8
        /// characters from position 2 of dfd_identifier and cast them to a number as the provider
        /// id. For example, an identifier "X00001234" yields "00001234", which becomes 1234.
        /// descprovider falls back to the literal 'NAO_FOI_POSSIVEL_IDENTIFICAR_O_PROVIDER' when no
        /// provider has that id. totalpedido counts that provider's rechargeordermt rows whose
        /// rom_status is 'N' and ROM_RECSTAT is 'A'. Rows are ordered by the parsed provider id,
        /// and the Filter argument does not appear in either query text.
        /// </summary>
        public PayDepositCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.PayDeposit), NumberofRegs, Page, (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ? @"
SELECT depdt.dfd_identifier,
       depdt.dfd_totalvalue,
       case
         when (select prv.prv_desc
                 from providers prv
                where prv.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)) ) is null then
          'NAO_FOI_POSSIVEL_IDENTIFICAR_O_PROVIDER'
         else
          (select prv.prv_desc
             from providers prv
            where prv.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)))
       end descprovider,
       (select count(*)
                 from rechargeordermt rmt
                where rmt.rom_status in ('N') and
                      rmt.prv_id = cast(substr(depdt.dfd_identifier,2,8) as number(10)) AND ROM_RECSTAT = 'A') AS totalpedido,
       cast(substr(depdt.dfd_identifier,2,8) as number(10)) as prv_id,
       depdt.dfd_pyodervalue,
       DEPdt.Dfd_Status,
       depdt.dfd_id
  FROM depositreturnfilesmt DEPmt inner join DEPOSITRETURNFILESDT DEPdt on depdt.drf_id = depmt.drf_id and DEPdt.Dfd_Status = 'U'
 group by depdt.dfd_identifier, depdt.dfd_totalvalue,depdt.dfd_pyodervalue,DEPdt.Dfd_Status,depdt.dfd_id
 order by cast(substr(depdt.dfd_identifier,2,8) as number(10))" : @"
    
        SELECT depdt.dfd_identifier,
       depdt.dfd_totalvalue,
       case
         when (select prv.prv_desc
                 from providers prv
                where prv.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)) ) is null then
          'NAO_FOI_POSSIVEL_IDENTIFICAR_O_PROVIDER'
         else
          (select prv.prv_desc
             from providers prv
            where prv.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)))
       end descprovider,
       (select count(*)
                 from rechargeordermt rmt
                where rmt.rom_status in ('N') and
                      rmt.prv_id = cast(substring(depdt.dfd_identifier,2,8) as number(10)) AND ROM_RECSTAT = 'A') AS totalpedido,
       cast(substring(depdt.dfd_identifier,2,8) as prv_id,
       depdt.dfd_pyodervalue,
       DEPdt.Dfd_Status,
       depdt.dfd_id
  FROM depositreturnfilesmt DEPmt inner join DEPOSITRETURNFILESDT DEPdt on depdt.drf_id = depmt.drf_id and DEPdt.Dfd_Status = 'U'
group by depdt.dfd_identifier, depdt.dfd_totalvalue,depdt.dfd_pyodervalue,DEPdt.Dfd_Status,depdt.dfd_id
 order by cast(substring(depdt.dfd_identifier,2,8) as number(10))"))
        { }

        /// <summary>
        /// This parameterless constructor runs no query and just calls the base's parameterless
        /// constructor.
        /// </summary>
        public PayDepositCollection() : base() { }
    }
}
