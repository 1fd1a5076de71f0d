/* Stand-in for the Windows shell folder library (ShFolder.dll / shell32): SHGetFolderPathW,
 * called through [DllImport("ShFolder", CharSet = Unicode)]. It answers this machine's folders:
 * CSIDL_COMMON_APPDATA  -> $PROGRAMDATA, else $XDG_DATA_HOME, else $HOME/.local/share, else /var/tmp
 * CSIDL_LOCAL_APPDATA   -> $LOCALAPPDATA, else $XDG_DATA_HOME, else $HOME/.local/share, else /var/tmp
 * CSIDL_APPDATA         -> $APPDATA, else $XDG_CONFIG_HOME, else $HOME/.config, else /var/tmp
 * CSIDL_PERSONAL        -> $HOME
 * CSIDL_FLAG_CREATE creates the folder. The path is written as UTF-16 into a MAX_PATH buffer. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <sys/stat.h>

#define CSIDL_PERSONAL       0x0005
#define CSIDL_APPDATA        0x001a
#define CSIDL_LOCAL_APPDATA  0x001c
#define CSIDL_COMMON_APPDATA 0x0023
#define CSIDL_FLAG_CREATE    0x8000
#define MAX_PATH 260
#define S_OK 0
#define E_FAIL ((int32_t) 0x80004005)
#define E_INVALIDARG ((int32_t) 0x80070057)

static const char *env(const char *name)
{
    const char *value = getenv(name);
    return (value != NULL && value[0] != '\0') ? value : NULL;
}

static void home_sub(char *out, size_t size, const char *sub)
{
    const char *home = env("HOME");
    if (home != NULL)
        snprintf(out, size, "%s/%s", home, sub);
    else
        snprintf(out, size, "/var/tmp");
}

static int make_dirs(char *path)
{
    for (char *p = path + 1; *p; p++) {
        if (*p == '/') {
            *p = '\0';
            if (mkdir(path, 0755) != 0 && errno != EEXIST) { *p = '/'; return -1; }
            *p = '/';
        }
    }
    return (mkdir(path, 0755) == 0 || errno == EEXIST) ? 0 : -1;
}

int32_t SHGetFolderPath(int32_t hwndOwner, int32_t nFolder, int32_t hToken, int32_t dwFlags, uint16_t *pszPath)
{
    char path[MAX_PATH * 4];
    const char *value;
    (void) hwndOwner; (void) hToken; (void) dwFlags;
    if (pszPath == NULL)
        return E_INVALIDARG;
    switch (nFolder & 0xff) {
    case CSIDL_COMMON_APPDATA:
        if ((value = env("PROGRAMDATA")) != NULL) snprintf(path, sizeof path, "%s", value);
        else if ((value = env("XDG_DATA_HOME")) != NULL) snprintf(path, sizeof path, "%s", value);
        else home_sub(path, sizeof path, ".local/share");
        break;
    case CSIDL_LOCAL_APPDATA:
        if ((value = env("LOCALAPPDATA")) != NULL) snprintf(path, sizeof path, "%s", value);
        else if ((value = env("XDG_DATA_HOME")) != NULL) snprintf(path, sizeof path, "%s", value);
        else home_sub(path, sizeof path, ".local/share");
        break;
    case CSIDL_APPDATA:
        if ((value = env("APPDATA")) != NULL) snprintf(path, sizeof path, "%s", value);
        else if ((value = env("XDG_CONFIG_HOME")) != NULL) snprintf(path, sizeof path, "%s", value);
        else home_sub(path, sizeof path, ".config");
        break;
    case CSIDL_PERSONAL:
        if ((value = env("HOME")) != NULL) snprintf(path, sizeof path, "%s", value);
        else snprintf(path, sizeof path, "/var/tmp");
        break;
    default:
        return E_INVALIDARG;
    }
    if ((nFolder & CSIDL_FLAG_CREATE) && make_dirs(path) != 0)
        return E_FAIL;
    /* UTF-8 to UTF-16 (characters outside the BMP become surrogate pairs). */
    size_t out = 0;
    const unsigned char *s = (const unsigned char *) path;
    while (*s && out < MAX_PATH - 2) {
        uint32_t c;
        if (*s < 0x80) c = *s++;
        else if ((*s & 0xe0) == 0xc0 && s[1]) { c = ((s[0] & 0x1f) << 6) | (s[1] & 0x3f); s += 2; }
        else if ((*s & 0xf0) == 0xe0 && s[1] && s[2]) { c = ((s[0] & 0x0f) << 12) | ((s[1] & 0x3f) << 6) | (s[2] & 0x3f); s += 3; }
        else if ((*s & 0xf8) == 0xf0 && s[1] && s[2] && s[3]) { c = ((s[0] & 0x07) << 18) | ((s[1] & 0x3f) << 12) | ((s[2] & 0x3f) << 6) | (s[3] & 0x3f); s += 4; }
        else return E_FAIL;
        if (c >= 0x10000) {
            c -= 0x10000;
            pszPath[out++] = (uint16_t) (0xd800 + (c >> 10));
            pszPath[out++] = (uint16_t) (0xdc00 + (c & 0x3ff));
        } else {
            pszPath[out++] = (uint16_t) c;
        }
    }
    if (*s)
        return E_FAIL;
    pszPath[out] = 0;
    return S_OK;
}

/* The wide-character entry name of the same function. */
int32_t SHGetFolderPathW(int32_t hwndOwner, int32_t nFolder, int32_t hToken, int32_t dwFlags, uint16_t *pszPath)
{
    return SHGetFolderPath(hwndOwner, nFolder, hToken, dwFlags, pszPath);
}
