// Stand-in for the mail-sending service (outside service, signed in with an access key and secret):
// POST /mail/send {from, to, bcc, subject, content, isHtml} with Basic access key:secret records the message;
// GET /mail/sent?to= lists the messages recorded (for one recipient, To or Bcc).
const crypto = require('crypto');
const sent = [];
const address = /^[^@\s]+@[^@\s]+$/;

function handle({ method, path, query, body, token }) {
    if (!path.startsWith('/mail/')) return;
    if (path === '/mail/sent' && method === 'GET') {
        return { status: 200, body: { value: sent.filter(m => !query.to || [m.to, ...m.bcc].some(a => a.toLowerCase() === query.to.toLowerCase())) } };
    }
    if (path === '/mail/send' && method === 'POST') {
        const [accessKey, secret] = Buffer.from(String(token).replace(/^Basic /, ''), 'base64').toString().split(':');
        if (!String(token).startsWith('Basic ') || !accessKey || !secret) return { status: 403, body: { error: 'SignatureDoesNotMatch', message: 'The access key or secret is missing.' } };
        const bcc = body.bcc || [];
        if (![body.from, body.to, ...bcc].every(a => address.test(a || ''))) return { status: 400, body: { error: 'InvalidParameterValue', message: 'Missing or malformed address.' } };
        const message = { messageId: crypto.randomUUID(), from: body.from, to: body.to, bcc, subject: body.subject, content: body.content, isHtml: !!body.isHtml, accessKey, sentAt: new Date().toISOString() };
        sent.push(message);
        return { status: 200, body: { messageId: message.messageId } };
    }
}

module.exports = { handle };
