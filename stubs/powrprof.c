/* Stand-in for Windows' power manager, powrprof.dll, which this machine lacks: built as libpowrprof.so beside the
   binaries, where Mono's DllImport("powrprof.dll") finds it. It exports every entry point that PowerAPIs declares,
   with PowerAPIs' parameter types (C# long is int64_t, int is int32_t), and keeps a small set of power schemes in
   memory: two subgroups of one setting each, whose AC and DC value indexes every scheme holds. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/random.h>

#define ERROR_SUCCESS 0
#define ERROR_ACCESS_DENIED 5
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define STATUS_INVALID_PARAMETER ((int32_t)0xC000000D)
#define REG_DWORD 4

/* POWER_DATA_ACCESSOR */
#define ACCESS_AC_POWER_SETTING_INDEX 0
#define ACCESS_DC_POWER_SETTING_INDEX 1
#define ACCESS_SCHEME 16
#define ACCESS_SUBGROUP 17
#define ACCESS_INDIVIDUAL_SETTING 18
#define ACCESS_ACTIVE_SCHEME 19
#define ACCESS_CREATE_SCHEME 20

#define PLATFORM_ROLE_DESKTOP 1
#define NAME_CHARS 128
#define MAX_SCHEMES 16
#define SUBGROUPS 2
#define SETTINGS 2

typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;
/* A friendly name: UTF-16 with its terminator, its size in bytes. */
typedef struct { uint16_t text[NAME_CHARS]; int64_t bytes; } NAME;
typedef struct { GUID id; const char *name; } SUBGROUP;
typedef struct { GUID id; int subgroup; const char *name; int32_t min, max, increment, ac_default, dc_default, attributes; } SETTING;
typedef struct { int used; GUID id; NAME name; int32_t ac[SETTINGS], dc[SETTINGS]; } SCHEME;

static const SUBGROUP subgroups[SUBGROUPS] = {
    { { 0x7516b95f, 0xf776, 0x4464, { 0x8c, 0x53, 0x06, 0x16, 0x7f, 0x40, 0xcc, 0x99 } }, "Display" },
    { { 0x238c9fa8, 0x0aad, 0x41ed, { 0x83, 0xf4, 0x97, 0xbe, 0x24, 0x2c, 0x8f, 0x20 } }, "Sleep" },
};
/* Timeouts in seconds, 0 for never. */
static const SETTING settings[SETTINGS] = {
    { { 0x3c0bc021, 0xc8a8, 0x4e07, { 0xa9, 0x73, 0x6b, 0x14, 0xcb, 0xcb, 0x2b, 0x7e } }, 0, "Turn off display after", 0, 18000, 60, 600, 300, 0 },
    { { 0x29f6c1db, 0x86da, 0x48c5, { 0x9f, 0xdb, 0xf2, 0xb6, 0x7b, 0x1f, 0x44, 0xda } }, 1, "Sleep after", 0, 18000, 60, 1800, 900, 0 },
};
static SCHEME schemes[MAX_SCHEMES];
static int active_scheme = 0;
static int started = 0;

static void set_name(NAME *name, const char *text)
{
    size_t i;
    for (i = 0; text[i] && i < NAME_CHARS - 1; i++)
        name->text[i] = (uint8_t)text[i];
    name->text[i] = 0;
    name->bytes = (int64_t)(i + 1) * 2;
}

static void add_scheme(GUID id, const char *name)
{
    int s = 0;
    while (schemes[s].used)
        s++;
    schemes[s].used = 1;
    schemes[s].id = id;
    set_name(&schemes[s].name, name);
    for (int i = 0; i < SETTINGS; i++) {
        schemes[s].ac[i] = settings[i].ac_default;
        schemes[s].dc[i] = settings[i].dc_default;
    }
}

/* The schemes a new system has: balanced (active), high performance and power saver. */
static void start(void)
{
    if (started)
        return;
    started = 1;
    add_scheme((GUID){ 0x381b4222, 0xf694, 0x41f0, { 0x96, 0x85, 0xff, 0x5b, 0xb2, 0x60, 0xdf, 0x2e } }, "Balanced");
    add_scheme((GUID){ 0x8c5e7fda, 0xe8bf, 0x4a96, { 0x9a, 0x85, 0xa6, 0xe2, 0x3a, 0x8c, 0x63, 0x5c } }, "High performance");
    add_scheme((GUID){ 0xa1841308, 0x3541, 0x4fab, { 0xbc, 0x81, 0xf7, 0x15, 0x56, 0xf2, 0x0b, 0x4a } }, "Power saver");
}

