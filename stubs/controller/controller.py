#!/usr/bin/python3
# Stand-in for the Linux controller that the editor's Options form manages (not the real device):
# an FTP, a Telnet and an SSH/SFTP server on 127.0.0.1 whose file system is a sandbox folder.
# Commands never reach a real shell: read-only ones are answered from this machine or the sandbox,
# the others (reboot, shutdown, killall, date -s, ...) are only recorded in /var/log/commands.log
# inside the sandbox.
import argparse, fcntl, glob, os, posixpath, shlex, shutil, signal, socket, socketserver, struct, sys, threading, time
import paramiko
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import ThreadedFTPServer

HOST = '127.0.0.1'
SEED = {
    'etc/network/interfaces': 'auto lo\niface lo inet loopback\n\nauto eth0\niface eth0 inet static\n'
                              '    address 192.168.1.100\n    netmask 255.255.255.0\n    gateway 192.168.1.1\n',
    'etc/init.d/rcS': '#!/bin/sh\nifconfig eth0 192.168.1.100 netmask 255.255.255.0\n',
    'etc/adv.d/netcfg.eth0': 'IPADDR=192.168.1.100\nNETMASK=255.255.255.0\nGATEWAY=192.168.1.1\n',
    'etc/adv.d/netcfg.eth1': 'IPADDR=192.168.2.100\nNETMASK=255.255.255.0\n',
    'etc/dhcpcd.conf': 'interface eth0\nstatic ip_address=192.168.1.100/24\nstatic routers=192.168.1.1\n',
    'etc/wpa_supplicant/wpa_supplicant.conf': 'ctrl_interface=/var/run/wpa_supplicant\nnetwork={\n    ssid="plant"\n    psk="changeme"\n}\n',
    'etc/wvdial.conf': '[Dialer Defaults]\nModem = /dev/ttyUSB2\nInit1 = ATZ\nPhone = *99#\n',
    'etc/ppp/peers/Chat-Module-UC15-connect': 'ABORT "NO CARRIER"\n"" AT\nOK ATD*99#\nCONNECT ""\n',
    'etc/passwd': 'root:x:0:0:root:/root:/bin/sh\nplc:x:1000:1000::/home/velvatixLX:/bin/sh\n',
    'home/velvatixLX/startup.sh': '#!/bin/sh\n/home/velvatixLX/velvatixSLKLX &\n',
    'home/velvatixLX/cert/localhost.cnf': '[ req ]\ndefault_bits = 2048\nprompt = no\ndistinguished_name = dn\n[ dn ]\nCN = localhost\n',
    'home/pbsLX/logic.c11': '', 'home/pbsLX/logic.cfg': '<Options><Version>1.0.0</Version></Options>\n',
    'dev/console': '', 'dev/null': '', 'dev/ttyS0': '', 'dev/ttyS1': '', 'dev/mmcblk0': '',
    'mnt/ramdisk/': '', 'var/log/commands.log': '',
}
LSUSB = {'-t': '/:  Bus 01.Port 1: Dev 1, Class=root_hub, Driver=ehci-platform/1p, 480M\n'}


def machine_mac():
    for n in sorted(os.listdir('/sys/class/net')):
        with open(f'/sys/class/net/{n}/address') as f:
            mac = f.read().strip()
        if n != 'lo' and mac.strip('0:'):
            return mac
    return '00:00:00:00:00:00'


def ifconfig(only=None):
    s, out = socket.socket(socket.AF_INET, socket.SOCK_DGRAM), ''
    for _, n in socket.if_nameindex():
        if only and n != only:
            continue
        try:  # SIOCGIFADDR
            addr = '\n          inet addr:' + socket.inet_ntoa(fcntl.ioctl(s.fileno(), 0x8915, struct.pack('256s', n[:15].encode()))[20:24])
        except OSError:
            addr = ''
        with open(f'/sys/class/net/{n}/address') as f:
            out += f'{n:<10}HWaddr {f.read().strip()}{addr}\n\n'
    s.close()
    return out


