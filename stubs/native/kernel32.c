/* Stand-in for the Windows kernel library (kernel32.dll), for the functions that the client core's
 * own [DllImport("KERNEL32")] / [DllImport("kernel32")] declarations reach on this machine:
 * the file API the Auditor keeps its record file with (handles are passed as int, buffers as
 * pointers; CharSet.Auto file names arrive as UTF-8) and SetThreadExecutionState
 * (ApplicationContext.enableSystemSleeping). A file handle is the POSIX file descriptor;
 * INVALID_HANDLE_VALUE is -1. Errors leave errno set, which Marshal.GetLastWin32Error reads. */
#include <stdint.h>
#include <errno.h>
#include <fcntl.h>
#include <unistd.h>
#include <sys/stat.h>
#include <sys/types.h>

#define GENERIC_READ        0x80000000u
#define GENERIC_WRITE       0x40000000u
#define CREATE_NEW          1
#define CREATE_ALWAYS       2
#define OPEN_EXISTING       3
#define OPEN_ALWAYS         4
#define TRUNCATE_EXISTING   5
#define FILE_FLAG_WRITE_THROUGH 0x80000000u
#define INVALID_HANDLE      (-1)
#define INVALID_SET_FILE_POINTER 0xFFFFFFFFu

typedef struct
{
    int32_t nLength;
    void *lpSecurityDescriptor;
    int32_t bInheritHandle;
} SECURITY_ATTRIBUTES;

int32_t CreateFile(const char *name, uint32_t access, int32_t share, SECURITY_ATTRIBUTES security,
                   uint32_t disposition, uint32_t flags, int32_t templateFile)
{
    int mode = (access & GENERIC_READ) && (access & GENERIC_WRITE) ? O_RDWR
             : (access & GENERIC_WRITE) ? O_WRONLY : O_RDONLY;
    switch (disposition)
    {
        case CREATE_NEW:        mode |= O_CREAT | O_EXCL; break;
        case CREATE_ALWAYS:     mode |= O_CREAT | O_TRUNC; break;
        case OPEN_ALWAYS:       mode |= O_CREAT; break;
        case TRUNCATE_EXISTING: mode |= O_TRUNC; break;
        default: break;
    }
    if (flags & FILE_FLAG_WRITE_THROUGH)
        mode |= O_DSYNC;
    int fd = open(name, mode | O_CLOEXEC, 0644);
    return fd < 0 ? INVALID_HANDLE : fd;
}

int32_t CloseHandle(int32_t handle)
{
    return close(handle) == 0;
}

uint32_t GetFileSize(int32_t handle, int32_t *sizeHigh)
{
    struct stat st;
    if (fstat(handle, &st) != 0)
        return INVALID_SET_FILE_POINTER;
    if (sizeHigh != NULL)
        *sizeHigh = (int32_t) ((uint64_t) st.st_size >> 32);
    return (uint32_t) st.st_size;
}

int32_t ReadFile(int32_t handle, void *buffer, int32_t count, int32_t *countRead, void *overlapped)
{
    int32_t done = 0;
    while (done < count)
    {
        ssize_t n = read(handle, (char *) buffer + done, (size_t) (count - done));
        if (n < 0 && errno == EINTR)
            continue;
        if (n < 0)
            return 0;
        if (n == 0)
            break;
        done += (int32_t) n;
    }
    if (countRead != NULL)
        *countRead = done;
    return 1;
}

int32_t WriteFile(int32_t handle, const void *buffer, int32_t count, int32_t *countWritten, void *overlapped)
{
    int32_t done = 0;
    while (done < count)
    {
        ssize_t n = write(handle, (const char *) buffer + done, (size_t) (count - done));
        if (n < 0 && errno == EINTR)
            continue;
        if (n < 0)
            return 0;
        done += (int32_t) n;
    }
    if (countWritten != NULL)
        *countWritten = done;
    return 1;
}

uint32_t SetFilePointer(int32_t handle, int32_t distance, int32_t *distanceHigh, int32_t method)
{
    off_t offset = distanceHigh != NULL
        ? (off_t) (((uint64_t) (uint32_t) *distanceHigh << 32) | (uint32_t) distance)
        : (off_t) distance;
    int whence = method == 1 ? SEEK_CUR : method == 2 ? SEEK_END : SEEK_SET;
    off_t position = lseek(handle, offset, whence);
    if (position < 0)
        return INVALID_SET_FILE_POINTER;
    if (distanceHigh != NULL)
        *distanceHigh = (int32_t) ((uint64_t) position >> 32);
    return (uint32_t) position;
}

int32_t SetEndOfFile(int32_t handle)
{
    off_t position = lseek(handle, 0, SEEK_CUR);
    return position >= 0 && ftruncate(handle, position) == 0;
}

/* No power management here: the requested state is only remembered and the previous one
 * returned, as Windows does. */
static uint32_t executionState = 0x80000000u; /* ES_CONTINUOUS */

uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t previous = executionState;
    executionState = flags;
    return previous;
}
