'use strict';
// Stand-in S3 host for runs and tests: the npm package s3rver on 127.0.0.1, plus what the program calls and s3rver
// does not serve: the bucket and object sub-resources (?lifecycle, ?policy, ?versioning, ?inventory, ...: what is PUT is
// kept and returned by GET, those kept by id listed), restore of archived objects, the version listing of a bucket
// without versioning, the storage class in listings, the server-side encryption, tags and object lock sent with an
// object, SigV2's canonical resource of a path-style bucket request
// ("/bucket/" as sent), and the IAM access key actions (Query API on "/": GET with the parameters in the query, or
// POST with them in a form body).
// Usage: node server.js --port 4568 --directory ./data [--address 127.0.0.1] [--silent]
const fs = require('fs');
const path = require('path');
const crypto = require('crypto');
const S3rver = require('s3rver');
const S3Error = require('s3rver/lib/models/error');
const authentication = require('s3rver/lib/middleware/authentication');
const { DUMMY_ACCOUNT } = require('s3rver/lib/models/account');

const option = (name, fallback) => {
  const i = process.argv.indexOf('--' + name);
  return i > 0 ? process.argv[i + 1] : fallback;
};

const XMLNS = 'http://s3.amazonaws.com/doc/2006-03-01/';
// S3's ACL of a bucket or object given none: the owner's FULL_CONTROL grant.
const OWNER = `<ID>${DUMMY_ACCOUNT.id}</ID><DisplayName>${DUMMY_ACCOUNT.displayName}</DisplayName>`;
const OWNER_ACL = `<AccessControlPolicy xmlns="${XMLNS}"><Owner>${OWNER}</Owner><AccessControlList><Grant>` +
  `<Grantee xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xsi:type="CanonicalUser">${OWNER}</Grantee>` +
  '<Permission>FULL_CONTROL</Permission></Grant></AccessControlList></AccessControlPolicy>';
// Sub-resources kept by this script, with what GET answers while none is kept: S3's error, or its empty default.
const BUCKET = {
  accelerate: `<AccelerateConfiguration xmlns="${XMLNS}"/>`,
  acl: OWNER_ACL,
  encryption: 'ServerSideEncryptionConfigurationNotFoundError',
  'intelligent-tiering': 'NoSuchConfiguration',
  inventory: 'NoSuchConfiguration',
  lifecycle: 'NoSuchLifecycleConfiguration',
  logging: `<BucketLoggingStatus xmlns="${XMLNS}"/>`,
  metrics: 'NoSuchConfiguration',
  notification: `<NotificationConfiguration xmlns="${XMLNS}"/>`,
  'object-lock': 'ObjectLockConfigurationNotFoundError',
  ownershipControls: 'OwnershipControlsNotFoundError',
  policy: 'NoSuchBucketPolicy',
  policyStatus: 'NoSuchBucketPolicy',
  publicAccessBlock: 'NoSuchPublicAccessBlockConfiguration',
  replication: 'ReplicationConfigurationNotFoundError',
  requestPayment: `<RequestPaymentConfiguration xmlns="${XMLNS}"><Payer>BucketOwner</Payer></RequestPaymentConfiguration>`,
  tagging: 'NoSuchTagSet',
  versioning: `<VersioningConfiguration xmlns="${XMLNS}"/>`,
};
const OBJECT = {
  acl: OWNER_ACL,
  'legal-hold': 'NoSuchObjectLockConfiguration',
  retention: 'NoSuchObjectLockConfiguration',
};
const ARCHIVED = ['GLACIER', 'DEEP_ARCHIVE'];
// Sub-resources a bucket keeps several of, each by its id: a GET without an id lists them, in S3's list element.
const LISTS = {
  'intelligent-tiering': 'ListBucketIntelligentTieringConfigurationsOutput',
  inventory: 'ListInventoryConfigurationsResult',
};

const error = (code, status, message) =>
  Object.assign(new S3Error(code, message || code), { status, expose: true });

const readBody = ctx =>
  new Promise((resolve, reject) => {
    const chunks = [];
    ctx.req.on('data', chunk => chunks.push(chunk));
    ctx.req.on('end', () => resolve(Buffer.concat(chunks)));
    ctx.req.on('error', reject);
  });

const read = file => fs.promises.readFile(file).catch(e => (e.code === 'ENOENT' ? null : Promise.reject(e)));

