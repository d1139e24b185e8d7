/* Stand-in for MAPI32.DLL, Simple MAPI (libMAPI32.so, found by Mono for DllImport("MAPI32.DLL")):
   MAPILogon and MAPISendMail. Instead of a mail client's compose window, MAPISendMail hands the
   message to an outbox folder: $MAPI_OUTBOX (default /tmp/mapi-outbox) gets one new sub-folder
   per message with message.txt (From:/To:/Cc:/Bcc: lines, Subject:, a blank line, the body)
   and a copy of each attached file under its file name. A folder appears complete or not at
   all (it is filled under a dot-name, then renamed). */
#define _GNU_SOURCE
#include "winpath.h"
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

/* Simple MAPI structures (ULONG is 32 bits, strings ANSI), as the callers marshal them. */
typedef struct {
    uint32_t ulReserved;
    uint32_t ulRecipClass;      /* 0 originator, 1 To, 2 Cc, 3 Bcc */
    char *lpszName;
    char *lpszAddress;
    uint32_t ulEIDSize;
    void *lpEntryID;
} MapiRecipDesc;

typedef struct {
    uint32_t ulReserved;
    uint32_t flFlags;
    uint32_t nPosition;
    char *lpszPathName;
    char *lpszFileName;
    void *lpFileType;
} MapiFileDesc;

typedef struct {
    uint32_t ulReserved;
    char *lpszSubject;
    char *lpszNoteText;
    char *lpszMessageType;
    char *lpszDateReceived;
    char *lpszConversationID;
    uint32_t flFlags;
    MapiRecipDesc *lpOriginator;
    uint32_t nRecipCount;
    MapiRecipDesc *lpRecips;
    uint32_t nFileCount;
    MapiFileDesc *lpFiles;
} MapiMessage;

enum {
    SUCCESS_SUCCESS = 0,
    MAPI_E_FAILURE = 2,
    MAPI_E_ATTACHMENT_NOT_FOUND = 11,
    MAPI_E_ATTACHMENT_OPEN_FAILURE = 12,
    MAPI_E_ATTACHMENT_WRITE_FAILURE = 13,
    MAPI_E_BAD_RECIPTYPE = 15,
    MAPI_E_INVALID_MESSAGE = 17,
    MAPI_E_INVALID_RECIPS = 25,
};

uint32_t MAPILogon(uintptr_t ulUIParam, const char *profile, const char *password,
                   uint32_t flags, uint32_t reserved, uintptr_t *session)
{
    (void)ulUIParam, (void)profile, (void)password, (void)flags, (void)reserved;
    if (session)
        *session = 1;
    return SUCCESS_SUCCESS;
}

/* snprintf that fails (-1) rather than cut a path short. */
static int fmt(char *buf, size_t size, const char *f, ...)
{
    va_list a;
    va_start(a, f);
    int n = vsnprintf(buf, size, f, a);
    va_end(a);
    return n < 0 || (size_t)n >= size ? -1 : 0;
}

/* A header value on one line. */
static void put_value(FILE *f, const char *s)
{
    for (; s && *s; s++)
        fputc(*s == '\r' || *s == '\n' ? ' ' : *s, f);
}

static void put_recipient(FILE *f, const char *header, const MapiRecipDesc *r)
{
    const char *name = r->lpszName && *r->lpszName ? r->lpszName : NULL;
    const char *addr = r->lpszAddress && *r->lpszAddress ? r->lpszAddress : NULL;
    if (addr && strncasecmp(addr, "SMTP:", 5) == 0)
        addr += 5;
    fprintf(f, "%s: ", header);
    if (name && addr && strcmp(name, addr) != 0) {
        put_value(f, name);
        fputs(" <", f);
        put_value(f, addr);
        fputc('>', f);
    } else
        put_value(f, addr ? addr : name);
    fputc('\n', f);
}

/* The attachment's name in the folder: its file name, else the last part of its path. */
static const char *attachment_name(const MapiFileDesc *d, char *buf, size_t size)
{
    const char *s = d->lpszFileName && *d->lpszFileName ? d->lpszFileName : d->lpszPathName;
    const char *base = s;
    for (; *s; s++)
        if (*s == '/' || *s == '\\')
            base = s + 1;
    if (!*base || strcmp(base, ".") == 0 || strcmp(base, "..") == 0)
        base = "attachment";
    if (fmt(buf, size, "%s", base) != 0)
        fmt(buf, size, "attachment");
    return buf;
}

static int copy_file(const char *from, const char *dir, const char *name)
{
    char to[4096];
    int in = open(from, O_RDONLY), out = -1, n, rc = MAPI_E_ATTACHMENT_WRITE_FAILURE;
    if (in < 0)
        return errno == ENOENT ? MAPI_E_ATTACHMENT_NOT_FOUND : MAPI_E_ATTACHMENT_OPEN_FAILURE;
    /* A name already used in the folder (say a second "a.pdf") becomes "2-a.pdf", ... */
    for (n = 1; out < 0 && n < 1000; n++) {
        if ((n == 1 ? fmt(to, sizeof to, "%s/%s", dir, name)
                    : fmt(to, sizeof to, "%s/%d-%s", dir, n, name)) != 0)
            break;
        out = open(to, O_WRONLY | O_CREAT | O_EXCL, 0666);
        if (out < 0 && errno != EEXIST)
            break;
    }
    if (out >= 0) {
        char buf[65536];
        ssize_t r;
        while ((r = read(in, buf, sizeof buf)) > 0 || (r < 0 && errno == EINTR)) {
            char *p = buf;
            while (r > 0) {
                ssize_t w = write(out, p, (size_t)r);
                if (w < 0 && errno == EINTR)
                    continue;
                if (w <= 0)
                    goto done;
                p += w, r -= w;
            }
        }
        if (r == 0)
            rc = SUCCESS_SUCCESS;
    }
done:
    if (out >= 0 && close(out) != 0)
        rc = MAPI_E_ATTACHMENT_WRITE_FAILURE;
    close(in);
    return rc;
}

