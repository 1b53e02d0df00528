/*
 * Enumerations for sort direction, add or remove actions, comparison operators, role owner kinds
 * and upload kinds.
 */
namespace CYREVIA.Mercury.Library.Collections
{
    using System;

    [Flags]
    public enum Direction
    {
        /// <summary>
        /// Multiplying a comparison result by (int)Direction keeps it for Ascending and negates it
        /// for Descending.
        /// </summary>
        Ascending = 1,
        Descending = -1
    }

    public enum ExecuteType
    {
        /// <summary>
        /// Implicit values start at 0, so Add is the default.
        /// </summary>
        Add,
        Remove,
        None
    }

    public enum Operator
    {
        Equal,
        GreaterThan,
        GreaterThanEqual,
        LessThan,
        LessThanEqual,
        NotEqual
    }

    public enum RolesCollectionType
    {
        USER = 1,
        GROUP = 2
    }

    public enum UploadType
    {
        Users = 85,
        Orders = 79,
        Orders_2 = 80
    }
}
