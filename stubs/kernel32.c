/* Stand-in for Windows' kernel32.dll, which this machine lacks: built as libkernel32.so beside the binaries,
   where Mono's DllImport("kernel32.dll") finds it. It holds the one entry point the project calls. */
#include <malloc.h>
#include <stdint.h>

/* Windows trims the working set when both sizes are -1. The nearest real thing here is handing the heap's
   free memory back to the operating system. */
int SetProcessWorkingSetSize(void *process, intptr_t minimumWorkingSetSize, intptr_t maximumWorkingSetSize)
{
    (void)process;
    (void)minimumWorkingSetSize;
    (void)maximumWorkingSetSize;
    malloc_trim(0);
    return 1;
}
