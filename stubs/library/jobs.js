// Shared part of the script-library stand-ins (outside code): the long sync jobs that the service
// queues and CSharpTimer starts; a job is in its library's running set while it works, so that
// GetScheduleStatus answers from what was started.
module.exports = (running) => async (name, input) => {
    const request = JSON.parse(input || '{}');
    const key = request.scheduleId || name;
    running[key] = new Date().toISOString();
    await new Promise(resolve => setTimeout(resolve, (request.seconds || 0) * 1000));
    delete running[key];
    return JSON.stringify({ job: name, scheduleId: key, status: 'Completed' });
};
