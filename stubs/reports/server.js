// Stand-in for the crash report receiver (PostBodyTask, src/Core/PostBodyTask.cs, sends the report Program showed).
// No dependencies. Listens on 127.0.0.1; port from the first argument, else $REPORTS_PORT, else 4572.
// Kept reports go to the folder named by the second argument, else $REPORTS_DIR, else ./received (created if missing).
//   POST (any path) <report text>  -> 200 {"success": true, "id": name} and the text is written, unchanged, to
//                                      <folder>/report-<yyyyMMdd-HHmmss>-<n>.txt
//   POST with an empty body         -> 400 {"success": false, "error": message}, nothing kept
//   GET  /reports                   -> 200 ["report-....txt", ...]   (the kept reports, oldest first)
// Point the program at it with CYLELIN_CRASH_URL=http://127.0.0.1:<port>/api/crash-report
'use strict';
const fs = require('fs');
const http = require('http');
const path = require('path');

const port = parseInt(process.argv[2] || process.env.REPORTS_PORT || '4572', 10);
const folder = path.resolve(process.argv[3] || process.env.REPORTS_DIR || path.join(__dirname, 'received'));
const maxBytes = 16 * 1024 * 1024;
let counter = 0;

fs.mkdirSync(folder, { recursive: true });

function send(res, status, body) {
  const text = JSON.stringify(body);
  res.writeHead(status, { 'Content-Type': 'application/json; charset=utf-8', 'Content-Length': Buffer.byteLength(text) });
  res.end(text);
}

function stamp(date) {
  const two = n => String(n).padStart(2, '0');
  return date.getFullYear() + two(date.getMonth() + 1) + two(date.getDate()) + '-' +
    two(date.getHours()) + two(date.getMinutes()) + two(date.getSeconds());
}

const server = http.createServer((req, res) => {
  if (req.method === 'GET' && req.url.split('?')[0] === '/reports') {
    const names = fs.readdirSync(folder).filter(name => name.startsWith('report-')).sort();
    return send(res, 200, names);
  }
  if (req.method !== 'POST') {
    return send(res, 405, { success: false, error: 'Only POST is answered.' });
  }
  const chunks = [];
  let size = 0;
  let tooLarge = false;
  req.on('data', chunk => {
    size += chunk.length;
    if (size > maxBytes) tooLarge = true;
    else chunks.push(chunk);
  });
  req.on('end', () => {
    if (tooLarge) {
      return send(res, 413, { success: false, error: 'The report is larger than 16 MB.' });
    }
    const body = Buffer.concat(chunks);
    if (body.length === 0) {
      return send(res, 400, { success: false, error: 'The report is empty.' });
    }
    counter += 1;
    const name = 'report-' + stamp(new Date()) + '-' + counter + '.txt';
    try {
      fs.writeFileSync(path.join(folder, name), body);
    } catch (e) {
      console.error('reports stand-in: cannot keep the report: ' + e.message);
      return send(res, 500, { success: false, error: 'The report cannot be kept.' });
    }
    console.log(new Date().toISOString() + ' kept ' + name + ' (' + body.length + ' bytes, ' + (req.headers['user-agent'] || '-') + ')');
    send(res, 200, { success: true, id: name });
  });
});

server.listen(port, '127.0.0.1', () => {
  console.log('reports stand-in on http://127.0.0.1:' + server.address().port + '/ (folder: ' + folder + ')');
});
