// Stand-in for the Yammer migration script library (outside code): exports the networks it
// keeps in network.json (external ones only when asked) as a zip of one JSON file per network;
// getNetworksIdAndTokens pairs the saved networks with the ones it keeps.
const fs = require('fs');
const path = require('path');
const zlib = require('zlib');

function zip(files) {
    const parts = [], central = [];
    let offset = 0;
    for (const [name, text] of Object.entries(files)) {
        const data = Buffer.from(text), fileName = Buffer.from(name);
        const header = Buffer.alloc(30);
        header.writeUInt32LE(0x04034b50, 0); header.writeUInt16LE(20, 4);
        header.writeUInt32LE(zlib.crc32(data), 14); header.writeUInt32LE(data.length, 18);
        header.writeUInt32LE(data.length, 22); header.writeUInt16LE(fileName.length, 26);
        const entry = Buffer.alloc(46);
        entry.writeUInt32LE(0x02014b50, 0); entry.writeUInt16LE(20, 4); entry.writeUInt16LE(20, 6);
        header.copy(entry, 10, 8, 26); entry.writeUInt16LE(fileName.length, 28); entry.writeUInt32LE(offset, 42);
        parts.push(header, fileName, data);
        central.push(entry, fileName);
        offset += 30 + fileName.length + data.length;
    }
    const size = central.reduce((n, b) => n + b.length, 0), end = Buffer.alloc(22);
    end.writeUInt32LE(0x06054b50, 0); end.writeUInt16LE(central.length / 2, 8); end.writeUInt16LE(central.length / 2, 10);
    end.writeUInt32LE(size, 12); end.writeUInt32LE(offset, 16);
    return Buffer.concat([...parts, ...central, end]);
}

module.exports = {
    exportNetworkData: async (includeExternalNetwork) => {
        const { networks } = JSON.parse(fs.readFileSync(path.join(__dirname, 'network.json'), 'utf8'));
        const files = {};
        for (const network of networks.filter(n => !n.external || String(includeExternalNetwork) === 'true')) {
            files[network.name + '.json'] = JSON.stringify(network, null, 2);
        }
        return JSON.stringify({ type: 'application/zip', data: zip(files).toString('base64') });
    },
    // input: {relevantNetworks: [{id, token}], currentNetwork}
    getNetworksIdAndTokens: async (input) => {
        const { relevantNetworks = [], currentNetwork } = JSON.parse(input);
        const { networks } = JSON.parse(fs.readFileSync(path.join(__dirname, 'network.json'), 'utf8'));
        const found = relevantNetworks.map(r => ({ r, n: networks.find(n => n.id === Number(r.id)) })).filter(x => x.n);
        return JSON.stringify({ currentNetwork, networks: found.map(({ r, n }) => ({ id: n.id, name: n.name, token: r.token || null })) });
    }
};
