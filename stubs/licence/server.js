// Stand-in for the licence server (the key check of the licence key dialog MainForm5 and the daily re-check agh,
// src/Options/LicenseKeyTask.cs). It refuses every key: this copy stays unregistered, whatever is entered.
// No dependencies. Listens on 127.0.0.1; port from the first argument, else $LICENCE_PORT, else 4573.
//   POST (any path) {"name": ..., "key": ..., "version": ...}
//     -> 403 {"success": false, "message": "The licence key is not valid."}   (with a key)
//     -> 400 {"success": false, "message": "No licence key was sent."}        (without one)
// Each check is logged on stdout (the key masked but for its first 4 characters).
// Point the program at it with CYLELIN_LICENSE_URL=http://127.0.0.1:<port>/api/license
'use strict';
const http = require('http');

const port = parseInt(process.argv[2] || process.env.LICENCE_PORT || '4573', 10);

function send(res, status, body) {
  const text = JSON.stringify(body);
  res.writeHead(status, { 'Content-Type': 'application/json; charset=utf-8', 'Content-Length': Buffer.byteLength(text) });
  res.end(text);
}

const server = http.createServer((req, res) => {
  if (req.method !== 'POST') {
    return send(res, 405, { success: false, message: 'Only POST is answered.' });
  }
  const chunks = [];
  req.on('data', chunk => chunks.push(chunk));
  req.on('end', () => {
    let body = null;
    try {
      body = JSON.parse(Buffer.concat(chunks).toString('utf8'));
    } catch (e) {
      body = null;
    }
    const key = body && typeof body.key === 'string' ? body.key.trim() : '';
    if (!key) {
      console.log(new Date().toISOString() + ' refused: no key');
      return send(res, 400, { success: false, message: 'No licence key was sent.' });
    }
    console.log(new Date().toISOString() + ' refused key ' + key.slice(0, 4) + '*'.repeat(Math.max(0, key.length - 4)) +
      ' for "' + (body.name || '') + '"');
    send(res, 403, { success: false, message: 'The licence key is not valid.' });
  });
});

server.listen(port, '127.0.0.1', () => {
  console.log('licence stand-in on http://127.0.0.1:' + server.address().port + '/ (refuses every key)');
});
