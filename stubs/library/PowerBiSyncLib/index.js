// Stand-in for the PowerBiSyncLib script library (outside code).
const { GetScheduleStatus, runJob } = require('../jobs.js');

module.exports = {
    GetScheduleStatus,
    backupToOneDrive: async (input) => runJob('backupToOneDrive', input)
};
