/*
 * Stand-in for Windows' kernel32.dll under Mono on Linux, built as libkernel32.so, with the one
 * function the program imports.
 */
#include <fcntl.h>
#include <unistd.h>

/* The process lets go of its terminal: standard input, output and error point at /dev/null. */
int FreeConsole(void)
{
    int fd = open("/dev/null", O_RDWR);
    if (fd < 0) return 0;
    dup2(fd, 0);
    dup2(fd, 1);
    dup2(fd, 2);
    if (fd > 2) close(fd);
    return 1;
}
