// Stand-in for Microsoft.SqlServer.Management.Smo.Server (SMO): only the connection context that
// 002 and 008 use to run scripts; the work is done by the ServerConnection stand-in.
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        private readonly ServerConnection connectionContext;

        public Server()
        {
            connectionContext = new ServerConnection();
        }

        public Server(ServerConnection serverConnection)
        {
            connectionContext = serverConnection;
        }

        public ServerConnection ConnectionContext
        {
            get { return connectionContext; }
        }
    }
}
