// Stand-in for the PlannerSync script library's index.js (outside code): the sync configuration
// kept per main heading, saved with saveConfigToRemote and read with getSavedConfigFromRemote.
const configs = {};

module.exports = {
    saveConfigToRemote: async (input) => {
        const { Main_Heading, config } = JSON.parse(input);
        configs[Main_Heading] = config;
        return JSON.stringify({ saved: true, Main_Heading });
    },
    getSavedConfigFromRemote: async (mainHeading) => JSON.stringify(configs[mainHeading] || { WUNDER_SYNC: { YAMMER: [] } })
};
