#!/usr/bin/env python3
"""Stand-in for the vendor's web server (update server and licence server), HTTPS on 127.0.0.1 (named localhost).

Makes a CA and a server certificate at start, adds the CA to Mono's trust store (the
programs' own certificate check stays in force) and serves:
  imqupdate.php  auth=imq&version=V: "NEWER,<version>" for the newest archive in the update
                 folder that is newer than V, "SAME,<V>" otherwise. A request that carries
                 licence data (daten=...) or auth=valterel is a licence question: refused in the
                 main program's words, "NOTALLOWED,<V>," (no expiry date: the stand-in has none).
  download.php   ?version=V (token ignored): the archive <update folder>/<V>.zip; ?txt=V: <V>.txt.
  ctest.php, actime.php  licence server: always refuses ("NOTOK", no unlock seed).
  speedtest.ax   the speed-test file: the folder's, else 1 MB of zeros.
  any other path a file of the update folder (remote-support tool).

usage: server.py UPDATE_FOLDER [PORT]   (prints the base URL, then serves until stopped)
"""
import http.server, os, ssl, subprocess, sys, tempfile, urllib.parse


def version_key(v):
    return [int(p) for p in v.split('.') if p.isdigit()]


def make_certificates(folder):
    ca_key, ca_crt = os.path.join(folder, 'ca.key'), os.path.join(folder, 'ca.crt')
    key, csr, crt = (os.path.join(folder, n) for n in ('server.key', 'server.csr', 'server.crt'))
    ext = os.path.join(folder, 'ext.cnf')
    with open(ext, 'w') as f:
        f.write('subjectAltName=IP:127.0.0.1,DNS:localhost\n')
    run = lambda *a: subprocess.run(['openssl', *a], check=True, capture_output=True)
    run('req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-days', '2', '-subj', '/CN=Security stand-in CA %d' % os.getpid(),
        '-keyout', ca_key, '-out', ca_crt)
    run('req', '-newkey', 'rsa:2048', '-nodes', '-subj', '/CN=localhost', '-keyout', key, '-out', csr)
    run('x509', '-req', '-in', csr, '-CA', ca_crt, '-CAkey', ca_key, '-CAcreateserial', '-days', '2',
        '-extfile', ext, '-out', crt)
    # Mono reads its trusted roots from its own store; cert-sync --user adds the CA there.
    subprocess.run(['cert-sync', '--quiet', '--user', ca_crt], check=False, capture_output=True)
    return crt, key


class Handler(http.server.BaseHTTPRequestHandler):
    folder = '.'

    def answer(self, body, ctype='text/plain'):
        self.send_response(200)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def file(self, name):
        path = os.path.join(self.folder, os.path.basename(name))
        if not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, 'rb') as f:
            self.answer(f.read(), 'application/octet-stream')

    def offered(self):
        names = [n[:-4] for n in os.listdir(self.folder) if n.endswith('.zip')]
        return max(names, key=version_key) if names else None

    def do_GET(self):
        url = urllib.parse.urlparse(self.path)
        query = urllib.parse.parse_qs(url.query)
        if url.path.endswith('/download.php'):
            if 'version' in query:
                return self.file(query['version'][0] + '.zip')
            if 'txt' in query:
                return self.file(query['txt'][0] + '.txt')
            return self.send_error(404)
        if url.path.endswith('/speedtest.ax') and not os.path.isfile(os.path.join(self.folder, 'speedtest.ax')):
            return self.answer(bytes(1 << 20), 'application/octet-stream')
        self.file(url.path)

    def do_POST(self):
        url = urllib.parse.urlparse(self.path)
        length = int(self.headers.get('Content-Length') or 0)
        form = urllib.parse.parse_qs(self.rfile.read(length).decode('ascii', 'replace'))
        name = os.path.basename(url.path)
        if name == 'imqupdate.php' and form.get('auth') == ['imq'] and 'daten' not in form:
            current = form.get('version', [''])[0]
            newest = self.offered()
            if newest and version_key(newest) > version_key(current):
                return self.answer(('NEWER,' + newest).encode())
            return self.answer(('SAME,' + current).encode())
        # ctest.php, actime.php and every update request with licence data: the licence server refuses.
        if name == 'imqupdate.php':
            return self.answer(('NOTALLOWED,' + form.get('version', [''])[0] + ',').encode())
        self.answer(b'NOTOK')

    def log_message(self, fmt, *args):
        sys.stderr.write('updateserver: ' + fmt % args + '\n')


def main():
    Handler.folder = os.path.abspath(sys.argv[1])
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 0
    crt, key = make_certificates(tempfile.mkdtemp(prefix='updateserver-'))
    server = http.server.ThreadingHTTPServer(('127.0.0.1', port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(crt, key)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print('https://localhost:%d' % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
