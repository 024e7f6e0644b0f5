// Stand-in for Microsoft Graph (outside service): /v1.0/sites/root and /v1.0/me/drive of the
// signed-in user's tenant, for access tokens of the sign-in stand-in with the Graph audience.
const signin = require('./signin.js');

const sites = user => ({ root: `https://${user.tenant}.sharepoint.com`, personalRoot: `https://${user.tenant}-my.sharepoint.com`,
    my: `https://${user.tenant}-my.sharepoint.com/personal/${user.upn.replace(/[@.]/g, '_')}` });

function handle({ path, token }) {
    if (!path.startsWith('/v1.0/')) return;
    const claims = signin.verify(token);
    if (!claims || claims.aud !== 'https://graph.microsoft.com') {
        return { status: 401, body: { error: { code: 'InvalidAuthenticationToken', message: 'Access token is missing or not valid.' } } };
    }
    const user = signin.userOf(claims.upn), s = sites(user);
    if (path === '/v1.0/sites/root') return { status: 200, body: { id: `${user.tenant}.sharepoint.com,root`, name: 'root', webUrl: s.root } };
    if (path === '/v1.0/me/drive') {
        return { status: 200, body: { id: 'drive-' + user.oid, driveType: 'business', owner: { user: { id: user.oid, displayName: user.name } }, webUrl: s.my + '/Documents' } };
    }
}

module.exports = { handle, sites };
