// Stand-in for the connection to the Net2 server, part of the stand-in for the maker's base
// library (Net2MgrBase.Controller). The server is a text file, one entry a line:
//   operator;id;name;password;level
//   role;id;name
// Other lines are passed over.
using System;
using System.Collections.Generic;
using System.IO;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The connection to the Net2 server. A successful Connect keeps the server's operators and
    /// roles.
    /// </summary>
    public class Net2Device
    {
        /// <summary>
        /// The operators (id to name) of the last successful connection.
        /// </summary>
        protected Dictionary<int, string> Operators { get; private set; } = new Dictionary<int, string>();

        /// <summary>
        /// The roles (id to name) of the last successful connection.
        /// </summary>
        protected Dictionary<int, string> Roles { get; private set; } = new Dictionary<int, string>();

        /// <summary>
        /// Logs the operator on to the server that the file names and returns the operator's level
        /// as a boxed int. Throws when the operator is unknown or the password is wrong.
        /// </summary>
        public object Connect(string server, int operatorId, string password)
        {
            Dictionary<int, string> operators = new Dictionary<int, string>();
            Dictionary<int, string> roles = new Dictionary<int, string>();
            string[] found = null;
            foreach (string line in File.ReadAllLines(server))
            {
                string[] fields = line.Split(';');
                if (fields[0] == "operator" && fields.Length == 5)
                {
                    int id = int.Parse(fields[1]);
                    operators[id] = fields[2];
                    if (id == operatorId)
                    {
                        found = fields;
                    }
                }
                else if (fields[0] == "role" && fields.Length == 3)
                {
                    roles[int.Parse(fields[1])] = fields[2];
                }
            }
            if (found == null)
            {
                throw new Exception(string.Format("Operator {0} is not known to the Net2 server.", operatorId));
            }
            if (found[3] != password)
            {
                throw new Exception(string.Format("Wrong password for operator {0}.", operatorId));
            }
            Operators = operators;
            Roles = roles;
            return int.Parse(found[4]);
        }
    }
}
