/*
 * Attribute with one flag, IsHiddenDataGrid. It is true when the attribute is applied without
 * arguments and otherwise takes the value passed, so [HiddenDataGrid(false)] records an explicit
 * false.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class HiddenDataGrid : Attribute
    {
        private bool _IsHiddenDataGrid;

        public HiddenDataGrid()
        {
            _IsHiddenDataGrid = true;
        }

        public HiddenDataGrid(bool pIsHiddenDataGrid)
        {
            _IsHiddenDataGrid = pIsHiddenDataGrid;
        }

        public bool IsHiddenDataGrid
        {
            get
            {
                return _IsHiddenDataGrid;
            }
        }
    }
}
