#!/usr/bin/env python3
r"""The host's part of the graphics kernel's mailslot talk (the picture database's main program does it on Windows):
sends one request to \\.\mailslot\NAME and prints the answer that comes back on \\.\mailslot\BACK\NAME.

    mailslot_request.py [--slot NAME] 'zoom#/tmp/a.jpg#/tmp/a_small.jpg#800#0#'

NAME is the kernel's start argument (default miveniaServer). A mailslot is a Unix datagram socket under MAILSLOT_DIR
(default /tmp/mailslot), as stubs/kernel32/mailslot.c makes them; the text is UTF-8, the kernel's default encoding.
It waits MAILSLOT_WAIT seconds (default 60) for the answer; a shutdown gets none while KeepAlive is on."""
import os
import socket
import sys

args = sys.argv[1:]
name = "miveniaServer"
if len(args) == 3 and args[0] == "--slot":
    name, args = args[1], args[2:]
base = os.environ.get("MAILSLOT_DIR", "/tmp/mailslot")
back = os.path.join(base, "BACK", name)
os.makedirs(os.path.dirname(back), exist_ok=True)
if os.path.exists(back):
    os.unlink(back)
s = socket.socket(socket.AF_UNIX, socket.SOCK_DGRAM)
s.bind(back)
try:
    s.sendto(args[0].encode("utf-8"), os.path.join(base, name))
    s.settimeout(float(os.environ.get("MAILSLOT_WAIT", "60")))
    parts = []
    while True:
        try:
            parts.append(s.recv(1 << 16))
        except socket.timeout:
            break
        # Mono writes one answer in pieces (the byte-order mark, then up to 1024 characters each): take what follows.
        s.settimeout(0.3)
    answer = b"".join(parts)
    if not answer:
        sys.exit("no answer")
    print(answer[3:].decode("utf-8") if answer.startswith(b"\xef\xbb\xbf") else answer.decode("utf-8"))
finally:
    s.close()
    os.unlink(back)