static int find_scheme(const GUID *id)
{
    start();
    for (int s = 0; id && s < MAX_SCHEMES; s++)
        if (schemes[s].used && !memcmp(&schemes[s].id, id, sizeof(GUID)))
            return s;
    return -1;
}

static int find_subgroup(const GUID *id)
{
    for (int g = 0; id && g < SUBGROUPS; g++)
        if (!memcmp(&subgroups[g].id, id, sizeof(GUID)))
            return g;
    return -1;
}

/* The setting, which must lie in the subgroup. */
static int find_setting(const GUID *subgroup, const GUID *id)
{
    int g = find_subgroup(subgroup);
    for (int i = 0; id && g >= 0 && i < SETTINGS; i++)
        if (settings[i].subgroup == g && !memcmp(&settings[i].id, id, sizeof(GUID)))
            return i;
    return -1;
}

/* Copies size bytes to buffer as the Windows readers do: a null buffer asks for the size, a small one gets
   ERROR_MORE_DATA; either way buffer_size tells the size needed. */
static int32_t give(const void *data, int64_t size, void *buffer, int64_t *buffer_size)
{
    int64_t room = *buffer_size;
    *buffer_size = size;
    if (!buffer)
        return ERROR_SUCCESS;
    if (room < size)
        return ERROR_MORE_DATA;
    memcpy(buffer, data, (size_t)size);
    return ERROR_SUCCESS;
}

static GUID *new_guid(GUID id)
{
    GUID *copy = malloc(sizeof(GUID));
    *copy = id;
    return copy;
}

int32_t CanUserWritePwrScheme(void)
{
    return 1;
}

int32_t PowerGetActiveScheme(void *root, GUID **active)
{
    (void)root;
    start();
    *active = new_guid(schemes[active_scheme].id);
    return ERROR_SUCCESS;
}

int32_t PowerSetActiveScheme(void *root, const GUID *scheme)
{
    (void)root;
    int s = find_scheme(scheme);
    if (s < 0)
        return ERROR_INVALID_PARAMETER;
    active_scheme = s;
    return ERROR_SUCCESS;
}

/* A new scheme with the source's name and values, under the GUID that *destination points to, or, when it is
   null, under a new GUID in memory that the caller frees. */
int64_t PowerDuplicateScheme(void *root, const GUID *source, GUID **destination)
{
    (void)root;
    int from = find_scheme(source), to = 0;
    if (from < 0 || (*destination && find_scheme(*destination) >= 0))
        return ERROR_INVALID_PARAMETER;
    while (to < MAX_SCHEMES && schemes[to].used)
        to++;
    if (to == MAX_SCHEMES)
        return ERROR_NOT_ENOUGH_MEMORY;
    schemes[to] = schemes[from];
    if (*destination) {
        schemes[to].id = **destination;
    } else {
        getrandom(&schemes[to].id, sizeof(GUID), 0);
        schemes[to].id.c = (schemes[to].id.c & 0x0fff) | 0x4000;
        schemes[to].id.d[0] = (schemes[to].id.d[0] & 0x3f) | 0x80;
        *destination = new_guid(schemes[to].id);
    }
    return ERROR_SUCCESS;
}

int32_t PowerDeleteScheme(void *root, const GUID *scheme)
{
    (void)root;
    int s = find_scheme(scheme);
    if (s < 0)
        return ERROR_INVALID_PARAMETER;
    if (s == active_scheme)
        return ERROR_ACCESS_DENIED;
    schemes[s].used = 0;
    return ERROR_SUCCESS;
}

/* The name of the setting when one is given, else of the subgroup when one is given, else of the scheme. */
int32_t PowerReadFriendlyName(void *root, const GUID *scheme, const GUID *subgroup, const GUID *setting, void *buffer, int64_t *buffer_size)
{
    (void)root;
    NAME fixed;
    const NAME *name = &fixed;
    int s = find_scheme(scheme), g = find_subgroup(subgroup), i = find_setting(subgroup, setting);
    if (s < 0 || (subgroup && g < 0) || (setting && i < 0))
        return ERROR_INVALID_PARAMETER;
    if (setting)
        set_name(&fixed, settings[i].name);
    else if (subgroup)
        set_name(&fixed, subgroups[g].name);
    else
        name = &schemes[s].name;
    return give(name->text, name->bytes, buffer, buffer_size);
}

