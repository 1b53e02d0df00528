/*
 * Attribute with separate read-only flags for the update form and the insert form, fixed at
 * construction.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class ReadOnly : Attribute
    {
        /// <summary>
        /// Every constructor assigns both flags, so these false defaults never survive
        /// construction.
        /// </summary>
        private bool _IsReadOnlyUpdate = false;
        private bool _IsReadOnlyInsert = false;

        /// <summary>
        /// With no arguments, both forms are read-only, which is the same result as ReadOnly(true).
        /// </summary>
        public ReadOnly()
        {
            _IsReadOnlyUpdate = true;
            _IsReadOnlyInsert = true;
        }

        /// <summary>
        /// Read-only (or not) on both the update and the insert form.
        /// </summary>
        public ReadOnly(bool pIsReadOnly)
            : this(pIsReadOnly, pIsReadOnly)
        {
        }

        /// <summary>
        /// Example: ReadOnly(true, false) makes the field read-only when updating but leaves it
        /// editable when inserting.
        /// </summary>
        public ReadOnly(bool pIsReadOnlyUpdate, bool pIsReadOnlyInsert)
        {
            _IsReadOnlyUpdate = pIsReadOnlyUpdate;
            _IsReadOnlyInsert = pIsReadOnlyInsert;
        }

        public bool IsReadOnlyUpdate
        {
            get
            {
                return _IsReadOnlyUpdate;
            }
        }

        public bool IsReadOnlyInsert
        {
            get
            {
                return _IsReadOnlyInsert;
            }
        }
    }

}
