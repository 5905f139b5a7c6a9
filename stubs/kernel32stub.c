/*
 * Stand-in for the three kernel32 functions that Specter.dll's Signal class calls (OpenEvent,
 * SetEvent, CloseHandle); bin/Specter.dll.config maps kernel32.dll to this library under Mono.
 * A named event is a FIFO that the alarm service (stubs/alarm-service.sh stands in for it) creates
 * in the folder $SPECTER_EVENTS (/tmp when unset), named after the part of the event's name that
 * follows its last underscore (Restart, Standby, Activate). OpenEvent fails with
 * errno ENOENT (2, ERROR_FILE_NOT_FOUND) when the service has not created the event, SetEvent
 * writes one line to it, and CloseHandle closes it.
 */
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

void *OpenEvent(unsigned int desiredAccess, int inheritable, const char *name)
{
    char path[PATH_MAX];
    const char *folder = getenv("SPECTER_EVENTS");
    const char *underscore = strrchr(name, '_');
    int fd;

    (void)desiredAccess;
    (void)inheritable;
    if (snprintf(path, sizeof path, "%s/%s", folder ? folder : "/tmp",
                 underscore ? underscore + 1 : name) >= (int)sizeof path) {
        errno = ENAMETOOLONG;
        return NULL;
    }
    fd = open(path, O_WRONLY | O_NONBLOCK);
    /* The handle is the descriptor plus one, so that descriptor 0 is not the null handle. */
    return fd < 0 ? NULL : (void *)(intptr_t)(fd + 1);
}

int SetEvent(void *event)
{
    return write((int)(intptr_t)event - 1, "set\n", 4) == 4;
}

int CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle - 1) == 0;
}
