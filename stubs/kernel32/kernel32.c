/*
 * Stand-in for kernel32.dll's GetShortPathName / GetLongPathName (Windows API), the two calls
 * SClsCommonUtil.ConvPath declares. Built with gcc into libzenvolin-kernel32.so beside
 * ZenvoLin.dll; ZenvoLin.dll.config maps "kernel32.dll" to it for Mono. Mono marshals the
 * CharSet.Auto / LPTStr strings as UTF-8 char*, so sizes here count bytes.
 * A path on this file system has no 8.3 form, so both calls give the path back as it is, with the
 * Win32 rules: missing path 0; buffer too small (or none) the size needed including the
 * terminator; success the length copied without the terminator.
 */
#include <stddef.h>
#include <string.h>
#include <sys/stat.h>

static unsigned int conv_path(const char *path, char *buffer, unsigned int cch)
{
    struct stat st;
    size_t len;

    if (path == NULL || stat(path, &st) != 0) {
        return 0;
    }
    len = strlen(path);
    if (buffer == NULL || cch < len + 1) {
        return (unsigned int)(len + 1);
    }
    memmove(buffer, path, len + 1);
    return (unsigned int)len;
}

unsigned int GetShortPathName(const char *lpszLongPath, char *lpszShortPath, unsigned int cchBuffer)
{
    return conv_path(lpszLongPath, lpszShortPath, cchBuffer);
}

unsigned int GetLongPathName(const char *lpszShortPath, char *lpszLongPath, unsigned int cchBuffer)
{
    return conv_path(lpszShortPath, lpszLongPath, cchBuffer);
}
