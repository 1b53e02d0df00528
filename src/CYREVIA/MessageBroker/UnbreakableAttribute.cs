using System;

namespace CYREVIA.MessageBroker
{
    /// <summary>
    /// Marks a member or delegate as settled code that must not be changed; the optional text
    /// records who settled it and when ("jdoe@08/07/2010"). It carries no behaviour.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
    public sealed class UnbreakableAttribute : Attribute
    {
        public UnbreakableAttribute()
        {
        }

        public UnbreakableAttribute(string pSignature)
        {
        }
    }
}
