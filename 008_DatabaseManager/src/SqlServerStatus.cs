/*
 * Declares four status values: unknown, ok, not found, and found with an incorrect password.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace DatabaseManager
{
    internal enum SqlServerStatus
    {
        /// <summary>
        /// Unknown is zero, so it is the default of an unset value.
        /// </summary>
        Unknown,
        Ok,
        NotFound,
        FoundAndIncorrectPassword,
    }
}
