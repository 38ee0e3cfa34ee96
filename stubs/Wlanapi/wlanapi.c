/*
 * Stand-in for the Windows native WLAN API (Wlanapi.dll): one plain wireless device, built as
 * libWlanapi.so beside the program, where Mono looks for Wlanapi.dll. It exports only the Wlan*
 * functions FileTransfer calls, with the native layouts.
 *
 * The hosted network keeps its settings, key and state in memory and reports them; starting and
 * stopping it calls the registered notification callback with the state change. The nearby
 * networks are the lines of the text file named by FILETRANSFER_WIFI_NETWORKS, one network a
 * line: SSID,security,cipher,key (security open, WPA or WPA2; cipher none, TKIP or CCMP). WlanScan
 * reports scan complete; WlanConnect refuses a profile whose security does not go together, and
 * "connects" when the profile's security and key fit the file's network and
 * reports connection complete or failure, then the connected notification that tells the program
 * to look at the interface state. Profiles are temporary, so none is ever kept.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef uint32_t DWORD;
typedef int32_t BOOL;
typedef uint16_t WCHAR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define ERROR_SUCCESS 0
#define ERROR_INVALID_PARAMETER 87
#define ERROR_NOT_SUPPORTED 50
#define ERROR_NOT_FOUND 1168
#define ERROR_BAD_PROFILE 1206

#define SOURCE_ACM 0x08
#define SOURCE_HNWK 0x80
#define ACM_SCAN_COMPLETE 7
#define ACM_CONNECTION_COMPLETE 10
#define ACM_CONNECTION_ATTEMPT_FAIL 11
#define ACM_CONNECTED 28
#define HNWK_STATE_CHANGE 0x1000

enum { HN_UNAVAILABLE, HN_IDLE, HN_ACTIVE };
enum { IF_CONNECTED = 1, IF_DISCONNECTED = 4 };

typedef struct { DWORD uSSIDLength; char ucSSID[32]; } DOT11_SSID;
typedef struct { DOT11_SSID ssid; DWORD dwMaxNumberOfPeers; } HOSTED_CONNECTION_SETTINGS;
typedef struct { uint8_t b[6]; } MAC;
typedef struct { MAC mac; int auth; } PEER_STATE;
typedef struct {
    int state; GUID ipDeviceId; MAC bssid; DWORD phyType; DWORD channelFrequency;
    DWORD numberOfPeers; PEER_STATE peers[1];
} HOSTED_STATUS;
typedef struct { DWORD source; DWORD code; GUID iface; DWORD size; void *data; } NOTIFICATION_DATA;
typedef void (*NOTIFICATION_CALLBACK)(NOTIFICATION_DATA *data, void *context);
typedef struct { GUID guid; WCHAR description[256]; int state; } INTERFACE_INFO;
typedef struct {
    WCHAR profileName[256]; DOT11_SSID ssid; int bssType; DWORD numberOfBssids; BOOL connectable;
    DWORD notConnectableReason; DWORD numberOfPhyTypes; DWORD phyTypes[8]; BOOL morePhyTypes;
    DWORD signalQuality; BOOL securityEnabled; DWORD auth; DWORD cipher; DWORD flags; DWORD reserved;
} AVAILABLE_NETWORK;
typedef struct {
    int mode; WCHAR *profile; DOT11_SSID *ssid; void *bssidList; int bssType; DWORD flags;
} CONNECTION_PARAMETERS;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static const GUID adapter = { 0x5d1f7a31, 0x0b7e, 0x4c55, { 0x9e, 0x1a, 0x57, 0x41, 0x4e, 0x44, 0x49, 0x4e } };
static HOSTED_CONNECTION_SETTINGS hosted_settings;
static char hosted_key[64];
static BOOL hosted_enabled = 1;
static int hosted_state = HN_IDLE;
static char connected_ssid[33];
static NOTIFICATION_CALLBACK callback;
static void *callback_context;

typedef struct { char ssid[33]; DWORD auth; DWORD cipher; char key[64]; } NETWORK;

/* The networks of the file; returns how many were read into list (at most max). */
static int read_networks(NETWORK *list, int max)
{
    const char *path = getenv("FILETRANSFER_WIFI_NETWORKS");
    FILE *file = path ? fopen(path, "r") : NULL;
    char line[256];
    int n = 0;
    if (!file)
        return 0;
    while (n < max && fgets(line, sizeof line, file)) {
        char *fields[4] = { "", "open", "none", "" };
        char *p = strtok(line, ",\r\n");
        for (int i = 0; p && i < 4; i++, p = strtok(NULL, ",\r\n"))
            fields[i] = p;
        if (!*fields[0])
            continue;
        memset(&list[n], 0, sizeof list[n]);
        strncpy(list[n].ssid, fields[0], 32);
        list[n].auth = !strcmp(fields[1], "WPA2") ? 7 : !strcmp(fields[1], "WPA") ? 4 : 1;
        list[n].cipher = !strcmp(fields[2], "CCMP") ? 4 : !strcmp(fields[2], "TKIP") ? 2 : 0;
        strncpy(list[n].key, fields[3], 63);
        n++;
    }
    fclose(file);
    return n;
}

