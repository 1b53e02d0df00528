using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// One row of VALIDATORFUNCTIONS read by its id (VF_ID and VF_DESC); an id with no row leaves VF_ID at 0
    /// and VF_DESC null.
    /// </summary>
    [Serializable]
    public sealed class ValidatorFunctions : CYREVIA.Mercury.Library.Base.Object
    {
        private const string QUERYCONSTRUCTOR = "SELECT VF_ID, VF_DESC FROM VALIDATORFUNCTIONS WHERE VF_ID = >>VF_ID";

        private decimal _VF_ID;
        private string _VF_DESC;

        public ValidatorFunctions(decimal pVF_ID)
        {
            SelectCommand lSelectCommand = new SelectCommand(QUERYCONSTRUCTOR);
            lSelectCommand.Fields.Add("VF_ID", pVF_ID);
            DataRow lRow = lSelectCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            if (lRow != null)
            {
                _VF_ID = Convert.ToDecimal(lRow["VF_ID"]);
                _VF_DESC = lRow["VF_DESC"] == DBNull.Value ? null : lRow["VF_DESC"].ToString();
            }
        }

        public decimal VF_ID
        {
            get { return _VF_ID; }
        }

        public string VF_DESC
        {
            get { return _VF_DESC; }
        }
    }
}
