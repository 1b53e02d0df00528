/*
 * Attribute with three independent hide flags, for the filter, the update form and the insert
 * form, fixed at construction. The shorter constructors chain to the three-flag constructor, which
 * is the only one that assigns the fields.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class Hidden : Attribute
    {
        /// <summary>
        /// These false initializers are always overwritten, because every constructor ends in the
        /// three-flag one.
        /// </summary>
        private bool _IsHiddenFilter = false;
        private bool _IsHiddenUpdate = false;
        private bool _IsHiddenInsert = false;

        /// <summary>
        /// Hidden everywhere: filter, update and insert.
        /// </summary>
        public Hidden()
            : this(true, true, true)
        {
        }

        /// <summary>
        /// pIsHiddenForms hides the field on both the update and the insert form.
        /// </summary>
        public Hidden(bool pIsHiddenFilter, bool pIsHiddenForms)
            : this(pIsHiddenFilter, pIsHiddenForms, pIsHiddenForms)
        {
        }

        /// <summary>
        /// Example: Hidden(false, true) arrives here as (false, true, true), which hides the field
        /// on both forms but shows it in the filter.
        /// </summary>
        public Hidden(bool pIsHiddenFilter, bool pIsHiddenUpdate, bool pIsHiddenInsert)
        {
            _IsHiddenFilter = pIsHiddenFilter;
            _IsHiddenUpdate = pIsHiddenUpdate;
            _IsHiddenInsert = pIsHiddenInsert;
        }

        public bool IsHiddenFilter
        {
            get
            {
                return _IsHiddenFilter;
            }
        }

        public bool IsHiddenUpdate
        {
            get
            {
                return _IsHiddenUpdate;
            }
        }

        public bool IsHiddenInsert
        {
            get
            {
                return _IsHiddenInsert;
            }
        }
    }
}
