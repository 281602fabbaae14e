/*
 * Display styles for an action: button, split button or separator.
 */
namespace Jalbeno.Core.Actions
{
    public enum ActionStyle
    {
        Button = 0,
        SplitButton = 1,
        Separator = 2,
    }
}
