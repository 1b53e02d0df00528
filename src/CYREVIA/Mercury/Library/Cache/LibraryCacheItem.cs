/*
 * Wraps one cached object together with an expiry set to now plus a lifetime in milliseconds.
 * Valid compares the current local time with that expiry, Touch restarts the full lifetime, and
 * Dispose releases the object.
 */
using System;

namespace CYREVIA.Mercury.Library.Cache
{
    public sealed class LibraryCacheItem
    {
        private DateTime gExpires;
        private object gCachedObject = null;
        private int gLifetime = 0;
        private object _Key;

        [Obsolete("Precisamos ver se ainda vamos usar esse cache interno!")]
        public LibraryCacheItem(object pKey, object pCachedObject, int pLifeTimeMs)
        {
            // For example, a lifetime of 5000 created at 10:00:00 stays valid until 10:00:05; a
            // lifetime of zero expires at once.
            gExpires = System.DateTime.Now.AddMilliseconds(pLifeTimeMs);
            gCachedObject = pCachedObject;
            Key = pKey;
            gLifetime = pLifeTimeMs;
        }

        public object Key
        {
            get
            {
                return _Key;
            }
            set
            {
                _Key = value;
            }
        }
        
        public bool Valid
        {
            get
            {
                // Strict less-than, so the item is already invalid at the exact expiry instant.
                return (System.DateTime.Now < gExpires);
            }
        }

        public void Touch()
        {
            gExpires = System.DateTime.Now.AddMilliseconds(gLifetime);
        }

        public void Dispose()
        {
            // A null or non-IDisposable object makes the cast throw, and the empty catch swallows
            // that. The finally block clears the reference either way, so GetObject returns null
            // afterwards.
            try
            {
                ((IDisposable)gCachedObject).Dispose();

            }
            catch
            {
            }
            finally
            {
                gCachedObject = null;
            }
        }

        public object GetObject()
        {
            return gCachedObject;
        } 
    }
}