async function subresource(ctx, store, bucket, key, name, fallback) {
  const id = ctx.query.id ? '-' + encodeURIComponent(ctx.query.id) : '';
  const file = store.getResourcePath(bucket, key, `${name}${id}.xml`);
  if (name in LISTS && !id && (ctx.method === 'PUT' || ctx.method === 'DELETE')) {
    throw error('InvalidArgument', 400, 'The id parameter is required for this configuration.');
  }
  if (ctx.method === 'PUT') {
    await fs.promises.writeFile(file, await readBody(ctx));
    ctx.status = 200;
    ctx.body = '';
  } else if (ctx.method === 'DELETE') {
    if (name in LISTS && !(await read(file))) throw error(fallback, 404, 'The specified configuration does not exist.');
    await fs.promises.unlink(file).catch(e => (e.code === 'ENOENT' ? null : Promise.reject(e)));
    ctx.status = 204;
  } else if (name === 'policyStatus') {
    const policy = await read(store.getResourcePath(bucket, key, 'policy.xml'));
    if (!policy) throw error(fallback, 404);
    const statements = [].concat(JSON.parse(policy.toString()).Statement || []);
    const open = statements.some(s => s.Effect === 'Allow' && (s.Principal === '*' || (s.Principal && s.Principal.AWS === '*')));
    ctx.type = 'application/xml';
    ctx.body = `<PolicyStatus xmlns="${XMLNS}"><IsPublic>${open}</IsPublic></PolicyStatus>`;
  } else if (name in LISTS && !id) {
    const prefix = path.basename(store.getResourcePath(bucket, key, `${name}-`));
    const kept = (await fs.promises.readdir(path.dirname(file))).filter(f => f.startsWith(prefix)).sort();
    const configurations = await Promise.all(kept.map(f => fs.promises.readFile(path.join(path.dirname(file), f), 'utf8')));
    ctx.type = 'application/xml';
    ctx.body = `<${LISTS[name]} xmlns="${XMLNS}">` + configurations.map(c => c.replace(/^<\?xml[^>]*\?>\s*/, '')).join('') +
      `<IsTruncated>false</IsTruncated></${LISTS[name]}>`;
  } else {
    const kept = await read(file);
    if (!kept && !fallback.startsWith('<')) throw error(fallback, 404);
    ctx.type = name === 'policy' ? 'application/json' : 'application/xml';
    ctx.body = kept || fallback;
  }
}

// POST ?restore: an archived object gets a restored copy for the days asked; others are refused as S3 does.
async function restore(ctx, store, bucket, key) {
  const metadata = await store.getMetadata(bucket, key).catch(() => null);
  if (!metadata) throw error('NoSuchKey', 404, 'The specified key does not exist.');
  if (!ARCHIVED.includes(metadata['x-amz-storage-class'])) {
    throw error('InvalidObjectState', 403, 'The operation is not valid for the object\'s storage class');
  }
  const file = store.getResourcePath(bucket, key, 'restore.xml');
  const already = await read(file);
  await fs.promises.writeFile(file, await readBody(ctx));
  ctx.status = already ? 200 : 202;
  ctx.body = '';
}

async function restoreHeader(ctx, store, bucket, key) {
  const kept = await read(store.getResourcePath(bucket, key, 'restore.xml'));
  if (!kept) return;
  const days = Number((/<Days>(\d+)<\/Days>/.exec(kept.toString()) || [0, 1])[1]);
  const expiry = new Date(Date.now() + days * 86400000).toUTCString();
  ctx.set('x-amz-restore', `ongoing-request="false", expiry-date="${expiry}"`);
}

// Server-side encryption of an object, kept in sse.json beside it: what a plain or copy PUT asked for (a PUT without
// it removes it, as S3 stores the new object unencrypted), answered on PUT, HEAD and GET as S3 does.
const SSE = ['x-amz-server-side-encryption', 'x-amz-server-side-encryption-aws-kms-key-id'];
const ALGORITHMS = ['AES256', 'aws:kms'];

function checkEncryption(ctx) {
  const algorithm = ctx.get(SSE[0]);
  if (algorithm && !ALGORITHMS.includes(algorithm)) {
    throw error('InvalidArgument', 400, 'The encryption method specified is not supported');
  }
  if (ctx.get(SSE[1]) && algorithm !== 'aws:kms') {
    throw error('InvalidArgument', 400, 'Server Side Encryption with AWS KMS managed key requires HTTP header ' +
      'x-amz-server-side-encryption : aws:kms');
  }
}

