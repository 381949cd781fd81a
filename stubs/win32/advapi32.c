/* Stand-in for the three advapi32 registry calls CCDash makes. There is no registry here, so
   RegOpenKeyExW answers "not found" and the caller keeps its default. */
#include <stdint.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6

int RegOpenKeyExW(uintptr_t key, const void *subKey, unsigned int options, int sam, uintptr_t *result)
{
    (void)key; (void)subKey; (void)options; (void)sam;
    *result = 0;
    return ERROR_FILE_NOT_FOUND;
}

int RegQueryValueExW(uintptr_t key, const void *name, int reserved, unsigned int *type, void *data, int *size)
{
    (void)key; (void)name; (void)reserved; (void)data; (void)size;
    *type = 0;
    return ERROR_INVALID_HANDLE;
}

int RegCloseKey(uintptr_t key)
{
    (void)key;
    return ERROR_INVALID_HANDLE;
}
