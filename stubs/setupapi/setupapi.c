/* Stand-in for Windows setupapi.dll, hid.dll and kernel32.dll device calls: serves the devices listed in the file named by KBW_SETUPAPI_DEVICES and appends each switch request a device receives to that file's name + ".requests". */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_GEN_FAILURE 31
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_NOT_FOUND 1168
#define ERROR_INVALID_USER_BUFFER 1784
#define ERROR_NO_SUCH_DEVINST 0xE000020B
#define DEVPROP_TYPE_STRING 0x12
#define INVALID_HANDLE ((void *)-1)

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { GUID category; uint32_t id; } DEVPROPKEY;
typedef struct { uint32_t size; GUID class_guid; uint32_t dev_inst; uintptr_t reserved; } SP_DEVINFO_DATA;
typedef struct { uint32_t size; GUID class_guid; uint32_t flags; uintptr_t reserved; } SP_DEVICE_INTERFACE_DATA;

typedef struct { char path[512], instance[256], parent[256], grandparent[256], state[32]; } device;
typedef struct { GUID class_guid; int count; device *items; } device_set;
typedef struct { char path[512], state[32], requests[1024]; } open_device;

static const DEVPROPKEY instance_id_key = { { 0x78c34fc8, 0x104a, 0x4aca, { 0x9e, 0xa4, 0x52, 0x4d, 0x52, 0x99, 0x6e, 0x57 } }, 256 };
static const DEVPROPKEY parent_key = { { 0x4340a6c5, 0x93fa, 0x4706, { 0x97, 0x2c, 0x7b, 0x64, 0x80, 0x08, 0xa5, 0xa7 } }, 8 };

static int fail(int error) { errno = error; return 0; }
static int ok(void) { errno = 0; return 1; }

static int read_devices(device **devices)
{
    const char *name = getenv("KBW_SETUPAPI_DEVICES");
    char line[2048];
    int count = 0;
    FILE *list;
    *devices = NULL;
    if (name == NULL || *name == 0)
        return 0;
    if ((list = fopen(name, "r")) == NULL)
        return -1;
    while (fgets(line, sizeof line, list)) {
        device d;
        memset(&d, 0, sizeof d);
        if (line[0] == '#' || sscanf(line, "%511s %255s %255s %255s %31s", d.path, d.instance, d.parent, d.grandparent, d.state) < 4)
            continue;
        *devices = realloc(*devices, (count + 1) * sizeof d);
        (*devices)[count++] = d;
    }
    fclose(list);
    return count;
}

static void narrow(const uint16_t *wide, char *text, size_t size)
{
    size_t i = 0;
    for (; wide != NULL && wide[i] != 0 && i + 1 < size; i++)
        text[i] = wide[i] < 128 ? (char)wide[i] : '?';
    text[i] = 0;
}

static void widen(const char *text, uint8_t *wide)
{
    size_t i = 0;
    do {
        wide[2 * i] = (uint8_t)text[i];
        wide[2 * i + 1] = 0;
    } while (text[i++] != 0);
}

static int in_class(const char *path, const GUID *g)
{
    char suffix[48];
    size_t n = strlen(path), m;
    snprintf(suffix, sizeof suffix, "#{%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x}", g->d1, g->d2, g->d3,
             g->d4[0], g->d4[1], g->d4[2], g->d4[3], g->d4[4], g->d4[5], g->d4[6], g->d4[7]);
    m = strlen(suffix);
    return n >= m && strcasecmp(path + n - m, suffix) == 0;
}

void *SetupDiGetClassDevsW(const GUID *class_guid, const uint16_t *enumerator, void *parent, uint32_t flags)
{
    device *devices;
    int count = read_devices(&devices), i;
    device_set *set;
    if (count < 0) {
        errno = ERROR_FILE_NOT_FOUND;
        return INVALID_HANDLE;
    }
    set = calloc(1, sizeof *set);
    set->class_guid = *class_guid;
    set->items = calloc(count + 1, sizeof(device));
    for (i = 0; i < count; i++)
        if (in_class(devices[i].path, class_guid))
            set->items[set->count++] = devices[i];
    free(devices);
    errno = 0;
    return set;
}

void *SetupDiCreateDeviceInfoList(const GUID *class_guid, void *parent)
{
    device_set *set = calloc(1, sizeof *set);
    errno = 0;
    return set;
}

int SetupDiDestroyDeviceInfoList(device_set *set)
{
    free(set->items);
    free(set);
    return ok();
}

int SetupDiEnumDeviceInfo(device_set *set, uint32_t index, SP_DEVINFO_DATA *data)
{
    if (index >= (uint32_t)set->count)
        return fail(ERROR_NO_MORE_ITEMS);
    if (data->size != sizeof *data)
        return fail(ERROR_INVALID_USER_BUFFER);
    data->class_guid = set->class_guid;
    data->dev_inst = index + 1;
    return ok();
}

