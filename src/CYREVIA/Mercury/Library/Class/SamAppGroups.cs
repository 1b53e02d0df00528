/*
 * Holds one SAMAPPGROUPS record (id, credit type and description), which is either read by id or
 * built from values, with attributes that describe each property. The id constructor fetches the
 * row and hands it to the inherited ReflectRow. The value constructor goes through Build, which
 * sets the properties and then the inherited Row.
 */
using System;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class {
    [Serializable]
    [ClassDetails("Grupos para SAM")]
    public sealed class SamAppGroups:CYREVIA.Mercury.Library.Base.Object {
        #region "Query's"

        private const string QUERYSAMAPPGROUPS = "SELECT SAG_ID,SAG_CREDITTYPE,SAG_DESC FROM SAMAPPGROUPS WHERE sag_id = >>SAG_ID";

        #endregion

        #region "Atributos"

        private decimal _SAG_ID;
        private string _SAG_CREDITTYPE;
        private string _SAG_DESC;
        #endregion

        #region "Construtores"

        public SamAppGroups(decimal pSag_id) {

            // SAG_ID is the only filter, so this reads the group with that id.
            SelectCommand cmdSamApps = new SelectCommand(QUERYSAMAPPGROUPS);
            cmdSamApps.Fields.Add("SAG_ID", pSag_id);

            ReflectRow(cmdSamApps.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        public SamAppGroups(decimal pSag_id,
                            string pSag_credittype,
                            string pSag_desc) {
            Build(pSag_id, pSag_credittype, pSag_desc);
        }

        public SamAppGroups() {
            ;
        }
        #endregion

        #region "Methodos"

        /// <summary>
        /// BuildRow gets the values in the same order as the SELECT columns: id, credit type,
        /// description.
        /// </summary>
        public void Build(decimal pSag_id,
                          String pSag_credittype,
                          String pSag_desc) {
            SAG_ID = pSag_id;
            SAG_CREDITTYPE = pSag_credittype;
            SAG_DESC = pSag_desc;
            BuildRow(Row, pSag_id, pSag_credittype, pSag_desc);
        }
        #endregion


        #region "Propriedades"

        /// <summary>
        /// The id is marked primary key and read-only, and its size is -1, where the text
        /// properties give 1 and 30.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        [PrimaryKey]
        [ReadOnly]
        public decimal SAG_ID { get { return _SAG_ID; } set { _SAG_ID = value; } }

        [PropertyDetails("Tipo de Crédito", VarType.String, 1)]
        public string SAG_CREDITTYPE { get { return _SAG_CREDITTYPE; } set { _SAG_CREDITTYPE = value; } }

        [PropertyDetails("Descrição", VarType.String, 30)]
        public string SAG_DESC { get { return _SAG_DESC; } set { _SAG_DESC = value; } }


        #endregion
    }
}
