/* Stand-in for kernel32.dll (libkernel32.so, found by Mono for DllImport("kernel32")): the
   profile functions GetPrivateProfileString / WritePrivateProfileString with the Windows INI
   behaviour, GetLastError and GetTickCount.
   INI files are handled as bytes. Section and key names match without regard to ASCII case;
   values are trimmed and lose one pair of enclosing quotes when read; a rewrite keeps every
   other line and the file's line ends (\r\n or \n; \r\n for a new file). */
#define _GNU_SOURCE
#include "winpath.h"
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

/* ---- clock ---------------------------------------------------------------------------- */

/* Milliseconds since boot from the clock Mono's Environment.TickCount reads here (measured:
   CLOCK_MONOTONIC_COARSE; the fine CLOCK_MONOTONIC runs up to a tick ahead of it, which would
   make "now - last input" come out negative). */
uint32_t GetTickCount(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC_COARSE, &t);
    return (uint32_t)((uint64_t)t.tv_sec * 1000u + (uint64_t)t.tv_nsec / 1000000u);
}

uint32_t GetLastError(void)
{
    return 0;
}

/* ---- INI text --------------------------------------------------------------------------- */

enum { L_OTHER, L_SECTION, L_KEY };

struct line {
    const char *s;      /* line start */
    size_t len;         /* without the line end */
    size_t eol;         /* 0 (last line without end), 1 (\n) or 2 (\r\n) */
    int kind;
    const char *name;   /* section or key name, trimmed */
    size_t nlen;
    const char *val;    /* key value, trimmed */
    size_t vlen;
};

struct ini {
    char *buf;
    size_t size;
    size_t bom;         /* 3 if the file starts with a UTF-8 byte order mark */
    struct line *lines;
    size_t count;
};

static int blank(char c)
{
    return c == ' ' || c == '\t';
}

static void trim(const char **s, size_t *n)
{
    while (*n && blank(**s))
        ++*s, --*n;
    while (*n && blank((*s)[*n - 1]))
        --*n;
}

static int same(const char *a, size_t an, const char *b)
{
    size_t bn = strlen(b);
    trim(&b, &bn);
    return an == bn && strncasecmp(a, b, an) == 0;
}

static void parse(struct ini *ini)
{
    const char *p = ini->buf, *end = ini->buf + ini->size;
    size_t cap = 16;
    ini->count = 0;
    ini->bom = ini->size >= 3 && memcmp(p, "\xEF\xBB\xBF", 3) == 0 ? 3 : 0;
    p += ini->bom;
    ini->lines = malloc(cap * sizeof *ini->lines);
    while (p < end && ini->lines) {
        const char *nl = memchr(p, '\n', (size_t)(end - p));
        struct line l;
        memset(&l, 0, sizeof l);
        l.s = p;
        if (nl) {
            l.len = (size_t)(nl - p);
            l.eol = 1;
            if (l.len && p[l.len - 1] == '\r')
                l.len--, l.eol = 2;
        } else
            l.len = (size_t)(end - p);
        p += l.len + l.eol;

        const char *t = l.s;
        size_t tn = l.len;
        trim(&t, &tn);
        if (tn && t[0] == '[') {
            const char *close = memchr(t, ']', tn);
            l.kind = L_SECTION;
            l.name = t + 1;
            l.nlen = close ? (size_t)(close - t - 1) : tn - 1;
            trim(&l.name, &l.nlen);
        } else if (tn && t[0] != ';') {
            const char *eq = memchr(t, '=', tn);
            if (eq) {
                l.kind = L_KEY;
                l.name = t;
                l.nlen = (size_t)(eq - t);
                trim(&l.name, &l.nlen);
                l.val = eq + 1;
                l.vlen = (size_t)(t + tn - eq - 1);
                trim(&l.val, &l.vlen);
            }
        }
        if (ini->count == cap) {
            struct line *m = realloc(ini->lines, (cap *= 2) * sizeof *m);
            if (!m) {
                free(ini->lines);
                ini->lines = NULL;
                break;
            }
            ini->lines = m;
        }
        ini->lines[ini->count++] = l;
    }
    if (!ini->lines)
        ini->count = 0;
}

