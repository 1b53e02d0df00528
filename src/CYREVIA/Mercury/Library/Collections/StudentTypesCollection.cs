using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de StudentTypes 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    public sealed class StudentTypesCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public StudentTypesCollection(Int32 Page,
                                      Int32 NumberofRegs,
                                      String Filter)
            : base(typeof(StudentTypes),
                        NumberofRegs,
                        Page,
                        DataBase.Instance.CreateDatabase().DataBaseType == Framework.DataBase.DataBaseType.Oracle
                        ? @"SELECT STUTP_ID, STUTP_DESC, STUTP_STATUS, STUTP_REGDATE, STUTP_REGUSER,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID FROM STUDENTTYPES "
                        + Filter
                        : @"SELECT STUTP_ID, STUTP_DESC, STUTP_STATUS, STUTP_REGDATE, STUTP_REGUSER,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID FROM STUDENTTYPES "
                        + Filter) { }



        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="All"></param>
        public StudentTypesCollection(Boolean All)
            : base(typeof(StudentTypes),
                        1000,
                        1,
                        DataBase.Instance.CreateDatabase().DataBaseType == Framework.DataBase.DataBaseType.Oracle
                        ? @"SELECT STUTP_ID, STUTP_DESC, STUTP_STATUS, STUTP_REGDATE, STUTP_REGUSER,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) as APP_ID FROM STUDENTTYPES "
                        + (All ? " " : "WHERE STUTP_STATUS = 'A'") + " ORDER BY STUTP_DESC "
                        : @"SELECT STUTP_ID, STUTP_DESC, STUTP_STATUS, STUTP_REGDATE, STUTP_REGUSER,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID FROM STUDENTTYPES "
                        + (All ? " " : "WHERE STUTP_STATUS = 'A'") + " ORDER BY STUTP_DESC ") { }

        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public StudentTypesCollection() : base() { }
    }
}
