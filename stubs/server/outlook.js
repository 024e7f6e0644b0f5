// Stand-in for the Outlook REST API v2.0 (outside service, retired upstream) at /outlook/api/v2.0/me: the signed-in
// user's task folders (list, create, single-value extended properties) and push subscriptions on a folder's tasks
// (create after the validation handshake with the notification URL, renew, delete), in memory per user, for access
// tokens of the sign-in stand-in issued for this host.
const crypto = require('crypto');
const signin = require('./signin.js');
const { validate } = require('./sharepoint.js');
const users = {}; // upn -> {taskfolders: {id -> folder}, subscriptions: {id -> subscription}}
const fail = (status, code, message) => ({ status, body: { error: { code, message } } });

async function handle({ method, path, body, token, base }) {
    const m = path.match(/^\/outlook\/api\/v2\.0\/me\/(taskfolders|subscriptions)(?:\('([^']+)'\))?$/i);
    if (!m) return;
    const claims = signin.verify(token);
    if (!claims || claims.aud !== base) return fail(401, 'InvalidAuthenticationToken', 'Access token is missing or not valid.');
    const me = users[claims.upn.toLowerCase()] ||= { taskfolders: {}, subscriptions: {} };
    const kind = m[1].toLowerCase(), items = me[kind], item = m[2] && items[m[2]];
    if (method === 'GET' && !m[2] && kind === 'taskfolders') return { status: 200, body: { value: Object.values(items) } };
    if (method === 'POST' && !m[2] && kind === 'taskfolders') {
        if (!body.Name) return fail(400, 'ErrorInvalidRequest', 'The folder name is missing.');
        if (Object.values(items).some(f => f.Name === body.Name)) return fail(409, 'ErrorFolderExists', 'A folder with the specified name already exists.');
        const folder = { Id: crypto.randomBytes(32).toString('base64url'), Name: body.Name, IsDefaultFolder: false, SingleValueExtendedProperties: [] };
        items[folder.Id] = folder;
        return { status: 201, body: folder };
    }
    if (method === 'POST' && !m[2]) {
        const folder = /\/me\/taskfolders\('([^']+)'\)\/tasks$/i.exec(body.Resource || '');
        if (!folder || !me.taskfolders[folder[1]]) return fail(404, 'ErrorItemNotFound', 'The specified object was not found in the store.');
        if (!await validate(body.NotificationURL)) return fail(400, 'ErrorInvalidParameter', 'Notification URL validation failed.');
        const created = { '@odata.type': '#Microsoft.OutlookServices.PushSubscription', Id: crypto.randomBytes(24).toString('base64url'), Resource: body.Resource,
            ChangeType: body.ChangeType, NotificationURL: body.NotificationURL, ClientState: body.ClientState || null,
            SubscriptionExpirationDateTime: new Date(body.SubscriptionExpirationDateTime).toISOString() };
        items[created.Id] = created;
        return { status: 201, body: created };
    }
    if (!item) return fail(404, 'ErrorItemNotFound', 'The specified object was not found in the store.');
    if (method === 'DELETE' && kind === 'subscriptions') {
        delete items[m[2]];
        return { status: 204 };
    }
    if (method === 'PATCH' && kind === 'subscriptions') {
        item.SubscriptionExpirationDateTime = new Date(body.SubscriptionExpirationDateTime).toISOString();
        return { status: 200, body: item };
    }
    if (method === 'PATCH') {
        for (const property of body.SingleValueExtendedProperties || []) {
            item.SingleValueExtendedProperties = item.SingleValueExtendedProperties.filter(p => p.PropertyId !== property.PropertyId).concat([property]);
        }
        if (body.Name) item.Name = body.Name;
        return { status: 200, body: item };
    }
}

module.exports = { handle };
