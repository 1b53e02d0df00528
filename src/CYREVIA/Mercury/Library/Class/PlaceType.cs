using System;
using CYREVIA.Mercury.Library.Interface;
namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// PlaceType
    /// </summary>
    [Serializable()]
    public struct PlaceType : IObject
    {
        /// <summary>
        /// The alias keeps the upper-cased column named LTR_CODE, so readers can bind the combo by
        /// that name.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT UPPER(LTR_CODE) AS LTR_CODE
                                                    FROM LOGRTYPES 
                                                    ORDER BY LTR_CODE";
        private decimal id;
        private string name;

        private string description;
        /// <summary>
        /// Method Called by VB6
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pName"></param>
        /// <param name="pDescription"></param>
        public PlaceType(object pID, string pName, string pDescription)
        {
            // Convert.ToDecimal turns a null pID into 0 and throws on values it cannot convert,
            // such as non-numeric text.
            this.id = Convert.ToDecimal(pID);
            this.name = pName;
            this.description = pDescription;
        }
        /// <summary>
        /// Method Called by VB6
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pName"></param>        
        public PlaceType(object pID, string pName)
        {
            this.id = Convert.ToDecimal(pID);
            this.name = pName;
            // Description is empty here rather than null, unlike default(PlaceType), where Name
            // and Description are null and ID is 0.
            this.description = string.Empty;
        }
        /// <summary>
        /// Property Used to obtain or set the ID
        /// </summary>
        public decimal ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        /// <summary>
        /// Property Used to obtain or set the Name
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// Property Used to obtain or set the Description
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

    }
}
