using System;
using System.Web;

namespace CYREVIA.Mercury.DataObjects.Base.Environment
{
    /// <summary>
    /// Default configurations fot Environment, used for all settings dependents in EnvironmetConfiguration
    /// </summary>
    public static class DefaultEnvironmentConfiguration
    {
        /// <summary>
        /// Event log settings 
        /// </summary>
        public static EventLog EventLog = new EventLog();
    }
}