/* Names the scheme: buffer holds UTF-16, buffer_size bytes of it. The names of subgroups and settings are fixed. */
int32_t PowerWriteFriendlyName(void *root, const GUID *scheme, const GUID *subgroup, const GUID *setting, const void *buffer, int64_t buffer_size)
{
    (void)root;
    int s = find_scheme(scheme);
    if (s < 0 || subgroup || setting || !buffer || buffer_size < 0 || buffer_size > (NAME_CHARS - 1) * 2 || buffer_size % 2)
        return ERROR_INVALID_PARAMETER;
    NAME *name = &schemes[s].name;
    memcpy(name->text, buffer, (size_t)buffer_size);
    name->bytes = buffer_size;
    if (!buffer_size || name->text[buffer_size / 2 - 1]) {
        name->text[buffer_size / 2] = 0;
        name->bytes += 2;
    }
    return ERROR_SUCCESS;
}

/* One GUID for each index: of the schemes, of the subgroups, or of the settings of a subgroup. */
int32_t PowerEnumerate(void *root, const GUID *scheme, const GUID *subgroup, int32_t access, int64_t index, void *buffer, int64_t *buffer_size)
{
    (void)root;
    int g = find_subgroup(subgroup);
    if (index < 0 || (scheme && find_scheme(scheme) < 0))
        return ERROR_INVALID_PARAMETER;
    start();
    if (access == ACCESS_SCHEME) {
        for (int s = 0; s < MAX_SCHEMES; s++)
            if (schemes[s].used && index-- == 0)
                return give(&schemes[s].id, sizeof(GUID), buffer, buffer_size);
    } else if (access == ACCESS_SUBGROUP) {
        if (index < SUBGROUPS)
            return give(&subgroups[index].id, sizeof(GUID), buffer, buffer_size);
    } else if (access == ACCESS_INDIVIDUAL_SETTING && g >= 0) {
        for (int i = 0; i < SETTINGS; i++)
            if (settings[i].subgroup == g && index-- == 0)
                return give(&settings[i].id, sizeof(GUID), buffer, buffer_size);
    } else {
        return ERROR_INVALID_PARAMETER;
    }
    return ERROR_NO_MORE_ITEMS;
}

/* For each index, the current and the default AC or DC value of the subgroup's settings, two DWORDs. */
int32_t ReadCurrentAndDefaultPowerSettings(void *root, const GUID *scheme, const GUID *subgroup, int32_t access, int64_t index, void *buffer, int64_t *buffer_size)
{
    (void)root;
    int s = find_scheme(scheme), g = find_subgroup(subgroup);
    if (s < 0 || g < 0 || index < 0 || (access != ACCESS_AC_POWER_SETTING_INDEX && access != ACCESS_DC_POWER_SETTING_INDEX))
        return ERROR_INVALID_PARAMETER;
    for (int i = 0; i < SETTINGS; i++)
        if (settings[i].subgroup == g && index-- == 0) {
            int32_t values[2] = { access == ACCESS_AC_POWER_SETTING_INDEX ? schemes[s].ac[i] : schemes[s].dc[i],
                                  access == ACCESS_AC_POWER_SETTING_INDEX ? settings[i].ac_default : settings[i].dc_default };
            return give(values, sizeof(values), buffer, buffer_size);
        }
    return ERROR_NO_MORE_ITEMS;
}

int32_t PowerReadSettingAttributes(const GUID *subgroup, const GUID *setting)
{
    int i = find_setting(subgroup, setting);
    return i < 0 ? 0 : settings[i].attributes;
}

/* The current user may write every scheme, subgroup and setting there is, and create schemes. */
int32_t PowerSettingAccessCheck(int32_t access, const GUID *id)
{
    int known = 0;
    if (access == ACCESS_SCHEME || access == ACCESS_ACTIVE_SCHEME)
        known = find_scheme(id) >= 0;
    else if (access == ACCESS_SUBGROUP)
        known = find_subgroup(id) >= 0;
    else if (access == ACCESS_INDIVIDUAL_SETTING)
        for (int i = 0; i < SETTINGS; i++)
            known |= !memcmp(&settings[i].id, id, sizeof(GUID));
    else if (access == ACCESS_CREATE_SCHEME)
        known = 1;
    return known ? ERROR_SUCCESS : ERROR_INVALID_PARAMETER;
}

