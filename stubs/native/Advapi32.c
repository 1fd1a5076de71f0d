/* Stand-in for the credential store functions of the Windows security library (Advapi32.dll):
 * CredEnumerate, CredFree, CredDelete and CredWrite, as com.renvonix.os.CredentialManager
 * declares them ([DllImport("Advapi32", CharSet = Unicode)]: strings are UTF-16, the credential
 * is a CREDENTIALW). The store is a text file of this machine: $RENVONIX_CREDENTIAL_STORE, else
 * $HOME/.renvonix/credentials (one credential a line: type, flags, persist, last-written file time,
 * target name, user name, comment, target alias, blob in hex; tab separated, UTF-8). Target names
 * match case-insensitively (ASCII); an enumeration filter ending in '*' matches a name prefix.
 * Failures return FALSE with errno set to the Win32 error code (ERROR_NOT_FOUND, ...), which is
 * what Marshal.GetLastWin32Error reads under Mono. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <time.h>
#include <sys/stat.h>

#define ERROR_NOT_FOUND          1168
#define ERROR_INVALID_PARAMETER  87
#define ERROR_NOT_ENOUGH_MEMORY  8
#define ERROR_CANTWRITE          1013

typedef uint16_t WCHAR;

typedef struct { uint32_t dwLowDateTime; uint32_t dwHighDateTime; } FILETIME;

typedef struct
{
    uint32_t Flags;
    uint32_t Type;
    WCHAR *TargetName;
    WCHAR *Comment;
    FILETIME LastWritten;
    uint32_t CredentialBlobSize;
    uint8_t *CredentialBlob;
    uint32_t Persist;
    uint32_t AttributeCount;
    void *Attributes;
    WCHAR *TargetAlias;
    WCHAR *UserName;
} CREDENTIALW;

#define FIELDS 9
typedef struct { char *field[FIELDS]; } Entry;   /* all fields as UTF-8 text */
enum { F_TYPE, F_FLAGS, F_PERSIST, F_TIME, F_TARGET, F_USER, F_COMMENT, F_ALIAS, F_BLOB };

/* ---- UTF-16 <-> UTF-8 ---- */

static char *utf8_from_utf16(const WCHAR *s)
{
    size_t n = 0, i, o = 0;
    if (s == NULL)
        return strdup("");
    while (s[n] != 0)
        n++;
    char *out = malloc(n * 3 + 1);
    for (i = 0; i < n; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c == '\t' || c == '\n' || c == '\r')
            c = ' ';
        if (c < 0x80) out[o++] = (char) c;
        else if (c < 0x800) { out[o++] = (char) (0xC0 | (c >> 6)); out[o++] = (char) (0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { out[o++] = (char) (0xE0 | (c >> 12)); out[o++] = (char) (0x80 | ((c >> 6) & 0x3F)); out[o++] = (char) (0x80 | (c & 0x3F)); }
        else { out[o++] = (char) (0xF0 | (c >> 18)); out[o++] = (char) (0x80 | ((c >> 12) & 0x3F)); out[o++] = (char) (0x80 | ((c >> 6) & 0x3F)); out[o++] = (char) (0x80 | (c & 0x3F)); }
    }
    out[o] = 0;
    return out;
}

/* Writes s as UTF-16 at *at (when at is not NULL) and returns the number of bytes it takes. */
static size_t utf16_from_utf8(const char *s, WCHAR *at)
{
    const unsigned char *p = (const unsigned char *) s;
    size_t o = 0;
    while (*p)
    {
        uint32_t c = *p++;
        if (c >= 0xF0 && p[0] && p[1] && p[2]) { c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0 && p[0] && p[1]) { c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0 && p[0]) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000)
        {
            if (at) { at[o] = (WCHAR) (0xD800 + ((c - 0x10000) >> 10)); at[o + 1] = (WCHAR) (0xDC00 + ((c - 0x10000) & 0x3FF)); }
            o += 2;
        }
        else
        {
            if (at) at[o] = (WCHAR) c;
            o++;
        }
    }
    if (at) at[o] = 0;
    return (o + 1) * sizeof(WCHAR);
}

static int name_equal(const char *a, const char *b, size_t length)
{
    size_t i;
    for (i = 0; i < length; i++)
    {
        char x = a[i], y = b[i];
        if (x >= 'A' && x <= 'Z') x += 'a' - 'A';
        if (y >= 'A' && y <= 'Z') y += 'a' - 'A';
        if (x != y)
            return 0;
        if (x == 0)
            return 1;
    }
    return 1;
}

/* ---- the store file ---- */

static void store_path(char *path, size_t size)
{
    const char *file = getenv("RENVONIX_CREDENTIAL_STORE");
    if (file != NULL && file[0] != 0)
    {
        snprintf(path, size, "%s", file);
        return;
    }
    const char *home = getenv("HOME");
    snprintf(path, size, "%s/.renvonix", home != NULL && home[0] != 0 ? home : "/var/tmp");
    mkdir(path, 0700);
    strncat(path, "/credentials", size - strlen(path) - 1);
}

