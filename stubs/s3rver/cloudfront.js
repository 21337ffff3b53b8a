'use strict';
// The S3 stand-in's CloudFront part: the distribution and invalidation calls of CloudFront's REST API (version
// 2011-11-11, the one the program uses), answered on the account's own endpoint as an S3-compatible account sends them.
// Kept in cloudfront.json of the data directory: [{ Id, Status, DomainName, LastModifiedTime, ETag, Config,
// Invalidations: [{ Id, Status, CreateTime, Batch }] }]. A new distribution or invalidation stays InProgress.
// Usage (server.js): app.middleware.splice(..., require('./cloudfront')(app, directory, readBody));
const fs = require('fs');
const path = require('path');
const crypto = require('crypto');
const authentication = require('s3rver/lib/middleware/authentication');

const VERSION = '2011-11-11';
const XMLNS = `http://cloudfront.amazonaws.com/doc/${VERSION}/`;

class CloudFrontError extends Error {
  constructor(code, status, message) {
    super(message);
    Object.assign(this, { code, status });
  }
}
const noSuchDistribution = () => new CloudFrontError('NoSuchDistribution', 404, 'The specified distribution does not exist.');

// The first element named so in an XML text: its inner text, or undefined; all of them with `all`.
const element = (text, name) => (new RegExp(`<${name}(?:\\s[^>]*)?>([\\s\\S]*?)</${name}>`).exec(text) || [])[1];
const elements = (text, name) => [...text.matchAll(new RegExp(`<${name}(?:\\s[^>]*)?>([\\s\\S]*?)</${name}>`, 'g'))].map(m => m[1]);
const whole = (text, name) => (new RegExp(`<${name}>[\\s\\S]*?</${name}>`).exec(text) || [''])[0];
// An id as CloudFront makes them: upper-case letters and digits.
const newId = prefix => prefix + crypto.randomBytes(16).toString('hex').toUpperCase().replace(/[^A-Z0-9]/g, '').slice(0, 13);
const now = () => new Date().toISOString();

// A posted configuration: its root, caller reference and one origin are required, as CloudFront checks them.
function checkConfig(body, root) {
  if (!new RegExp(`<${root}[\\s>]`).test(body)) throw new CloudFrontError('MalformedInput', 400, `Expected a ${root} document`);
  if (!element(body, 'CallerReference')) throw new CloudFrontError('InvalidArgument', 400, 'CallerReference is required.');
  if (root === 'DistributionConfig' && !whole(body, 'S3Origin') && !whole(body, 'CustomOrigin')) {
    throw new CloudFrontError('InvalidOrigin', 400, 'The specified origin server does not exist or is not valid.');
  }
}

// What GET distribution lists of one, and the full Distribution document.
const origin = d => whole(d.Config, 'S3Origin') || whole(d.Config, 'CustomOrigin');
const inProgress = d => d.Invalidations.filter(i => i.Status === 'InProgress').length;
const summary = d =>
  `<DistributionSummary><Id>${d.Id}</Id><Status>${d.Status}</Status><LastModifiedTime>${d.LastModifiedTime}</LastModifiedTime>` +
  `<DomainName>${d.DomainName}</DomainName>${origin(d)}` + elements(d.Config, 'CNAME').map(c => `<CNAME>${c}</CNAME>`).join('') +
  `<Comment>${element(d.Config, 'Comment') || ''}</Comment><Enabled>${element(d.Config, 'Enabled') || 'false'}</Enabled>` +
  `${whole(d.Config, 'TrustedSigners')}</DistributionSummary>`;
const distribution = d =>
  `<Distribution xmlns="${XMLNS}"><Id>${d.Id}</Id><Status>${d.Status}</Status><LastModifiedTime>${d.LastModifiedTime}</LastModifiedTime>` +
  `<InProgressInvalidationBatches>${inProgress(d)}</InProgressInvalidationBatches><DomainName>${d.DomainName}</DomainName>` +
  d.Config.replace(/^\s*(<\?xml[^>]*\?>)?\s*/, '') + '</Distribution>';
const invalidation = i =>
  `<Invalidation xmlns="${XMLNS}"><Id>${i.Id}</Id><Status>${i.Status}</Status><CreateTime>${i.CreateTime}</CreateTime>` +
  i.Batch.replace(/^\s*(<\?xml[^>]*\?>)?\s*/, '') + '</Invalidation>';

// A page of a list: Marker is the last id of the page before, MaxItems at most 100.
function page(items, query, list, item) {
  const start = query.Marker ? items.findIndex(i => i.Id === query.Marker) + 1 : 0;
  const max = Math.min(100, Math.max(1, Number(query.MaxItems) || 100));
  const shown = items.slice(start, start + max);
  const more = start + shown.length < items.length;
  return `<${list} xmlns="${XMLNS}"><Marker>${query.Marker || ''}</Marker>` +
    (more ? `<NextMarker>${shown[shown.length - 1].Id}</NextMarker>` : '') +
    `<MaxItems>${max}</MaxItems><IsTruncated>${more}</IsTruncated>${shown.map(item).join('')}</${list}>`;
}

