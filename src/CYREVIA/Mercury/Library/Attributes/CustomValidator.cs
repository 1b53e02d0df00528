/*
 * Attribute that stores one string naming a validator function; it is set only through the
 * constructor and read back unchanged through ValidatorFunction.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class CustomValidator : Attribute
    {
        private string _ValidatorFunction = string.Empty;

        public CustomValidator(string pValidatorFunction)
        {
            _ValidatorFunction = pValidatorFunction;
        }

        public string ValidatorFunction {
            get
            {
                return _ValidatorFunction;
            }
        }
    }
}
