using System;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Tipo de Apartamentos x Usuarios")]
    public sealed class ApartmentUserTypes : CYREVIA.Mercury.Library.Base.Object
    {
        #region QUERI
        /// <summary>
        /// Ordered by SELTEFEN_ID so the selection list keeps a stable order; SELTEFEN_ID 1 is the role
        /// tested in Apartment.
        /// </summary>
        public static string CONST_PopulateCombo = "SELECT SELTEFEN_ID, SELTEFEN_DESCRIPTION FROM APARTMENTUSERTYPE ORDER BY SELTEFEN_ID ASC";

        #endregion

        #region CONSTRUTORES
        public ApartmentUserTypes() {  }
        #endregion

    }
}
