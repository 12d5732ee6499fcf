/* Stand-in for the mailslot functions of kernel32.dll (Windows): CreateMailslot, GetMailslotInfo, CreateFile on a
   mailslot name, CloseHandle. The mailslot \\.\mailslot\NAME is a Unix datagram socket MAILSLOT_DIR/NAME on this
   machine (MAILSLOT_DIR defaults to /tmp/mailslot; a backslash in NAME makes a subfolder), so one read returns one
   message. Mono's FileStream accepts only descriptors Mono opened itself: each handle is a /dev/null that Mono opens
   (through its embedding API) with the socket put in its place. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <langinfo.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <unistd.h>

typedef void *P;

/* A descriptor that Mono has in its handle table, or -1 when not running under Mono. */
static int mono_descriptor(void)
{
	P (*corlib)(void) = dlsym(RTLD_DEFAULT, "mono_get_corlib");
	P (*klass)(P, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
	P (*method)(P, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
	P (*domain)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
	P (*string)(P, const char *) = dlsym(RTLD_DEFAULT, "mono_string_new");
	P (*invoke)(P, P, P *, P *) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
	P (*unbox)(P) = dlsym(RTLD_DEFAULT, "mono_object_unbox");
	if (!corlib || !klass || !method || !domain || !string || !invoke || !unbox)
		return -1;
	P lib = corlib(), exc = NULL;
	int mode = 3 /* FileMode.Open */, access = 3 /* FileAccess.ReadWrite */, share = 3 /* FileShare.ReadWrite */;
	P args[4] = { string(domain(), "/dev/null"), &mode, &access, &share };
	P stream = invoke(method(klass(lib, "System.IO", "File"), "Open", 4), NULL, args, &exc);
	if (exc || !stream)
		return -1;
	P handle = invoke(method(klass(lib, "System.IO", "FileStream"), "get_SafeFileHandle", 0), stream, NULL, &exc);
	P safeHandle = klass(lib, "System.Runtime.InteropServices", "SafeHandle");
	int fd = (int)*(intptr_t *)unbox(invoke(method(safeHandle, "DangerousGetHandle", 0), handle, NULL, &exc));
	/* the stream gives the descriptor up: only the caller's handle closes it */
	invoke(method(safeHandle, "SetHandleAsInvalid", 0), handle, NULL, &exc);
	return fd;
}

/* The descriptor as a handle for the caller. */
static intptr_t to_handle(int fd)
{
	int handle = mono_descriptor();
	if (handle < 0)
		return fd;
	dup2(fd, handle);
	close(fd);
	return handle;
}

/* Per read handle of a mailslot (by descriptor number): its socket, the pipe end that feeds the handle, the
   length of the message last moved into the pipe, and the maximum message size and read timeout it was made with. */
#define SLOTS 4096
static int slot_socket[SLOTS], slot_feed[SLOTS];
static intptr_t slot_chars[SLOTS], slot_max[SLOTS], slot_timeout[SLOTS];

/* The socket address of a mailslot name; makes the folders on the way. */
static int slot_address(const char *name, struct sockaddr_un *addr)
{
	const char *p = strcasestr(name, "mailslot\\"), *dir = getenv("MAILSLOT_DIR");
	if (!p)
		return -1;
	memset(addr, 0, sizeof *addr);
	addr->sun_family = AF_UNIX;
	snprintf(addr->sun_path, sizeof addr->sun_path, "%s/%s", dir ? dir : "/tmp/mailslot", p + 9);
	for (char *c = addr->sun_path + 1; *c; c++) {
		if (*c == '\\')
			*c = '/';
		if (*c == '/') {
			*c = 0;
			mkdir(addr->sun_path, 0777);
			*c = '/';
		}
	}
	return 0;
}

/* The handle reads from a pipe; GetMailslotInfo moves one message at a time from the socket into it, so a read
   never cuts a message short and never reaches into the next one. */
intptr_t CreateMailslot(const char *name, int maxMessageSize, int readTimeout, void *securityAttributes)
{
	struct sockaddr_un addr;
	int s = socket(AF_UNIX, SOCK_DGRAM, 0), p[2];
	if (slot_address(name, &addr) < 0 || s < 0)
		return -1;
	unlink(addr.sun_path);
	if (bind(s, (struct sockaddr *)&addr, sizeof addr) < 0 || pipe(p) < 0) {
		close(s);
		return -1;
	}
	intptr_t h = to_handle(p[0]);
	if (h < 0 || h >= SLOTS)
		return -1;
	slot_socket[h] = s;
	slot_feed[h] = p[1];
	slot_chars[h] = 0;
	slot_max[h] = maxMessageSize;
	slot_timeout[h] = readTimeout;
	return h;
}

/* Opens a mailslot for writing (the only kind of file this stand-in opens); fails when nobody reads it. */
intptr_t CreateFile(const char *name, int access, int share, int securityAttributes, int creation, int flags, int templateFile)
{
	struct sockaddr_un addr;
	int s = socket(AF_UNIX, SOCK_DGRAM, 0);
	if (slot_address(name, &addr) < 0 || s < 0)
		return -1;
	if (connect(s, (struct sockaddr *)&addr, sizeof addr) < 0) {
		close(s);
		return -1;
	}
	return to_handle(s);
}

/* nextSize is the next message's length in characters of the program's text encoding (bytes on the single-byte
   code page of Windows), which is what the reader hands its StreamReader; -1 when none waits. The socket tells
   only whether a message waits, so messageCount is 1 or 0. The outputs are pointer-wide (the callers pass IntPtr). */
int GetMailslotInfo(intptr_t handle, intptr_t *maxMessageSize, intptr_t *nextSize, intptr_t *messageCount, intptr_t *readTimeout)
{
	int pending = 0;
	if (handle < 0 || handle >= SLOTS || !slot_feed[handle] || ioctl((int)handle, FIONREAD, &pending) < 0)
		return 0;
	*maxMessageSize = slot_max[handle];
	*readTimeout = slot_timeout[handle];
	*nextSize = -1;
	*messageCount = 0;
	if (pending == 0) {
		ssize_t n = recv(slot_socket[handle], NULL, 0, MSG_PEEK | MSG_TRUNC | MSG_DONTWAIT);
		if (n < 0)
			return errno == EAGAIN || errno == EWOULDBLOCK;
		unsigned char *buf = malloc(n + 1);
		n = recv(slot_socket[handle], buf, n, MSG_DONTWAIT);
		slot_chars[handle] = n;
		if (strcmp(nl_langinfo(CODESET), "UTF-8") == 0) {
			slot_chars[handle] = 0;
			for (ssize_t i = 0; i < n; i++)
				slot_chars[handle] += (buf[i] & 0xC0) != 0x80 ? (buf[i] >= 0xF0 ? 2 : 1) : 0;
		}
		if (n > 0 && write(slot_feed[handle], buf, n) != n)
			n = -1;
		free(buf);
		if (n <= 0)
			return n == 0;
	}
	*nextSize = slot_chars[handle];
	*messageCount = 1;
	return 1;
}

/* Closes a mailslot (its name goes with it) or a handle from CreateFile. The descriptor stays taken, on /dev/null,
   until Mono releases the handle that owns it, so its number is not handed out again while that handle lives. */
int CloseHandle(intptr_t handle)
{
	struct sockaddr_un addr;
	socklen_t len = sizeof addr;
	if (handle >= 0 && handle < SLOTS && slot_feed[handle]) {
		if (getsockname(slot_socket[handle], (struct sockaddr *)&addr, &len) == 0 && addr.sun_path[0])
			unlink(addr.sun_path);
		close(slot_socket[handle]);
		close(slot_feed[handle]);
		slot_feed[handle] = 0;
	}
	int null = open("/dev/null", O_RDWR);
	dup2(null, (int)handle);
	close(null);
	return 1;
}
