/*
 * Represents one combination of transport provider, personnel type and vehicle type from
 * PERSONNELTYPESXVALIDATORFCTS, counting only vehicle types whose status is 'A'. An instance is
 * loaded by its three-part key or built from values. The description properties fetch the related
 * record on every read by constructing the matching entity object. VF_ID and ACT_CODE are kept in
 * memory only: they are not part of the key query or of the row that Build fills.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using System.Data;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library
{
    [Serializable]
    [ClassDetails("Funções de Operador")]
    public sealed class PersonnelTypesxValidatorFcts : CYREVIA.Mercury.Library.Base.Object
    {
        #region SQL BlockStrings
        /// <summary>
        /// The inner query groups by the three ids, so a combination stored on several rows yields
        /// one row, and only active vehicle types are kept. The outer query adds the three
        /// descriptions through correlated subqueries. {0} is a format slot after WHERE 1=1, so
        /// appended text can start with AND. For example, String.Format with " AND T1.PRST_ID = 2"
        /// restricts the result to one personnel type.
        /// </summary>
        public const string CONST_Get_Info = @"SELECT T1.*,
                                                (SELECT TP_DESC FROM TRANSPORTPROVIDERS WHERE TP_ID = T1.TP_ID) TP_DESCSHORT,
                                                (SELECT PRST_DESC FROM PERSONNELTYPES WHERE PRST_ID = T1.PRST_ID) PRST_DESC, 
                                                (SELECT VEHT_DESC FROM VEHICLETYPES WHERE VEHT_ID = T1.VEHT_ID) VEHT_DESC
                                            FROM (
                                                SELECT PRST.TP_ID,PRST.PRST_ID, PRST.VEHT_ID                                               
                                                FROM PERSONNELTYPESXVALIDATORFCTS PRST 
                                                JOIN VEHICLETYPES VHT 
                                                    ON PRST.VEHT_ID = VHT.VEHT_ID 
                                                WHERE VHT.VEHT_STATUS ='A'  GROUP BY PRST.TP_ID,PRST.PRST_ID,PRST.VEHT_ID
                                                ) T1
                                            WHERE 1=1
                                            {0}";
        /// <summary>
        /// All three key parts are bound as markers. Because the GROUP BY covers every selected
        /// column, a given key yields at most one row even if several link rows share it.
        /// </summary>
        private const string QUERYSELECTPERSONNELTYPESXVALIDATORFCTS = "SELECT TP_ID,PRST_ID,PRST.VEHT_ID FROM PERSONNELTYPESXVALIDATORFCTS PRST JOIN VEHICLETYPES VHT ON PRST.VEHT_ID = VHT.VEHT_ID WHERE VHT.VEHT_STATUS ='A' AND TP_ID = >>TP_ID AND PRST_ID = >>PRST_ID AND PRST.VEHT_ID = >>VEHT_ID GROUP BY TP_ID,PRST_ID,PRST.VEHT_ID";
        #endregion

        #region Attributes

        private decimal _TP_ID;
        private decimal _PRST_ID;
        private decimal _VEHT_ID;
        private decimal _VF_ID;
        private decimal _ACT_CODE;
        #endregion

        #region Load & Build

        /// <summary>
        /// Binds the three key parts, selects on a fresh database object and hands the row to
        /// ReflectRow.
        /// </summary>
        public PersonnelTypesxValidatorFcts(decimal pTp_id, decimal pPrst_id, decimal pVeht_id)
        {
            SelectCommand coSelect = new SelectCommand(QUERYSELECTPERSONNELTYPESXVALIDATORFCTS);
            coSelect.Fields.Add("TP_ID", pTp_id, CYREVIA.Framework.DataBase.ItemType.Decimal);
            coSelect.Fields.Add("PRST_ID", pPrst_id, CYREVIA.Framework.DataBase.ItemType.Decimal);
            coSelect.Fields.Add("VEHT_ID", pVeht_id, CYREVIA.Framework.DataBase.ItemType.Decimal);
            DataRow drSelect = coSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            base.ReflectRow(drSelect);
        }

        /// <summary>
        /// Instancia um objeto da coleção.
        /// </summary>
        public PersonnelTypesxValidatorFcts(decimal pTp_id, decimal pPrst_id, decimal pVeht_id, decimal pVf_id, decimal pAct_code)
        {
            // Delegates to Build, which keeps VF_ID and ACT_CODE only in fields.
            Build(pTp_id, pPrst_id, pVeht_id, pVf_id, pAct_code);
        }

        /// <summary>
        /// Construtor padrão sem parametros.
        /// </summary>
        public PersonnelTypesxValidatorFcts()
        {

        }

        /// <summary>
        /// Preenche os atributos de uma instancia e a sua linha de dados.
        /// </summary>
        public void Build(decimal pTp_id, decimal pPrst_id, decimal pVeht_id, decimal pVf_id, decimal pAct_code)
        {
            // TP_ID, PRST_ID and VEHT_ID go through their properties, while VF_ID and ACT_CODE are
            // written straight to their fields.
            this.TP_ID = pTp_id;
            this.PRST_ID = pPrst_id;
            this.VEHT_ID = pVeht_id;
            this._VF_ID = pVf_id;
            this._ACT_CODE = pAct_code;
            // Only the three key values are passed, matching the three columns of
            // QUERYSELECTPERSONNELTYPESXVALIDATORFCTS.
            BuildRow(Row, new object[] {
				pTp_id,
				pPrst_id,
				pVeht_id});
        }

        #endregion
        #region Properties

        /// <summary>
        /// Campo Chave do objeto.
        /// </summary>
        public decimal TP_ID
        {
            get
            {
                return this._TP_ID;
            }
            set
            {
                this._TP_ID = value;
            }
        }
        /// <summary>
        /// Each read constructs a new TransportProviders from TP_ID and returns its TP_DESC;
        /// nothing is cached between reads.
        /// </summary>
        public string TP_DESCSHORT
        {
            get
            {
                TransportProviders coTransportP = new TransportProviders(TP_ID);
                return coTransportP.TP_DESC;
            }
        }
        /// <summary>
        /// Each read runs PersonnelTypes' id constructor, which runs one select. Reading this for
        /// every item in a list costs one query per item.
        /// </summary>
        public string PRST_DESC
        {
            get
            {
                PersonnelTypes coPersonnelTypes = new PersonnelTypes(PRST_ID);
                return coPersonnelTypes.PRST_DESC;
            }
        }
        /// <summary>
        /// Campo Chave do objeto.
        /// </summary>
        public decimal PRST_ID
        {
            get
            {
                return this._PRST_ID;
            }
            set
            {
                this._PRST_ID = value;
            }
        }

        /// <summary>
        /// Reads the _VEHT_ID field directly and returns an empty string instead of null when the
        /// loaded vehicle type has no description.
        /// </summary>
        public string VEHT_DESC
        {
            get
            {
                VehicleTypes coVehicleTypes = new VehicleTypes(this._VEHT_ID);

                if (coVehicleTypes.VEHT_DESC != null)
                {
                    return coVehicleTypes.VEHT_DESC;
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Campo Chave do objeto.
        /// </summary>
        public decimal VEHT_ID
        {
            get
            {
                return this._VEHT_ID;
            }
            set
            {
                this._VEHT_ID = value;
            }
        }

        /// <summary>
        /// Set only through Build or this setter; it is not read by the key query or included in
        /// Row.
        /// </summary>
        public decimal VF_ID
        {
            get
            {
                return _VF_ID;
            }
            set
            {
                _VF_ID = value;
            }
        }

        public decimal ACT_CODE
        {
            get
            {
                return _ACT_CODE;
            }
            set
            {
                _ACT_CODE = value;
            }
        }

        #endregion
    }
}
