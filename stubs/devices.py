#!/usr/bin/env python3
"""Stand-in for the serial devices that ir_kit drives: the IR shield and the BrainBand EEG headset.

Usage: devices.py irshield|brainband PATH
It makes a raw pseudo-terminal, links its slave at PATH for the program to open as the port,
and keeps its own slave end open, so the port can be closed and opened again.
irshield: prints each frame the program sends and acks it with the checksum of its bytes.
  A line of hex on stdin (a learned frame without the leading 255 and without the checksum)
  is sent as 255, those bytes and their checksum.
brainband: a line of hex on stdin is one packet's payload; it is sent as two 170 sync bytes,
  the length, the payload and the inverted low byte of the payload's sum.
"""
import os, select, sys, tty

mode, path = sys.argv[1], sys.argv[2]
master, slave = os.openpty()
tty.setraw(master)
tty.setraw(slave)
if os.path.lexists(path):
    os.remove(path)
os.symlink(os.ttyname(slave), path)
print(mode, "stand-in on", path, flush=True)
got = b""
while True:
    ready = select.select([master, sys.stdin], [], [])[0]
    if master in ready:
        got += os.read(master, 4096)
        while mode == "irshield" and got and (got[0] != 255 or len(got) >= 14):
            if got[0] != 255:
                got = got[1:]
                continue
            n = ((got[11] << 8 | got[12]) - 1) // 8 + 1
            if len(got) < 14 + n:
                break
            frame, got = got[1:13 + n], got[14 + n:]
            ack = sum(frame) & 0xff
            print("frame: header %d/%d data1 %d/%d data0 %d/%d trailer %d/%d len %d data %s ack %02X" % (
                frame[0] << 8 | frame[1], frame[2] << 8 | frame[3], *frame[4:10],
                frame[10] << 8 | frame[11], frame[12:].hex(" ").upper(), ack), flush=True)
            os.write(master, bytes([ack]))
        if mode == "brainband":
            got = b""
    if sys.stdin in ready:
        line = sys.stdin.readline()
        if not line:
            break
        try:
            data = bytes.fromhex(line)
        except ValueError as e:
            print(e, flush=True)
            continue
        if mode == "irshield":
            os.write(master, bytes([255]) + data + bytes([sum(data) & 0xff]))
        else:
            os.write(master, bytes([170, 170, len(data)]) + data + bytes([~sum(data) & 0xff]))
