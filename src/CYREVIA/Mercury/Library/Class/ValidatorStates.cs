using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// One row of VALIDATORSTATES read by its id (VS_ID and VS_SHORTDESC); an id with no row leaves VS_ID at 0
    /// and VS_SHORTDESC null.
    /// </summary>
    [Serializable]
    public sealed class ValidatorStates : CYREVIA.Mercury.Library.Base.Object
    {
        private const string QUERYCONSTRUCTOR = "SELECT VS_ID, VS_SHORTDESC FROM VALIDATORSTATES WHERE VS_ID = >>VS_ID";

        private decimal _VS_ID;
        private string _VS_SHORTDESC;

        public ValidatorStates(decimal pVS_ID)
        {
            SelectCommand lSelectCommand = new SelectCommand(QUERYCONSTRUCTOR);
            lSelectCommand.Fields.Add("VS_ID", pVS_ID);
            DataRow lRow = lSelectCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            if (lRow != null)
            {
                _VS_ID = Convert.ToDecimal(lRow["VS_ID"]);
                _VS_SHORTDESC = lRow["VS_SHORTDESC"] == DBNull.Value ? null : lRow["VS_SHORTDESC"].ToString();
            }
        }

        public decimal VS_ID
        {
            get { return _VS_ID; }
        }

        public string VS_SHORTDESC
        {
            get { return _VS_SHORTDESC; }
        }
    }
}
