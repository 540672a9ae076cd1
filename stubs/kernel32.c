/* Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString, so INIFileUtil runs off Windows. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { const char *s, *e; } span;

static span trim(const char *s, const char *e)
{
    while (s < e && isspace((unsigned char)*s)) s++;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    return (span){ s, e };
}

static int same(span a, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(a.e - a.s) == n && strncasecmp(a.s, name, n) == 0;
}

/* Reads the whole file, with backslashes taken as separators; a missing file reads as empty. */
static char *load(const char *file, char **path, size_t *len)
{
    *path = strdup(file);
    for (char *c = *path; *c; c++)
        if (*c == '\\') *c = '/';
    char *data = NULL;
    *len = 0;
    FILE *f = fopen(*path, "rb");
    if (f && fseek(f, 0, SEEK_END) == 0) {
        long size = ftell(f);
        rewind(f);
        data = malloc(size > 0 ? size : 1);
        *len = fread(data, 1, size > 0 ? size : 0, f);
    }
    if (f) fclose(f);
    return data ? data : malloc(1);
}

/* Finds key in section. Returns 1 with *line set to the key's trimmed line; otherwise 0 with
   line->s at the end of the section's last line, or NULL where there is no such section. */
static int find(const char *p, const char *end, const char *section, const char *key, span *line)
{
    int in = 0;
    line->s = NULL;
    while (p < end) {
        const char *nl = memchr(p, '\n', end - p);
        const char *next = nl ? nl + 1 : end;
        span t = trim(p, nl ? nl : end);
        if (t.s < t.e && *t.s == '[') {
            if (in) return 0;
            const char *close = memchr(t.s, ']', t.e - t.s);
            in = same(trim(t.s + 1, close ? close : t.e), section);
            if (in) line->s = next;
        } else if (in && t.s < t.e) {
            const char *eq = memchr(t.s, '=', t.e - t.s);
            if (eq && same(trim(t.s, eq), key)) {
                *line = t;
                return 1;
            }
            line->s = next;
        }
        p = next;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *file)
{
    char *path;
    size_t len;
    char *data = load(file, &path, &len);
    span line, value = { def, def + strlen(def) };
    if (find(data, data + len, section, key, &line))
        value = trim(memchr(line.s, '=', line.e - line.s) + 1, line.e);
    int n = 0;
    if (size > 0) {
        n = value.e - value.s < size - 1 ? (int)(value.e - value.s) : size - 1;
        memcpy(buffer, value.s, n);
        buffer[n] = '\0';
    }
    free(data);
    free(path);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    char *path;
    size_t len;
    char *data = load(file, &path, &len);
    const char *end = data + len;
    span line;
    int found = find(data, end, section, key, &line);
    const char *from = line.s ? line.s : end, *to = found ? line.e : from;
    FILE *f = fopen(path, "wb");
    long ok = 0;
    if (f) {
        fwrite(data, 1, from - data, f);
        if (!found && from > data && from[-1] != '\n') fputs("\r\n", f);
        if (!line.s) fprintf(f, "[%s]\r\n", section);
        fprintf(f, found ? "%s=%s" : "%s=%s\r\n", key, value);
        fwrite(to, 1, end - to, f);
        ok = fclose(f) == 0;
    }
    free(data);
    free(path);
    return ok;
}
