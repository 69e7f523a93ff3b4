/* Stand-in for the few Windows DLL functions (shell32, user32) that the suite calls through
 * P/Invoke. Mono maps the Windows DLL names onto this library with dllmap entries in each
 * assembly's .dll.config. Built with gcc by Brividor.VelriTra.csproj. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define CSIDL_COMMON_STARTMENU 22
#define CSIDL_COMMON_PROGRAMS 23
#define CSIDL_COMMON_DESKTOPDIRECTORY 25

static void make_dirs(char *path)
{
    for (char *p = path + 1; *p; p++) {
        if (*p == '/') { *p = 0; mkdir(path, 0777); *p = '/'; }
    }
    mkdir(path, 0777);
}

/* shell32 SHGetSpecialFolderPath: the all-users folders live under $ALLUSERSPROFILE
 * (default /usr/local/share/AllUsers) and exist, as they do on an installed Windows. */
int SHGetSpecialFolderPath(void *hwndOwner, char *lpszPath, int nFolder, int fCreate)
{
    const char *base = getenv("ALLUSERSPROFILE");
    const char *sub;
    char path[260];
    if (base == NULL || *base == 0) base = "/usr/local/share/AllUsers";
    switch (nFolder) {
    case CSIDL_COMMON_STARTMENU: sub = "Start Menu"; break;
    case CSIDL_COMMON_PROGRAMS: sub = "Start Menu/Programs"; break;
    case CSIDL_COMMON_DESKTOPDIRECTORY: sub = "Desktop"; break;
    default: return 0;
    }
    if (snprintf(path, sizeof path, "%s/%s", base, sub) >= (int)sizeof path) return 0;
    make_dirs(path);
    strcpy(lpszPath, path);
    return 1;
}

/* user32 GetKeyState: there is no Windows keyboard state here, so no key is ever down. */
unsigned short GetKeyState(short nVirtKey)
{
    return 0;
}
