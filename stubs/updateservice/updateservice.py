#!/usr/bin/env python3
"""Stand-in for the maker's update web service (AppClientService at
http://service.ixreto.com/AppClientservice.asmx), which can't be had here.

It answers the SOAP 1.1 document/literal calls that UpdateForm (011) makes through its proxy,
GetCurrentVersionUpdateInfo(name, version) and GetLatestUpdateInfoByName(name), from the update
records in a data file (updates.xml beside this script unless another is named). An unknown
product gets a SOAP fault. The client keeps its address and reaches this server as its HTTP
proxy (see README.md, "Update service stand-in").

    python3 stubs/updateservice/updateservice.py PORT [DATAFILE]
"""
import sys
import os
import xml.etree.ElementTree as ET
from http.server import ThreadingHTTPServer, BaseHTTPRequestHandler
from urllib.parse import urlsplit
from xml.sax.saxutils import escape

NS = "http://service.ixreto.com/AppClientService/"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
PATH = "/appclientservice.asmx"
# The fields of the proxy's UpdateInfo, in its order.
FIELDS = ("Version", "UpdateTime", "Detail", "DownloadUrl", "Flag")


class Fault(Exception):
    pass


def load(path):
    """Product name -> its update records, each a dict of the UpdateInfo fields."""
    products = {}
    for product in ET.parse(path).getroot().iter("product"):
        products[product.get("name")] = [
            {f: update.findtext(f, "0" if f == "Flag" else "") for f in FIELDS}
            for update in product.iter("update")]
    return products


def version_key(record):
    return [int(p) if p.isdigit() else 0 for p in record["Version"].split(".")]


def updates_of(args):
    records = UPDATES.get(args.get("name"))
    if records is None:
        raise Fault("Unknown product: %s" % args.get("name"))
    return records


def get_latest_update_info_by_name(args):
    return max(updates_of(args), key=version_key, default=None)


def get_current_version_update_info(args):
    return next((r for r in updates_of(args) if r["Version"] == args.get("version")), None)


OPERATIONS = {
    "GetLatestUpdateInfoByName": get_latest_update_info_by_name,
    "GetCurrentVersionUpdateInfo": get_current_version_update_info,
}


def envelope(body):
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%s'
            '</soap:Body></soap:Envelope>' % (SOAP, body)).encode("utf-8")


def call(request):
    """Runs the operation the request's Body names and returns the response envelope."""
    body = ET.fromstring(request).find("{%s}Body" % SOAP)
    op = body[0] if body is not None and len(body) else None
    name = op.tag.split("}")[-1] if op is not None else ""
    if op is None or op.tag != "{%s}%s" % (NS, name) or name not in OPERATIONS:
        raise Fault("Unknown operation: %s" % name)
    args = {child.tag.split("}")[-1]: child.text or "" for child in op}
    record = OPERATIONS[name](args)
    result = ""
    if record is not None:
        result = "<%sResult>%s</%sResult>" % (
            name, "".join("<%s>%s</%s>" % (f, escape(record[f]), f) for f in FIELDS), name)
    return envelope('<%sResponse xmlns="%s">%s</%sResponse>' % (name, NS, result, name))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        request = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if urlsplit(self.path).path.lower() != PATH:
            self.reply(404, "text/plain; charset=utf-8", b"Not the update service")
            return
        try:
            self.reply(200, "text/xml; charset=utf-8", call(request))
        except (Fault, ET.ParseError) as e:
            fault = ("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring>"
                     "</soap:Fault>" % escape(str(e)))
            self.reply(500, "text/xml; charset=utf-8", envelope(fault))

    def reply(self, status, content_type, data):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    if len(sys.argv) < 2:
        sys.exit(__doc__)
    UPDATES = load(sys.argv[2] if len(sys.argv) > 2 else
                   os.path.join(os.path.dirname(os.path.abspath(__file__)), "updates.xml"))
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.daemon_threads = True
    print("update service stand-in on 127.0.0.1:%s" % sys.argv[1], flush=True)
    server.serve_forever()
