#!/usr/bin/env python3
# Stand-in for the DS-10S measuring unit, for trying and testing the program
# without the device. It opens a pseudo-terminal, links it where the program
# looks for the unit (a /dev/ttyUSB<n> name for the automatic search, a COM<n>
# name in the program's folder for the manual port) and answers :A, :B, :C and
# :E at the pace of the unit's 38400-baud line. What it sends is computed from
# a measurement file in the layout the program saves. See README.md.
import argparse
import os
import select
import signal
import subprocess
import sys
import termios
import time
import tty

BYTES_PER_SECOND = 38400 / 10      # 8N1: a start bit, 8 data bits, a stop bit
HERE = os.path.dirname(os.path.abspath(__file__))


def log(*args):
    print(time.strftime('%H:%M:%S'), 'ds10-unit:', *args, file=sys.stderr, flush=True)


def number(text, where):
    try:
        return float(text) if text.strip() else 0.0
    except ValueError:
        sys.exit('%s: %r is not a number' % (where, text))


class Measurement:
    """What the unit holds: sampling time, samples, per-pot results."""

    def __init__(self, path):
        with open(path, encoding='utf-8-sig') as f:
            lines = [line.rstrip('\r\n') for line in f]
        if len(lines) < 6 or not lines[0].strip().isdigit() or int(lines[0]) < 10:
            sys.exit('%s: not a measurement file (version line, sampling time, '
                     'count, blank, settings line, blank, rows...)' % path)
        self.sampling = int(lines[1])
        if not 1 <= self.sampling <= 99:
            # The program reads the sampling time from two digits of the :A
            # reply (CommandA_PF, Substring(5, 2)), so only 1..99 can be sent.
            sys.exit('%s: sampling time %d ms cannot be sent; the program '
                     'reads it as two digits (1..99)' % (path, self.sampling))
        count = int(lines[2])
        self.samples = []
        for n, line in enumerate(lines[6:6 + count], start=7):
            if not line:
                break       # the program's reader also stops at a blank line
            fields = line.split(',')
            values = [number(v, 'line %d' % n) for v in (fields[1:5] + ['0'] * 4)[:4]]
            # The file holds tenths written with one decimal; the line carries
            # them as whole tenths in 16 bits, and FF FF would end the transfer.
            tenths = [round(v * 10) for v in values]
            if not all(0 <= t <= 0xFFFE for t in tenths):
                sys.exit('line %d: values must be 0.0 to 6553.4' % n)
            self.samples.append(tenths)
        if len(self.samples) < count and len(lines) < 6 + count:
            sys.exit('%s: %d rows announced, file ends after %d'
                     % (path, count, len(self.samples)))
        # A file the program saved after a reception ends with the all-zero
        # row it adds itself (its count is one more than the samples the unit
        # sent); that row is not part of the unit's memory.
        if self.samples and not any(self.samples[-1]):
            self.samples.pop()
        self.pots = self.read_pots(lines)

    @staticmethod
    def read_pots(lines):
        """Seven fields per pot: preheat temperature, dip time (tenths of a
        second), dip temperature, X and Y speed, X and Y length (tenths)."""
        title = '[DS10M_MEASURE_ANALYZE_DATA]'
        if title in lines:
            i = lines.index(title) + 1
            rows = [(lines[i + p] if i + p < len(lines) else '') for p in range(5)]
            in_seconds = False
        else:
            # Older files (version below 100): only the settings line, for pot
            # 1, with the dip time in seconds (AnalyzeDataItem.ReadAnalyzeData_DS10S).
            rows = [lines[4]] + [''] * 4
            in_seconds = True
        pots = []
        for p, row in enumerate(rows):
            fields = (row.split(',') + [''] * 7)[:7]
            values = [number(v, 'pot %d' % (p + 1)) for v in fields]
            # A dip time, speed or length written with a point is in seconds,
            # mm/s or mm (AnalyzeFileIO.CheckDipTime reads a dip time so);
            # without one it is already in tenths, as the program saves it.
            for k in (1, 3, 4, 5, 6):
                if in_seconds and k == 1 or '.' in fields[k]:
                    values[k] *= 10
            pots.append((values, '.' in fields[0] or '.' in fields[2]))
        return pots

    def clear(self):
        self.samples = []
        self.pots = [([0.0] * 7, decimal) for _, decimal in self.pots]

    def reply_a(self):
        # CommandA reads 9 bytes and parses chars 4..9 (with a NUL put at 9),
        # CommandA_PF parses chars 5..6: ":a-0050\r\n" gives 50 to both.
        return b':a-%04d\r\n' % self.sampling

    def reply_b(self):
        # One line, read with ReadLine, parsed by SendCmdBAndRcvData:
        #   integer layout  ":b-PPP" then per pot "-n-DDD-TTT-XXX-YYY-LLL-MMM"
        #   decimal layout  ":b-PPP.P" then per pot "-n-DDD-TTT.T-XXX-YYY-LLL-MMM"
        # (P preheat temperature, shared by all pots; D dip time; T dip
        # temperature; X, Y speeds; L, M lengths). The CR before LF is part of
        # the line the program measures, and its end-of-line test needs it.
        used = [p for p, (values, _) in enumerate(self.pots) if any(values)]
        pots = self.pots[:used[-1] + 1] if used else self.pots[:1]
        decimal = any(d for _, d in pots)

        def field(value, wide):
            text = ('%05.1f' % value) if wide else ('%03d' % round(value))
            if value < 0 or len(text) != (5 if wide else 3):
                sys.exit('pot value %s does not fit the :B line' % value)
            return text
        line = ':b-' + field(self.pots[used[0] if used else 0][0][0], decimal)
        for p, (v, _) in enumerate(pots, start=1):
            line += '-%d-%s-%s-%s-%s-%s-%s' % (
                p, field(v[1], False), field(v[2], decimal), field(v[3], False),
                field(v[4], False), field(v[5], False), field(v[6], False))
        return line.encode('ascii') + b'\r\n'

    def reply_c(self):
        # A 12-byte header (the program reads it and then writes over it),
        # each sample as four little-endian 16-bit values, then FF FF.
        out = bytearray(b':c-%07d\r\n' % len(self.samples))
        for sample in self.samples:
            for value in sample:
                out += value.to_bytes(2, 'little')
        return bytes(out + b'\xff\xff')


