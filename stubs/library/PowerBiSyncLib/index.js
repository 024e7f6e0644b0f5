// Stand-in for the PowerBiSyncLib script library (outside code): schedule runs and their state
// (shared/runs.js), the Application Insights host set by configureInsights, TestApi (asks the
// configured service for a schedule's settings), GetTenantDetails and the Velsato licence check.
const runs = require('../shared/runs.js')('PowerBiSyncLib', 'index.js');
const runJob = require('../jobs.js')(runs.running);
let insights = {};

module.exports = {
    GetScheduleStatus: runs.GetScheduleStatus,
    backupToOneDrive: async (input) => runJob('backupToOneDrive', input),
    GetProgressMessage: runs.GetProgressMessage,
    resetSchedule: runs.resetSchedule,
    runSchedule: runs.runSchedule,
    configureInsights: async (input) => {
        insights = JSON.parse(input || '{}');
        runs.setHost(insights.Host);
        return JSON.stringify({ configured: true, Host: insights.Host || null, MainHeading: insights.MainHeading || null });
    },
    TestApi: async (scheduleId) => {
        const info = await runs.call(runs.setHost(), 'GET', `/PowerBiSyncV2/GetSetting?scheduleId=${encodeURIComponent(scheduleId)}&fromLib=true`);
        const settings = JSON.parse(info.value);
        return JSON.stringify({ scheduleId, reachable: true, ScheduleName: settings.ScheduleName, JobType: settings.JobType || null, running: scheduleId in runs.running });
    },
    // The tenant of the configured main heading, as "@iot.id" (a name-based id).
    GetTenantDetails: async () => {
        const name = insights.MainHeading || 'default';
        const id = require('crypto').createHash('sha1').update(name).digest('hex').slice(0, 12);
        return JSON.stringify({ '@iot.id': id, name });
    },
    licenseCheckForVelsato: async (upn, serviceHost, clientId, licenseInfo) => runs.licence(upn, clientId, licenseInfo, true)
};
