/* Stand-in for the two kernel32 profile readers CCDash calls (GetPrivateProfileIntA and
   GetPrivateProfileStringA): they read "[section] key=value" INI files. Backslashes in the path
   are taken as '/'. Section and key names match without regard to case, as on Windows. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

/* Copies the value of section/key into out (size n); returns 1 when found. */
static int find_value(const char *section, const char *key, const char *path, char *out, size_t n)
{
    char file[4096], line[4096], *p, *s, *eq;
    int in_section = 0, found = 0;
    FILE *f;
    snprintf(file, sizeof file, "%s", path ? path : "");
    for (p = file; *p; p++) if (*p == '\\') *p = '/';
    f = fopen(file, "r");
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        s = trim(line);
        if (*s == '[') {
            p = strchr(s, ']');
            if (p) *p = '\0';
            in_section = strcasecmp(trim(s + 1), section) == 0;
        } else if (in_section && *s != ';' && (eq = strchr(s, '=')) != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0) {
                snprintf(out, n, "%s", trim(eq + 1));
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}

unsigned int GetPrivateProfileIntA(const char *section, const char *key, int def, const char *path)
{
    char value[256];
    if (!find_value(section, key, path, value, sizeof value)) return (unsigned int)def;
    return (unsigned int)strtol(value, NULL, 10);
}

unsigned int GetPrivateProfileStringA(const char *section, const char *key, const char *def,
                                      char *ret, unsigned int size, const char *path)
{
    char value[4096];
    if (size == 0) return 0;
    if (!find_value(section, key, path, value, sizeof value)) snprintf(value, sizeof value, "%s", def ? def : "");
    snprintf(ret, size, "%s", value);
    return (unsigned int)strlen(ret);
}
