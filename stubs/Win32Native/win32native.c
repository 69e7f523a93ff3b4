/* Stand-in for the few Windows DLL functions (shell32, user32) that the suite calls through
 * P/Invoke. Mono maps the Windows DLL names onto this library with dllmap entries in each
 * assembly's .dll.config. Built with gcc by Brividor.VelriTra.csproj, against libX11 (Debian: libx11-dev). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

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

/* user32 GetKeyState: reads the keyboard of the X display the program runs on ($DISPLAY). A key
 * that is down has the high bit set, as on Windows (0xFF80); with no display no key is down.
 * Only the virtual keys below are mapped onto X key symbols. */
static KeySym vk_keysyms(int vk, KeySym *other)
{
    *other = NoSymbol;
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    if (vk >= 0x70 && vk <= 0x7B) return XK_F1 + (vk - 0x70);
    switch (vk) {
    case 0x10: *other = XK_Shift_R; return XK_Shift_L;      /* VK_SHIFT */
    case 0x11: *other = XK_Control_R; return XK_Control_L;  /* VK_CONTROL */
    case 0x12: *other = XK_Alt_R; return XK_Alt_L;          /* VK_MENU */
    case 0xA0: return XK_Shift_L;
    case 0xA1: return XK_Shift_R;
    case 0xA2: return XK_Control_L;
    case 0xA3: return XK_Control_R;
    case 0xA4: return XK_Alt_L;
    case 0xA5: return XK_Alt_R;
    case 0x08: return XK_BackSpace;
    case 0x09: return XK_Tab;
    case 0x0D: return XK_Return;
    case 0x1B: return XK_Escape;
    case 0x20: return XK_space;
    case 0x21: return XK_Prior;
    case 0x22: return XK_Next;
    case 0x23: return XK_End;
    case 0x24: return XK_Home;
    case 0x25: return XK_Left;
    case 0x26: return XK_Up;
    case 0x27: return XK_Right;
    case 0x28: return XK_Down;
    case 0x2D: return XK_Insert;
    case 0x2E: return XK_Delete;
    }
    return NoSymbol;
}

static int keysym_down(Display *display, const char *keys, KeySym sym)
{
    KeyCode code = sym == NoSymbol ? 0 : XKeysymToKeycode(display, sym);
    return code != 0 && (keys[code / 8] & (1 << (code % 8)));
}

unsigned short GetKeyState(short nVirtKey)
{
    static Display *display;
    char keys[32];
    KeySym other, sym = vk_keysyms(nVirtKey, &other);
    if (display == NULL && (display = XOpenDisplay(NULL)) == NULL) return 0;
    XQueryKeymap(display, keys);
    return keysym_down(display, keys, sym) || keysym_down(display, keys, other) ? 0xFF80 : 0;
}