static void remove_folder(const char *dir)
{
    char path[4096];
    DIR *d = opendir(dir);
    struct dirent *e;
    while (d && (e = readdir(d)) != NULL)
        if (strcmp(e->d_name, ".") != 0 && strcmp(e->d_name, "..") != 0) {
            if (fmt(path, sizeof path, "%s/%s", dir, e->d_name) == 0)
                unlink(path);
        }
    if (d)
        closedir(d);
    rmdir(dir);
}

static int make_dirs(char *path)
{
    char *p;
    for (p = path + 1; *p; p++)
        if (*p == '/') {
            *p = '\0';
            if (mkdir(path, 0777) != 0 && errno != EEXIST)
                return -1;
            *p = '/';
        }
    return mkdir(path, 0777) != 0 && errno != EEXIST ? -1 : 0;
}

static int write_message(const MapiMessage *m, const char *dir)
{
    static const char *headers[] = {"From", "To", "Cc", "Bcc"};
    char path[4096];
    uint32_t c, i;
    FILE *f = fmt(path, sizeof path, "%s/message.txt", dir) == 0 ? fopen(path, "wx") : NULL;
    if (!f)
        return MAPI_E_FAILURE;
    if (m->lpOriginator)
        put_recipient(f, "From", m->lpOriginator);
    for (c = 1; c <= 3; c++)
        for (i = 0; i < m->nRecipCount; i++)
            if (m->lpRecips[i].ulRecipClass == c)
                put_recipient(f, headers[c], &m->lpRecips[i]);
    fputs("Subject: ", f);
    put_value(f, m->lpszSubject);
    fputs("\n\n", f);
    if (m->lpszNoteText)
        fputs(m->lpszNoteText, f);
    return fclose(f) == 0 ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
}

uint32_t MAPISendMail(uintptr_t session, uintptr_t ulUIParam, const MapiMessage *m,
                      uint32_t flags, uint32_t reserved)
{
    static unsigned counter;
    char outbox[4096], tmp[4096], dir[4096], stamp[64], name[1024], from[4096];
    uint32_t i;
    int rc;
    (void)session, (void)ulUIParam, (void)flags, (void)reserved;

    if (!m)
        return MAPI_E_INVALID_MESSAGE;
    if (m->nRecipCount && !m->lpRecips)
        return MAPI_E_INVALID_RECIPS;
    for (i = 0; i < m->nRecipCount; i++)
        if (m->lpRecips[i].ulRecipClass < 1 || m->lpRecips[i].ulRecipClass > 3)
            return MAPI_E_BAD_RECIPTYPE;
    if (m->nFileCount && !m->lpFiles)
        return MAPI_E_ATTACHMENT_NOT_FOUND;
    for (i = 0; i < m->nFileCount; i++) {
        const char *p = m->lpFiles[i].lpszPathName;
        if (!p || win_path(p, from, sizeof from) != 0 || access(from, F_OK) != 0)
            return MAPI_E_ATTACHMENT_NOT_FOUND;
        if (access(from, R_OK) != 0)
            return MAPI_E_ATTACHMENT_OPEN_FAILURE;
    }

    const char *box = getenv("MAPI_OUTBOX");
    if (win_path(box && *box ? box : "/tmp/mapi-outbox", outbox, sizeof outbox) != 0 ||
        make_dirs(outbox) != 0)
        return MAPI_E_FAILURE;

    /* The folder is named by the time of sending, so that names sort in sending order. */
    struct timeval tv;
    struct tm tm;
    gettimeofday(&tv, NULL);
    localtime_r(&tv.tv_sec, &tm);
    strftime(stamp, sizeof stamp, "%Y%m%d-%H%M%S", &tm);
    for (;;) {
        unsigned n = __atomic_add_fetch(&counter, 1, __ATOMIC_SEQ_CST);
        long ms = (long)tv.tv_usec / 1000;
        if (fmt(dir, sizeof dir, "%s/%s-%03ld-%d-%u", outbox, stamp, ms, (int)getpid(), n) ||
            fmt(tmp, sizeof tmp, "%s/.%s-%03ld-%d-%u", outbox, stamp, ms, (int)getpid(), n))
            return MAPI_E_FAILURE;
        if (access(dir, F_OK) == 0)
            continue;
        if (mkdir(tmp, 0777) == 0)
            break;
        if (errno != EEXIST)
            return MAPI_E_FAILURE;
    }

    rc = write_message(m, tmp);
    for (i = 0; rc == SUCCESS_SUCCESS && i < m->nFileCount; i++) {
        win_path(m->lpFiles[i].lpszPathName, from, sizeof from);
        rc = copy_file(from, tmp, attachment_name(&m->lpFiles[i], name, sizeof name));
    }
    if (rc == SUCCESS_SUCCESS && rename(tmp, dir) != 0)
        rc = MAPI_E_FAILURE;
    if (rc != SUCCESS_SUCCESS)
        remove_folder(tmp);
    return rc;
}