class Shell:
    """Runs one command line the way the controller's shell would, inside the sandbox."""

    def __init__(self, root, via):
        self.root, self.via, self.cwd = root, via, '/'

    def real(self, p):
        full = os.path.realpath(os.path.join(self.root, posixpath.normpath(posixpath.join(self.cwd, p)).lstrip('/')))
        if full != self.root and not full.startswith(self.root + os.sep):
            raise PermissionError(13, 'Permission denied')
        return full

    def run(self, line):
        try:
            lex = shlex.shlex(line, posix=True, punctuation_chars=';&|<>')
            lex.whitespace_split = True
            toks = list(lex)
        except ValueError as e:
            return '', f'sh: syntax error: {e}\n'
        out, err, seg = '', '', []
        for t in toks + [';']:
            if t not in (';', '&', '&&', '||', '|'):
                seg.append(t)
                continue
            try:
                o, e = self.segment(seg)
            except OSError as ex:
                o, e = '', f'{seg[0] if seg else "sh"}: {ex.strerror}\n'
            out, err, seg = out + o, err + e, []
        return out, err

    def segment(self, toks):
        args, redir, it = [], None, iter(toks)
        for t in it:
            if t in ('>', '>>'):
                redir = (t, next(it, ''))
            elif any(c in t for c in '*?['):
                args += ['/' + os.path.relpath(g, self.root) for g in sorted(glob.glob(self.real(t)))] or [t]
            else:
                args.append(t)
        try:
            target = redir and open(self.real(redir[1]), 'a' if redir[0] == '>>' else 'w')
        except OSError as e:
            return '', f'sh: can\'t create {redir[1]}: {e.strerror}\n'
        out, err = self.command(args) if args else ('', '')
        if target:
            with target:
                target.write(out)
            out = ''
        return out, err

    def command(self, args):
        name, a = os.path.basename(args[0]), args[1:]
        if name == 'sh' and a and os.path.basename(a[0]) == 'getmac.sh':
            name = 'getmac.sh'
        out, err = '', ''
        if name == 'cd':
            d = posixpath.normpath(posixpath.join(self.cwd, a[0] if a else '/'))
            if os.path.isdir(self.real(d)):
                self.cwd = d
            else:
                err = f'sh: cd: can\'t cd to {a[0]}\n'
        elif name == 'pwd':
            out = self.cwd + '\n'
        elif name == 'echo':
            out = ' '.join(a) + '\n'
        elif name in ('cat', 'ls', 'rm'):
            flags = ''.join(x[1:] for x in a if x.startswith('-'))
            paths = [x for x in a if not x.startswith('-')] or (['.'] if name == 'ls' else [])
            for p in paths:
                try:
                    full = self.real(p)
                    if name == 'cat':
                        with open(full, errors='replace') as f:
                            out += f.read()
                    elif name == 'ls':
                        if not os.path.exists(full):
                            raise FileNotFoundError(2, 'No such file or directory')
                        out += ''.join(n + '\n' for n in (sorted(os.listdir(full)) if os.path.isdir(full) else [p]))
                    elif full == self.root:
                        err += 'rm: refusing to remove \'/\'\n'
                    elif os.path.isdir(full) and not os.path.islink(full) and ('r' in flags or 'R' in flags):
                        shutil.rmtree(full)
                    elif os.path.lexists(full) or 'f' not in flags:
                        os.remove(full)
                except OSError as e:
                    err += f'{name}: {p}: {e.strerror}\n'
        elif name == 'uname':
            u, fl = os.uname(), ''.join(x.lstrip('-') for x in a) or 's'
            out = ' '.join(getattr(u, dict(s='sysname', n='nodename', r='release', v='version', m='machine')[c])
                           for c in ('snrvm' if 'a' in fl else fl) if c in 'snrvm') + (' GNU/Linux' if 'a' in fl else '') + '\n'
        elif name == 'date' and all(x.startswith('+') for x in a):
            out = time.strftime(a[0][1:] if a else '%a %b %e %H:%M:%S %Z %Y') + '\n'
        elif name == 'hwclock' and all(x in ('-r', '--show') for x in a):
            out = time.strftime('%Y-%m-%d %H:%M:%S.000000%z') + '\n'
        elif name == 'uptime':
            with open('/proc/uptime') as f:
                up = int(float(f.read().split()[0]))
            out = time.strftime(' %H:%M:%S') + f' up {up // 86400} days, {up % 86400 // 3600:2}:{up % 3600 // 60:02},  load average: ' \
                + ', '.join(f'{x:.2f}' for x in os.getloadavg()) + '\n'
        elif name == 'ifconfig' and len(a) <= 1:
            out = ifconfig(*a)
        elif name == 'getmac.sh':
            out = machine_mac() + '\n'
        elif name == 'lsusb':
            out = LSUSB.get(a[0] if a else '', 'Bus 001 Device 001: ID 1d6b:0002 Linux Foundation 2.0 root hub\n')
        elif name == 'cpufreq-info':
            out = ''.join(f'analyzing CPU {n}:\n  no or unknown cpufreq driver is active on this CPU\n' for n in range(os.cpu_count()))
        elif name == 'mmcli':
            out = 'error: couldn\'t find modem\n'
        else:
            self.record(args)
        return out, err

    def record(self, args):
        line = ' '.join(shlex.quote(x) for x in args)
        with open(os.path.join(self.root, 'var/log/commands.log'), 'a') as f:
            f.write(f'{time.strftime("%Y-%m-%d %H:%M:%S")} {self.via}: {line}\n')
        print(f'recorded ({self.via}): {line}', flush=True)


