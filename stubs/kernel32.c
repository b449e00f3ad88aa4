/*
 * Stand-in for the two kernel32 functions UnitRegistrationUpgrade calls through P/Invoke
 * (GetPrivateProfileString / WritePrivateProfileString): Linux has no kernel32. Built as
 * libkernel32.so beside the program, where Mono finds the library the code names. It reads and
 * writes the same INI files ("[section]" lines, then "key=value" lines; section and key names
 * compared without regard to case), as the Windows functions do for the calls the code makes.
 * The program builds its paths with backslashes; they are read as '/'.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_LINES 4096
#define MAX_LINE 1024

static char *lines[MAX_LINES];
static int count;

static void unix_path(const char *path, char *out, size_t size)
{
    snprintf(out, size, "%s", path);
    for (char *p = out; *p; p++)
        if (*p == '\\')
            *p = '/';
}

static void load(const char *path)
{
    char name[4096], buf[MAX_LINE];
    unix_path(path, name, sizeof name);
    count = 0;
    FILE *f = fopen(name, "r");
    if (!f)
        return;
    while (count < MAX_LINES && fgets(buf, sizeof buf, f))
    {
        buf[strcspn(buf, "\r\n")] = 0;
        lines[count++] = strdup(buf);
    }
    fclose(f);
}

static void release(void)
{
    for (int i = 0; i < count; i++)
        free(lines[i]);
    count = 0;
}

/* index of the line "[section]", or -1 */
static int find_section(const char *section)
{
    for (int i = 0; i < count; i++)
    {
        size_t n = strlen(section);
        if (lines[i][0] == '[' && strncasecmp(lines[i] + 1, section, n) == 0 && lines[i][n + 1] == ']')
            return i;
    }
    return -1;
}

/* index of the line "key=..." in the section starting at line s, or -1; *end = first line after the section */
static int find_key(int s, const char *key, int *end)
{
    int i;
    size_t n = strlen(key);
    for (i = s + 1; i < count && lines[i][0] != '['; i++)
        if (strncasecmp(lines[i], key, n) == 0 && lines[i][n] == '=')
            break;
    int found = i < count && lines[i][0] != '[' ? i : -1;
    while (i < count && lines[i][0] != '[')
        i++;
    *end = i;
    return found;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    const char *value = def ? def : "";
    int end;
    load(path);
    int s = find_section(section);
    int k = s < 0 ? -1 : find_key(s, key, &end);
    if (k >= 0)
        value = lines[k] + strlen(key) + 1;
    snprintf(ret, size, "%s", value);
    release();
    return (int)strlen(ret);
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char name[4096], line[MAX_LINE];
    int end;
    load(path);
    snprintf(line, sizeof line, "%s=%s", key, val ? val : "");
    int s = find_section(section);
    if (s < 0 && count + 2 <= MAX_LINES)
    {
        snprintf(name, sizeof name, "[%s]", section);
        lines[count++] = strdup(name);
        lines[count++] = strdup(line);
    }
    else if (s >= 0)
    {
        int k = find_key(s, key, &end);
        if (k >= 0)
        {
            free(lines[k]);
            lines[k] = strdup(line);
        }
        else if (count < MAX_LINES)
        {
            memmove(lines + end + 1, lines + end, (count - end) * sizeof(char *));
            lines[end] = strdup(line);
            count++;
        }
    }
    unix_path(path, name, sizeof name);
    FILE *f = fopen(name, "w");
    if (f)
    {
        for (int i = 0; i < count; i++)
            fprintf(f, "%s\r\n", lines[i]);
        fclose(f);
    }
    release();
    return f != NULL;
}
