'use strict';
// The KMS part of the S3 stand-in: the JSON actions (POST "/" with X-Amz-Target: TrentService.<Action>) that the
// program's SSE-KMS key panel sends to an S3-compatible account's own endpoint: DescribeKey and ListKeys.
// The account's keys are kept in kms.json of the data directory: [{ KeyId, Arn, KeyManager, KeyState, KeySpec,
// EncryptionAlgorithms, ..., Aliases: ['alias/...'] }], the key's region being the one in its ARN. As in KMS, the
// AWS managed S3 key (alias/aws/s3) of a region is made the first time it is asked for.
const fs = require('fs');
const path = require('path');
const crypto = require('crypto');
const authentication = require('s3rver/lib/middleware/authentication');
const { DUMMY_ACCOUNT } = require('s3rver/lib/models/account');

const PREFIX = 'TrentService.';
const JSON_TYPE = 'application/x-amz-json-1.1';

class KmsError extends Error {
  constructor(type, message) {
    super(message);
    this.type = type;
  }
}

module.exports = (app, directory, readBody) => {
  const file = path.join(directory, 'kms.json');
  const load = () => (fs.existsSync(file) ? JSON.parse(fs.readFileSync(file, 'utf8')) : []);
  const save = keys => fs.writeFileSync(file, JSON.stringify(keys, null, 1));
  const regionOf = key => key.Arn.split(':')[3];
  const authenticate = authentication();

  // The region's AWS managed S3 key, made as KMS makes it on first use.
  function awsS3Key(keys, region, account) {
    const id = crypto.randomUUID();
    const key = {
      AWSAccountId: account, KeyId: id, Arn: `arn:aws:kms:${region}:${account}:key/${id}`,
      CreationDate: Math.floor(Date.now() / 1000), Enabled: true,
      Description: 'Default key that protects my S3 objects when no other key is defined',
      KeyUsage: 'ENCRYPT_DECRYPT', KeyState: 'Enabled', Origin: 'AWS_KMS', KeyManager: 'AWS',
      CustomerMasterKeySpec: 'SYMMETRIC_DEFAULT', KeySpec: 'SYMMETRIC_DEFAULT',
      EncryptionAlgorithms: ['SYMMETRIC_DEFAULT'], MultiRegion: false, Aliases: ['alias/aws/s3'],
    };
    save(keys.concat(key));
    return key;
  }

  // A key named as KMS takes it: key id, key ARN, alias name or alias ARN, in the request's region.
  function findKey(keys, name, region, account) {
    if (!name) throw new KmsError('ValidationException', "1 validation error detected: Value null at 'keyId' failed to satisfy constraint: Member must not be null");
    const alias = /^(arn:aws[\w-]*:kms:[^:]*:\d*:)?(alias\/.+)$/.exec(name);
    const inRegion = keys.filter(k => regionOf(k) === region);
    const key = alias
      ? inRegion.find(k => (k.Aliases || []).includes(alias[2]))
      : inRegion.find(k => k.KeyId === name || k.Arn === name);
    if (key) return key;
    if (alias && alias[2] === 'alias/aws/s3') return awsS3Key(keys, region, account);
    throw new KmsError('NotFoundException', alias
      ? `Alias arn:aws:kms:${region}:${account}:${alias[2]} is not found.`
      : `Key '${name.startsWith('arn:') ? name : `arn:aws:kms:${region}:${account}:key/${name}`}' does not exist`);
  }

  const ACTIONS = {
    DescribeKey(p, region, account) {
      const { Aliases, ...metadata } = findKey(load(), p.KeyId, region, account);
      return { KeyMetadata: metadata };
    },
    ListKeys(p, region) {
      const limit = p.Limit === undefined ? 1000 : p.Limit;
      if (!(limit >= 1 && limit <= 1000)) {
        throw new KmsError('ValidationException', `1 validation error detected: Value '${limit}' at 'limit' failed to satisfy constraint: Member must have value less than or equal to 1000`);
      }
      const keys = load().filter(k => regionOf(k) === region);
      const start = Number(p.Marker || 0);
      const page = keys.slice(start, start + limit);
      const truncated = start + page.length < keys.length;
      return Object.assign({ Keys: page.map(k => ({ KeyId: k.KeyId, KeyArn: k.Arn })), Truncated: truncated },
        truncated ? { NextMarker: String(start + page.length) } : {});
    },
  };

  return async function kms(ctx, next) {
    const target = ctx.get('x-amz-target');
    if (ctx.path !== '/' || ctx.method !== 'POST' || !target.startsWith(PREFIX)) return next();
    ctx.type = JSON_TYPE;
    try {
      // the signature checked as s3rver checks S3's (a known access key; SigV4 is not recomputed)
      ctx.params = {};
      await authenticate(ctx, async () => {}).catch(e => {
        throw e.code === 'InvalidAccessKeyId'
          ? new KmsError('UnrecognizedClientException', 'The security token included in the request is invalid.')
          : new KmsError('InvalidSignatureException', e.message);
      });
      const action = target.slice(PREFIX.length);
      if (!ACTIONS.hasOwnProperty(action)) throw new KmsError('UnknownOperationException', `Unknown operation ${action}`);
      const body = (await readBody(ctx)).toString();
      let p;
      try { p = body ? JSON.parse(body) : {}; } catch (e) { throw new KmsError('SerializationException', 'Start of structure or map found where not expected.'); }
      // the region the request was signed for (Credential=key/date/region/kms/aws4_request)
      const region = (/Credential=[^/]+\/\d+\/([^/]+)\/kms\//.exec(ctx.get('authorization')) || [])[1] || 'us-east-1';
      const account = String((ctx.state.account || DUMMY_ACCOUNT).id);
      ctx.status = 200;
      ctx.body = JSON.stringify(ACTIONS[action](p, region, account));
    } catch (e) {
      if (!(e instanceof KmsError)) throw e;
      ctx.status = 400;
      ctx.body = JSON.stringify({ __type: e.type, message: e.message });
    }
  };
};
