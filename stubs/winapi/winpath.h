/* Stand-in helper shared by libkernel32.so and libMAPI32.so (no Windows counterpart): turns
   a Windows path into a Linux one, as Mono's MONO_IOMAP=all does for managed code only. */
#ifndef WINPATH_H
#define WINPATH_H
#include <stddef.h>

/* '\' becomes '/'; a path component that does not exist in the given case is replaced by an
   existing entry of the same name in another case. Returns 0, or -1 if out is too small. */
__attribute__((visibility("hidden")))
int win_path(const char *in, char *out, size_t size);

#endif
