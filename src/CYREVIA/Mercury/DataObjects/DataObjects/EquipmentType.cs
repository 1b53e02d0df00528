using System.ComponentModel;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Plain record with no validation: every setter stores whatever it is given, null included.
    /// </summary>
    public class EquipmentType
    {
        /// <summary>
        /// Until set, the id reads 0 and both texts read null.
        /// </summary>
        private decimal _id;
        private string _description;
        private string _informationText;

        /// <summary>
        /// Gets or sets the information text.
        /// </summary>
        /// <value>The information text.</value>
        public string InformationText
        {
            get { return _informationText; }
            set { _informationText = value; }
        }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public decimal Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
