/*
 * Defines a void callback that takes a start, an end and an interval.
 */
namespace AppWithScheduler.Code
{
    public delegate void CrontabFieldAccumulator(int start, int end, int interval);
}
