/*
 * Exposes the connection list read by ConnectionDAL through a static method; the instance
 * constructor keeps no state.
 */
using System;
using System.Collections.Generic;
using Specter.DAL;
using Specter.Entities;

namespace Specter.Core
{
    public class ConnectionManager
    {
        public ConnectionManager()
        {
        }

        [CLSCompliant(false)]
        public static List<Connection> GetConnections()
        {
            return ConnectionDAL.GetConnections();
        }

    }
}
