// Stand-in for Azure AD sign-in (outside service): device-code flow v1 (/{tenant}/oauth2/devicecode,
// /{tenant}/oauth2/token) and v2 (/{tenant}/oauth2/v2.0/...), refresh tokens, on-behalf-of, and the
// OpenID metadata with its signing key. Its users (users.json) sign in with a device code at
// /devicelogin?user_code=...&upn=... ; tokens are RS256 JWTs signed with a key made at start and name the
// client app (app_displayname) when apps.json lists it.
const crypto = require('crypto');
const users = require('./users.json');
const apps = require('./apps.json');
const { privateKey, publicKey } = crypto.generateKeyPairSync('rsa', { modulusLength: 2048 });
const kid = crypto.randomBytes(8).toString('hex');
const codes = {};         // device_code -> {user_code, client_id, target, expires, upn once signed in}
const refreshTokens = {}; // refresh_token -> {upn, client_id}
const b64 = x => Buffer.from(JSON.stringify(x)).toString('base64url');
const error = (code, description) => ({ status: 400, body: { error: code, error_description: description } });
const userOf = upn => users.find(u => u.upn.toLowerCase() === String(upn || '').toLowerCase());

function issue(user, aud, clientId, scp, base) {
    const now = Math.floor(Date.now() / 1000);
    const data = b64({ alg: 'RS256', typ: 'JWT', kid }) + '.' + b64({
        iss: `${base}/${user.tid}/v2.0`, aud, iat: now, nbf: now, exp: now + 3600, ver: '2.0', name: user.name, upn: user.upn,
        preferred_username: user.upn, tid: user.tid, oid: user.oid, appid: clientId, azp: clientId, app_displayname: apps[clientId], scp });
    return data + '.' + crypto.sign('sha256', Buffer.from(data), privateKey).toString('base64url');
}

// The claims of an unexpired token signed here, else null.
function verify(token) {
    const [head, claims, signature] = String(token || '').split('.');
    if (!signature || !crypto.verify('sha256', Buffer.from(head + '.' + claims), publicKey, Buffer.from(signature, 'base64url'))) return null;
    const c = JSON.parse(Buffer.from(claims, 'base64url'));
    return c.exp > Date.now() / 1000 ? c : null;
}

// "https://graph.microsoft.com/.default offline_access" -> {aud: "https://graph.microsoft.com", scp: ".default"}
function target(scope, resource) {
    const first = String(scope || '').split(' ').find(s => s.includes('/'));
    if (!first) return { aud: resource, scp: scope || 'user_impersonation' };
    const i = first.lastIndexOf('/');
    return { aud: first.slice(0, i), scp: first.slice(i + 1) };
}

function tokens(user, client_id, { aud, scp }, base, v1) {
    const refresh_token = crypto.randomBytes(24).toString('base64url');
    refreshTokens[refresh_token] = { upn: user.upn, client_id };
    const body = { token_type: 'Bearer', scope: scp, expires_in: 3600, ext_expires_in: 3600, access_token: issue(user, aud, client_id, scp, base),
        refresh_token, id_token: issue(user, client_id, client_id, 'openid', base) };
    return { status: 200, body: v1 ? { ...body, resource: aud } : body };
}

function handle({ method, path, query, body, base }) {
    let m;
    if ((m = path.match(/^\/[^/]+\/oauth2\/(v2\.0\/)?devicecode$/)) && method === 'POST') {
        if (!body.client_id) return error('invalid_request', 'client_id is missing');
        const device_code = crypto.randomBytes(24).toString('base64url'), user_code = crypto.randomBytes(4).toString('hex').toUpperCase();
        codes[device_code] = { user_code, client_id: body.client_id, target: target(body.scope, body.resource), expires: Date.now() + 900000 };
        const url = base + '/devicelogin';
        return { status: 200, body: { user_code, device_code, [m[1] ? 'verification_uri' : 'verification_url']: url, expires_in: 900, interval: 1,
            message: `To sign in, open ${url} and enter the code ${user_code}.` } };
    }
    if (path === '/devicelogin') {
        const q = { ...query, ...body }, user = userOf(q.upn);
        const entry = Object.values(codes).find(c => c.user_code === q.user_code && c.expires > Date.now());
        if (!entry || !user) return error('invalid_request', entry ? 'unknown user' : 'unknown or expired code');
        entry.upn = user.upn;
        return { status: 200, body: { signedIn: user.upn } };
    }
    if ((m = path.match(/^\/[^/]+\/oauth2\/(v2\.0\/)?token$/)) && method === 'POST') {
        const v1 = !m[1], grant = body.grant_type;
        if (grant === 'device_code' || grant === 'urn:ietf:params:oauth:grant-type:device_code') {
            const code = body.device_code || body.code, entry = codes[code];
            if (!entry || entry.client_id !== body.client_id) return error('invalid_grant', 'unknown device code');
            if (entry.expires < Date.now()) return error('expired_token', 'the device code has expired');
            if (!entry.upn) return error('authorization_pending', 'the user has not signed in yet');
            delete codes[code];
            return tokens(userOf(entry.upn), body.client_id, entry.target, base, v1);
        }
        if (grant === 'refresh_token') {
            const entry = refreshTokens[body.refresh_token];
            if (!entry || entry.client_id !== body.client_id) return error('invalid_grant', 'the refresh token is not valid');
            return tokens(userOf(entry.upn), body.client_id, target(body.scope, body.resource), base, v1);
        }
        if (grant === 'urn:ietf:params:oauth:grant-type:jwt-bearer') {
            const claims = verify(body.assertion);
            if (!claims || claims.aud !== body.client_id) return error('invalid_grant', 'the assertion is not valid or not issued for this client');
            return tokens(userOf(claims.upn), body.client_id, target(body.scope, body.resource), base, v1);
        }
        return error('unsupported_grant_type', `grant_type ${grant} is not supported`);
    }
    if ((m = path.match(/^\/([^/]+)\/v2\.0\/\.well-known\/openid-configuration$/))) {
        const at = `${base}/${m[1]}`;
        return { status: 200, body: { issuer: `${at}/v2.0`, authorization_endpoint: `${at}/oauth2/v2.0/authorize`, token_endpoint: `${at}/oauth2/v2.0/token`,
            device_authorization_endpoint: `${at}/oauth2/v2.0/devicecode`, jwks_uri: `${base}/discovery/v2.0/keys`, id_token_signing_alg_values_supported: ['RS256'] } };
    }
    if (/^(\/[^/]+)?\/discovery\/v2\.0\/keys$/.test(path)) {
        return { status: 200, body: { keys: [{ ...publicKey.export({ format: 'jwk' }), kid, use: 'sig', alg: 'RS256' }] } };
    }
}

module.exports = { handle, issue, verify, userOf };