typedef struct { DWORD source; DWORD code; void *data; DWORD size; } PENDING;

static void *notify_thread(void *arg)
{
    PENDING *pending = arg;
    NOTIFICATION_DATA data = { pending->source, pending->code, adapter, pending->size, pending->data };
    usleep(100000);
    if (callback)
        callback(&data, callback_context);
    free(pending->data);
    free(pending);
    return NULL;
}

/* Calls the registered callback on its own thread, as the WLAN service does. */
static void notify(DWORD source, DWORD code, const void *data, DWORD size)
{
    pthread_t thread;
    PENDING *pending = calloc(1, sizeof *pending);
    pending->source = source;
    pending->code = code;
    pending->size = size;
    if (size) {
        pending->data = malloc(size);
        memcpy(pending->data, data, size);
    }
    pthread_create(&thread, NULL, notify_thread, pending);
    pthread_detach(thread);
}

static void set_hosted_state(int state)
{
    int change[3];
    pthread_mutex_lock(&lock);
    change[0] = hosted_state;
    change[1] = state;
    change[2] = 0;
    hosted_state = state;
    pthread_mutex_unlock(&lock);
    notify(SOURCE_HNWK, HNWK_STATE_CHANGE, change, sizeof change);
}

DWORD WlanOpenHandle(DWORD version, void *reserved, DWORD *negotiated, void **handle)
{
    *negotiated = version;
    *handle = (void *)1;
    return ERROR_SUCCESS;
}

DWORD WlanRegisterNotification(void *h, DWORD source, BOOL ignoreDuplicate, NOTIFICATION_CALLBACK function,
                               void *context, void *reserved, DWORD *previous)
{
    if (previous)
        *previous = 0;
    callback = function;
    callback_context = context;
    return ERROR_SUCCESS;
}

DWORD WlanHostedNetworkInitSettings(void *h, int *reason, void *reserved)
{
    *reason = 0;
    return ERROR_SUCCESS;
}

DWORD WlanHostedNetworkSetProperty(void *h, int opcode, DWORD size, void *data, int *reason, void *reserved)
{
    *reason = 0;
    if (opcode == 0 && size >= sizeof hosted_settings)
        memcpy(&hosted_settings, data, sizeof hosted_settings);
    else if (opcode == 3 && size >= sizeof(BOOL))
        hosted_enabled = *(BOOL *)data;
    else
        return ERROR_INVALID_PARAMETER;
    return ERROR_SUCCESS;
}

DWORD WlanHostedNetworkQueryProperty(void *h, int opcode, DWORD *size, void **data, int *valueType, void *reserved)
{
    *valueType = 2;
    if (opcode == 0) {
        *size = sizeof hosted_settings;
        *data = malloc(*size);
        memcpy(*data, &hosted_settings, *size);
    } else if (opcode == 3) {
        *size = sizeof(BOOL);
        *data = malloc(*size);
        *(BOOL *)*data = hosted_enabled;
    } else {
        return ERROR_INVALID_PARAMETER;
    }
    return ERROR_SUCCESS;
}

/* A passphrase is 8 to 63 characters; the length counts the terminating null. */
DWORD WlanHostedNetworkSetSecondaryKey(void *h, DWORD length, const char *key, BOOL isPassPhrase, BOOL persistent,
                                       int *reason, void *reserved)
{
    *reason = 0;
    if (length < 9 || length > 64 || strlen(key) != length - 1) {
        *reason = 2;
        return ERROR_INVALID_PARAMETER;
    }
    strcpy(hosted_key, key);
    return ERROR_SUCCESS;
}

