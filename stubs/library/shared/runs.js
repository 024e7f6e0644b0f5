// Stand-in helper for the sync script libraries (outside code): the running set of a library's
// schedule runs, their progress messages, the run itself (it reads the schedule's settings from
// the service, reports history and the last run status back to it) and the licence check against
// the licence host handed in by the service.
const wait = ms => new Promise(resolve => setTimeout(resolve, ms));

async function call(host, method, path, body) {
    const response = await fetch(host + path, { method, headers: { 'Content-Type': 'application/json' }, body: body && JSON.stringify(body) });
    const text = await response.text();
    if (!response.ok) throw new Error(`${path} answered ${response.status}: ${text}`);
    return text ? JSON.parse(text) : null;
}

module.exports = (libName, indexFileName) => {
    const running = {}, progress = {};
    let host = null;
    const step = (id, message) => { running[id] = progress[id] = message; return wait(300); };
    return {
        running, call,
        setHost: h => { host = h || host; return host; },
        GetScheduleStatus: async () => JSON.stringify(running),
        GetProgressMessage: async (scheduleId) => JSON.stringify({ scheduleId, progressMsg: progress[scheduleId] || null, running: scheduleId in running }),
        resetSchedule: async (scheduleId) => {
            const wasRunning = scheduleId in running;
            delete running[scheduleId];
            delete progress[scheduleId];
            return JSON.stringify({ scheduleId, wasRunning, status: 'Reset' });
        },
        // The schedule's action: runs in the background and answers at once.
        runSchedule: async (scheduleId, serviceHost) => {
            if (scheduleId in running) return JSON.stringify({ scheduleId, status: 'Already running' });
            const base = serviceHost || host;
            running[scheduleId] = 'Started';
            (async () => {
                await step(scheduleId, 'Reading settings');
                const info = await call(base, 'GET', `/PowerBiSyncV2/GetSetting?scheduleId=${encodeURIComponent(scheduleId)}&fromLib=true`);
                const settings = JSON.parse(info.value);
                await step(scheduleId, `Syncing ${settings.JobType || settings.ScheduleName}`);
                await call(base, 'POST', '/PowerBiSyncV2/AddHistory', { ScheduleId: scheduleId, CreatedDateTime: new Date().toISOString(), status: 'Completed', jobType: settings.JobType || null });
                settings.LastRunStatus = 'Completed';
                await call(base, 'POST', '/PowerBiSyncV2/CreateOrUpdateSchedule?isCreate=false&FromLib=true', { settings, ActionName: 'runSchedule', libName, indexFileName });
                progress[scheduleId] = 'Completed';
            })().catch(e => { progress[scheduleId] = 'Failed: ' + e.message; }).finally(() => { delete running[scheduleId]; });
            return JSON.stringify({ scheduleId, status: 'Started' });
        },
        // licenseInfo comes as a Tuple (item1..item4) or as {jalvimexLicenseHostHomeURL, velsatoLicenseHostHomeURL, jalviMexProductId}.
        licence: async (upn, clientId, licenseInfo, velsato) => {
            const info = Object.fromEntries(Object.entries(licenseInfo || {}).map(([k, v]) => [k.replace(/^item/, 'Item'), v]));
            const licenceHost = velsato ? (info.Item2 || info.velsatoLicenseHostHomeURL) : (info.Item1 || info.jalvimexLicenseHostHomeURL);
            const request = { upn, clientId, productId: info.Item3 || info.jalviMexProductId || null, component: velsato ? null : info.Item4 || null };
            try {
                const answer = await call(licenceHost, 'POST', '/api/license/check', request);
                return JSON.stringify({ upn, isLicenseValid: answer.isValid === true, message: answer.message || null });
            } catch (e) {
                return JSON.stringify({ upn, isLicenseValid: false, message: e.message });
            }
        }
    };
};
