/*
 * Switches message logging on or off from a system parameter. The constructor sets the static
 * Enabled and LogLevel fields, so the most recent construction decides for every instance. Log
 * acts only when logging is enabled and the level is exactly 10.
 */
using System;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Base
{
    public class LogByParameter
    {
        static bool gIsEnabled;
        static decimal gLogLevel;

        public static bool Enabled
        {
            get { return gIsEnabled; }
            set { gIsEnabled = value; }
        }

        public static decimal LogLevel
        {
            get { return gLogLevel; }
            set { gLogLevel = value; }
        }

        public LogByParameter(string pSYSTEMPARAMETERVALUE)
        {
            string lValue = CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue(pSYSTEMPARAMETERVALUE,"VTWEB");
                       
            // An empty value or "0" disables logging; any other value must parse as a decimal, or
            // decimal.Parse throws a FormatException from the constructor.
            if (!String.IsNullOrEmpty(lValue) && lValue != "0")
            {
                Enabled = true;
                LogLevel = decimal.Parse(CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue(pSYSTEMPARAMETERVALUE, "VTWEB"));
            }
            
            else
                Enabled = false;
        } 

        public void Log(string pLog, Guid pGuid)
        {
            if (Enabled)
            {
                try
                {
                    // Only level 10 acts: the message, prefixed with the GUID in brackets, goes to
                    // a new CYREVIAException, which is created but not thrown.
                    if (LogLevel == 10)
                        new CYREVIAException("[" + pGuid.ToString() + "] " + pLog);
                }
                catch (Exception exc)
                {
                    CYREVIAException exclog = new CYREVIAException("LogByParameter - Erro ao tentar inserir log", exc);
                }
            }
        }
    }
}
