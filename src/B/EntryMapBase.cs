using System.Collections.Generic;
using System.Linq;
using A;
using Net2MgrBase.Controller;

namespace B
{
    /// <summary>
    /// The operators and roles that the Net2 connection read.
    /// </summary>
    public class EntryMapBase : Net2Device
    {
        /// <summary>
        /// The operators by id, as the Net2 server gave them.
        /// </summary>
        public Dictionary<int, string> GetOperatorMap()
        {
            return Operators;
        }

        public List<AccessEntry> GetRoleList()
        {
            return Roles.Select((role) => new AccessEntry(role.Key, role.Value)).ToList();
        }
    }
}