def build_shim(target):
    source = os.path.join(HERE, 'ptyshim.c')
    if os.path.exists(target) and os.path.getmtime(target) >= os.path.getmtime(source):
        return True
    os.makedirs(os.path.dirname(target), exist_ok=True)
    done = subprocess.run(['gcc', '-shared', '-fPIC', '-O2', '-o', target, source, '-ldl'])
    return done.returncode == 0


def make_link(path, slave):
    if os.path.islink(path) and os.readlink(path).startswith('/dev/pts/'):
        os.unlink(path)         # left over from a stand-in that was killed
    os.symlink(slave, path)
    return path


def flush_input(slave):
    """Drop what the program did not read before it closed the port, so its
    next open starts clean, as a real unit's line does."""
    try:
        fd = os.open(slave, os.O_RDWR | os.O_NOCTTY | os.O_NONBLOCK)
        termios.tcflush(fd, termios.TCIFLUSH)
        os.close(fd)
    except OSError:
        pass


def serve(master, slave, unit):
    out = bytearray()       # bytes not yet on the line
    inbuf = bytearray()
    credit, last, connected, total = 0.0, time.monotonic(), False, 0
    poller = select.poll()
    poller.register(master, select.POLLIN)
    while True:
        events = poller.poll(10 if out else 200)
        event = events[0][1] if events else 0
        data = b''
        if event & select.POLLIN:
            try:
                data = os.read(master, 4096)
            except OSError:     # EIO: no one has the port open
                event |= select.POLLHUP
        if event & select.POLLHUP and not data:
            if connected:
                if out:
                    log('port closed; transfer stopped, %d of %d bytes sent'
                        % (total - len(out), total))
                else:
                    log('port closed')
                flush_input(slave)
            out.clear()
            inbuf.clear()
            connected = False
            time.sleep(0.05)
            last = time.monotonic()
            continue
        connected = True
        inbuf += data
        while b'\n' in inbuf:
            line, _, rest = bytes(inbuf).partition(b'\n')
            inbuf[:] = rest
            command = line.strip(b'\r\0 ').decode('ascii', 'replace')
            if command == ':A' or command.startswith(':A-'):
                reply = unit.reply_a()
            elif command == ':B':
                reply = unit.reply_b()
            elif command == ':C':
                reply = unit.reply_c()
            elif command == ':E':
                unit.clear()
                log(':E -> memory cleared (no reply)')
                continue
            else:
                log('ignored %r' % command)
                continue
            if not out:
                total = 0
            out += reply
            total += len(reply)
            log('%s -> %s' % (command, reply[:40] if len(reply) < 40 else
                              '%d bytes, %d samples, ~%.1f s' % (
                                  len(reply), len(unit.samples),
                                  len(reply) / BYTES_PER_SECOND)))
        now = time.monotonic()
        if out:
            # Never faster than the line: what 38400 baud carries in the time
            # since the last write, and no more than 64 bytes at once.
            credit = min(credit + (now - last) * BYTES_PER_SECOND, 64.0)
            if credit >= 1:
                try:
                    sent = os.write(master, out[:int(credit)])
                except BlockingIOError:
                    sent = 0
                del out[:sent]
                credit -= sent
        else:
            credit = 0.0
        last = now


