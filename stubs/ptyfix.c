/* 串口适配器的替身（stub）：LD_PRELOAD 库，只为让 Mono 的 SerialPort 能打开伪终端。
 * Mono 的 SerialPort.Open 用 ioctl TIOCMGET/TIOCMSET 设置 DTR/RTS，伪终端以 ENOTTY 拒绝；
 * 此时像没有调制解调器线的串口适配器那样回答：TIOCMGET 给 0，TIOCMSET 成功。其余调用原样交给 libc。 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
