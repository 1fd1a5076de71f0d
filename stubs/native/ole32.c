/* Stand-in for the Windows COM library ole32.dll: CoCreateGuid, called through
 * [DllImport("ole32")]. It fills the 16-byte GUID with random bytes from /dev/urandom as a
 * version 4 (random) GUID and answers S_OK, or E_FAIL when no random bytes can be read. */
#include <stdint.h>
#include <stdio.h>

#define S_OK 0
#define E_FAIL ((int32_t) 0x80004005)

int32_t CoCreateGuid(unsigned char *pguid)
{
    FILE *random;
    size_t read;
    if (pguid == NULL)
        return E_FAIL;
    random = fopen("/dev/urandom", "rb");
    if (random == NULL)
        return E_FAIL;
    read = fread(pguid, 1, 16, random);
    fclose(random);
    if (read != 16)
        return E_FAIL;
    /* Data3 (little-endian bytes 6-7) carries the version, byte 8 the variant. */
    pguid[7] = (unsigned char) ((pguid[7] & 0x0f) | 0x40);
    pguid[8] = (unsigned char) ((pguid[8] & 0x3f) | 0x80);
    return S_OK;
}