async function keepEncryption(ctx, store, bucket, key) {
  const file = store.getResourcePath(bucket, key, 'sse.json');
  const kept = SSE.filter(h => ctx.get(h)).map(h => [h, ctx.get(h)]);
  if (kept.length) await fs.promises.writeFile(file, JSON.stringify(Object.fromEntries(kept)));
  else await fs.promises.unlink(file).catch(e => (e.code === 'ENOENT' ? null : Promise.reject(e)));
}

// The tags and object lock sent with a plain PUT of an object, kept beside it as its ?tagging (which s3rver answers),
// ?retention and ?legal-hold; a PUT without them removes them, as S3's new object has none.
async function keepTagsAndLock(ctx, store, bucket, key) {
  const tags = [...new URLSearchParams(ctx.get('x-amz-tagging'))];
  const mode = ctx.get('x-amz-object-lock-mode');
  const hold = ctx.get('x-amz-object-lock-legal-hold');
  const kept = {
    tagging: tags.length && `<Tagging xmlns="${XMLNS}"><TagSet>${tags.map(([k, v]) => `<Tag>${xml({ Key: k, Value: v })}</Tag>`).join('')}</TagSet></Tagging>`,
    retention: mode && `<Retention xmlns="${XMLNS}">${xml({ Mode: mode, RetainUntilDate: ctx.get('x-amz-object-lock-retain-until-date') })}</Retention>`,
    'legal-hold': hold && `<LegalHold xmlns="${XMLNS}">${xml({ Status: hold })}</LegalHold>`,
  };
  for (const [name, body] of Object.entries(kept)) {
    const file = store.getResourcePath(bucket, key, `${name}.xml`);
    if (body) await fs.promises.writeFile(file, body);
    else await fs.promises.unlink(file).catch(e => (e.code === 'ENOENT' ? null : Promise.reject(e)));
  }
}

async function encryptionHeaders(ctx, store, bucket, key) {
  const kept = await read(store.getResourcePath(bucket, key, 'sse.json'));
  if (kept) ctx.set(JSON.parse(kept.toString()));
}

// GET ?versions on a bucket without versioning: every object is its only, "null" version.
async function versions(ctx, store, bucket) {
  const q = ctx.query;
  const maxKeys = Number(q['max-keys'] || 1000);
  const result = await store.listObjects(bucket, {
    prefix: q.prefix || '',
    delimiter: q.delimiter || '',
    startAfter: q['key-marker'] || '',
    maxKeys,
  });
  const esc = s => String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');
  const last = result.objects.length ? result.objects[result.objects.length - 1].key : '';
  ctx.type = 'application/xml';
  ctx.body =
    `<?xml version="1.0" encoding="UTF-8"?><ListVersionsResult xmlns="${XMLNS}"><Name>${esc(bucket)}</Name>` +
    `<Prefix>${esc(q.prefix || '')}</Prefix><KeyMarker>${esc(q['key-marker'] || '')}</KeyMarker>` +
    `<VersionIdMarker></VersionIdMarker><MaxKeys>${maxKeys}</MaxKeys><IsTruncated>${!!result.isTruncated}</IsTruncated>` +
    (result.isTruncated ? `<NextKeyMarker>${esc(last)}</NextKeyMarker><NextVersionIdMarker>null</NextVersionIdMarker>` : '') +
    result.objects
      .map(o =>
        `<Version><Key>${esc(o.key)}</Key><VersionId>null</VersionId><IsLatest>true</IsLatest>` +
        `<LastModified>${o.lastModifiedDate.toISOString()}</LastModified><ETag>${esc(o.metadata.etag)}</ETag>` +
        `<Size>${o.size}</Size><StorageClass>${o.metadata['x-amz-storage-class'] || 'STANDARD'}</StorageClass></Version>`)
      .join('') +
    result.commonPrefixes.map(p => `<CommonPrefixes><Prefix>${esc(p)}</Prefix></CommonPrefixes>`).join('') +
    '</ListVersionsResult>';
}

// IAM's access keys, kept in iam.json of the data directory: [{ UserName, AccessKeyId, SecretAccessKey, Status,
// CreateDate }]. A request without UserName acts on the calling account's user; IAM allows 2 keys per user.
const IAM_XMLNS = 'https://iam.amazonaws.com/doc/2010-05-08/';
const IAM_VERSION = '2010-05-08';
const KEYS_PER_USER = 2;
const iamFile = () => path.join(option('directory', './data'), 'iam.json');
const loadKeys = () => (fs.existsSync(iamFile()) ? JSON.parse(fs.readFileSync(iamFile(), 'utf8')) : []);
const saveKeys = keys => fs.writeFileSync(iamFile(), JSON.stringify(keys, null, 1));
const esc = s => String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');
const xml = fields => Object.entries(fields).map(([n, v]) => `<${n}>${esc(v)}</${n}>`).join('');

