/*
 * Looks up three all-users shell folders (start menu, its programs folder and desktop) through
 * shell32 once, when the class is first used, and exposes the cached paths through read-only
 * properties. The static constructor calls SHGetSpecialFolderPath with one shared StringBuilder
 * and copies each result into the matching field. Because of this, the properties never call into
 * native code themselves. A separate helper reports the drive letter of the system folder.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Brividor.VelriTra.FileSystem
{
    public static class CommonFolders
    {
        /// <summary>
        /// Shell folder ids passed as nFolder to SHGetSpecialFolderPath. CSIDL_MYDOCUMENTS and
        /// CSIDL_PERSONAL share the value 5, so either name asks for the same folder.
        /// </summary>
        private const Int32 CSIDL_DESKTOP = 0;
        private const Int32 CSIDL_INTERNET = 1;
        private const Int32 CSIDL_PROGRAMS = 2;
        private const Int32 CSIDL_CONTROLS = 3;
        private const Int32 CSIDL_PRINTERS = 4;
        private const Int32 CSIDL_PERSONAL = 5;//points to %USER%\My_Documents
        private const Int32 CSIDL_FAVORITES = 6;
        private const Int32 CSIDL_STARTUP = 7;
        private const Int32 CSIDL_RECENT = 8;
        private const Int32 CSIDL_SENDTO = 9;
        private const Int32 CSIDL_BITBUCKET = 10;
        private const Int32 CSIDL_STARTMENU = 11;
        private const Int32 CSIDL_MYDOCUMENTS = 5;// logical "My Documents" desktop icon, same as CSIDL_PERSONAL
        private const Int32 CSIDL_MYMUSIC = 13;
        private const Int32 CSIDL_MYVIDEO = 14;
        private const Int32 CSIDL_DESKTOPDIRECTORY = 16;
        private const Int32 CSIDL_DRIVES = 17;
        private const Int32 CSIDL_NETWORK = 18;
        private const Int32 CSIDL_NETHOOD = 19;
        private const Int32 CSIDL_FONTS = 20;
        private const Int32 CSIDL_TEMPLATES = 21;
        private const Int32 CSIDL_COMMON_STARTMENU = 22;// points to %ALLUSERSPROFILE%\Start Menu
        private const Int32 CSIDL_COMMON_PROGRAMS = 23;
        private const Int32 CSIDL_COMMON_STARTUP = 24;
        private const Int32 CSIDL_COMMON_DESKTOPDIRECTORY = 25;
        private const Int32 CSIDL_APPDATA = 26;
        private const Int32 CSIDL_PRINTHOOD = 27;
        private const Int32 CSIDL_LOCAL_APPDATA = 28;
        private const Int32 CSIDL_ALTSTARTUP = 29;
        private const Int32 CSIDL_COMMON_ALTSTARTUP = 30;
        private const Int32 CSIDL_COMMON_FAVORITES = 31;
        private const Int32 CSIDL_INTERNET_CACHE = 32;
        private const Int32 CSIDL_COOKIES = 33;
        private const Int32 CSIDL_HISTORY = 34;
        private const Int32 CSIDL_COMMON_APPDATA = 35;
        private const Int32 CSIDL_WINDOWS = 36;
        private const Int32 CSIDL_SYSTEM = 37;
        private const Int32 CSIDL_PROGRAM_FILES = 38;
        private const Int32 CSIDL_MYPICTURES = 39;
        private const Int32 CSIDL_PROFILE = 40;
        private const Int32 CSIDL_SYSTEMX86 = 41;
        private const Int32 CSIDL_PROGRAM_FILESX86 = 42;
        private const Int32 CSIDL_PROGRAM_FILES_COMMON = 43;
        private const Int32 CSIDL_PROGRAM_FILES_COMMONX86 = 44;
        private const Int32 CSIDL_COMMON_TEMPLATES = 45;
        private const Int32 CSIDL_COMMON_DOCUMENTS = 46;
        private const Int32 CSIDL_COMMON_ADMINTOOLS = 47;
        private const Int32 CSIDL_ADMINTOOLS = 48;
        private const Int32 CSIDL_CONNECTIONS = 49;
        private const Int32 CSIDL_COMMON_MUSIC = 53;
        private const Int32 CSIDL_COMMON_PICTURES = 54;
        private const Int32 CSIDL_COMMON_VIDEO = 55;
        private const Int32 CSIDL_RESOURCES = 56;
        private const Int32 CSIDL_RESOURCES_LOCALIZED = 57;
        private const Int32 CSIDL_COMMON_OEM_LINKS = 58;
        private const Int32 CSIDL_CDBURN_AREA = 59;
        private const Int32 CSIDL_COMPUTERSNEARME = 61;

        /// <summary>
        /// Each flag is a single bit at or above 0x0800, above every folder id here (the largest is
        /// 61), so a flag can be ORed into an id without clashing with it.
        /// </summary>
        private const Int32 CSIDL_FLAG_CREATE = 0x8000;
        private const Int32 CSIDL_FLAG_DONT_VERIFY = 0x4000;
        private const Int32 CSIDL_FLAG_DONT_UNEXPAND = 0x2000;
        private const Int32 CSIDL_FLAG_NO_ALIAS = 0x1000;
        private const Int32 CSIDL_FLAG_PER_USER_INIT = 0x0800;


        /// <summary>
        /// Guid fields named after the same three folders the static constructor resolves; they are
        /// static but not readonly.
        /// </summary>
        private static Guid FOLDERID_CommonStartMenu = new Guid("{A4115719-D62E-491D-AA7C-E74B8BE3B067}");
        private static Guid FOLDERID_CommonPrograms = new Guid("{0139D44E-6AFE-49F2-8690-3DAFCAE6FFB8}");
        private static Guid FOLDERID_PublicDesktop = new Guid("{C4AA340D-F20F-4863-AFEF-F87EF2E6BA25}");

        /// <summary>
        /// Writes the folder path for nFolder into lpszPath. [Out] makes the marshaller copy the
        /// native text back into the StringBuilder, whose capacity must already be large enough.
        /// fCreate asks the shell to create the folder if it is absent.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            [Out] System.Text.StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        /// <summary>
        /// Frees a block allocated by the COM task allocator.
        /// </summary>
        [DllImport("ole32.dll")]
        static extern void CoTaskMemFree(IntPtr pv);

        private static string commonStartMenuForAllUsers;

        public static string CommonStartMenuForAllUsers
        {
            get { return commonStartMenuForAllUsers; }
        }

        private static string commonStartMenuProgramsForAllUsers;

        public static string CommonStartMenuProgramsForAllUsers
        {
            get { return commonStartMenuProgramsForAllUsers; }
        }

        private static string commonDesktopForAllUsers;

        public static string CommonDesktopForAllUsers
        {
            get { return commonDesktopForAllUsers; }
        }

        /// <summary>
        /// Runs once, before the first access to any static member of the class. Passing false as
        /// fCreate only reads the paths and creates no folders.
        /// </summary>
        static CommonFolders()
        {
            // One buffer of 260 characters is reused for all three calls. ToString is taken right
            // after each call, so each field keeps its own string before the next call writes into
            // the buffer.
            var pszPath = new System.Text.StringBuilder(260);

            SHGetSpecialFolderPath(IntPtr.Zero, pszPath, CSIDL_COMMON_STARTMENU, false);
            commonStartMenuForAllUsers = pszPath.ToString();

            SHGetSpecialFolderPath(IntPtr.Zero, pszPath, CSIDL_COMMON_PROGRAMS, false);
            commonStartMenuProgramsForAllUsers = pszPath.ToString();

            SHGetSpecialFolderPath(IntPtr.Zero, pszPath, CSIDL_COMMON_DESKTOPDIRECTORY, false);
            commonDesktopForAllUsers = pszPath.ToString();
        }

        /// <summary>
        /// Returns the first character of the system folder path in upper case, e.g. a path
        /// starting "c:\" gives "C". An empty path would make the [0] index throw.
        /// </summary>
        public static string GetOSDriveLetter()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.System)[0].ToString().ToUpper();
        }
    }

}
