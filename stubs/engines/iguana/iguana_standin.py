#!/usr/bin/env python3
# Stand-in for the Iguana engine's HTTP API (iNTERFACEWARE Iguana), as the Almevan Iguana connector
# (Almevan.Connectors.Iguana IguanaProvider, IguanaApiUtil) calls it: login, api_query messages, dashboard_data,
# channel_status_data, channel.html (create), init_editor, annotation_info2, ajax_file_upload, source_control.
# State (users, channels, messages, uploaded files) is kept in a JSON file.
# Usage: iguana_standin.py PORT STATE.json            serve on localhost:PORT
#        iguana_standin.py --load STATE.json CHANNEL LOG.hl7 [PORT]   add the messages of an HL7 log to CHANNEL
#        (made, if new, as an LLP Listener on PORT, default 6000, to a translator); user admin / password by default
import json, os, re, sys, uuid, datetime, html
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qsl

def load(path):
    if os.path.exists(path):
        with open(path) as f:
            return json.load(f)
    return {"users": {"admin": "password"}, "channels": [], "messages": [], "files": {}, "milestones": []}

def save(path, state):
    with open(path, "w") as f:
        json.dump(state, f, indent=1)

def spaced(name):
    # enum name -> the display name Iguana shows ("LLPListener" -> "LLP Listener", "ConnectionTimeout" -> "Connection Timeout")
    return re.sub(r"(?<=.)(?=[A-Z][a-z])", " ", name)

def load_log(state, channel, log_path, port="6000"):
    if not any(c["name"] == channel for c in state["channels"]):
        state["channels"].append({"guid": uuid.uuid4().hex.upper(), "name": channel, "description": "", "source": "LLPListener",
                                  "destination": "ToTranslator", "source_mapper": uuid.uuid4().hex.upper(),
                                  "destination_mapper": uuid.uuid4().hex.upper(), "options": {"SrcPort": port}})
    with open(log_path, newline="") as f:
        text = f.read().replace("\r\n", "\r").replace("\n", "\r")
    now = datetime.datetime.now().strftime("%Y/%m/%d %H:%M:%S")
    for msg in re.split(r"\r(?=MSH)", text):
        msg = msg.strip("\r")
        if msg.startswith("MSH"):
            state["messages"].append({"source": channel, "time": now, "data": msg})

class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body, ctype="text/html", headers=()):
        data = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        for k, v in headers:
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(data)

    def session(self):
        return any(c.strip().startswith("session=") and c.strip()[8:] in self.server.sessions
                   for c in (self.headers.get("Cookie") or "").split(";"))

    def channel(self, key, value):
        return next((c for c in self.server.state["channels"] if c.get(key) == value), None)

    def do_GET(self):
        state = self.server.state
        parts = urlsplit(self.path)
        q = dict(parse_qsl(parts.query, keep_blank_values=True))
        path = parts.path
        if path == "/login.html":
            if state["users"].get(q.get("username")) == q.get("password"):
                token = uuid.uuid4().hex
                self.server.sessions.add(token)
                return self.reply(200, "ok", headers=[("Set-Cookie", "session=%s; path=/" % token)])
            return self.reply(401, "unauthorized")
        if path == "/api_query":
            if state["users"].get(q.get("username")) != q.get("password"):
                return self.reply(401, "unauthorized")
            rows = [m for m in state["messages"] if q.get("after", "") <= m["time"] <= q.get("before", "9999")
                    and ("source" not in q or m["source"] == q["source"])]
            body = "".join('<message source_name="%s" time_stamp="%s" data="%s"/>' % (html.escape(m["source"]), m["time"],
                           html.escape(m["data"]).replace("\r", "&#xD;")) for m in rows)
            return self.reply(200, '<export success="true">%s</export>' % body, "text/xml")
        if not self.session():
            return self.reply(401, "unauthorized")
        if path == "/dashboard_data":
            chans = [{"Guid": c["guid"], "Name": c["name"], "GroupList": "", "Source": {"Name": c["source"]},
                      "Destination": {"Name": c["destination"]}} for c in state["channels"]]
            return self.reply(200, json.dumps({"Channels": chans}), "application/json")
        if path == "/channel_status_data.html":
            c = self.channel("guid", q.get("Channel.Guid"))
            if c is None:
                return self.reply(404, "no channel")
            def tip(side, kind, mapper, prefix):
                rows = "<tr><th>%s: %s<tr><td><a href=\"/mapper.html?MapperGuid=%s&Channel=%s\">Edit</a>" % (side, spaced(kind), mapper, c["name"])
                rows += "".join("<tr><th>%s<td>%s" % (spaced(k[len(prefix):]), html.escape(v))
                                for k, v in c["options"].items() if k.startswith(prefix))
                return '<table class="ComponentToolTip">%s<tr></table>' % rows
            return self.reply(200, "(%s)" % json.dumps({"SourceTooltip": tip("Source", c["source"], c["source_mapper"], "Src"),
                                                        "DestinationTooltip": tip("Destination", c["destination"], c["destination_mapper"], "Dst"),
                                                        "FilterTooltip": ""}), "application/json")
        if path == "/channel.html" and q.get("Action") == "AddChannel":
            options = {k: v for k, v in q.items() if k not in ("Channel", "Description", "SourceType", "DestinationType", "Action", "Action.AddChannel")}
            state["channels"].append({"guid": uuid.uuid4().hex.upper(), "name": q.get("Channel"), "description": q.get("Description"),
                                      "source": q.get("SourceType"), "destination": q.get("DestinationType"),
                                      "source_mapper": uuid.uuid4().hex.upper(), "destination_mapper": uuid.uuid4().hex.upper(), "options": options})
            save(self.server.path, state)
            return self.reply(200, "created")
        if path == "/init_editor":
            return self.reply(200, json.dumps({"EditorGuid": uuid.uuid4().hex.upper()}), "application/json")
        if path == "/annotation_info2":
            return self.reply(200, "{}", "application/json")
        if path == "/source_control":
            state["milestones"].append({"mapper": q.get("ChannelGuid"), "name": q.get("MilestoneName")})
            save(self.server.path, state)
            return self.reply(200, "saved")
        return self.reply(404, "not found")

    def do_POST(self):
        if self.path != "/ajax_file_upload" or not self.session():
            return self.reply(401, "unauthorized")
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8", "replace")
        mapper = re.search(r'name="ChannelGuid"\r?\n\r?\n([^\r\n]*)', body)
        lua = re.search(r'filename="[^"]*"\r?\n(?:[^\r\n]+\r?\n)*\r?\n(.*?)\r?\n--', body, re.S)
        if not mapper:
            return self.reply(400, "")
        self.server.state["files"][mapper.group(1)] = lua.group(1) if lua else ""
        save(self.server.path, self.server.state)
        return self.reply(200, "uploaded")

    def log_message(self, *args):
        pass

if __name__ == "__main__":
    if sys.argv[1] == "--load":
        st = load(sys.argv[2]); load_log(st, *sys.argv[3:6]); save(sys.argv[2], st)
        sys.exit(0)
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.path = sys.argv[2]
    server.state = load(server.path)
    server.sessions = set()
    print("listening on %d" % server.server_address[1], flush=True)
    server.serve_forever()
