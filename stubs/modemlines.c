/* Part of the generator's stand-in: a pseudo-terminal has no modem lines, and Mono's
 * SerialPort.Open sets RTS through TIOCMGET and TIOCMSET, which it refuses with ENOTTY.
 * Preloaded with LD_PRELOAD, this passes every ioctl through and, only where the real call
 * fails with ENOTTY, answers TIOCMGET with no lines set and accepts TIOCMSET, as a USB serial
 * adapter would. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY) {
        if (request == TIOCMGET) {
            *(int *)arg = 0;
            return 0;
        }
        if (request == TIOCMSET)
            return 0;
    }
    return result;
}
