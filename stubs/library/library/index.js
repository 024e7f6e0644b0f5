// Stand-in for the script library "library" (outside code): the client actions that
// /Commands/Execute and ExecuteAnonymous run. Each export gets (input, serviceHost, ...) and
// answers with a JSON string computed from the input.
module.exports = {
    echo: async (input, serviceHost) => JSON.stringify({ input: JSON.parse(input || 'null'), serviceHost: serviceHost || null }),
    sum: async (input) => JSON.stringify({ sum: JSON.parse(input).numbers.reduce((a, b) => a + b, 0) })
};
