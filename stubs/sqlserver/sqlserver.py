#!/usr/bin/env python3
"""A SQL Server stand-in for the suite (a stub, not SQL Server): no SQL Server can be had here.

It speaks just enough of the TDS protocol for Mono's System.Data.SqlClient: the pre-login
(answered with encryption not supported, so no TLS), a TDS 7.4 login, and SQL batches. Every
statement of a batch is handed to SQLite; a result comes back as COLMETADATA typed from the
declared column types (int, float, nvarchar), ROW tokens and a DONE token with the row count,
and an SQLite error comes back as an ERROR token, so the client raises SqlException. There are
no RPC calls (the suite sends none), no transactions and no authentication.

    python3 sqlserver.py PORT FOLDER [SQLFILE ...]

It listens on 127.0.0.1:PORT and serves the catalog of each login (the connection string's
Initial Catalog) from FOLDER/<catalog>.db. Each SQLFILE is run at start into the catalog named
by the file name up to its first dot, so Ration.sql builds Ration.db; a catalog named by a file
is built afresh.
"""
import os
import re
import socketserver
import sqlite3
import struct
import sys

# Latin1_General_CI_AS, the collation announced for every nvarchar column.
COLLATION = bytes.fromhex('0904d00034')
FLOAT_TYPES = ('FLOA', 'DOUB', 'REAL')


