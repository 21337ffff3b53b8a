// Stand-in for the two URL-shortening services of the web-link dialog (PrimaryServiceRequest, SecondaryServiceRequest).
// No dependencies. Listens on 127.0.0.1; port from the first argument, else $SHORTENER_PORT, else 4570.
//   POST /create       {"url": long}      -> {"data": {"url": long, "tiny_url": short}, "code": 0, "errors": []}   (TinyURL-like)
//   POST /v4/shorten   {"long_url": long} -> {"id": ..., "link": short, "long_url": long}                        (Bitly-like)
//   GET  /<code>       -> 302 to the stored long URL (404 when unknown)
// Both POSTs need "Authorization: Bearer <token>" (any non-empty token); errors come in each service's error shape.
// Point the program at it with CYLELIN_SHORTENER1_URL=http://127.0.0.1:<port>/create and
// CYLELIN_SHORTENER2_URL=http://127.0.0.1:<port>/v4/shorten.
'use strict';
const http = require('http');

const port = parseInt(process.argv[2] || process.env.SHORTENER_PORT || '4570', 10);
const links = new Map();
let counter = 0;

function newCode(prefix) {
  counter += 1;
  return prefix + counter.toString(36) + Math.random().toString(36).slice(2, 6);
}

function send(res, status, body) {
  const text = JSON.stringify(body);
  res.writeHead(status, { 'Content-Type': 'application/json; charset=utf-8', 'Content-Length': Buffer.byteLength(text) });
  res.end(text);
}

function isHttpUrl(text) {
  try {
    const url = new URL(text);
    return url.protocol === 'http:' || url.protocol === 'https:';
  } catch (e) {
    return false;
  }
}

// The error replies each service's request class parses.
const services = {
  '/create': {
    field: 'url',
    prefix: 't',
    ok: (long, short) => [200, { data: { url: long, tiny_url: short, domain: 'stand-in' }, code: 0, errors: [] }],
    fail: (status, message) => [status, { data: [], code: status === 401 ? 1 : 5, errors: [message] }]
  },
  '/v4/shorten': {
    field: 'long_url',
    prefix: 'b',
    ok: (long, short, code) => [200, { id: 'stand-in/' + code, link: short, long_url: long, created_at: new Date().toISOString() }],
    fail: (status, message) => [status, { message: status === 401 ? 'FORBIDDEN' : 'INVALID_ARG_LONG_URL', description: message }]
  }
};

const server = http.createServer((req, res) => {
  const path = req.url.split('?')[0];
  const service = services[path];
  if (req.method === 'POST' && service) {
    const chunks = [];
    req.on('data', chunk => chunks.push(chunk));
    req.on('end', () => {
      const auth = req.headers['authorization'] || '';
      if (!/^Bearer \S+/.test(auth)) {
        return send(res, ...service.fail(401, 'The token is missing or invalid.'));
      }
      let body;
      try {
        body = JSON.parse(Buffer.concat(chunks).toString('utf8'));
      } catch (e) {
        return send(res, ...service.fail(400, 'The body is not JSON.'));
      }
      const long = body && body[service.field];
      if (typeof long !== 'string' || !isHttpUrl(long)) {
        return send(res, ...service.fail(400, 'The "' + service.field + '" field must be an http(s) URL.'));
      }
      const code = newCode(service.prefix);
      links.set(code, long);
      const short = 'http://' + (req.headers.host || ('127.0.0.1:' + port)) + '/' + code;
      return send(res, ...service.ok(long, short, code));
    });
    return;
  }
  if (req.method === 'GET' || req.method === 'HEAD') {
    const long = links.get(decodeURIComponent(path.slice(1)));
    if (long) {
      res.writeHead(302, { Location: long, 'Content-Length': 0 });
      return res.end();
    }
    return send(res, 404, { message: 'NOT_FOUND', description: 'No such short link.' });
  }
  send(res, 405, { message: 'METHOD_NOT_ALLOWED', description: req.method + ' ' + path });
});

server.listen(port, '127.0.0.1', () => {
  console.log('shortener stand-in on http://127.0.0.1:' + port);
});