static void free_entries(Entry *entries, int count)
{
    int i, f;
    for (i = 0; i < count; i++)
        for (f = 0; f < FIELDS; f++)
            free(entries[i].field[f]);
    free(entries);
}

static Entry *read_store(int *count)
{
    char path[4096], line[65536];
    Entry *entries = NULL;
    int n = 0, f;
    store_path(path, sizeof path);
    FILE *file = fopen(path, "r");
    if (file != NULL)
    {
        while (fgets(line, sizeof line, file) != NULL)
        {
            line[strcspn(line, "\r\n")] = 0;
            if (line[0] == 0)
                continue;
            entries = realloc(entries, (n + 1) * sizeof(Entry));
            char *p = line;
            for (f = 0; f < FIELDS; f++)
            {
                char *tab = p != NULL ? strchr(p, '\t') : NULL;
                if (tab != NULL)
                    *tab = 0;
                entries[n].field[f] = strdup(p != NULL ? p : "");
                p = tab != NULL ? tab + 1 : NULL;
            }
            n++;
        }
        fclose(file);
    }
    *count = n;
    return entries;
}

static int write_store(Entry *entries, int count)
{
    char path[4096], temp[4200];
    int i, f;
    store_path(path, sizeof path);
    snprintf(temp, sizeof temp, "%s.new", path);
    FILE *file = fopen(temp, "w");
    if (file == NULL)
        return 0;
    chmod(temp, 0600);
    for (i = 0; i < count; i++)
        for (f = 0; f < FIELDS; f++)
            fprintf(file, "%s%c", entries[i].field[f], f + 1 < FIELDS ? '\t' : '\n');
    if (fclose(file) != 0)
        return 0;
    return rename(temp, path) == 0;
}

static int find(Entry *entries, int count, const char *target, uint32_t type)
{
    int i;
    for (i = 0; i < count; i++)
        if ((uint32_t) strtoul(entries[i].field[F_TYPE], NULL, 10) == type
            && name_equal(entries[i].field[F_TARGET], target, strlen(target) + 1))
            return i;
    return -1;
}

/* Builds one block holding the pointer array, the CREDENTIALW structures and their strings,
 * so that CredFree releases everything with one free. */
static void *build_block(Entry **chosen, int count)
{
    size_t size = count * sizeof(CREDENTIALW *) + count * sizeof(CREDENTIALW);
    int i;
    for (i = 0; i < count; i++)
    {
        size += utf16_from_utf8(chosen[i]->field[F_TARGET], NULL) + utf16_from_utf8(chosen[i]->field[F_USER], NULL)
              + utf16_from_utf8(chosen[i]->field[F_COMMENT], NULL) + utf16_from_utf8(chosen[i]->field[F_ALIAS], NULL)
              + strlen(chosen[i]->field[F_BLOB]) / 2 + 8;
    }
    char *block = calloc(1, size);
    if (block == NULL)
        return NULL;
    CREDENTIALW **pointers = (CREDENTIALW **) block;
    CREDENTIALW *credentials = (CREDENTIALW *) (block + count * sizeof(CREDENTIALW *));
    char *strings = (char *) (credentials + count);
    for (i = 0; i < count; i++)
    {
        Entry *e = chosen[i];
        CREDENTIALW *c = &credentials[i];
        unsigned long long time = strtoull(e->field[F_TIME], NULL, 10);
        pointers[i] = c;
        c->Type = (uint32_t) strtoul(e->field[F_TYPE], NULL, 10);
        c->Flags = (uint32_t) strtoul(e->field[F_FLAGS], NULL, 10);
        c->Persist = (uint32_t) strtoul(e->field[F_PERSIST], NULL, 10);
        c->LastWritten.dwLowDateTime = (uint32_t) time;
        c->LastWritten.dwHighDateTime = (uint32_t) (time >> 32);
        c->TargetName = (WCHAR *) strings; strings += utf16_from_utf8(e->field[F_TARGET], c->TargetName);
        c->UserName = (WCHAR *) strings;   strings += utf16_from_utf8(e->field[F_USER], c->UserName);
        c->Comment = (WCHAR *) strings;    strings += utf16_from_utf8(e->field[F_COMMENT], c->Comment);
        c->TargetAlias = (WCHAR *) strings; strings += utf16_from_utf8(e->field[F_ALIAS], c->TargetAlias);
        c->CredentialBlobSize = (uint32_t) (strlen(e->field[F_BLOB]) / 2);
        c->CredentialBlob = c->CredentialBlobSize > 0 ? (uint8_t *) strings : NULL;
        for (size_t b = 0; b < c->CredentialBlobSize; b++)
        {
            unsigned int byte;
            sscanf(e->field[F_BLOB] + 2 * b, "%2x", &byte);
            *strings++ = (char) byte;
        }
        if ((uintptr_t) strings & 1)
            strings++;   /* the next credential's UTF-16 strings start on an even address */
        if (c->TargetName[0] == 0) c->TargetName = NULL;
        if (c->UserName[0] == 0) c->UserName = NULL;
        if (c->Comment[0] == 0) c->Comment = NULL;
        if (c->TargetAlias[0] == 0) c->TargetAlias = NULL;
    }
    return block;
}