def b_varchar(text):
    data = text.encode('utf-16-le')
    return bytes([len(data) // 2]) + data


def token(kind, body):
    return struct.pack('<BH', kind, len(body)) + body


def done(status, count=0, command=0):
    # DONE_MORE 0x01, DONE_ERROR 0x02, DONE_COUNT 0x10, DONE_ATTN 0x20; command 0xC1 is SELECT.
    return struct.pack('<BHHQ', 0xFD, status, command, count)


def error(number, text, severity=16):
    data = text.encode('utf-16-le')
    body = struct.pack('<iBBH', number, 1, severity, len(data) // 2) + data
    return token(0xAA, body + b_varchar('stand-in') + b_varchar('') + struct.pack('<i', 1))


def env_change(kind, new, old):
    return token(0xE3, bytes([kind]) + b_varchar(new) + b_varchar(old))


def prelogin_reply():
    # VERSION 12.0.2000, ENCRYPTION not supported (2), INSTOPT matched (0), MARS off (0).
    options = [(0, bytes([12, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (4, b'\x00')]
    head, body = b'', b''
    start = 5 * len(options) + 1
    for kind, value in options:
        head += struct.pack('>BHH', kind, start + len(body), len(value))
        body += value
    return head + b'\xff' + body


def statements(sql):
    """Splits a batch at the semicolons that end complete statements."""
    part = ''
    for piece in sql.split(';'):
        part += piece + ';'
        if sqlite3.complete_statement(part):
            if part.strip(' \t\r\n;'):
                yield part
            part = ''
    if part.strip(' \t\r\n;'):
        yield part


def column_kind(declared, values):
    """(kind, size) of a column from its declared type, else from its first value."""
    declared = (declared or '').upper()
    if not declared:
        sample = next((v for v in values if v is not None), '')
        declared = 'INT' if isinstance(sample, int) else 'FLOAT' if isinstance(sample, float) else 'NVARCHAR'
    if 'INT' in declared:
        return 'int', 8 if 'BIG' in declared else 4
    if any(name in declared for name in FLOAT_TYPES):
        return 'float', 8
    size = re.search(r'\((\d+)\)', declared)
    return 'str', int(size.group(1)) * 2 if size and int(size.group(1)) <= 4000 else 0xFFFF


def column_metadata(names, kinds):
    out = struct.pack('<BH', 0x81, len(names))
    for name, (kind, size) in zip(names, kinds):
        out += struct.pack('<IH', 0, 1)  # user type, flags: nullable
        if kind == 'int':
            out += bytes([0x26, size])
        elif kind == 'float':
            out += bytes([0x6D, 8])
        else:
            out += struct.pack('<BH', 0xE7, size) + COLLATION
        out += b_varchar(name)
    return out


def row(kinds, values):
    out = b'\xd1'
    for (kind, size), value in zip(kinds, values):
        if kind == 'int':
            out += b'\x00' if value is None else struct.pack('<B' + ('q' if size == 8 else 'i'), size, int(value))
        elif kind == 'float':
            out += b'\x00' if value is None else struct.pack('<Bd', 8, float(value))
        elif size != 0xFFFF:
            data = str(value).encode('utf-16-le') if value is not None else None
            out += b'\xff\xff' if data is None else struct.pack('<H', len(data)) + data
        elif value is None:
            out += b'\xff' * 8
        else:
            # nvarchar(max) goes as a partly length-prefixed value: total, one chunk, terminator.
            data = str(value).encode('utf-16-le')
            out += struct.pack('<Q', len(data)) + (struct.pack('<I', len(data)) + data if data else b'') + b'\0\0\0\0'
    return out


class Session(socketserver.BaseRequestHandler):
    def handle(self):
        self.size = 4096
        self.db = None
        try:
            while True:
                kind, data = self.read_message()
                if kind == 0x12:
                    self.send(prelogin_reply())
                elif kind == 0x10:
                    self.login(data)
                elif kind == 0x01:
                    self.send(self.batch(data))
                elif kind == 0x06:
                    self.send(done(0x20))
                else:
                    self.send(error(50000, 'TDS packet type %d is not served by the stand-in.' % kind) + done(2))
        except (EOFError, ConnectionError):
            pass
        finally:
            if self.db:
                self.db.close()

    def receive(self, count):
        data = b''
        while len(data) < count:
            chunk = self.request.recv(count - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def read_message(self):
        data = b''
        while True:
            kind, status, length = struct.unpack('>BBH', self.receive(8)[:4])
            data += self.receive(length - 8)
            if status & 1:
                return kind, data

    def send(self, payload):
        room = self.size - 8
        chunks = [payload[i:i + room] for i in range(0, len(payload), room)] or [b'']
        for number, chunk in enumerate(chunks, 1):
            last = 1 if number == len(chunks) else 0
            self.request.sendall(struct.pack('>BBHHBB', 4, last, len(chunk) + 8, 51, number % 256, 0) + chunk)

    def login(self, data):
        size = struct.unpack_from('<I', data, 8)[0]
        offset, length = struct.unpack_from('<HH', data, 68)
        catalog = data[offset:offset + 2 * length].decode('utf-16-le')
        path = os.path.join(self.server.folder, catalog + '.db')
        if not catalog or not os.path.isfile(path):
            self.send(error(4060, 'Cannot open database "%s" requested by the login. The login failed.' % catalog, 11) + done(2))
            return
        self.db = sqlite3.connect(path, isolation_level=None)
        ack = bytes([1]) + b'\x74\x00\x00\x04' + b_varchar('SQL Server stand-in') + bytes([12, 0, 7, 0xD0])
        self.send(env_change(1, catalog, 'master')
                  + token(0xE3, b'\x07\x05' + COLLATION + b'\x00')
                  + token(0xAD, ack)
                  + env_change(4, str(size or 4096), '4096')
                  + done(0))
        self.size = size or 4096

    def batch(self, data):
        if self.db is None:
            return error(50000, 'Not logged in.') + done(2)
        skip = struct.unpack_from('<I', data)[0]  # ALL_HEADERS, then the text
        parts = list(statements(data[skip:].decode('utf-16-le')))
        out = b'' if parts else done(0)
        for number, sql in enumerate(parts, 1):
            more = 0 if number == len(parts) else 1
            try:
                out += self.execute(sql, more)
            except (sqlite3.Error, ValueError, TypeError, OverflowError, struct.error) as e:
                return out + error(50000, str(e)) + done(2)
        return out

    def execute(self, sql, more):
        cursor = self.db.execute(sql)
        if cursor.description is None:
            return done(more | 0x10, cursor.rowcount) if cursor.rowcount >= 0 else done(more)
        names = [d[0] for d in cursor.description]
        rows = cursor.fetchall()
        declared = self.declared_types(sql)
        kinds = [column_kind(declared[i] if i < len(declared) else '', [r[i] for r in rows]) for i in range(len(names))]
        return column_metadata(names, kinds) + b''.join(row(kinds, r) for r in rows) + done(more | 0x10, len(rows), 0xC1)

    def declared_types(self, sql):
        """The declared types of a query's columns, read through a temporary view of it."""
        try:
            self.db.execute('CREATE TEMP VIEW [_tds_columns] AS ' + sql.strip().rstrip(';'))
        except sqlite3.Error:
            return []
        try:
            return [c[2] for c in self.db.execute('PRAGMA temp.table_info([_tds_columns])')]
        finally:
            self.db.execute('DROP VIEW temp.[_tds_columns]')


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def build(folder, files):
    built = set()
    for name in files:
        catalog = os.path.basename(name).split('.')[0]
        path = os.path.join(folder, catalog + '.db')
        if catalog not in built and os.path.exists(path):
            os.remove(path)
        built.add(catalog)
        db = sqlite3.connect(path)
        with open(name, encoding='utf-8') as script:
            db.executescript(script.read())
        db.close()


def main(argv):
    if len(argv) < 3:
        sys.exit(__doc__)
    os.makedirs(argv[2], exist_ok=True)
    build(argv[2], argv[3:])
    server = Server(('127.0.0.1', int(argv[1])), Session)
    server.folder = argv[2]
    print('SQL Server stand-in on 127.0.0.1,%s serving %s' % (argv[1], argv[2]), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main(sys.argv)
