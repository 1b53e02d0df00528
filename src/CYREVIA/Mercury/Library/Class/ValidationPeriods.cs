/*
 * Represents one record of the VALIDATIONPERIODS table: an id, a description and four decimal
 * quantities for years, months, days and weeks. An object gets its values in one of two ways. The
 * id constructor runs a single-row SELECT and passes the result to ReflectRow. The data
 * constructor, or a direct Build call, sets each property and then writes the same values into Row
 * through BuildRow. The default constructor leaves every field at its default, so Build must run
 * before the properties carry meaningful values.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Summary description for ValidationPeriods.
    /// </summary>
    [Serializable]
    public sealed class ValidationPeriods : Base.Object
    {
        //VP_ID,VP_DESC,VP_YEARQTY,VP_MONTHQTY,VP_DAYQTY,VP_WEEKQTY 
        private const string QUERYVALIDATIONPERIODS =
            "SELECT VP_ID,VP_DESC,VP_YEARQTY,VP_MONTHQTY,VP_DAYQTY,VP_WEEKQTY FROM VALIDATIONPERIODS " +
            "WHERE VP_ID = >>VP_ID"; 

        /// <summary>
        /// Each field backs the property of the same name without the leading underscore, and is
        /// read and written only through that property's plain getter and setter.
        /// </summary>
        private decimal _VP_ID;
        private string _VP_DESC;
        private decimal _VP_YEARQTY;
        private decimal _VP_MONTHQTY;
        private decimal _VP_DAYQTY;
        private decimal _VP_WEEKQTY;

        #region PROPERTIES
        /// <summary>
        /// Propiedade VP_ID.
        /// </summary>
        public decimal VP_ID
        {
            get
            {
                return this._VP_ID;
            }
            set
            {
                this._VP_ID = value;
            }
        }

        /// <summary>
        /// Propiedade VP_DESC.
        /// </summary>
        public string VP_DESC
        {
            get
            {
                return this._VP_DESC;
            }
            set
            {
                this._VP_DESC = value;
            }
        }

        /// <summary>
        /// Propiedade VP_YEARQTY.
        /// </summary>
        public decimal VP_YEARQTY
        {
            get
            {
                return this._VP_YEARQTY;
            }
            set
            {
                this._VP_YEARQTY = value;
            }
        }

        /// <summary>
        /// Propiedade VP_MONTHQTY.
        /// </summary>
        public decimal VP_MONTHQTY
        {
            get
            {
                return this._VP_MONTHQTY;
            }
            set
            {
                this._VP_MONTHQTY = value;
            }
        }

        /// <summary>
        /// Propiedade VP_DAYQTY.
        /// </summary>
        public decimal VP_DAYQTY
        {
            get
            {
                return this._VP_DAYQTY;
            }
            set
            {
                this._VP_DAYQTY = value;
            }
        }

        /// <summary>
        /// Propiedade VP_WEEKQTY.
        /// </summary>
        public decimal VP_WEEKQTY
        {
            get
            {
                return this._VP_WEEKQTY;
            }
            set
            {
                this._VP_WEEKQTY = value;
            }
        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
		/// Construtor Data Overload
		/// </summary>
        public ValidationPeriods(decimal pVp_id, string pVp_desc, decimal pVp_yearqty, decimal pVp_monthqty, decimal pVp_dayqty, decimal pVp_weekqty)
        {
            // Delegates to Build, so an object made from explicit values has its properties and
            // its Row columns filled in one step.
            this.Build(pVp_id, pVp_desc, pVp_yearqty, pVp_monthqty, pVp_dayqty, pVp_weekqty);
        }

        /// <summary>
        /// Construtor default.
        /// </summary>
        public ValidationPeriods()
        {
        }

        /// <summary>
        /// Construtor Select Overload
        /// </summary>
        public ValidationPeriods(decimal pVp_id)
        {
            SelectCommand             lCommand;
            DataRow                   lrow;

            // Seleciona os ValidationPeriodss
            lCommand = new SelectCommand(QUERYVALIDATIONPERIODS);
            // The id is bound as a decimal to the >>VP_ID placeholder, so the SELECT filters on
            // that single id.
            lCommand.Fields.Add("VP_ID",pVp_id,ItemType.Decimal);
            // Asks DataBase.Instance for a new database handle and expects the query to return a
            // single row.
            lrow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            // Only ReflectRow receives the loaded row. This constructor does not assign Row,
            // whereas Build writes into Row through BuildRow.
            this.ReflectRow(lrow);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Sets the properties through their setters, then mirrors the same values into Row through
        /// BuildRow, so property values and row columns stay in step.
        /// </summary>
        public void Build(decimal pVp_id, string pVp_desc, decimal pVp_yearqty, decimal pVp_monthqty, decimal pVp_dayqty, decimal pVp_weekqty)
        {
            this.VP_ID = pVp_id;
            this.VP_DESC = pVp_desc;
            this.VP_YEARQTY = pVp_yearqty;
            this.VP_MONTHQTY = pVp_monthqty;
            this.VP_DAYQTY = pVp_dayqty;
            this.VP_WEEKQTY = pVp_weekqty;
            // Passes the values in the same order as the columns listed in QUERYVALIDATIONPERIODS,
            // starting with the id and the description and then the year, month, day and week
            // quantities.
            this.BuildRow(this.Row, pVp_id, pVp_desc, pVp_yearqty, pVp_monthqty, pVp_dayqty, pVp_weekqty);
        }
        #endregion
    }
}
