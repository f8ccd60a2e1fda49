using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using log4net;
using A;
using B;

namespace LorvaVik.Certificates
{
    /// <summary>
    /// Builds the list of access entries from the base map.
    /// </summary>
    public class EntryListProvider : EntryMapBase
    {
        public List<AccessEntry> GetSortedEntries()
        {
            List<AccessEntry> list = new List<AccessEntry>();
            foreach (KeyValuePair<int, string> item in GetOperatorMap())
            {
                int key = item.Key;
                string value = item.Value;
                // Negative keys are skipped, so they never appear in the list.
                if (key >= 0)
                {
                    list.Add(new AccessEntry(key, value));
                }
            }
            // The order is by the name of each entry, not by the map's own enumeration order.
            return list.OrderBy((entry) => entry.GetName()).ToList();
        }
    }
}