DWORD WlanHostedNetworkQuerySecondaryKey(void *h, DWORD *length, char **key, BOOL *isPassPhrase, BOOL *persistent,
                                         int *reason, void *reserved)
{
    *reason = 0;
    *length = *hosted_key ? strlen(hosted_key) + 1 : 0;
    *key = strdup(hosted_key);
    *isPassPhrase = 1;
    *persistent = 1;
    return ERROR_SUCCESS;
}

static DWORD start(int *reason)
{
    *reason = 0;
    if (!hosted_enabled || !hosted_settings.ssid.uSSIDLength || !*hosted_key) {
        *reason = 2;
        return ERROR_INVALID_PARAMETER;
    }
    if (hosted_state != HN_ACTIVE)
        set_hosted_state(HN_ACTIVE);
    return ERROR_SUCCESS;
}

static DWORD stop(int *reason)
{
    *reason = 0;
    if (hosted_state == HN_ACTIVE)
        set_hosted_state(HN_IDLE);
    return ERROR_SUCCESS;
}

DWORD WlanHostedNetworkStartUsing(void *h, int *reason, void *reserved) { return start(reason); }
DWORD WlanHostedNetworkForceStart(void *h, int *reason, void *reserved) { return start(reason); }
DWORD WlanHostedNetworkStopUsing(void *h, int *reason, void *reserved) { return stop(reason); }
DWORD WlanHostedNetworkForceStop(void *h, int *reason, void *reserved) { return stop(reason); }

DWORD WlanHostedNetworkQueryStatus(void *h, HOSTED_STATUS **status, void *reserved)
{
    *status = calloc(1, sizeof **status);
    (*status)->state = hosted_state;
    (*status)->ipDeviceId = adapter;
    return ERROR_SUCCESS;
}

DWORD WlanEnumInterfaces(void *h, void *reserved, void **list)
{
    static const char description[] = "Stand-in wireless adapter";
    char *block = calloc(1, 8 + sizeof(INTERFACE_INFO));
    INTERFACE_INFO *info = (INTERFACE_INFO *)(block + 8);
    *(DWORD *)block = 1;
    info->guid = adapter;
    for (size_t i = 0; i < sizeof description; i++)
        info->description[i] = description[i];
    info->state = *connected_ssid ? IF_CONNECTED : IF_DISCONNECTED;
    *list = block;
    return ERROR_SUCCESS;
}

void WlanFreeMemory(void *memory)
{
    free(memory);
}

DWORD WlanScan(void *h, const GUID *iface, const DOT11_SSID *ssid, const void *ieData, void *reserved)
{
    notify(SOURCE_ACM, ACM_SCAN_COMPLETE, NULL, 0);
    return ERROR_SUCCESS;
}

DWORD WlanGetAvailableNetworkList(void *h, const GUID *iface, DWORD flags, void *reserved, void **list)
{
    NETWORK networks[64];
    int n = read_networks(networks, 64);
    char *block = calloc(1, 8 + n * sizeof(AVAILABLE_NETWORK));
    *(DWORD *)block = n;
    for (int i = 0; i < n; i++) {
        AVAILABLE_NETWORK *net = (AVAILABLE_NETWORK *)(block + 8) + i;
        net->ssid.uSSIDLength = strlen(networks[i].ssid);
        memcpy(net->ssid.ucSSID, networks[i].ssid, net->ssid.uSSIDLength);
        net->bssType = 1;
        net->numberOfBssids = 1;
        net->connectable = 1;
        net->signalQuality = 80;
        net->securityEnabled = networks[i].auth != 1;
        net->auth = networks[i].auth;
        net->cipher = networks[i].cipher;
        net->flags = !strcmp(connected_ssid, networks[i].ssid) ? 1 : 0;
    }
    *list = block;
    return ERROR_SUCCESS;
}

