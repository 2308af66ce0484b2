/*
 * Stand-in for the Windows profile API (GetPrivateProfileString and
 * WritePrivateProfileString of kernel32.dll), so that the program's INI file
 * works under Mono on Linux. Written from the program's own calls in
 * DS10/src/INIFileIO.cs: section and key are always given, strings arrive
 * as UTF-8 char*, and the path uses '\' as separator.
 *
 * Build:  gcc -shared -fPIC -O2 -o libkernel32ini.so stubs/kernel32/kernel32.c
 * Mono finds it through a <dllmap dll="kernel32.dll" .../> in DS10.exe.config.
 *
 * File format: "[section]" headers and "key=value" lines; names compare
 * case-insensitively; blanks around names and values are ignored; lines
 * starting with ';' and lines without '=' are not keys. New lines end in
 * CRLF, as on Windows, unless the file already uses LF only.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Copy of path with every '\' turned into '/'. Caller frees. */
static char *unix_path(const char *path)
{
    char *p, *s = strdup(path);
    if (s)
        for (p = s; *p; p++)
            if (*p == '\\')
                *p = '/';
    return s;
}

/* Whole file as a NUL-terminated buffer; NULL if it can't be read. */
static char *read_file(const char *path, size_t *len)
{
    char *u = unix_path(path), *buf = NULL;
    FILE *f = u ? fopen(u, "rb") : NULL;
    long n;

    free(u);
    if (!f)
        return NULL;
    if (fseek(f, 0, SEEK_END) == 0 && (n = ftell(f)) >= 0 &&
        fseek(f, 0, SEEK_SET) == 0 && (buf = malloc((size_t)n + 1)) != NULL) {
        *len = fread(buf, 1, (size_t)n, f);
        buf[*len] = '\0';
    }
    fclose(f);
    return buf;
}

/* Trim blanks (and a line's CR) from both ends of [*b, *e). */
static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b))
        (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1]))
        (*e)--;
}

/* Does [b, e) equal name, ignoring ASCII case? */
static int same(const char *b, const char *e, const char *name)
{
    size_t n = (size_t)(e - b);
    return strlen(name) == n && strncasecmp(b, name, n) == 0;
}

/*
 * Scan the text for section/key. Results (offsets into text, -1 if absent):
 *   key_line: start of the key's line;  val_b/val_e: its trimmed value;
 *   key_b/key_e: its trimmed name;
 *   sect_end: end of the section's last non-blank line (where a new key goes);
 *   key_end: end of the key's line, before its CR/LF.
 */
struct hit {
    long key_line, key_end, key_b, key_e, val_b, val_e, sect_end;
};

static void scan(const char *text, size_t len, const char *section,
                 const char *key, struct hit *h)
{
    const char *p = text, *end = text + len;
    int in_sect = 0;

    h->key_line = h->key_end = h->key_b = h->key_e = -1;
    h->val_b = h->val_e = h->sect_end = -1;
    while (p < end) {
        const char *nl = memchr(p, '\n', (size_t)(end - p));
        const char *le = nl ? nl : end;            /* line end, before '\n' */
        const char *b = p, *e = le, *eq;

        trim(&b, &e);
        if (b < e && *b == '[') {
            const char *cb = b + 1, *ce = memchr(cb, ']', (size_t)(e - cb));
            if (!ce)
                ce = e;
            trim(&cb, &ce);
            if (in_sect)
                break;                              /* first match only */
            in_sect = same(cb, ce, section);
            if (in_sect)
                h->sect_end = le - text;
        } else if (in_sect && b < e) {
            h->sect_end = le - text;
            eq = *b == ';' ? NULL : memchr(b, '=', (size_t)(e - b));
            if (eq) {
                const char *kb = b, *ke = eq, *vb = eq + 1, *ve = e;
                trim(&kb, &ke);
                trim(&vb, &ve);
                if (same(kb, ke, key)) {
                    h->key_line = p - text;
                    h->key_end = (le > p && le[-1] == '\r' ? le - 1 : le) - text;
                    h->key_b = kb - text;
                    h->key_e = ke - text;
                    h->val_b = vb - text;
                    h->val_e = ve - text;
                    return;
                }
            }
        }
        p = nl ? nl + 1 : end;
    }
}