def main():
    ap = argparse.ArgumentParser(description='Stand-in for the DS-10S unit on a pseudo-terminal.')
    ap.add_argument('--file', required=True, help='measurement file in the layout the program saves')
    ap.add_argument('--link', default='/dev/ttyUSB9',
                    help='name for the automatic search (/dev/ttyUSB<n> or /dev/ttyACM<n>; "" for none)')
    ap.add_argument('--com', type=int, help='also answer as manual port COM<n>')
    ap.add_argument('--com-dir', default='.', help='folder the program runs in (for COM<n>)')
    ap.add_argument('--shim', default='/tmp/ds10-unit/ptyshim.so', help='where to build ptyshim.so')
    args = ap.parse_args()

    unit = Measurement(args.file)
    b_line = unit.reply_b()     # stops here if a pot value does not fit
    master, slave_fd = os.openpty()
    slave = os.ttyname(slave_fd)
    tty.setraw(master)
    tty.setraw(slave_fd)
    os.close(slave_fd)      # so a hang-up tells that the program closed the port
    os.set_blocking(master, False)

    links = []

    def stop(signum, frame):
        raise SystemExit(0)
    for s in (signal.SIGTERM, signal.SIGINT, signal.SIGHUP):
        signal.signal(s, stop)
    try:
        if args.link:
            links.append(make_link(args.link, slave))
        if args.com is not None:
            links.append(make_link(os.path.join(os.path.abspath(args.com_dir), 'COM%d' % args.com), slave))
        log('%s on %s; %d samples at %d ms; %d bytes for :C'
            % (', '.join(links) or 'no link', slave, len(unit.samples), unit.sampling,
               len(unit.reply_c())))
        log(':B line %r' % b_line)
        if build_shim(args.shim):
            log('start the program with LD_PRELOAD=%s (Mono 6.8 cannot open a pty without it)'
                % args.shim)
        else:
            log('could not build %s; Mono 6.8 will not open the pty' % args.shim)
        serve(master, slave, unit)
    finally:
        for path in links:
            if os.path.islink(path) and os.readlink(path) == slave:
                os.unlink(path)
        os.close(master)
        log('stopped')


if __name__ == '__main__':
    main()