/* Every level that POWER_INFORMATION_LEVEL names reads as zeroes here. */
int32_t CallNtPowerInformation(int32_t level, void *input, int32_t input_size, void *output, int32_t output_size)
{
    (void)input;
    (void)input_size;
    if ((level != 4 && level != 18 && level != 19 && level != 22) || output_size < 0 || (!output && output_size))
        return STATUS_INVALID_PARAMETER;
    memset(output, 0, (size_t)output_size);
    return 0;
}

int32_t PowerDeterminePlatformRole(void)
{
    return PLATFORM_ROLE_DESKTOP;
}

static int32_t read_range(const GUID *subgroup, const GUID *setting, int32_t *value, int which)
{
    int i = find_setting(subgroup, setting);
    if (i < 0)
        return ERROR_INVALID_PARAMETER;
    *value = which == 0 ? settings[i].min : which == 1 ? settings[i].max : settings[i].increment;
    return ERROR_SUCCESS;
}

int32_t PowerReadValueMin(void *root, const GUID *subgroup, const GUID *setting, int32_t *value)
{
    (void)root;
    return read_range(subgroup, setting, value, 0);
}

int32_t PowerReadValueMax(void *root, const GUID *subgroup, const GUID *setting, int32_t *value)
{
    (void)root;
    return read_range(subgroup, setting, value, 1);
}

int32_t PowerReadValueIncrement(void *root, const GUID *subgroup, const GUID *setting, int32_t *value)
{
    (void)root;
    return read_range(subgroup, setting, value, 2);
}

/* The possible values run from the minimum to the maximum by the increment, each a REG_DWORD. */
int32_t PowerReadPossibleValue(void *root, const GUID *subgroup, const GUID *setting, int64_t *type, int64_t index, void *buffer, int64_t *buffer_size)
{
    (void)root;
    int i = find_setting(subgroup, setting);
    if (i < 0 || index < 0)
        return ERROR_INVALID_PARAMETER;
    int64_t value = settings[i].min + index * settings[i].increment;
    if (value > settings[i].max)
        return ERROR_NO_MORE_ITEMS;
    int32_t dword = (int32_t)value;
    *type = REG_DWORD;
    return give(&dword, sizeof(dword), buffer, buffer_size);
}

/* Reads or writes one value of a scheme's setting: AC or DC, current or default. */
static int32_t value(const GUID *scheme, const GUID *subgroup, const GUID *setting, int dc, int is_default, int32_t *read, const int32_t *write)
{
    int s = find_scheme(scheme), i = find_setting(subgroup, setting);
    if (s < 0 || i < 0 || (write && (*write < settings[i].min || *write > settings[i].max)))
        return ERROR_INVALID_PARAMETER;
    int32_t *current = dc ? &schemes[s].dc[i] : &schemes[s].ac[i];
    if (write)
        *current = *write;
    else
        *read = is_default ? (dc ? settings[i].dc_default : settings[i].ac_default) : *current;
    return ERROR_SUCCESS;
}

int32_t PowerWriteACValueIndex(void *root, const GUID *scheme, const GUID *subgroup, const GUID *setting, int32_t index)
{
    (void)root;
    return value(scheme, subgroup, setting, 0, 0, NULL, &index);
}

int32_t PowerWriteDCValueIndex(void *root, const GUID *scheme, const GUID *subgroup, const GUID *setting, int32_t index)
{
    (void)root;
    return value(scheme, subgroup, setting, 1, 0, NULL, &index);
}

int32_t PowerReadACValueIndex(void *root, const GUID *scheme, const GUID *subgroup, const GUID *setting, int32_t *index)
{
    (void)root;
    return value(scheme, subgroup, setting, 0, 0, index, NULL);
}

int32_t PowerReadACDefaultIndex(void *root, const GUID *scheme, const GUID *subgroup, const GUID *setting, int32_t *index)
{
    (void)root;
    return value(scheme, subgroup, setting, 0, 1, index, NULL);
}

int32_t PowerReadDCValueIndex(void *root, const GUID *scheme, const GUID *subgroup, const GUID *setting, int32_t *index)
{
    (void)root;
    return value(scheme, subgroup, setting, 1, 0, index, NULL);
}

int32_t PowerReadDCDefaultIndex(void *root, const GUID *scheme, const GUID *subgroup, const GUID *setting, int32_t *index)
{
    (void)root;
    return value(scheme, subgroup, setting, 1, 1, index, NULL);
}
