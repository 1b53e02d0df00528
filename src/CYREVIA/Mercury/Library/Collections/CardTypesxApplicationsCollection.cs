/*
 * Builds the list linking card types to applications and writes its SELECT in the dialect of the
 * configured database. Before the base constructor runs, each querying overload asks
 * DataBase.Instance.CreateDatabase() for its DataBaseType. Oracle gets LPAD and ||, and any other
 * type gets the T-SQL forms REPLICATE, LEN and +. Both dialects replace APP_ID with one number:
 * ISS_ID padded to 3 digits, followed by APP_ID padded to 5.
 */
using System;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de aplicações dos tipos de cartão
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardTypesxApplicationsCollection : CollectionBase
    {
        /// <summary>
        /// The parameterless overload makes no database type check and builds an empty collection
        /// through the object array base constructor.
        /// </summary>
        public CardTypesxApplicationsCollection()
            : base(new object[0])
        {
        }

        /// <summary>
        /// For ISS_ID 1 and APP_ID 42, both branches produce the text 00100042, which the cast
        /// turns into 100042, while ISS_ID is still returned in its own column. The padding assumes
        /// ISS_ID fits in 3 digits and APP_ID in 5. Beyond that, Oracle LPAD cuts values to the
        /// given length, and REPLICATE with a negative count returns NULL, making the whole APP_ID
        /// NULL. Filter follows the table name, so it must be empty or start with WHERE.
        /// </summary>
        public CardTypesxApplicationsCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardTypesxApplications), NumberofRegs, Page,
                DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ?
                          "SELECT " +
                          "CTY_ID, " +
                          "ISS_ID, " +
                          "Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') " +
                          "|| lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')" +
                          "as decimal) AS APP_ID, " +
                          "CTYAPP_MASTERSECIDMIN, " +
                          "CTYAPP_MASTERSECIDMAX, " +
                          "CTYAPP_BUSECIDMIN, " +
                          "CTYAPP_BUSECIDMAX, " +
                          "CTYAPP_REPEATQTY " +
                          "FROM CARDTYPESXAPPLICATIONS " + Filter :
                          "SELECT " +
                          "CTY_ID, " +
                          "ISS_ID, " +
                          "Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) " +
                          "+ Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) " +
                          "as decimal) AS APP_ID, " +
                          "CTYAPP_MASTERSECIDMIN, " +
                          "CTYAPP_MASTERSECIDMAX, " +
                          "CTYAPP_BUSECIDMIN, " +
                          "CTYAPP_BUSECIDMAX, " +
                          "CTYAPP_REPEATQTY " +
                          "FROM CARDTYPESXAPPLICATIONS " + Filter
              )
        { }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public CardTypesxApplicationsCollection(bool All)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardTypesxApplications),
                   DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ? 
                            "SELECT " +
                            "CTY_ID, " +
                            "ISS_ID, " +
                            "Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') " +
                            "|| lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')" +
                            "as decimal) AS APP_ID, " +
                            "CTYAPP_MASTERSECIDMIN, " +
                            "CTYAPP_MASTERSECIDMAX, " +
                            "CTYAPP_BUSECIDMIN, " +
                            "CTYAPP_BUSECIDMAX, " +
                            "CTYAPP_REPEATQTY " +
                            "FROM CARDTYPESXAPPLICATIONS " + ((All) ? " " : "") :
                            "SELECT " +
                            "CTY_ID, " +
                            "ISS_ID, " +
                            "Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) " +
                            "+ Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) " +
                            "as decimal) AS APP_ID, " +
                            "CTYAPP_MASTERSECIDMIN, " +
                            "CTYAPP_MASTERSECIDMAX, " +
                            "CTYAPP_BUSECIDMIN, " +
                            "CTYAPP_BUSECIDMAX, " +
                            "CTYAPP_REPEATQTY " +
                            "FROM CARDTYPESXAPPLICATIONS " + ((All) ? " " : "")
                   )
        { }

    }
}
