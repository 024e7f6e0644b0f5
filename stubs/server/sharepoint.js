// Stand-in for SharePoint Online REST list webhooks (outside service): {site}/_api/web/lists('{listId}')/subscriptions
// and .../subscriptions('{id}'): create (after the validation handshake with the notification URL, as SharePoint does),
// read, list, update (expiry, notification URL, client state) and delete, kept in memory per site and list, for
// access tokens of the sign-in stand-in.
const crypto = require('crypto');
const signin = require('./signin.js');
const lists = {}; // `${site}|${listId}` -> {subscription id -> subscription}
const fail = (status, code, value) => ({ status, body: { error: { code, message: { lang: 'en-US', value } } } });

// POSTs ?validationtoken=... to the notification URL; it must answer with the token within 5 seconds.
async function validate(notificationUrl) {
    const token = crypto.randomUUID(), url = new URL(notificationUrl);
    url.searchParams.set('validationtoken', token);
    try {
        const answer = await fetch(url, { method: 'POST', signal: AbortSignal.timeout(5000) });
        return answer.ok && (await answer.text()).replace(/^"|"$/g, '') === token;
    } catch {
        return false;
    }
}

// An expiry within the first 180 days from now, as an ISO string; else null.
function expiry(value) {
    const at = new Date(value);
    return at > Date.now() && at - Date.now() <= 180 * 864e5 ? at.toISOString() : null;
}

async function handle({ method, path, body, token }) {
    const m = path.match(/^(.*)\/_api\/web\/lists\((?:guid)?'([^']+)'\)\/subscriptions(?:\('([^']+)'\))?$/i);
    if (!m) return;
    if (!signin.verify(token)) return fail(401, '-2147024891, System.UnauthorizedAccessException', 'Access denied.');
    const list = lists[m[1] + '|' + m[2].toLowerCase()] ||= {}, subscription = m[3] && list[m[3]];
    if (method === 'GET' && !m[3]) return { status: 200, body: { value: Object.values(list) } };
    if (method === 'POST' && !m[3]) {
        const expirationDateTime = expiry(body.expirationDateTime);
        if (!expirationDateTime) return fail(400, '-1, System.ArgumentException', 'The expiration date must be within 6 months from now.');
        if (!body.notificationUrl || !await validate(body.notificationUrl)) return fail(400, '-1, System.InvalidOperationException', 'Failed to validate the notification URL.');
        const created = { id: crypto.randomUUID(), clientState: body.clientState || null, expirationDateTime, notificationUrl: body.notificationUrl, resource: m[2], resourceData: null };
        list[created.id] = created;
        return { status: 201, body: created };
    }
    if (!subscription) return fail(404, '-1, Microsoft.SharePoint.Client.ResourceNotFoundException', 'The object specified does not exist.');
    if (method === 'GET') return { status: 200, body: subscription };
    if (method === 'DELETE') {
        delete list[m[3]];
        return { status: 204 };
    }
    if (method === 'PATCH') {
        if ('expirationDateTime' in body && !(body.expirationDateTime = expiry(body.expirationDateTime))) {
            return fail(400, '-1, System.ArgumentException', 'The expiration date must be within 6 months from now.');
        }
        if (body.notificationUrl && !await validate(body.notificationUrl)) return fail(400, '-1, System.InvalidOperationException', 'Failed to validate the notification URL.');
        for (const key of ['expirationDateTime', 'notificationUrl', 'clientState']) if (key in body) subscription[key] = body[key];
        return { status: 204 };
    }
}

module.exports = { handle, validate };
