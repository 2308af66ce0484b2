/*
 * Preload for the Mono that runs the program, when the port it opens is the
 * ds10-unit stand-in's pseudo-terminal:
 *
 *     LD_PRELOAD=/tmp/ds10-unit/ptyshim.so mono DS10.exe
 *
 * Debian's Mono (6.8) opens a serial port and then reads and sets its DTR and
 * RTS lines with ioctl TIOCMGET/TIOCMSET. A pseudo-terminal has no modem lines
 * and, since Linux 5.13, answers those requests with ENOTTY, which this Mono
 * turns into an IOException: SerialPort.Open() fails on every pty. Only for
 * those four requests, only on a pty, and only when the kernel refuses them,
 * this answers as a port whose CTS, DSR and CD are up and whose DTR and RTS
 * follow what was set. Every other call goes to the C library unchanged, and a
 * real serial port never reaches the fallback.
 *
 * ds10_unit.py builds it (gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int lines = TIOCM_DTR | TIOCM_RTS;   /* what the program last set */
#define INPUTS (TIOCM_CTS | TIOCM_DSR | TIOCM_CAR)
#define OUTPUTS (TIOCM_DTR | TIOCM_RTS)

static int is_pty(int fd)
{
    struct stat st;
    /* Unix98 pty slaves are character devices with majors 136 to 143. */
    return fstat(fd, &st) == 0 && S_ISCHR(st.st_mode)
        && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r, saved;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    r = real_ioctl(fd, request, arg);
    if (r != -1 || errno != ENOTTY || !arg)
        return r;
    if (request != TIOCMGET && request != TIOCMSET
        && request != TIOCMBIS && request != TIOCMBIC)
        return r;
    saved = errno;
    if (!is_pty(fd)) {
        errno = saved;
        return r;
    }
    switch (request) {
    case TIOCMGET: *(int *)arg = lines | INPUTS; break;
    case TIOCMSET: lines = *(int *)arg & OUTPUTS; break;
    case TIOCMBIS: lines |= *(int *)arg & OUTPUTS; break;
    case TIOCMBIC: lines &= ~(*(int *)arg & OUTPUTS); break;
    }
    return 0;
}
