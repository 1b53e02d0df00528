/*
 * Keeps objects in a process-wide Hashtable keyed by the caller's keys, each wrapped in a
 * LibraryCacheItem that carries its own expiry time. The first Add starts a 30-second timer, and
 * its Elapsed handler calls Recycle. Recycle disposes and removes every expired item, then forces
 * a garbage collection. GetCachedObject hands back an object only while its item is still valid,
 * and Touch pushes that item's expiry forward again.
 */
using System;
using System.Collections;
using System.Timers;
using System.Windows.Forms;
using System.Diagnostics;

namespace CYREVIA.Mercury.Library.Cache {

    public sealed class LibraryCache 
    {
        /// <summary>
        /// The interval is in milliseconds, so once the timer is started Recycle runs roughly every
        /// 30 seconds.
        /// </summary>
        public static System.Timers.Timer CacheTimer = new System.Timers.Timer(30000);
        public static Hashtable Items = new Hashtable();
        [Obsolete("Precisamos ver se ainda vamos usar esse cache interno!")]
        public static void Add(LibraryCacheItem pItem)
        {
            // Hashtable.Add throws on an existing key, so an item with the same key is removed
            // first; the replaced item is not disposed here.
            if (Items[pItem.Key] != null) Items.Remove(pItem.Key);
            Items.Add(pItem.Key, pItem);

            // Nothing shown disables the timer once it is enabled, so this branch runs only on the
            // first Add and the handler is attached just once.
            if (!CacheTimer.Enabled)
            {
                CacheTimer.Enabled = true;
                CacheTimer.Elapsed += new ElapsedEventHandler(CacheTimer_Elapsed);
            }
        }
        [Obsolete("Precisamos ver se ainda vamos usar esse cache interno!")]
        public static object GetCachedObject(object pKey)
        {
            // The Hashtable indexer returns null for a missing key, so callers get null both for
            // unknown keys and for expired items.
            if (Items[pKey] != null)
            {
                if (((LibraryCacheItem)Items[pKey]).Valid)
                {
                    Debug.WriteLine("Item obtido do cache; " + pKey.ToString());
                    return ((LibraryCacheItem)Items[pKey]).GetObject();
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        [Obsolete("Precisamos ver se ainda vamos usar esse cache interno!")]
        public static void Touch(object pKey)
        {
            if (Items[pKey] != null) ((LibraryCacheItem)Items[pKey]).Touch();
        }

        public static void Recycle()
        {
            ArrayList keys = new ArrayList();

            //Não pode mexer na collection enquanto a enumeration é executada.
            //Entao guarda todas as chaves dos itens vencidos em um array e
            //remove todos os itens aque depois de varrer todos os itens
            lock (Items)
            {
                foreach (object k in Items.Keys)
                {
                    // Each expired item releases its object as soon as it is found, before its key
                    // is removed below.
                    if (!((LibraryCacheItem)Items[k]).Valid)
                    {
                        ((LibraryCacheItem)Items[k]).Dispose();
                        keys.Add(k);
                    }
                }
            }

            foreach (Object oKey in keys) Items.Remove(oKey);

            if (keys.Count != 0) Debug.WriteLine(string.Format("LibraryCache reciclado. {0} Itens destruidos.", keys.Count));

            GC.Collect();
        }

        public static void Clear()
        {
            // Items are dropped without being disposed, and the timer keeps running.
            Items.Clear();
        }

        private static void CacheTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Recycle();
        }
    }

}