module.exports = (app, directory, readBody) => {
  const authenticate = authentication();
  const file = path.join(directory, 'cloudfront.json');
  const load = () => (fs.existsSync(file) ? JSON.parse(fs.readFileSync(file, 'utf8')) : []);
  const save = all => fs.writeFileSync(file, JSON.stringify(all, null, 1));

  // One call: [path below the version split at "/", method] -> status, body and headers; throws CloudFrontError.
  async function call(ctx, parts) {
    const [, id, sub, subId] = parts;
    const all = load();
    const host = `${ctx.protocol}://${ctx.host}/${VERSION}`;
    if (!id && ctx.method === 'POST') {
      const body = (await readBody(ctx)).toString();
      checkConfig(body, 'DistributionConfig');
      if (all.some(d => element(d.Config, 'CallerReference') === element(body, 'CallerReference'))) {
        throw new CloudFrontError('DistributionAlreadyExists', 409,
          'The caller reference that you are using to create a distribution is associated with another distribution.');
      }
      const Id = newId('E');
      const created = { Id, Status: 'InProgress', DomainName: `${Id.toLowerCase()}.cloudfront.net`, LastModifiedTime: now(),
        ETag: newId('E'), Config: body, Invalidations: [] };
      save(all.concat(created));
      return [201, distribution(created), { ETag: created.ETag, Location: `${host}/distribution/${Id}` }];
    }
    if (!id && ctx.method === 'GET') return [200, page(all, ctx.query, 'DistributionList', summary)];
    const d = all.find(x => x.Id === id);
    if (!d) throw noSuchDistribution();
    if (!sub && ctx.method === 'GET') return [200, distribution(d), { ETag: d.ETag }];
    if (sub === 'config' && ctx.method === 'GET') return [200, d.Config, { ETag: d.ETag }];
    if (sub === 'config' && ctx.method === 'PUT') {
      const match = ctx.get('if-match');
      if (!match) throw new CloudFrontError('InvalidIfMatchVersion', 400, 'The If-Match version is missing or not valid for the resource.');
      if (match !== d.ETag) throw new CloudFrontError('PreconditionFailed', 412, 'The precondition given in one or more of the request-header fields evaluated to false.');
      const body = (await readBody(ctx)).toString();
      checkConfig(body, 'DistributionConfig');
      if (element(body, 'CallerReference') !== element(d.Config, 'CallerReference')) {
        throw new CloudFrontError('IllegalUpdate', 400, 'Origin and CallerReference cannot be updated.');
      }
      Object.assign(d, { Config: body, ETag: newId('E'), Status: 'InProgress', LastModifiedTime: now() });
      save(all);
      return [200, distribution(d), { ETag: d.ETag }];
    }
    if (sub === 'invalidation' && !subId && ctx.method === 'POST') {
      const body = (await readBody(ctx)).toString();
      checkConfig(body, 'InvalidationBatch');
      if (!elements(body, 'Path').length) throw new CloudFrontError('InvalidArgument', 400, 'An invalidation batch needs at least one Path.');
      const made = { Id: newId('I'), Status: 'InProgress', CreateTime: now(), Batch: body };
      d.Invalidations.push(made);
      save(all);
      return [201, invalidation(made), { Location: `${host}/distribution/${id}/invalidation/${made.Id}` }];
    }
    if (sub === 'invalidation' && !subId && ctx.method === 'GET') {
      return [200, page(d.Invalidations, ctx.query, 'InvalidationList', i => `<InvalidationSummary><Id>${i.Id}</Id><Status>${i.Status}</Status></InvalidationSummary>`)];
    }
    if (sub === 'invalidation' && subId && ctx.method === 'GET') {
      const found = d.Invalidations.find(i => i.Id === subId);
      if (!found) throw new CloudFrontError('NoSuchInvalidation', 404, 'The specified invalidation does not exist.');
      return [200, invalidation(found)];
    }
    throw new CloudFrontError('MethodNotAllowed', 405, `${ctx.method} is not allowed on this resource.`);
  }

  return async (ctx, next) => {
    const parts = ctx.path.split('/').slice(1).map(decodeURIComponent);
    if (parts[0] !== VERSION || parts[1] !== 'distribution') return next();   // invalidations are below a distribution
    const requestId = crypto.randomUUID();
    ctx.type = 'text/xml';
    ctx.set('x-amz-request-id', requestId);
    try {
      // the signature checked as s3rver checks S3's (a known access key; SigV4 is not recomputed)
      ctx.params = {};
      await authenticate(ctx, async () => {}).catch(e => {
        throw new CloudFrontError(e.code === 'InvalidAccessKeyId' ? 'InvalidClientTokenId' : e.code, e.status || 403, e.message);
      });
      const [status, body, headers] = await call(ctx, parts.slice(1));
      ctx.status = status;
      if (headers) ctx.set(headers);
      ctx.body = '<?xml version="1.0" encoding="UTF-8"?>' + body.replace(/^\s*<\?xml[^>]*\?>\s*/, '');
    } catch (e) {
      if (!(e instanceof CloudFrontError)) throw e;
      ctx.status = e.status;
      ctx.body = `<?xml version="1.0" encoding="UTF-8"?><ErrorResponse xmlns="${XMLNS}"><Error><Type>Sender</Type>` +
        `<Code>${e.code}</Code><Message>${e.message}</Message></Error><RequestId>${requestId}</RequestId></ErrorResponse>`;
    }
  };
};