int GetPrivateProfileString(const char *section, const char *key,
                            const char *def, char *out, int size,
                            const char *path)
{
    size_t len = 0, n;
    char *text = NULL;
    const char *vb, *ve;
    struct hit h;

    if (!out || size <= 0)
        return 0;
    if (!def)
        def = "";
    vb = def;
    ve = def + strlen(def);
    while (ve > vb && isspace((unsigned char)ve[-1]))   /* Windows trims the default */
        ve--;

    if (section && key && path && (text = read_file(path, &len)) != NULL) {
        scan(text, len, section, key, &h);
        if (h.key_line >= 0) {
            vb = text + h.val_b;
            ve = text + h.val_e;
            /* A value in matching quotes comes back without them. */
            if (ve - vb >= 2 && (*vb == '"' || *vb == '\'') && ve[-1] == *vb) {
                vb++;
                ve--;
            }
        }
    }

    n = (size_t)(ve - vb);
    if (n > (size_t)size - 1) {
        n = (size_t)size - 1;
        while (n > 0 && ((unsigned char)vb[n] & 0xC0) == 0x80)
            n--;                /* don't cut a UTF-8 character in half */
    }
    memcpy(out, vb, n);
    out[n] = '\0';
    free(text);
    return (int)n;
}

int WritePrivateProfileString(const char *section, const char *key,
                              const char *value, const char *path)
{
    size_t len = 0, cap;
    char *text, *out, *u;
    FILE *f;
    struct hit h;
    int ok;
    size_t o = 0;
    const char *eol;

    if (!section || !key || !path)
        return 0;
    text = read_file(path, &len);
    if (!text) {                /* missing file: start empty */
        text = strdup("");
        len = 0;
    }
    if (!text)
        return 0;
    scan(text, len, section, key, &h);
    /* New lines end in CRLF, unless the file already uses LF only. */
    eol = strchr(text, '\n') && !strstr(text, "\r\n") ? "\n" : "\r\n";

    cap = len + strlen(section) + strlen(key) + (value ? strlen(value) : 0) + 16;
    out = malloc(cap);
    if (!out) {
        free(text);
        return 0;
    }

#define PUT(s, n) (memcpy(out + o, (s), (n)), o += (n))
    if (h.key_line >= 0) {
        /* Replace the key's line (a NULL value removes it, as on Windows). */
        PUT(text, (size_t)h.key_line);
        if (value) {
            PUT(text + h.key_b, (size_t)(h.key_e - h.key_b));
            PUT("=", 1);
            PUT(value, strlen(value));
            PUT(text + h.key_end, len - (size_t)h.key_end);
        } else {
            const char *nl = memchr(text + h.key_end, '\n', len - (size_t)h.key_end);
            size_t rest = nl ? (size_t)(nl + 1 - text) : len;
            PUT(text + rest, len - rest);
        }
    } else if (!value) {
        PUT(text, len);         /* nothing to remove */
    } else if (h.sect_end >= 0) {
        /* Append the key after the section's last line. */
        size_t at = (size_t)h.sect_end;
        PUT(text, at);
        if (at < len && text[at] == '\n') {
            PUT("\n", 1);       /* keep that line's own ending */
            at++;
        } else if (at == len) {
            PUT(eol, strlen(eol));
        }
        PUT(key, strlen(key));
        PUT("=", 1);
        PUT(value, strlen(value));
        PUT(eol, strlen(eol));
        PUT(text + at, len - at);
    } else {
        /* New section at the end of the file. */
        PUT(text, len);
        if (len > 0 && text[len - 1] != '\n')
            PUT(eol, strlen(eol));
        PUT("[", 1);
        PUT(section, strlen(section));
        PUT("]", 1);
        PUT(eol, strlen(eol));
        PUT(key, strlen(key));
        PUT("=", 1);
        PUT(value, strlen(value));
        PUT(eol, strlen(eol));
    }
#undef PUT

    u = unix_path(path);
    f = u ? fopen(u, "wb") : NULL;     /* does not create missing folders */
    ok = f && fwrite(out, 1, o, f) == o;
    if (f && fclose(f) != 0)
        ok = 0;
    free(u);
    free(out);
    free(text);
    return ok;
}
