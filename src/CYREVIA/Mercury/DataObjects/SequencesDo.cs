/*
 * Declares a serializable class with no members besides an empty public constructor.
 */
using System;

namespace CYREVIA.Mercury.DataObjects
{
    [Serializable]
    public class SequencesDo
    {
        public SequencesDo()
        {
        }
    }
}