/* ---- the Cred* functions ---- */

int32_t CredEnumerate(const WCHAR *filter, int32_t flags, int32_t *count, void **credentials)
{
    int n, i, matched = 0;
    Entry *entries = read_store(&n);
    Entry **chosen = malloc((n + 1) * sizeof(Entry *));
    char *pattern = filter != NULL ? utf8_from_utf16(filter) : NULL;
    size_t length = 0;
    int prefix = 0;
    if (pattern != NULL)
    {
        length = strlen(pattern);
        prefix = length > 0 && pattern[length - 1] == '*';
        if (prefix)
            length--;
    }
    for (i = 0; i < n; i++)
    {
        const char *name = entries[i].field[F_TARGET];
        if (pattern == NULL
            || (prefix && strlen(name) >= length && name_equal(name, pattern, length))
            || (!prefix && name_equal(name, pattern, length + 1)))
            chosen[matched++] = &entries[i];
    }
    void *block = matched > 0 ? build_block(chosen, matched) : NULL;
    free(pattern);
    free(chosen);
    free_entries(entries, n);
    if (matched == 0)
    {
        errno = ERROR_NOT_FOUND;
        return 0;
    }
    if (block == NULL)
    {
        errno = ERROR_NOT_ENOUGH_MEMORY;
        return 0;
    }
    *count = matched;
    *credentials = block;
    return 1;
}

void CredFree(void *buffer)
{
    free(buffer);
}

int32_t CredDelete(const WCHAR *targetName, int32_t type, int32_t flags)
{
    int n, at, ok;
    Entry *entries = read_store(&n);
    char *target = utf8_from_utf16(targetName);
    at = find(entries, n, target, (uint32_t) type);
    free(target);
    if (at < 0)
    {
        free_entries(entries, n);
        errno = ERROR_NOT_FOUND;
        return 0;
    }
    Entry removed = entries[at];
    entries[at] = entries[n - 1];
    ok = write_store(entries, n - 1);
    entries[n - 1] = removed;
    free_entries(entries, n);
    if (!ok)
        errno = ERROR_CANTWRITE;
    return ok;
}

int32_t CredWrite(const CREDENTIALW *credential, int32_t flags)
{
    int n, at, ok, f;
    char number[32];
    if (credential == NULL || credential->TargetName == NULL)
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    Entry *entries = read_store(&n);
    Entry entry;
    snprintf(number, sizeof number, "%u", credential->Type);      entry.field[F_TYPE] = strdup(number);
    snprintf(number, sizeof number, "%u", credential->Flags);     entry.field[F_FLAGS] = strdup(number);
    snprintf(number, sizeof number, "%u", credential->Persist);   entry.field[F_PERSIST] = strdup(number);
    /* Windows file time: 100 ns ticks since 1601-01-01 (UTC). */
    snprintf(number, sizeof number, "%llu", (unsigned long long) time(NULL) * 10000000ULL + 116444736000000000ULL);
    entry.field[F_TIME] = strdup(number);
    entry.field[F_TARGET] = utf8_from_utf16(credential->TargetName);
    entry.field[F_USER] = utf8_from_utf16(credential->UserName);
    entry.field[F_COMMENT] = utf8_from_utf16(credential->Comment);
    entry.field[F_ALIAS] = utf8_from_utf16(credential->TargetAlias);
    entry.field[F_BLOB] = malloc(credential->CredentialBlobSize * 2 + 1);
    entry.field[F_BLOB][0] = 0;
    for (uint32_t b = 0; b < credential->CredentialBlobSize && credential->CredentialBlob != NULL; b++)
        sprintf(entry.field[F_BLOB] + 2 * b, "%02x", credential->CredentialBlob[b]);
    at = find(entries, n, entry.field[F_TARGET], credential->Type);
    if (at >= 0)
    {
        for (f = 0; f < FIELDS; f++)
            free(entries[at].field[f]);
        entries[at] = entry;
    }
    else
    {
        entries = realloc(entries, (n + 1) * sizeof(Entry));
        entries[n++] = entry;
    }
    ok = write_store(entries, n);
    free_entries(entries, n);
    if (!ok)
        errno = ERROR_CANTWRITE;
    return ok;
}
