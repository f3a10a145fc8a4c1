/* Stand-in for Windows path handling (stubs/WinPath): the programs name their files as
   "Data\\x.xml", "Logs\\DD.txt" ... On Windows '\\' separates folders; here this preload library
   turns '\\' into '/' in the path of each file call that Mono makes, so the code's paths stay as
   they are. Started as LD_PRELOAD=stubs/WinPath/winpath.so (README, .ci/run). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <fcntl.h>
#include <dirent.h>
#include <utime.h>
#include <sys/stat.h>
#include <sys/time.h>

#define FIX(p) char fixed_##p[4096]; p = fix(p, fixed_##p)
#define REAL(name, ret, ...) static ret (*real)(__VA_ARGS__); if (!real) real = dlsym(RTLD_NEXT, name)

static const char *fix(const char *path, char *buf)
{
    if (path == NULL || strchr(path, '\\') == NULL || strlen(path) >= 4096)
        return path;
    char *q = buf;
    for (const char *p = path; *p; p++)
        *q++ = *p == '\\' ? '/' : *p;
    *q = 0;
    return buf;
}

int open(const char *path, int flags, ...)
{
    REAL("open", int, const char *, int, ...);
    va_list ap; va_start(ap, flags); mode_t mode = va_arg(ap, int); va_end(ap);
    FIX(path);
    return real(path, flags, mode);
}

FILE *fopen(const char *path, const char *mode) { REAL("fopen", FILE *, const char *, const char *); FIX(path); return real(path, mode); }
int stat(const char *path, struct stat *st) { REAL("stat", int, const char *, struct stat *); FIX(path); return real(path, st); }
int lstat(const char *path, struct stat *st) { REAL("lstat", int, const char *, struct stat *); FIX(path); return real(path, st); }
int access(const char *path, int mode) { REAL("access", int, const char *, int); FIX(path); return real(path, mode); }
int mkdir(const char *path, mode_t mode) { REAL("mkdir", int, const char *, mode_t); FIX(path); return real(path, mode); }
int rmdir(const char *path) { REAL("rmdir", int, const char *); FIX(path); return real(path); }
int unlink(const char *path) { REAL("unlink", int, const char *); FIX(path); return real(path); }
int chdir(const char *path) { REAL("chdir", int, const char *); FIX(path); return real(path); }
int chmod(const char *path, mode_t mode) { REAL("chmod", int, const char *, mode_t); FIX(path); return real(path, mode); }
DIR *opendir(const char *path) { REAL("opendir", DIR *, const char *); FIX(path); return real(path); }
char *realpath(const char *path, char *out) { REAL("realpath", char *, const char *, char *); FIX(path); return real(path, out); }
ssize_t readlink(const char *path, char *buf, size_t n) { REAL("readlink", ssize_t, const char *, char *, size_t); FIX(path); return real(path, buf, n); }
int utime(const char *path, const struct utimbuf *t) { REAL("utime", int, const char *, const struct utimbuf *); FIX(path); return real(path, t); }
int utimes(const char *path, const struct timeval t[2]) { REAL("utimes", int, const char *, const struct timeval *); FIX(path); return real(path, t); }
int rename(const char *from, const char *to) { REAL("rename", int, const char *, const char *); FIX(from); FIX(to); return real(from, to); }
int link(const char *from, const char *to) { REAL("link", int, const char *, const char *); FIX(from); FIX(to); return real(from, to); }
int symlink(const char *from, const char *to) { REAL("symlink", int, const char *, const char *); FIX(from); FIX(to); return real(from, to); }
