// Stand-in for the licence hosts (outside service): every request under /licence/ is refused.
function handle({ path, body }) {
    if (!path.startsWith('/licence/')) return;
    return { status: 403, body: { isValid: false, error: 'licence_refused', message: `No licence for ${body.upn || 'this user'}: this licence host refuses every check` } };
}

module.exports = { handle };
