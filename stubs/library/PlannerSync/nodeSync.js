// Stand-in for the PlannerSync script library's nodeSync.js (outside code): schedule runs and
// their state (shared/runs.js), the Planner licence check, and the task list of the Matrix grid
// (kept in memory from tasks.json), filtered, sorted and paged as the grid asks, and updated.
const fs = require('fs');
const path = require('path');
const runs = require('../shared/runs.js')('PlannerSync', 'nodeSync.js');
const runJob = require('../jobs.js')(runs.running);
const tasks = JSON.parse(fs.readFileSync(path.join(__dirname, 'tasks.json'), 'utf8'));

const text = v => String(v ?? '').toLowerCase();
const compare = (a, b) => (typeof a === 'number' && !isNaN(Number(b)) ? a - Number(b) : text(a).localeCompare(text(b)));
const operators = {
    eq: (a, b) => compare(a, b) === 0, neq: (a, b) => compare(a, b) !== 0,
    lt: (a, b) => compare(a, b) < 0, lte: (a, b) => compare(a, b) <= 0, gt: (a, b) => compare(a, b) > 0, gte: (a, b) => compare(a, b) >= 0,
    contains: (a, b) => text(a).includes(text(b)), doesnotcontain: (a, b) => !text(a).includes(text(b)),
    startswith: (a, b) => text(a).startsWith(text(b)), endswith: (a, b) => text(a).endsWith(text(b))
};

// filterList: [{filterLogic}] (between fields), {Field, logic} (between the filters of one field,
// "and" when not given) and {Field, Operator, Value}.
function matches(task, filterList) {
    const top = (filterList.find(f => f.filterLogic) || {}).filterLogic || 'and';
    const logic = {}, groups = {};
    for (const f of filterList) {
        if (f.logic) logic[f.Field] = f.logic;
        else if (f.Operator) (groups[f.Field] = groups[f.Field] || []).push(f);
    }
    const results = Object.entries(groups).map(([field, filters]) => {
        const hits = filters.map(f => (operators[f.Operator] || operators.eq)(task[field], f.Value));
        return logic[field] === 'or' ? hits.some(Boolean) : hits.every(Boolean);
    });
    return results.length === 0 || (top === 'or' ? results.some(Boolean) : results.every(Boolean));
}

module.exports = {
    GetScheduleStatus: runs.GetScheduleStatus,
    syncPlanner: async (input) => runJob('syncPlanner', input),
    GetProgressMessage: runs.GetProgressMessage,
    resetSchedule: runs.resetSchedule,
    runSchedule: runs.runSchedule,
    licenseCheck: async (upn, serviceHost, clientId, licenseInfo) => runs.licence(upn, clientId, licenseInfo, false),
    GetTasksFromDBWithLimit: async (input) => {
        const { take, skip, filterList = [], sortList = [] } = JSON.parse(input);
        const found = tasks.filter(t => matches(t, filterList)).sort((a, b) => {
            for (const s of sortList) {
                const order = compare(a[s.Field], b[s.Field]) * (s.dir === 'desc' ? -1 : 1);
                if (order) return order;
            }
            return 0;
        });
        return JSON.stringify({ total: found.length, data: found.slice(skip || 0, take ? (skip || 0) + take : undefined) });
    },
    // input.Single: the changed fields of one task, with its taskId.
    updateAction: async (input) => {
        const { Single } = JSON.parse(input);
        const task = tasks.find(t => t.taskId === (Single && Single.taskId));
        if (!task) return JSON.stringify({ updated: false, message: 'No task ' + (Single && Single.taskId) });
        Object.assign(task, Single);
        return JSON.stringify({ updated: true, task });
    }
};