/* The text of the profile's keyMaterial element, with the XML escapes undone. */
static void profile_key(const char *xml, char *key, size_t size)
{
    size_t k = 0;
    const char *start, *end;
    static const char *escapes[][2] = { { "&amp;", "&" }, { "&lt;", "<" }, { "&gt;", ">" }, { "&quot;", "\"" }, { "&apos;", "'" } };
    *key = 0;
    start = strstr(xml, "<keyMaterial>");
    end = start ? strstr(start, "</keyMaterial>") : NULL;
    if (!end)
        return;
    for (start += strlen("<keyMaterial>"); start < end && k < size - 1;) {
        size_t e = 0;
        while (e < 5 && strncmp(start, escapes[e][0], strlen(escapes[e][0])))
            e++;
        key[k++] = e < 5 ? escapes[e][1][0] : *start;
        start += e < 5 ? strlen(escapes[e][0]) : 1;
    }
    key[k] = 0;
}

DWORD WlanConnect(void *h, const GUID *iface, const CONNECTION_PARAMETERS *parameters, void *reserved)
{
    NETWORK networks[64];
    char ssid[33] = { 0 }, key[64], xml[4096];
    int n = read_networks(networks, 64), joined = 0, open, keyed;
    size_t c = 0;
    if (!parameters->ssid)
        return ERROR_INVALID_PARAMETER;
    memcpy(ssid, parameters->ssid->ucSSID, parameters->ssid->uSSIDLength < 32 ? parameters->ssid->uSSIDLength : 32);
    for (; parameters->profile && parameters->profile[c] && c < sizeof xml - 1; c++)
        xml[c] = (char)parameters->profile[c];
    xml[c] = 0;
    /* As the WLAN service does, a profile whose authentication, encryption and key do not go
       together is refused: open takes no encryption and no key, WPA and WPA2 personal take both. */
    open = strstr(xml, "<authentication>open</authentication>") != NULL;
    keyed = strstr(xml, "<sharedKey>") != NULL;
    if (open ? keyed || !strstr(xml, "<encryption>none</encryption>")
             : !keyed || !(strstr(xml, "<authentication>WPA2PSK<") || strstr(xml, "<authentication>WPAPSK<")))
        return ERROR_BAD_PROFILE;
    profile_key(xml, key, sizeof key);
    for (int i = 0; i < n; i++)
        if (!strcmp(networks[i].ssid, ssid))
            joined = networks[i].auth == 1 ? open
                   : strstr(xml, networks[i].auth == 7 ? "<authentication>WPA2PSK<" : "<authentication>WPAPSK<") && !strcmp(networks[i].key, key);
    strcpy(connected_ssid, joined ? ssid : "");
    notify(SOURCE_ACM, joined ? ACM_CONNECTION_COMPLETE : ACM_CONNECTION_ATTEMPT_FAIL, NULL, 0);
    notify(SOURCE_ACM, ACM_CONNECTED, NULL, 0);
    return ERROR_SUCCESS;
}

DWORD WlanGetProfile(void *h, const GUID *iface, const WCHAR *name, void *reserved, WCHAR **xml, DWORD *flags, DWORD *access)
{
    return ERROR_NOT_FOUND;
}

DWORD WlanDeleteProfile(void *h, const GUID *iface, const WCHAR *name, void *reserved)
{
    return ERROR_NOT_FOUND;
}

DWORD WlanQueryInterface(void *h, const GUID *iface, DWORD opcode, void *reserved, DWORD *size, void **data, int *valueType)
{
    if (valueType)
        *valueType = 0;
    if (opcode == 6 || opcode == 15) {
        *size = sizeof(int);
        *data = malloc(*size);
        *(int *)*data = opcode == 15 ? 1 : *connected_ssid ? IF_CONNECTED : IF_DISCONNECTED;
    } else if (opcode == 7 && *connected_ssid) {
        /* WLAN_CONNECTION_ATTRIBUTES: state, mode, profile name, then the association's SSID. */
        DOT11_SSID *ssid;
        *size = 1024;
        *data = calloc(1, *size);
        ((int *)*data)[0] = IF_CONNECTED;
        ssid = (DOT11_SSID *)((char *)*data + 8 + 512);
        ssid->uSSIDLength = strlen(connected_ssid);
        memcpy(ssid->ucSSID, connected_ssid, ssid->uSSIDLength);
    } else {
        return opcode == 7 ? ERROR_INVALID_PARAMETER : ERROR_NOT_SUPPORTED;
    }
    return ERROR_SUCCESS;
}