class IamError extends Error {
  constructor(code, status, message) {
    super(message);
    Object.assign(this, { code, status });
  }
}
const validation = (value, field, rule) =>
  new IamError('ValidationError', 400, `1 validation error detected: Value ${value === undefined ? 'null' : `'${value}'`}` +
    ` at '${field}' failed to satisfy constraint: Member must ${rule}`);
const noSuchKey = id => new IamError('NoSuchEntity', 404, `The Access Key with id ${id} cannot be found.`);

// The key of the request's user, or NoSuchEntity.
function ownKey(keys, p, user) {
  if (!p.AccessKeyId) throw validation(undefined, 'accessKeyId', 'not be null');
  const key = keys.find(k => k.AccessKeyId === p.AccessKeyId && k.UserName === user);
  if (!key) throw noSuchKey(p.AccessKeyId);
  return key;
}

const ACTIONS = {
  ListAccessKeys(p, user) {
    const keys = loadKeys().filter(k => k.UserName === user);
    const start = Number(p.Marker || 0);
    const page = keys.slice(start, start + Math.max(1, Number(p.MaxItems) || 100));
    const more = start + page.length < keys.length;
    return `<UserName>${esc(user)}</UserName><AccessKeyMetadata>` +
      page.map(k => `<member>${xml({ UserName: k.UserName, AccessKeyId: k.AccessKeyId, Status: k.Status, CreateDate: k.CreateDate })}</member>`).join('') +
      `</AccessKeyMetadata><IsTruncated>${more}</IsTruncated>` + (more ? `<Marker>${start + page.length}</Marker>` : '');
  },
  CreateAccessKey(p, user) {
    const keys = loadKeys();
    if (keys.filter(k => k.UserName === user).length >= KEYS_PER_USER) {
      throw new IamError('LimitExceeded', 409, `Cannot exceed quota for AccessKeysPerUser: ${KEYS_PER_USER}`);
    }
    const key = {
      UserName: user,
      AccessKeyId: 'AKIA' + crypto.randomBytes(10).toString('hex').toUpperCase().slice(0, 16),
      Status: 'Active',
      SecretAccessKey: crypto.randomBytes(30).toString('base64'),
      CreateDate: new Date().toISOString().replace(/\.\d+/, ''),
    };
    saveKeys(keys.concat(key));
    return `<AccessKey>${xml(key)}</AccessKey>`;
  },
  UpdateAccessKey(p, user) {
    const keys = loadKeys();
    if (!['Active', 'Inactive'].includes(p.Status)) {
      throw validation(p.Status, 'status', 'satisfy enum value set: [Active, Inactive]');
    }
    ownKey(keys, p, user).Status = p.Status;
    saveKeys(keys);
    return null;
  },
  DeleteAccessKey(p, user) {
    const keys = loadKeys();
    const key = ownKey(keys, p, user);
    saveKeys(keys.filter(k => k !== key));
    return null;
  },
};

// An IAM request: the signature checked as s3rver checks S3's (a known access key; SigV4 is not recomputed), then
// the action's <ActionResponse><ActionResult>, or IAM's <ErrorResponse>.
async function iamAction(ctx, authenticate) {
  const p = ctx.method === 'POST'
    ? Object.fromEntries(new URLSearchParams((await readBody(ctx)).toString()))
    : Object.assign({}, ctx.query);
  const requestId = crypto.randomUUID();
  ctx.type = 'text/xml';
  try {
    ctx.params = {};
    await authenticate(ctx, async () => {}).catch(e => {
      throw new IamError(e.code === 'InvalidAccessKeyId' ? 'InvalidClientTokenId' : e.code, e.status || 403, e.message);
    });
    const action = ACTIONS.hasOwnProperty(p.Action) && p.Version === IAM_VERSION && ACTIONS[p.Action];
    if (!action) throw new IamError('InvalidAction', 400, `Could not find operation ${p.Action} for version ${p.Version}`);
    const user = p.UserName || (ctx.state.account || DUMMY_ACCOUNT).displayName;
    const result = action(p, user);
    ctx.status = 200;
    ctx.body = `<${p.Action}Response xmlns="${IAM_XMLNS}">` + (result === null ? '' : `<${p.Action}Result>${result}</${p.Action}Result>`) +
      `<ResponseMetadata><RequestId>${requestId}</RequestId></ResponseMetadata></${p.Action}Response>`;
  } catch (e) {
    if (!(e instanceof IamError)) throw e;
    ctx.status = e.status;
    ctx.body = `<ErrorResponse xmlns="${IAM_XMLNS}"><Error><Type>Sender</Type>${xml({ Code: e.code, Message: e.message })}` +
      `</Error><RequestId>${requestId}</RequestId></ErrorResponse>`;
  }
}