class Telnet(socketserver.StreamRequestHandler):
    IAC, SB, SE, WILL, WONT, DO, DONT, SGA = 255, 250, 240, 251, 252, 253, 254, 3

    def send(self, text):
        self.wfile.write(text.replace('\n', '\r\n').encode('utf-8', 'replace'))

    def getline(self):
        line = bytearray()
        while True:
            b = self.rfile.read(1)
            if not b:
                return None
            c = b[0]
            if c == self.IAC:
                v = self.rfile.read(1)[:1] or b'\0'
                if v[0] == self.IAC:
                    line.append(c)
                elif v[0] in (self.DO, self.WILL):  # take only suppress-go-ahead
                    o = self.rfile.read(1)[:1] or b'\0'
                    ok = o[0] == self.SGA
                    self.wfile.write(bytes([self.IAC, (self.WILL if ok else self.WONT) if v[0] == self.DO else (self.DO if ok else self.DONT), o[0]]))
                elif v[0] in (self.DONT, self.WONT):
                    self.rfile.read(1)
                elif v[0] == self.SB:
                    while self.rfile.read(1) not in (b'', bytes([self.SE])):
                        pass
            elif c in (10, 13) or (c == 0 and self.cr):
                skip = self.cr and c != 13  # the LF or NUL after a CR
                self.cr = c == 13
                if not skip:
                    return line.decode('utf-8', 'replace')
            else:
                self.cr = False
                line.append(c)

    def handle(self):
        cfg, self.cr = self.server.cfg, False
        for _ in range(3):
            self.send('controller login: ')
            user = self.getline()
            if user is None:
                return
            self.send('Password: ')
            pw = self.getline()
            if pw is None:
                return
            if user.strip() == cfg.user and pw == cfg.password:
                break
            self.send('\nLogin incorrect\n')
        else:
            return
        shell = Shell(cfg.sandbox, 'telnet')
        self.send('\n')
        while True:
            self.send(f'{cfg.user}@controller:{shell.cwd}# ')
            line = self.getline()
            if line is None or line.strip() in ('exit', 'logout'):
                return
            out, err = shell.run(line)
            self.send(out + err)


class SshServer(paramiko.ServerInterface):
    def __init__(self, cfg):
        self.cfg = cfg

    def get_allowed_auths(self, username):
        return 'password'

    def check_auth_password(self, username, password):
        ok = username == self.cfg.user and password == self.cfg.password
        return paramiko.AUTH_SUCCESSFUL if ok else paramiko.AUTH_FAILED

    def check_channel_request(self, kind, chanid):
        return paramiko.OPEN_SUCCEEDED if kind == 'session' else paramiko.OPEN_FAILED_ADMINISTRATIVELY_PROHIBITED

    def check_channel_exec_request(self, channel, command):
        def run():
            out, err = Shell(self.cfg.sandbox, 'ssh').run(command.decode('utf-8', 'replace'))
            time.sleep(0.1)  # paramiko answers the request once this method returns: let that go out first
            channel.sendall(out.encode())
            channel.sendall_stderr(err.encode())
            channel.send_exit_status(1 if err else 0)
            channel.close()
        threading.Thread(target=run, daemon=True).start()
        return True


class SandboxHandle(paramiko.SFTPHandle):
    def stat(self):
        return paramiko.SFTPAttributes.from_stat(os.fstat((getattr(self, 'readfile', None) or self.writefile).fileno()))


