/* Stand-in for winmm.dll: timeGetTime, the only winmm function that the jobs call. */
#include <stdint.h>
#include <time.h>

/* Milliseconds of a monotonic clock, as a 32-bit value that wraps. */
uint32_t timeGetTime(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (uint32_t)((uint64_t)now.tv_sec * 1000 + (uint64_t)now.tv_nsec / 1000000);
}
