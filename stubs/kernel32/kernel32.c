/* Stand-in for kernel32.dll (Windows): the functions the code imports, reached through a dllmap
   (kernel32.dll / kernel32 -> libkernel32.so). LoadLibraryEx hands on to dlopen; the console calls
   report success, the process already has its terminal. */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

void *LoadLibraryEx(const char *fileName, void *dummy, int flags)
{
	char *p = strdup(fileName), *c;
	for (c = p; *c; c++)
		if (*c == '\\') *c = '/';
	void *h = dlopen(p, RTLD_NOW);
	free(p);
	return h;
}

int AttachConsole(int processId) { return 1; }
int AllocConsole(void) { return 1; }
int FreeConsole(void) { return 1; }
