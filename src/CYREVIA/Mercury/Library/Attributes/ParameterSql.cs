/*
 * Attribute with one flag, IsSQL. It is true when the attribute is applied without arguments and
 * otherwise holds the value passed to the constructor.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class ParameterSql : Attribute
    {
        private bool _IsSQL = false;
        public ParameterSql()
        {
            _IsSQL = true;
        }
        public ParameterSql(bool pIsSql)
        {
            _IsSQL = pIsSql;
        }


        public bool IsSQL
        {
            get
            {
                return _IsSQL;
            }
        }
    }
}