/* Reads the whole file; fd stays open (and locked) when fdp is given. */
static int load(const char *path, struct ini *ini, int flags, int lock, int *fdp)
{
    memset(ini, 0, sizeof *ini);
    int fd = open(path, flags, 0666);
    if (fd < 0)
        return -1;
    flock(fd, lock);
    struct stat st;
    size_t cap = fstat(fd, &st) == 0 && st.st_size > 0 ? (size_t)st.st_size + 1 : 4096;
    ini->buf = malloc(cap);
    for (;;) {
        if (!ini->buf)
            break;
        if (ini->size == cap) {
            char *m = realloc(ini->buf, cap *= 2);
            if (!m) {
                free(ini->buf);
                ini->buf = NULL;
                break;
            }
            ini->buf = m;
        }
        ssize_t r = read(fd, ini->buf + ini->size, cap - ini->size);
        if (r < 0 && errno == EINTR)
            continue;
        if (r <= 0)
            break;
        ini->size += (size_t)r;
    }
    if (!ini->buf) {
        close(fd);
        return -1;
    }
    parse(ini);
    if (fdp)
        *fdp = fd;
    else
        close(fd);
    return 0;
}

static void unload(struct ini *ini)
{
    free(ini->buf);
    free(ini->lines);
}

/* ---- GetPrivateProfileString ------------------------------------------------------------ */

/* Copies n bytes of s, cut to size-1 bytes (not inside a UTF-8 sequence), and terminates. */
static int copy_out(char *ret, int size, const char *s, size_t n)
{
    if (n > (size_t)size - 1) {
        size_t cut = (size_t)size - 1, k = cut;
        while (k > 0 && cut - k < 3 && ((unsigned char)s[k] & 0xC0) == 0x80)
            k--;
        if (k < cut && ((unsigned char)s[k] & 0xC0) == 0xC0)
            cut = k;
        n = cut;
    }
    memcpy(ret, s, n);
    ret[n] = '\0';
    return (int)n;
}

/* Names as a list: each ends with '\0', the list with one more '\0'. */
static int list_out(char *ret, int size, struct ini *ini, const char *section)
{
    size_t pos = 0, i;
    int in = 0;
    if (size < 2) {
        ret[0] = '\0';
        return 0;
    }
    for (i = 0; i < ini->count; i++) {
        struct line *l = &ini->lines[i];
        if (l->kind == L_SECTION)
            in = section && same(l->name, l->nlen, section);
        if (section ? !(in && l->kind == L_KEY) : l->kind != L_SECTION)
            continue;
        if (pos + l->nlen + 1 > (size_t)size - 1) {
            size_t m = (size_t)size - 2 - pos;
            memcpy(ret + pos, l->name, m);
            ret[size - 2] = ret[size - 1] = '\0';
            return size - 2;
        }
        memcpy(ret + pos, l->name, l->nlen);
        pos += l->nlen;
        ret[pos++] = '\0';
    }
    ret[pos] = '\0';
    return (int)pos;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char path[4096];
    struct ini ini;
    size_t i;
    int in = 0;

    if (!ret || size <= 0)
        return 0;
    int have = file && win_path(file, path, sizeof path) == 0 &&
               load(path, &ini, O_RDONLY, LOCK_SH, NULL) == 0;

    if (!section || !key) {     /* the list of section names, or of the section's keys */
        int n = 0;
        ret[0] = ret[size > 1] = '\0';
        if (have) {
            n = list_out(ret, size, &ini, section);
            unload(&ini);
        }
        return n;
    }
    for (i = 0; have && i < ini.count; i++) {
        struct line *l = &ini.lines[i];
        if (l->kind == L_SECTION)
            in = same(l->name, l->nlen, section);
        else if (in && l->kind == L_KEY && same(l->name, l->nlen, key)) {
            const char *v = l->val;
            size_t vn = l->vlen;
            if (vn >= 2 && (v[0] == '"' || v[0] == '\'') && v[vn - 1] == v[0])
                v++, vn -= 2;
            int n = copy_out(ret, size, v, vn);
            unload(&ini);
            return n;
        }
    }
    if (have)
        unload(&ini);
    if (!def)
        def = "";
    size_t dn = strlen(def);
    while (dn && blank(def[dn - 1]))
        dn--;
    return copy_out(ret, size, def, dn);
}

/* ---- WritePrivateProfileString ---------------------------------------------------------- */

struct out {
    char *p;
    size_t n, cap;
    int bad;
};

static void put(struct out *o, const char *s, size_t n)
{
    if (o->bad || n == 0)
        return;
    if (o->n + n > o->cap) {
        size_t cap = (o->n + n) * 2 + 256;
        char *m = realloc(o->p, cap);
        if (!m) {
            o->bad = 1;
            return;
        }
        o->p = m;
        o->cap = cap;
    }
    memcpy(o->p + o->n, s, n);
    o->n += n;
}

