using System;
using System.Collections.Generic;
using System.Data;
using Specter.Entities;
using SpecterDBTableAdapters;

namespace Specter.DAL
{
    /// <summary>
    /// DAL Interface for the connection types
    /// </summary>
    [CLSCompliant(false)]
    public class ConnectionDAL
    {
        /// <summary>
        /// Gets the connection types, by ID
        /// </summary>
        public static List<Connection> GetConnections()
        {
            List<Connection> connections = new List<Connection>();
            foreach (DataRow row in new TAConnectionTableAdapter().GetConnectionData().Rows)
            {
                connections.Add(new Connection(Convert.ToInt32(row["ID"]), row["Type"] as string));
            }
            return connections;
        }
    }
}
