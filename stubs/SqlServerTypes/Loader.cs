// Stand-in for SqlServerTypes.Utilities, the loader file (Loader.cs) that the Microsoft.SqlServer.Types
// package added to projects. The real one loads the native msvcr120.dll and SqlServerSpatial140.dll
// from the x86/x64 folder under the given root with LoadLibrary, for the report viewer's spatial types.
// Here the report viewer is itself a stand-in that needs no native code, so there is nothing to load:
// it only checks, like the real one, that the folder it was given exists.
using System;
using System.IO;

namespace SqlServerTypes
{
    public class Utilities
    {
        /// <summary>
        /// Loads the native SQL Server types assemblies from rootApplicationPath (nothing is native
        /// here); throws DirectoryNotFoundException when the folder does not exist.
        /// </summary>
        public static void LoadNativeAssemblies(string rootApplicationPath)
        {
            if (!Directory.Exists(rootApplicationPath))
                throw new DirectoryNotFoundException(rootApplicationPath);
        }
    }
}
