/*
 * Holds SQL for listing active apartments and their residents, plus one lookup that counts an
 * apartment's co-residents with a given role. GetApartmentCond binds an apartment id and a user id
 * into CONST_GetApartmentCond and returns the single result row, whose one column is the count.
 * The other two query constants are not executed in this class.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Apartamentos")]
    public sealed class Apartment : CYREVIA.Mercury.Library.Base.Object
    {
        #region QUERIES

        /// <summary>
        /// For each active apartment, AP_QTY sums, over its active residents, each resident's count
        /// of active freight-enabled memberships across all apartments. The LEFT JOIN keeps
        /// apartments with no active resident; their null USR_ID makes the subquery count 0, so
        /// AP_QTY is 0. Example: one resident freight-enabled on two memberships plus one with none
        /// gives 2.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT AP.AP_ID,
                                                           AP.AP_APARTMENTNUMBER,
                                                           AP.CND_ID,
                                                           SUM((SELECT COUNT(1)
                                                              FROM APARTMENTUSERS TES
                                                             WHERE AU.USR_ID = TES.USR_ID
                                                               AND TES.AU_STATUS = 'A'
                                                               AND TES.AU_FREIGHTENABLED = 1)) AS AP_QTY
                                                           FROM APARTMENT AP
                                                      LEFT JOIN APARTMENTUSERS AU
                                                        ON AP.AP_ID = AU.AP_ID
                                                       AND AU.AU_STATUS = 'A'
                                                     WHERE AP.AP_STATUS = 'A'
                                                     GROUP BY AP.AP_ID,
                                                           AP.AP_APARTMENTNUMBER,
                                                           AP.CND_ID
                                                     ORDER BY AP.AP_ID";
        /// <summary>
        /// Returns a resident's active memberships. The AP.AP_STATUS test in WHERE drops rows whose
        /// apartment is missing or inactive, so this LEFT JOIN behaves like an inner join.
        /// </summary>
        public const string CONST_Get_Apartment = @"SELECT AU.AU_ID,
                                                           AU.AP_ID,
                                                           AU.USR_ID,
                                                           AU.AU_FREIGHTENABLED,
                                                           AP.CND_ID,
                                                           AP.AP_APARTMENTNUMBER
                                                      FROM APARTMENTUSERS AU
                                                      LEFT JOIN APARTMENT AP
                                                        ON AU.AP_ID = AP.AP_ID 
                                                     WHERE AU.AU_STATUS = 'A'
                                                       AND AP.AP_STATUS = 'A'
                                                       AND AU.USR_ID = >>USR_ID";
        /// <summary>
        /// Counts other active residents with SELTEFEN_ID 1 on the apartment, leaving out the user who
        /// is passed in.
        /// </summary>
        public const string CONST_GetApartmentCond = @"SELECT COUNT(1) FROM APARTMENTUSERS WHERE AP_ID = >>AP_ID AND SELTEFEN_ID = 1 AND AU_STATUS = 'A' AND USR_ID <> >>USR_ID";

        #endregion

        #region CONSTRUTORES
        public Apartment() { }
        #endregion

        #region METODOS

        public static System.Data.DataRow GetApartmentCond(decimal pAP_ID, decimal pUSR_ID)
        {
            SelectCommand lSC = new SelectCommand(CONST_GetApartmentCond);
            lSC.Fields.Add("AP_ID", pAP_ID);
            // A non-positive user id is replaced by 0 so the USR_ID <> test still gets a value.
            // The count then covers every matching resident unless one has USR_ID 0.
            if(pUSR_ID > 0)
                lSC.Fields.Add("USR_ID", pUSR_ID);
            else
                lSC.Fields.Add("USR_ID", 0);

            // A COUNT without GROUP BY yields exactly one row, so the returned row carries the
            // count in its first column, 0 when nobody matches.
            return lSC.ReturnDataRow(DataBase.Instance.CreateDatabase());
        }

        #endregion
    }
}
