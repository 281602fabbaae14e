namespace Jalbeno.DataClasses
{
    /// <summary>The state of a checklist item (CheckListItems.Status).</summary>
    public enum CheckListItemStatus
    {
        Open = 0,
        InProgress = 1,
        Done = 2,
    }
}