function extra(app) {
  const authenticate = authentication();
  return async function (ctx, next) {
    const [, bucket, ...rest] = ctx.path.split('/').map(decodeURIComponent);
    const key = rest.join('/');
    if (ctx.path === '/' && !ctx.get('x-amz-target') && (ctx.method === 'POST' || 'Action' in ctx.query)) return iamAction(ctx, authenticate);
    if (!bucket) return next();
    const names = Object.keys(ctx.query);
    const table = key ? OBJECT : BUCKET;
    const name = names.find(n => n in table);
    const own = (name && ['GET', 'PUT', 'DELETE'].includes(ctx.method)) ||
      (key && 'restore' in ctx.query && ctx.method === 'POST') ||
      (!key && 'versions' in ctx.query && ctx.method === 'GET');
    // SigV2 signs the path as sent: "/bucket/" for a path-style bucket request, where s3rver reads "/bucket".
    const slash = !key && ctx.path.endsWith('/');
    const v2 = /^AWS /.test(ctx.get('authorization'));
    if (own || (slash && v2)) {
      ctx.params = key ? { bucket, key } : { bucket: bucket + (slash ? '/' : '') };
      await authenticate(ctx, async () => {});
    }
    if (!own) {
      if (slash && v2) delete ctx.headers.authorization;   // checked above: s3rver takes it on as an anonymous request
      if (key && ctx.method === 'PUT' && !names.length) checkEncryption(ctx);
      await next();
      return finish(ctx, app.store, bucket, key);
    }
    if (!(await app.store.getBucket(bucket))) throw error('NoSuchBucket', 404, 'The specified bucket does not exist');
    if (key && !('restore' in ctx.query) && !(await app.store.existsObject(bucket, key))) {
      throw error('NoSuchKey', 404, 'The specified key does not exist.');
    }
    if ('restore' in ctx.query && key) return restore(ctx, app.store, bucket, key);
    if (!name) return versions(ctx, app.store, bucket);
    return subresource(ctx, app.store, bucket, key, name, table[name]);
  };
}

// After s3rver's answer: the storage class of listed objects, the restore state and encryption of an object, the tags
// and object lock of an uploaded one.
async function finish(ctx, store, bucket, key) {
  const names = Object.keys(ctx.query);
  if (key && ctx.method === 'PUT' && !names.length && ctx.status === 200) {
    await keepEncryption(ctx, store, bucket, key);
    if (!ctx.get('x-amz-copy-source')) await keepTagsAndLock(ctx, store, bucket, key);
    await encryptionHeaders(ctx, store, bucket, key);
  }
  if (key && ['GET', 'HEAD'].includes(ctx.method) && [200, 206].includes(ctx.status) &&
    names.every(n => n === 'versionId' || n.startsWith('response-'))) {
    await encryptionHeaders(ctx, store, bucket, key);
  }
  const list = ctx.body && ctx.body.ListBucketResult;
  if (list && list.Contents) {
    for (const item of list.Contents) {
      const metadata = await store.getMetadata(bucket, item.Key).catch(() => ({}));
      item.StorageClass = metadata['x-amz-storage-class'] || 'STANDARD';
    }
  }
  if (key && ['GET', 'HEAD'].includes(ctx.method) && ctx.status === 200) await restoreHeader(ctx, store, bucket, key);
}

const app = new S3rver({
  address: option('address', '127.0.0.1'),
  port: Number(option('port', 4568)),
  directory: option('directory', './data'),
  silent: process.argv.includes('--silent'),
});
app.middleware.splice(app.middleware.length - 1, 0, extra(app));
app.middleware.splice(app.middleware.length - 1, 0, require('./cloudfront')(app, option('directory', './data'), readBody));
app.middleware.splice(app.middleware.length - 1, 0, require('./kms')(app, option('directory', './data'), readBody));
app.run().then(({ address, port }) => console.log(`S3 stand-in on http://${address}:${port}`));
