/*
 * Wraps any exception under a fixed Portuguese "unidentified error" message.
 */
using System;

namespace CYREVIA.Mercury.Exceptions
{

    public class UnknownException : WebManagerException
    {
        public UnknownException(Exception inner) : base("Erro não identificado!", inner) { }
    }
}
