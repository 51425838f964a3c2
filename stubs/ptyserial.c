/*
 * Stand-in for a serial port's modem lines, loaded with LD_PRELOAD. A pseudo-terminal has no
 * modem lines and the kernel answers their ioctls with ENOTTY, so Mono's SerialPort.Open throws
 * on it. Here TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC succeed on a terminal, TIOCMGET reporting
 * no lines; every other call goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long req, ...) {
	static int (*real)(int, unsigned long, ...);
	va_list ap;
	va_start(ap, req);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	int r = real(fd, req, arg);
	if (r == -1 && errno == ENOTTY && isatty(fd)
		&& (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
		if (req == TIOCMGET) *(int *)arg = 0;
		return 0;
	}
	return r;
}
