// Stand-in for the script library's nodeSync.js (outside code): keeps the proxy address that
// the service hands it at start.
let proxyAddress = null;
module.exports = {
    setProxyAddress: async (address) => { proxyAddress = address; return JSON.stringify({ proxyAddress }); }
};
