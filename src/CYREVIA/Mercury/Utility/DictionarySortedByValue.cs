using System.Collections;
using System.Collections.Generic;

namespace CYREVIA.Mercury.Utility
{
    /// <summary>
    /// Adds a view of the dictionary's keys ordered by value, highest first, rebuilt on every
    /// enumeration.
    /// </summary>
    public class DictionarySortedByValue<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public IEnumerable<TKey> SortByValue
        {
            get
            {
                var valueList = new ArrayList(Count);
                var keyList = new ArrayList(Count);

                var itemsAdded = false;

                foreach (var key in Keys)
                {
                    // Insertion sort: each key goes before the first stored value it exceeds, so
                    // equal values keep their order from Keys; values 3, 5, 3 give 5, 3, 3 with
                    // the first 3 ahead.
                    for (var i = 0; i < valueList.Count; i++)
                    {
                        if (Comparer<TValue>.Default.Compare(this[key], (TValue)valueList[i]) > 0)
                        {
                            valueList.Insert(i, this[key]);
                            keyList.Insert(i, key);
                            itemsAdded = true;
                            break;
                        }
                    }
                    // No smaller value was found, or the list was empty, so the key goes last.
                    if (!itemsAdded)
                    {
                        valueList.Add(this[key]);
                        keyList.Add(key);
                    }
                    itemsAdded = false;
                }

                foreach (var key in keyList)
                    yield return (TKey)key;
            }
        }
    }
}