class SandboxSftp(paramiko.SFTPServerInterface):
    def __init__(self, server, *args, **kwargs):
        self.shell = Shell(server.cfg.sandbox, 'sftp')

    def _do(self, fn, path, *more):
        try:
            return fn(self.shell.real(path), *more)
        except OSError as e:
            return paramiko.SFTPServer.convert_errno(e.errno)

    def _stat(self, full, follow=True):
        return paramiko.SFTPAttributes.from_stat(os.stat(full) if follow else os.lstat(full))

    def list_folder(self, path):
        def ls(full):
            return [paramiko.SFTPAttributes.from_stat(os.lstat(os.path.join(full, n)), n) for n in os.listdir(full)]
        return self._do(ls, path)

    def stat(self, path):
        return self._do(self._stat, path)

    def lstat(self, path):
        return self._do(self._stat, path, False)

    def open(self, path, flags, attr):
        def op(full):
            acc = flags & (os.O_WRONLY | os.O_RDWR)
            app = flags & os.O_APPEND
            mode = 'rb' if acc == os.O_RDONLY else ('ab' if app else 'wb') if acc == os.O_WRONLY else ('a+b' if app else 'r+b')
            h, f = SandboxHandle(flags), os.fdopen(os.open(full, flags, 0o644), mode)
            if acc != os.O_WRONLY:
                h.readfile = f
            if acc != os.O_RDONLY:
                h.writefile = f
            return h
        return self._do(op, path)

    def remove(self, path):
        return self._do(os.remove, path) or paramiko.SFTP_OK

    def rename(self, oldpath, newpath):
        try:
            os.rename(self.shell.real(oldpath), self.shell.real(newpath))
            return paramiko.SFTP_OK
        except OSError as e:
            return paramiko.SFTPServer.convert_errno(e.errno)

    def mkdir(self, path, attr):
        return self._do(os.mkdir, path) or paramiko.SFTP_OK

    def rmdir(self, path):
        return self._do(os.rmdir, path) or paramiko.SFTP_OK


def serve_ssh(cfg, sock, key):
    def start(conn):
        t = paramiko.Transport(conn)
        t.add_server_key(key)
        t.set_subsystem_handler('sftp', paramiko.SFTPServer, SandboxSftp)
        try:
            t.start_server(server=SshServer(cfg))
        except (paramiko.SSHException, EOFError, OSError):
            t.close()
    while True:
        threading.Thread(target=start, args=(sock.accept()[0],), daemon=True).start()


class TelnetServer(socketserver.ThreadingTCPServer):
    allow_reuse_address = daemon_threads = True


def main():
    p = argparse.ArgumentParser(description='Stand-in controller: FTP, Telnet and SSH/SFTP on 127.0.0.1 over a sandbox folder.')
    p.add_argument('--sandbox', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'sandbox'))
    p.add_argument('--user', default='plc')
    p.add_argument('--password', default='plc')
    p.add_argument('--ftp-port', type=int, default=21)
    p.add_argument('--telnet-port', type=int, default=23)
    p.add_argument('--ssh-port', type=int, default=22)
    cfg = p.parse_args()
    cfg.sandbox = os.path.realpath(cfg.sandbox)
    if not os.path.isdir(os.path.join(cfg.sandbox, 'etc')):
        for rel, text in SEED.items():
            os.makedirs(os.path.dirname(os.path.join(cfg.sandbox, rel)), exist_ok=True)
            if not rel.endswith('/'):
                with open(os.path.join(cfg.sandbox, rel), 'w') as f:
                    f.write(text)
    keyfile = os.path.join(cfg.sandbox, 'etc/ssh/ssh_host_rsa_key')
    if not os.path.exists(keyfile):
        os.makedirs(os.path.dirname(keyfile), exist_ok=True)
        paramiko.RSAKey.generate(2048).write_private_key_file(keyfile)
    key = paramiko.RSAKey(filename=keyfile)

    auth = DummyAuthorizer()
    auth.add_user(cfg.user, cfg.password, cfg.sandbox, perm='elradfmwMT')
    ftp = ThreadedFTPServer((HOST, cfg.ftp_port), type('Ftp', (FTPHandler,), {'authorizer': auth, 'banner': 'controller FTP'}))
    telnet = TelnetServer((HOST, cfg.telnet_port), Telnet)
    telnet.cfg = cfg
    ssh = socket.socket()
    ssh.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    ssh.bind((HOST, cfg.ssh_port))
    ssh.listen(16)
    for target in (ftp.serve_forever, telnet.serve_forever, lambda: serve_ssh(cfg, ssh, key)):
        threading.Thread(target=target, daemon=True).start()
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print(f'controller ready: ftp {cfg.ftp_port}, telnet {cfg.telnet_port}, ssh/sftp {cfg.ssh_port} on {HOST}, sandbox {cfg.sandbox}', flush=True)
    try:
        threading.Event().wait()
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
