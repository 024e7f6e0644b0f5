// Stand-in for the PlannerSync script library (outside code).
const { GetScheduleStatus, runJob } = require('../jobs.js');

module.exports = {
    GetScheduleStatus,
    syncPlanner: async (input) => runJob('syncPlanner', input)
};
