// Stand-in for the W365 host (outside service): /w365/api/w365/access gives a W365 access token
// for a bearer token of the sign-in stand-in; /w365/api/w365/apptokens gives, for that W365
// token, the app tokens of its user (issued by the sign-in stand-in for Graph, SharePoint, Outlook).
const crypto = require('crypto');
const signin = require('./signin.js');
const graph = require('./graph.js');
const accessTokens = {}; // W365 token -> {upn, clientId, expireDate}
const refused = { status: 401, body: { error: 'unauthorized', message: 'The token is missing or not valid.' } };

function handle({ path, token, base }) {
    if (!path.startsWith('/w365/')) return;
    if (path === '/w365/api/w365/access') {
        const claims = signin.verify(token);
        if (!claims) return refused;
        const accessToken = crypto.randomBytes(24).toString('base64url'), expireDate = new Date(Date.now() + 3600000).toISOString();
        accessTokens[accessToken] = { upn: claims.upn, clientId: claims.aud, expireDate };
        return { status: 200, body: { accessToken, expireDate } };
    }
    if (path === '/w365/api/w365/apptokens') {
        const entry = accessTokens[token];
        if (!entry || entry.expireDate < new Date().toISOString()) return refused;
        const user = signin.userOf(entry.upn), s = graph.sites(user), issue = aud => signin.issue(user, aud, entry.clientId, '.default', base);
        const plannerToken = issue('https://graph.microsoft.com');
        return { status: 200, body: { PlannerToken: plannerToken, DeskAppToken: plannerToken, RootSiteName: s.root, SpRestToken: issue(s.root),
            MySpRestToken: issue(s.personalRoot), OutlookToken: issue('https://outlook.office.com'), OneDriveUrl: s.my, PersonalRootSiteName: s.personalRoot, IsLicenseValid: false } };
    }
}

module.exports = { handle };