static void puts_(struct out *o, const char *s)
{
    put(o, s, strlen(s));
}

static int is_blank_line(const struct line *l)
{
    size_t k;
    for (k = 0; k < l->len; k++)
        if (!blank(l->s[k]))
            return 0;
    return 1;
}

/* Before a new section: end the last line, and leave one blank line after text. */
static void separate(struct out *o, size_t from, const char *nl)
{
    size_t e = o->n, b;
    if (e <= from)
        return;
    if (o->p[e - 1] != '\n') {
        puts_(o, nl);
        puts_(o, nl);
        return;
    }
    e--;
    if (e > from && o->p[e - 1] == '\r')
        e--;
    for (b = e; b > from && o->p[b - 1] != '\n'; b--)
        ;
    for (; b < e; b++)
        if (!blank(o->p[b])) {
            puts_(o, nl);
            break;
        }
}

static int write_all(int fd, const char *p, size_t n)
{
    if (lseek(fd, 0, SEEK_SET) < 0)
        return -1;
    while (n) {
        ssize_t w = write(fd, p, n);
        if (w < 0 && errno == EINTR)
            continue;
        if (w <= 0)
            return -1;
        p += w, n -= (size_t)w;
    }
    return 0;
}

/* key == NULL deletes the section, value == NULL deletes the key; otherwise the file, section
   and key are created as needed and the key's value is set. Returns nonzero on success. */
long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *file)
{
    char path[4096];
    struct ini ini;
    int fd;
    int setting = key && value;

    if (!section)
        return 1;   /* Windows: flush the (here nonexistent) cache */
    if (!file || win_path(file, path, sizeof path) != 0)
        return 0;
    if (load(path, &ini, setting ? O_RDWR | O_CREAT : O_RDWR, LOCK_EX, &fd) != 0)
        return !setting && errno == ENOENT;

    const char *nl = "\r\n";
    const char *first = memchr(ini.buf, '\n', ini.size);
    if (first && (first == ini.buf || first[-1] != '\r'))
        nl = "\n";

    /* Which lines go, which one is replaced, after which one a new key goes (the last
       non-blank line of the first section of that name). */
    char *skip = calloc(ini.count + 1, 1);
    size_t i, repl = (size_t)-1, after = (size_t)-1;
    int in = 0, sections = 0;
    for (i = 0; skip && i < ini.count; i++) {
        struct line *l = &ini.lines[i];
        if (l->kind == L_SECTION) {
            in = same(l->name, l->nlen, section);
            sections += in;
        }
        if (!in)
            continue;
        if (!key)
            skip[i] = 1;
        else if (l->kind == L_KEY && same(l->name, l->nlen, key)) {
            if (!value)
                skip[i] = 1;
            else if (repl == (size_t)-1)
                repl = i;
        }
        if (sections == 1 && !is_blank_line(l))
            after = i;
    }

    struct out o = {0};
    put(&o, ini.buf, ini.bom);
    for (i = 0; skip && i < ini.count; i++) {
        struct line *l = &ini.lines[i];
        if (skip[i])
            continue;
        if (i == repl) {
            put(&o, l->s, (size_t)(l->name - l->s) + l->nlen);
            puts_(&o, "=");
            puts_(&o, value);
        } else
            put(&o, l->s, l->len);
        put(&o, l->s + l->len, l->eol);
        if (setting && repl == (size_t)-1 && i == after) {
            if (!l->eol)
                puts_(&o, nl);
            puts_(&o, key);
            puts_(&o, "=");
            puts_(&o, value);
            puts_(&o, nl);
        }
    }
    if (setting && !sections) {
        separate(&o, ini.bom, nl);
        puts_(&o, "[");
        puts_(&o, section);
        puts_(&o, "]");
        puts_(&o, nl);
        puts_(&o, key);
        puts_(&o, "=");
        puts_(&o, value);
        puts_(&o, nl);
    }

    int ok = skip && !o.bad;
    if (ok && (o.n != ini.size || (o.n && memcmp(o.p, ini.buf, o.n) != 0)))
        ok = write_all(fd, o.p, o.n) == 0 && ftruncate(fd, (off_t)o.n) == 0;
    free(o.p);
    free(skip);
    unload(&ini);
    close(fd);
    return ok;
}
