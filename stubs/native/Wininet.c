/* Stand-in for the Windows Internet library (Wininet.dll): InternetGetConnectedState, called
 * through [DllImport("Wininet")] by the PDM server manager's HelpUrlOpener (int[] flags, int
 * reserved; BOOL result). It answers from this machine's routing table: connected through the LAN
 * (INTERNET_CONNECTION_LAN) when /proc/net/route has a default route on an interface that is up,
 * else not connected (INTERNET_CONNECTION_OFFLINE). */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define INTERNET_CONNECTION_LAN     0x02
#define INTERNET_CONNECTION_OFFLINE 0x20
#define RTF_UP 0x0001

int32_t InternetGetConnectedState(int32_t *lpdwFlags, int32_t dwReserved)
{
    int32_t connected = 0;
    char line[256], iface[64];
    unsigned long destination, gateway, flags;
    FILE *routes = fopen("/proc/net/route", "r");
    (void) dwReserved;
    if (routes != NULL) {
        while (fgets(line, sizeof line, routes) != NULL) {
            if (sscanf(line, "%63s %lx %lx %lx", iface, &destination, &gateway, &flags) == 4
                && destination == 0 && (flags & RTF_UP) && strcmp(iface, "lo") != 0) {
                connected = 1;
                break;
            }
        }
        fclose(routes);
    }
    if (lpdwFlags != NULL)
        *lpdwFlags = connected ? INTERNET_CONNECTION_LAN : INTERNET_CONNECTION_OFFLINE;
    return connected;
}
