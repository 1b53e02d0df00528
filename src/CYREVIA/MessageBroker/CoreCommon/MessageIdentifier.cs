/*
 * Abstract base, marked obsolete, for classes whose AnalyseMessage inspects a connection's
 * endpoints and header bytes, reporting whether it recognises the message and which Type should
 * handle it; the constructor records the source assembly.
 */
using System;
using System.Net;
using System.Reflection;

namespace CYREVIA.MessageBroker.CoreCommon
{
    [Obsolete("O novo core nao usa mais idenfiers!")]
    public abstract class MessageIdentifier
    {
        public bool OscarFlag { get; set; }
        public Assembly AssemblyLoaded { get; private set; }
        public BaseSupportService SupportService { get; set; }
        public abstract string UniqueIdentifier { get; }

        protected MessageIdentifier(Assembly pAssemblyLoaded)
        {
            this.AssemblyLoaded = pAssemblyLoaded;
        }
        public abstract bool AnalyseMessage(IPAddress pLocalIP, int pLocalPort, IPAddress pRemoteIP, int pRemotePort, byte[] pHeader, out Type pClassType);

    }
}
