using System;
using System.Data.SqlClient;

namespace Brividor.VelriTra.Sql
{
    /// <summary>
    /// Some methods to easily get and set properties from 
    /// the database or tables.
    /// </summary>
    public static class PropertiesHelper
    {
        /// <summary>
        /// Returns the value of the property stored in the database,
        /// or null if nothing is found.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static object GetDatabaseProperty(string propertyName, SqlConnection connection)
        {
            // Set only when this method opened the connection, so a connection the caller opened
            // is left open.
            bool mustClose = false;
            // With all levels null, this lists properties on the database itself.
            SqlCommand comm = new SqlCommand("SELECT value FROM ::fn_listextendedproperty(null, null, null, null, null, null, null) WHERE Name = @name", connection);
            comm.Parameters.AddWithValue("@name", propertyName);
            try
            {
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                    mustClose = true;
                }
                return comm.ExecuteScalar();
            }
            catch
            {
                // Any error, such as a failed connection or missing permission, looks the same as
                // a missing property.
                return null;
            }
            finally
            {
                if (mustClose)
                    connection.Close();
            }
        }

        /// <summary>
        /// Sets the database property in the database, using the
        /// passed parameters.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool SetDatabaseProperty(string propertyName, object propertyValue, SqlConnection connection)
        {
            SqlCommand comm;
            bool mustClose = false;
            // Chooses add or update based on whether the property already exists. A lookup error
            // also returns null, which leads to an add.
            if (GetDatabaseProperty(propertyName, connection) == null)
            {
                comm = new SqlCommand("EXEC sp_addextendedproperty @name = @name, @value = @value", connection);
            }
            else
            {
                comm = new SqlCommand("EXEC sp_updateextendedproperty @name = @name, @value = @value", connection);
            }
            comm.Parameters.AddWithValue("@name", propertyName);
            // Calls ToString on the value, so a null value throws before the try block.
            comm.Parameters.AddWithValue("@value", propertyValue.ToString());
            try
            {

                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                    mustClose = true;
                }
                int result = comm.ExecuteNonQuery();
                // A count of 0 is treated as a failure and reported as false.
                if (result == 0)
                {
                    throw new Exception("Parameter not Set ! (0 affected Rows)");
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (mustClose)
                    connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns the version of the database, saved in internal properties, or
        /// null if nothing is found or the string is wrongly formatted.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static Version GetDatabaseVersion(SqlConnection connection)
        {
            try
            {
                // A missing or non-string value throws a cast exception. A malformed string throws
                // in the Version constructor. Both lead to null.
                string stringVersion = (string)GetDatabaseProperty("Version", connection);
                return new Version(stringVersion);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Saves the database version as a internal property.
        /// </summary>
        /// <param name="newVersion"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool SetDatabaseVersion(Version newVersion, SqlConnection connection)
        {
            // Saves the components the version has, so GetDatabaseVersion reads back an equal one.
            return SetDatabaseProperty("Version", newVersion.ToString(), connection);
        }

        /// <summary>
        /// Returns the property saved into the specific table, or null
        /// if nothing is found.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="table"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static object GetTableProperty(string propertyName, string table, SqlConnection connection)
        {
            bool mustClose = false;
            // Only tables in the dbo schema are found.
            SqlCommand comm = new SqlCommand("SELECT value FROM ::fn_listextendedproperty(null, 'schema', 'dbo', 'table', @table, null, null) WHERE Name = @name", connection);
            comm.Parameters.AddWithValue("@table", table);
            comm.Parameters.AddWithValue("@name", propertyName);
            try
            {
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                    mustClose = true;
                }
                return comm.ExecuteScalar();
            }
            catch
            {
                return null;
            }
            finally
            {
                if (mustClose)
                    connection.Close();
            }
        }

        /// <summary>
        /// Saves the passed value as a extended property of the given table.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        /// <param name="table"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool SetTableProperty(string propertyName, object propertyValue, string table, SqlConnection connection)
        {
            SqlCommand comm;
            bool mustClose = false;
            // Same add-or-update choice as SetDatabaseProperty, limited to dbo.table.
            if (GetTableProperty(propertyName, table, connection) == null)
            {
                comm = new SqlCommand("EXEC sp_addextendedproperty @name=@name, @value=@value, @level0type='Schema', @level0name='dbo', @level1type='Table', @level1name=@table", connection);
            }
            else
            {
                comm = new SqlCommand("EXEC sp_updateextendedproperty @name=@name, @value=@value, @level0type='Schema', @level0name='dbo', @level1type='Table', @level1name=@table", connection);
            }
            comm.Parameters.AddWithValue("@name", propertyName);
            comm.Parameters.AddWithValue("@value", propertyValue.ToString());
            comm.Parameters.AddWithValue("@table", table);
            try
            {
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                    mustClose = true;
                }
                int result = comm.ExecuteNonQuery();
                if (result == 0)
                {
                    throw new Exception("Parameter not Set ! (0 affected Rows)");
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (mustClose)
                    connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns the extended property of a column, or null if nothing is found.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="table"></param>
        /// <param name="column"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static object GetColumnProperty(string propertyName, string table, string column, SqlConnection connection)
        {
            bool mustClose = false;
            // The property is looked up on a column of a dbo table.
            SqlCommand comm = new SqlCommand("SELECT value FROM ::fn_listextendedproperty(null, 'schema', 'dbo', 'table', @table, 'column', @column) WHERE Name = @name", connection);
            comm.Parameters.AddWithValue("@table", table);
            comm.Parameters.AddWithValue("@name", propertyName);
            comm.Parameters.AddWithValue("@column", column);
            try
            {
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                    mustClose = true;
                }
                return comm.ExecuteScalar();
            }
            catch
            {
                return null;
            }
            finally
            {
                if (mustClose)
                    connection.Close();
            }
        }

        /// <summary>
        /// Saves a custom extended property on a table column.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        /// <param name="table"></param>
        /// <param name="column"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool SetColumnProperty(string propertyName, object propertyValue, string table, string column, SqlConnection connection)
        {
            SqlCommand comm;
            bool mustClose = false;
            // Same add-or-update choice, at column level.
            if (GetColumnProperty(propertyName, table, column, connection) == null)
            {
                comm = new SqlCommand(@"EXEC sp_addextendedproperty @name=@name, @value=@value, @level0type='Schema', 
                    @level0name='dbo', @level1type='Table', @level1name=@table, @level2type = N'COLUMN', @level2name = @column;", connection);
            }
            else
            {
                comm = new SqlCommand(@"EXEC sp_updateextendedproperty @name=@name, @value=@value, @level0type='Schema', 
                    @level0name='dbo', @level1type='Table', @level1name=@table, @level2type = N'COLUMN', @level2name = @column;", connection);
            }
            comm.Parameters.AddWithValue("@name", propertyName);
            comm.Parameters.AddWithValue("@value", propertyValue.ToString());
            comm.Parameters.AddWithValue("@table", table);
            comm.Parameters.AddWithValue("@column", column);
            try
            {
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                    mustClose = true;
                }
                int result = comm.ExecuteNonQuery();
                if (result == 0)
                {
                    throw new Exception("Parameter not Set ! (0 affected Rows)");
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (mustClose)
                    connection.Close();
            }
            return true;
        }
    }
}
