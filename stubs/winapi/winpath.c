/* Stand-in helper shared by libkernel32.so and libMAPI32.so (no Windows counterpart): Windows
   paths ('\' separators, any letter case) made usable by native code, which MONO_IOMAP does
   not reach. */
#include "winpath.h"
#include <dirent.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

int win_path(const char *in, char *out, size_t size)
{
    size_t n = strlen(in), i;
    if (n + 1 > size)
        return -1;
    for (i = 0; i <= n; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    if (access(out, F_OK) == 0)
        return 0;

    /* Walk the components; stop at the first one that exists in no case (the rest is new). */
    char *p = out;
    while (*p) {
        while (*p == '/')
            p++;
        if (!*p)
            break;
        char *q = p;
        while (*q && *q != '/')
            q++;
        char c = *q;
        *q = '\0';
        struct stat st;
        int found = lstat(out, &st) == 0;
        if (!found) {
            char dir[4096];
            size_t dl = (size_t)(p - out);
            if (dl == 0)
                strcpy(dir, ".");
            else if (dl < sizeof dir) {
                memcpy(dir, out, dl);
                dir[dl] = '\0';
            } else
                dir[0] = '\0';
            DIR *d = dir[0] ? opendir(dir) : NULL;
            struct dirent *e;
            while (d && (e = readdir(d)) != NULL) {
                if (strlen(e->d_name) == (size_t)(q - p) && strcasecmp(e->d_name, p) == 0) {
                    memcpy(p, e->d_name, (size_t)(q - p));
                    found = 1;
                    break;
                }
            }
            if (d)
                closedir(d);
        }
        *q = c;
        if (!found)
            break;
        p = q;
    }
    return 0;
}
