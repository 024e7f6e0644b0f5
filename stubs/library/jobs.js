// Shared part of the script-library stand-ins (outside code): the sync jobs that the service
// starts, kept as running while they work, so that GetScheduleStatus answers from what was started.
const running = {};

async function runJob(name, input) {
    const request = JSON.parse(input || '{}');
    const key = request.scheduleId || name;
    running[key] = new Date().toISOString();
    await new Promise(resolve => setTimeout(resolve, (request.seconds || 0) * 1000));
    delete running[key];
    return JSON.stringify({ job: name, scheduleId: key, status: 'Completed' });
}

const GetScheduleStatus = async () => JSON.stringify(running);

module.exports = { GetScheduleStatus, runJob };