int SetupDiEnumDeviceInterfaces(device_set *set, SP_DEVINFO_DATA *info, const GUID *class_guid, uint32_t index, SP_DEVICE_INTERFACE_DATA *data)
{
    int i;
    if (data->size != sizeof *data)
        return fail(ERROR_INVALID_USER_BUFFER);
    for (i = 0; i < set->count; i++) {
        if ((info != NULL && info->dev_inst != (uint32_t)i + 1) || !in_class(set->items[i].path, class_guid) || index-- > 0)
            continue;
        data->class_guid = *class_guid;
        data->flags = 1;
        data->reserved = (uintptr_t)i + 1;
        return ok();
    }
    return fail(ERROR_NO_MORE_ITEMS);
}

int SetupDiGetDeviceInterfaceDetailW(device_set *set, SP_DEVICE_INTERFACE_DATA *data, uint8_t *detail, uint32_t size, uint32_t *required, SP_DEVINFO_DATA *info)
{
    device *item;
    uint32_t needed;
    if (data->reserved < 1 || data->reserved > (uintptr_t)set->count)
        return fail(ERROR_INVALID_PARAMETER);
    item = &set->items[data->reserved - 1];
    needed = 4 + 2 * (uint32_t)(strlen(item->path) + 1);
    if (required != NULL)
        *required = needed;
    if (detail == NULL || size < needed)
        return fail(ERROR_INSUFFICIENT_BUFFER);
    if (*(uint32_t *)detail != 4 + sizeof(uint32_t))
        return fail(ERROR_INVALID_USER_BUFFER);
    widen(item->path, detail + 4);
    if (info != NULL) {
        info->class_guid = set->class_guid;
        info->dev_inst = (uint32_t)data->reserved;
    }
    return ok();
}

int SetupDiGetDevicePropertyW(device_set *set, SP_DEVINFO_DATA *info, const DEVPROPKEY *key, uint32_t *type, uint8_t *buffer, uint32_t size, uint32_t *required, uint32_t flags)
{
    const char *value = NULL;
    uint32_t needed;
    if (info->dev_inst < 1 || info->dev_inst > (uint32_t)set->count)
        return fail(ERROR_NO_SUCH_DEVINST);
    if (memcmp(key, &instance_id_key, sizeof *key) == 0)
        value = set->items[info->dev_inst - 1].instance;
    else if (memcmp(key, &parent_key, sizeof *key) == 0)
        value = set->items[info->dev_inst - 1].parent;
    if (value == NULL || *value == 0)
        return fail(ERROR_NOT_FOUND);
    needed = 2 * (uint32_t)(strlen(value) + 1);
    *type = DEVPROP_TYPE_STRING;
    if (required != NULL)
        *required = needed;
    if (buffer == NULL || size < needed)
        return fail(ERROR_INSUFFICIENT_BUFFER);
    widen(value, buffer);
    return ok();
}

int SetupDiOpenDeviceInfoW(device_set *set, const uint16_t *instance_id, void *parent, uint32_t flags, SP_DEVINFO_DATA *data)
{
    device *devices, found;
    char id[256];
    int count = read_devices(&devices), i;
    narrow(instance_id, id, sizeof id);
    memset(&found, 0, sizeof found);
    for (i = 0; i < count && found.instance[0] == 0; i++) {
        if (strcasecmp(devices[i].instance, id) == 0)
            found = devices[i], found.path[0] = 0;
        else if (strcasecmp(devices[i].parent, id) == 0)
            strcpy(found.instance, devices[i].parent), strcpy(found.parent, devices[i].grandparent);
        else if (strcasecmp(devices[i].grandparent, id) == 0)
            strcpy(found.instance, devices[i].grandparent);
    }
    free(devices);
    if (found.instance[0] == 0)
        return fail(ERROR_NO_SUCH_DEVINST);
    set->items = realloc(set->items, (set->count + 1) * sizeof found);
    set->items[set->count++] = found;
    if (data != NULL) {
        data->class_guid = set->class_guid;
        data->dev_inst = (uint32_t)set->count;
    }
    return ok();
}

void *CreateFileW(const uint16_t *file_name, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t attributes, void *template_file)
{
    device *devices;
    open_device *handle = NULL;
    char path[512];
    int count = read_devices(&devices), i;
    narrow(file_name, path, sizeof path);
    for (i = 0; i < count && handle == NULL; i++) {
        if (strcasecmp(devices[i].path, path) != 0)
            continue;
        handle = calloc(1, sizeof *handle);
        strcpy(handle->path, devices[i].path);
        strcpy(handle->state, devices[i].state);
        snprintf(handle->requests, sizeof handle->requests, "%s.requests", getenv("KBW_SETUPAPI_DEVICES"));
    }
    free(devices);
    errno = handle == NULL ? ERROR_FILE_NOT_FOUND : 0;
    return handle == NULL ? INVALID_HANDLE : handle;
}

unsigned char HidD_SetFeature(open_device *device, const uint8_t *report, uint32_t length)
{
    FILE *requests;
    uint32_t i;
    if (strcasecmp(device->state, "fail") == 0 || (requests = fopen(device->requests, "a")) == NULL)
        return (unsigned char)fail(ERROR_GEN_FAILURE);
    fprintf(requests, "%s", device->path);
    for (i = 0; i < length; i++)
        fprintf(requests, " %02x", report[i]);
    fprintf(requests, "\n");
    fclose(requests);
    return (unsigned char)ok();
}

int CloseHandle(open_device *device)
{
    free(device);
    return ok();
}
