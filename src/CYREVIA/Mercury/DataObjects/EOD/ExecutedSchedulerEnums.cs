namespace CYREVIA.Mercury.DataObjects.EOD
{
    /// <summary>
    /// Kind of run recorded in EXECUTEDSCHEDULER.ESCH_TYPE; ExecutedSchedulerDo.Start sends the
    /// value as one character (the codes the monitoring page filters on).
    /// </summary>
    public enum ExecutedSchedulerType
    {
        Binary = 'B',
        Distribution = 'D'
    }

    /// <summary>
    /// Final status written to EXECUTEDSCHEDULER.ESCH_EXECSTATUS by ExecutedSchedulerDo.End, sent as
    /// one character ('R' in execution is set by the start procedure).
    /// </summary>
    public enum ExecutedSchedulerStatus
    {
        Executed = 'P',
        Error = 'E'
    }
}
