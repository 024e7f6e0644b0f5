// Stand-in server for the outside hosts the service talks to (outside code): Azure AD sign-in
// (signin.js), Microsoft Graph (graph.js), the licence hosts (licence.js), the W365 host
// (w365.js), SharePoint list webhooks (sharepoint.js), Outlook REST task folders (outlook.js) and the
// mail service (mail.js), on loopback. Start: node stubs/server/index.js [port] (or PORT=...; default 5100).
// Each module exports handle(ctx), answering {status, body} or undefined when the path isn't its.
const http = require('http');
const modules = ['./signin.js', './graph.js', './licence.js', './w365.js', './sharepoint.js', './outlook.js', './mail.js'].map(m => require(m));
const port = Number(process.argv[2] || process.env.PORT || 5100);

http.createServer((req, res) => {
    let raw = '';
    req.on('data', chunk => { raw += chunk; });
    req.on('end', async () => {
        const url = new URL(req.url, `http://127.0.0.1:${port}`);
        const type = req.headers['content-type'] || '';
        const body = !raw ? {} : type.includes('json') ? JSON.parse(raw) : Object.fromEntries(new URLSearchParams(raw));
        const auth = (req.headers.authorization || '').replace(/^Bearer /, '');
        const ctx = { method: req.method, path: url.pathname, query: Object.fromEntries(url.searchParams), body, token: auth, base: url.origin };
        let answer;
        try {
            for (const m of modules) if ((answer = await m.handle(ctx))) break;
        } catch (e) {
            answer = { status: 500, body: { error: 'server_error', error_description: e.message } };
        }
        answer = answer || { status: 404, body: { error: 'not_found', path: url.pathname } };
        res.writeHead(answer.status, { 'Content-Type': 'application/json' });
        res.end(JSON.stringify(answer.body));
    });
}).listen(port, '127.0.0.1', () => console.log(`stand-in server on http://127.0.0.1:${port}`));
