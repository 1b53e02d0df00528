/*
 * Looks up a user's apartment membership. GetApartmentUsersByUser binds the user id into
 * CONST_Get_ApartmentUsers and returns one row with the apartment, freight flag, SELTEFEN_ID and
 * CND_ID.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Apartamentos x Usuáros")]
    public sealed class ApartmentUsers : CYREVIA.Mercury.Library.Base.Object
    {
        #region QUERIES

        /// <summary>
        /// The apartment status test sits in the join condition, so an active membership whose
        /// apartment is inactive still comes back, with CND_ID null.
        /// </summary>
        public const string CONST_Get_ApartmentUsers = @"SELECT AU.AP_ID,
                                                                AU.AU_FREIGHTENABLED,
                                                                AU.SELTEFEN_ID,
                                                                AP.CND_ID
                                                           FROM APARTMENTUSERS AU
                                                           LEFT JOIN APARTMENT AP
                                                             ON AU.AP_ID = AP.AP_ID
                                                            AND AP.AP_STATUS = 'A'
                                                          WHERE AU.AU_STATUS = 'A' 
                                                            AND AU.USR_ID = >>USR_ID";

        #endregion

        #region CONSTRUTORES
        public ApartmentUsers() { }
        #endregion

        #region METODOS

        /// <summary>
        /// A user with several active memberships matches several rows, but ReturnDataRow hands
        /// back a single DataRow.
        /// </summary>
        public static System.Data.DataRow GetApartmentUsersByUser(decimal pUSR_ID)
        {
            SelectCommand lSC = new SelectCommand(CONST_Get_ApartmentUsers);
            lSC.Fields.Add("USR_ID", pUSR_ID);

            return lSC.ReturnDataRow(DataBase.Instance.CreateDatabase());
        }

        #endregion
    }
}
