/*
 * Event argument types that carry either an import name, which handlers can replace through its
 * setter, or a DutyRosterImportSettings object to event subscribers.
 */
using System;

namespace Jalbeno.Perso.Import.DutyRoster;

public class DutyRosterImportSettingsInitializeImportNameEventArgs : EventArgs
{
    public string ImportName { get; set; }

    public DutyRosterImportSettingsInitializeImportNameEventArgs(string importName)
    {
        ImportName = importName;
    }
}


public class DutyRosterImportSettingsEventArgs : EventArgs
{
    #region Fields & Properties

    public DutyRosterImportSettings Settings { get; set; }
    #endregion

    #region Constructors

    /// <summary>
    /// Leaves Settings null so that a handler can fill it in.
    /// </summary>
    public DutyRosterImportSettingsEventArgs()
    {
    }

    public DutyRosterImportSettingsEventArgs(DutyRosterImportSettings settings)
    {
        Settings = settings;
    }
    #endregion
}
