/*
 * Holds a decimal code that is set only through the two-argument constructor, plus an editable
 * description; the parameterless constructor leaves CODE at 0 and DESC null.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    [Obsolete("Não deve ser utilizada")]
    public class RemunerationFee : CYREVIA.Mercury.Library.Base.Object
    {
        public RemunerationFee(string pDesc, decimal pCode)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }
        public RemunerationFee() { }

        #region internal variables

        private decimal _CODE;
        private string _DESC;

        #endregion

        public decimal CODE
        {
            get
            {
                return _CODE;
            }
        }
        public string DESC
        {
            get
            {
                return _DESC;
            }
            set
            {
                _DESC = value;
            }
        }


    }
}
