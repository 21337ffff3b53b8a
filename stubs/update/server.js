// Stand-in for the update server of the daily update check (UpdateCheckTask, src/UpdateCheckTask.cs).
// No dependencies. Listens on 127.0.0.1; port from the first argument, else $UPDATE_PORT, else 4571.
// The release list: second argument, else $UPDATE_RELEASES, else ./releases.json; read again on every request, so a
// test can change it while the stand-in runs. Either a JSON array of {"version", "appUrl", "changelogUrl"} (or an
// object {"releases": [...]}), or a text file with one release a line: "version [appUrl [changelogUrl]]" (# comments).
//   POST (any path) {"version": "13.6.9.0", "appUrl": ..., "changelogUrl": ...}
//     -> 200 {"success": true, "version": newest, "appUrl": ..., "changelogUrl": ...}   (ReleaseInfo2's reply shape)
//        The newest release of the list is named (never older than the version sent: with an empty list or
//        only older releases, the reply names the version the program sent).
//     -> 400 {"success": false, "error": message} when the body is not JSON with a valid "version".
//     -> 500 {"success": false, "error": message} when the release list cannot be read.
// Each check is logged as one line on stdout. Point the program at it with
// CYLELIN_UPDATE_URL=http://127.0.0.1:<port>/api/update-check
'use strict';
const fs = require('fs');
const http = require('http');
const path = require('path');

const port = parseInt(process.argv[2] || process.env.UPDATE_PORT || '4571', 10);
const listFile = path.resolve(process.argv[3] || process.env.UPDATE_RELEASES || path.join(__dirname, 'releases.json'));

// "13.6.9.0" -> [13, 6, 9, 0]; null when it is no version (2 to 4 dot-separated numbers, as System.Version reads).
function parseVersion(text) {
  if (typeof text !== 'string' || !/^\d+(\.\d+){1,3}$/.test(text.trim())) return null;
  return text.trim().split('.').map(n => parseInt(n, 10));
}

function compareVersions(a, b) {
  for (let i = 0; i < 4; i++) {
    const x = i < a.length ? a[i] : -1;
    const y = i < b.length ? b[i] : -1;
    if (x !== y) return x < y ? -1 : 1;
  }
  return 0;
}

function readReleases() {
  const text = fs.readFileSync(listFile, 'utf8');
  let items;
  const trimmed = text.trim();
  if (trimmed.startsWith('[') || trimmed.startsWith('{')) {
    const data = JSON.parse(trimmed);
    items = Array.isArray(data) ? data : (data.releases || []);
  } else {
    items = trimmed.split(/\r?\n/)
      .map(line => line.trim())
      .filter(line => line && !line.startsWith('#'))
      .map(line => {
        const [version, appUrl, changelogUrl] = line.split(/\s+/);
        return { version, appUrl, changelogUrl };
      });
  }
  return items
    .map(item => ({ item, parsed: parseVersion(String(item.version || '')) }))
    .filter(entry => {
      if (!entry.parsed) console.error('update stand-in: skipped a release without a valid version: ' + JSON.stringify(entry.item));
      return entry.parsed;
    });
}

function send(res, status, body) {
  const text = JSON.stringify(body);
  res.writeHead(status, { 'Content-Type': 'application/json; charset=utf-8', 'Content-Length': Buffer.byteLength(text) });
  res.end(text);
}

const server = http.createServer((req, res) => {
  if (req.method !== 'POST') {
    return send(res, 405, { success: false, error: 'Only POST is answered.' });
  }
  const chunks = [];
  req.on('data', chunk => chunks.push(chunk));
  req.on('end', () => {
    let body;
    try {
      body = JSON.parse(Buffer.concat(chunks).toString('utf8'));
    } catch (e) {
      return send(res, 400, { success: false, error: 'The body is not JSON.' });
    }
    const current = body && parseVersion(String(body.version || ''));
    if (!current) {
      return send(res, 400, { success: false, error: 'The "version" field must be a version such as 13.6.9.0.' });
    }
    let releases;
    try {
      releases = readReleases();
    } catch (e) {
      console.error('update stand-in: cannot read the release list ' + listFile + ': ' + e.message);
      return send(res, 500, { success: false, error: 'The release list cannot be read.' });
    }
    let newest = { item: { version: body.version, appUrl: body.appUrl, changelogUrl: body.changelogUrl }, parsed: current };
    for (const entry of releases) {
      if (compareVersions(entry.parsed, newest.parsed) >= 0) newest = entry;
    }
    const reply = {
      success: true,
      version: newest.parsed.join('.'),
      appUrl: newest.item.appUrl || body.appUrl || '',
      changelogUrl: newest.item.changelogUrl || body.changelogUrl || ''
    };
    console.log(new Date().toISOString() + ' check from ' + body.version + ' -> ' + reply.version);
    send(res, 200, reply);
  });
});

server.listen(port, '127.0.0.1', () => {
  console.log('update stand-in on http://127.0.0.1:' + server.address().port + '/ (releases: ' + listFile + ')');
});
