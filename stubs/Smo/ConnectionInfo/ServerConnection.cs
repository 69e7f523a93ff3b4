// Stand-in for Microsoft.SqlServer.Management.Common.ServerConnection (SMO's ConnectionInfo assembly).
// The served SMO packages work only with Microsoft.Data.SqlClient, while this suite hands SMO a
// System.Data.SqlClient connection and runs under Mono. This keeps what the suite calls: a script is
// split on GO lines and each batch goes through System.Data.SqlClient on the given connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private SqlConnection connection;
        private string connectionString;

        public ServerConnection()
        {
            StatementTimeout = 600;
        }

        public ServerConnection(SqlConnection sqlConnection) : this()
        {
            connection = sqlConnection;
            connectionString = sqlConnection.ConnectionString;
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                if (connection != null && connection.State == ConnectionState.Open)
                    connection.Close();
                connection = null;
            }
        }

        /// <summary>Seconds each batch may run (SMO's default is 600).</summary>
        public int StatementTimeout { get; set; }

        public SqlConnection SqlConnectionObject
        {
            get
            {
                if (connection == null)
                    connection = new SqlConnection(connectionString);
                return connection;
            }
        }

        public bool IsOpen
        {
            get { return connection != null && connection.State == ConnectionState.Open; }
        }

        public void Connect()
        {
            if (!IsOpen)
            {
                try
                {
                    SqlConnectionObject.Open();
                }
                catch (Exception ex)
                {
                    throw new ConnectionFailureException("Failed to connect to server.", ex);
                }
            }
        }

        public void Disconnect()
        {
            if (connection != null && connection.State != ConnectionState.Closed)
                connection.Close();
        }

        /// <summary>Runs every batch of the script; returns the rows affected, added over the batches.</summary>
        public int ExecuteNonQuery(string sqlCommand)
        {
            int total = 0;
            foreach (string batch in SplitBatches(sqlCommand))
            {
                using (SqlCommand command = CreateCommand(batch))
                {
                    int rows = Run(command, batch, c => c.ExecuteNonQuery());
                    if (rows > 0)
                        total += rows;
                }
            }
            return total;
        }

        /// <summary>Runs every batch of the script; returns the first column of the first row of the last batch that gave one.</summary>
        public object ExecuteScalar(string sqlCommand)
        {
            object result = null;
            foreach (string batch in SplitBatches(sqlCommand))
            {
                using (SqlCommand command = CreateCommand(batch))
                {
                    object value = Run(command, batch, c => c.ExecuteScalar());
                    if (value != null)
                        result = value;
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a script on lines that hold only GO (any case, optional count: "GO 3" repeats the
        /// batch). Empty batches are dropped.
        /// </summary>
        public static List<string> SplitBatches(string script)
        {
            List<string> batches = new List<string>();
            if (script == null)
                return batches;
            StringBuilder current = new StringBuilder();
            Regex goLine = new Regex(@"^\s*GO(?:\s+(\d+))?\s*(?:--.*)?$", RegexOptions.IgnoreCase);
            foreach (string line in script.Replace("\r\n", "\n").Split('\n'))
            {
                Match m = goLine.Match(line);
                if (m.Success)
                {
                    int count = m.Groups[1].Success ? Int32.Parse(m.Groups[1].Value) : 1;
                    string text = current.ToString();
                    if (text.Trim().Length > 0)
                        for (int i = 0; i < count; i++)
                            batches.Add(text);
                    current.Length = 0;
                }
                else
                {
                    current.Append(line).Append("\r\n");
                }
            }
            if (current.ToString().Trim().Length > 0)
                batches.Add(current.ToString());
            return batches;
        }

        private SqlCommand CreateCommand(string batch)
        {
            Connect();
            SqlCommand command = new SqlCommand(batch, connection);
            command.CommandType = CommandType.Text;
            command.CommandTimeout = StatementTimeout;
            return command;
        }

        private static T Run<T>(SqlCommand command, string batch, Func<SqlCommand, T> action)
        {
            try
            {
                return action(command);
            }
            catch (SqlException ex)
            {
                throw new ExecutionFailureException("An exception occurred while executing a Transact-SQL statement or batch.", ex);
            }
        }
    }

    public class ExecutionFailureException : Exception
    {
        public ExecutionFailureException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ConnectionFailureException : Exception
    {
        public ConnectionFailureException(string message, Exception innerException) : base(message, innerException) { }
    }
}
