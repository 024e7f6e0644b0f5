/*
 * Enumerates the five crontab schedule fields, minute through day of week, as serializable values.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AppWithScheduler.Code.Cron
{
    [Serializable]
    public enum CrontabFieldKind
    {
        Minute,
        Hour,
        Day,
        Month,
        DayOfWeek
    }
}
