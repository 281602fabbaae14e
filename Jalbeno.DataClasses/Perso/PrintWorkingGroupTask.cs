namespace Jalbeno.DataClasses.Perso
{
    /// <summary>What a printed roster cell adds about a shift's tasks: nothing, the working groups, the task names, the stages, with times.</summary>
    public enum PrintWorkingGroupTask
    {
        None = 0,
        WorkingGroup = 1,
        Task = 2,
        Stage = 3,
        TaskTime = 4,
        TaskTimes = 5,
        TaskTimeStage = 6,
    }
}
