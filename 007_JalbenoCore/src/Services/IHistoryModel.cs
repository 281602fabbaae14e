/*
 * One history entry: an icon, the change text, the user and date of the change, and its type and
 * change type.
 */
using System;
using System.Drawing;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Services
{
    public interface IHistoryModel
    {
        Image Icon { get; }
        string ChangeInformation { get; }
        ts_DataUser User { get; }
        DateTime DateOfChange { get; }
        string Type { get; }
        string ChangeType { get; }
    }
}
