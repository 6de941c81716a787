#!/usr/bin/env python3
"""Stand-in for the school portal that clsSettings' URLs name (check page, proxytest.txt, get.jsp).

The program reaches it through its own proxy setting (Datei > Einstellungen zum Internetzugang:
proxy 127.0.0.1 and this port), so requests come in proxy form with the full URL. get.jsp answers
with packages as clsDownload reads them: a zip, encrypted with TripleDES (CBC, PKCS7, key = MD5 of
the school's password, IV "aBcDeFgH"). FN=update.ktd is the school's list update.ktx; any other
name is that package's files. Unknown schools or packages get a plain "ERROR:<reason>" body.
Schools and packages lie in portal.json; the KT-Programme are built with mcs from plugins/.

    python3 stubs/portal/portal.py [--port 8642] [--delay SECONDS]
"""
import argparse
import hashlib
import http.server
import io
import json
import os
import re
import subprocess
import time
import zipfile
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
BUILD = os.path.join(HERE, 'build')
STAMP = (2026, 1, 1, 0, 0, 0)


def load():
    """Reads portal.json and builds each KT-Programm from its source."""
    with open(os.path.join(HERE, 'portal.json'), encoding='utf-8') as f:
        data = json.load(f)
    os.makedirs(BUILD, exist_ok=True)
    for remote, package in data['packages'].items():
        if 'source' in package:
            with open(os.path.join(HERE, package['source']), encoding='utf-8') as f:
                source = f.read()
            package['name'] = re.search(r'AssemblyTitle\("([^"]*)"\)', source).group(1)
            package['version'] = re.search(r'AssemblyFileVersion\("([^"]*)"\)', source).group(1)
            package['filename'] = remote
            package['file'] = os.path.join(BUILD, remote + '.exe')
            subprocess.run(['mcs', '-nologo', '-out:' + package['file'],
                            os.path.join(HERE, 'plugins', 'Program.cs'),
                            os.path.join(HERE, package['source'])], check=True)
        else:
            package['file'] = os.path.join(HERE, package['file'])
    return data


def zipped(files):
    """files: (entry name, bytes) pairs; fixed time stamps keep a package the same each time."""
    buffer = io.BytesIO()
    with zipfile.ZipFile(buffer, 'w', zipfile.ZIP_DEFLATED) as archive:
        for name, content in files:
            archive.writestr(zipfile.ZipInfo(name, STAMP), content)
    return buffer.getvalue()


def encrypted(password, content):
    key = hashlib.md5(password.encode('utf-8')).hexdigest()
    return subprocess.run(['openssl', 'enc', '-des-ede-cbc', '-K', key, '-iv', b'aBcDeFgH'.hex()],
                          input=content, capture_output=True, check=True).stdout


def update_list(data, school):
    lines = ['<?xml version="1.0" encoding="utf-8"?>', '<kt-update>']
    for remote in school['packages']:
        package = data['packages'][remote]
        kind = 'plugin' if 'source' in package else 'replace'
        lines.append('  <%s>' % kind)
        for element, value in (('name', package['name']), ('filename', package['filename']),
                               ('path', package['path']), ('version', package['version']),
                               ('remotefile', remote)):
            lines.append('    <%s>%s</%s>' % (element, value, element))
        lines.append('  </%s>' % kind)
    lines.append('</kt-update>')
    return ('\n'.join(lines) + '\n').encode('utf-8')


def answer_get(data, query):
    number = query.get('SN', [''])[0]
    requested = query.get('FN', [''])[0]
    school = data['schools'].get(number)
    if school is None:
        return ('ERROR:Die Schulnummer %s ist nicht bekannt.' % number).encode('utf-8')
    remote = requested[:-len('.ktd')] if requested.endswith('.ktd') else None
    if remote == 'update':
        content = zipped([('update.ktx', update_list(data, school))])
    elif remote in school['packages']:
        with open(data['packages'][remote]['file'], 'rb') as f:
            content = zipped([(os.path.basename(data['packages'][remote]['file']), f.read())])
    else:
        return ('ERROR:Das Paket %s ist nicht vorhanden.' % requested).encode('utf-8')
    return encrypted(school['password'], content)


def handler(data, delay):
    class Handler(http.server.BaseHTTPRequestHandler):
        def do_GET(self):
            url = urlsplit(self.path)
            if url.path in ('', '/'):
                self.answer(200, 'Schulportal (Stand-in)'.encode('utf-8'))
            elif url.path == '/proxytest.txt':
                self.answer(200, b'proxytest')
            elif url.path == '/get.jsp':
                time.sleep(delay)
                self.answer(200, answer_get(data, parse_qs(url.query)))
            else:
                self.answer(404, b'Not found')

        def answer(self, status, body):
            self.send_response(status)
            self.send_header('Content-Type', 'application/octet-stream')
            self.send_header('Content-Length', str(len(body)))
            self.end_headers()
            self.wfile.write(body)
    return Handler


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--port', type=int, default=8642)
    parser.add_argument('--delay', type=float, default=0, help='seconds to wait before each get.jsp answer')
    args = parser.parse_args()
    server = http.server.ThreadingHTTPServer(('127.0.0.1', args.port), handler(load(), args.delay))
    print('portal stand-in on 127.0.0.1:%d' % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
