using System;
using System.Collections;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Class;
using ObjectBase = CYREVIA.Mercury.Library.Base.Object;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Classe para a coleção de limites de tempo.
    /// </summary>
    [global::System.Obsolete("Não deve ser utilizada",true)]
    [Serializable()]
    public sealed class TimeLimitsCollection : CollectionBase
    {
        /// <summary>
        /// The trailing space matters because callers append a filter or clauses straight after
        /// FROM TIMELIMITS. The leading line breaks are only whitespace in the SQL.
        /// </summary>
        private const string QUERYSELECTTIMELIMITSCOLLECTION = "\r\n        SELECT TL_ID,TL_DESC,TL_STATIME,TL_ENDTIME,TL_MONDAY,\r\n        TL_TUESDAY,TL_WEDNESDAY,TL_THURSDAY,TL_FRIDAY,TL_SATURDAY,TL_SUNDAY,\r\n        TL_SCHOOLHOLIDAY,TL_OFFHOLIDAY,TL_OPTIONALHOLIDAY,TL_STATUS,TL_REGDATE,TL_REGUSER FROM TIMELIMITS ";

        #region Construtores

        #region public TimeLimitsCollection() : base()
/// <summary>
/// Carrega uma coleção de limites de tempo
/// </summary>
public TimeLimitsCollection() : base()
{
}
        #endregion

        #region public TimeLimitsCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.TimeLimits), NumberofRegs, Page, QUERYSELECTTIMELIMITSCOLLECTION + Filter)
/// <summary>
/// Carrega uma coleção de limites de tempo atravéns de suas características
/// </summary>
/// <param name="Page">Número da página</param>
/// <param name="NumberofRegs">Quantidade de registros por página</param>
/// <param name="Filter">Condição de filtro</param>
public TimeLimitsCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.TimeLimits), NumberofRegs, Page, QUERYSELECTTIMELIMITSCOLLECTION + Filter)
{
}
        #endregion

/// <summary>
/// When All is true, every status is returned. Otherwise only status 'A' is returned. Either way
/// the list is sorted by description.
/// </summary>
public TimeLimitsCollection(bool All): base(typeof(CYREVIA.Mercury.Library.Class.TimeLimits), QUERYSELECTTIMELIMITSCOLLECTION + (All ? "" : "WHERE TL_STATUS = 'A'") + " ORDER BY TL_DESC")
{
}
        #endregion
    }
}
