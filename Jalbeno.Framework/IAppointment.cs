using System;
using System.ComponentModel;
using System.Drawing;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework
{
    /// <summary>
    /// An entry of a calendar (activity, personnel status, ...).
    /// </summary>
    public interface IAppointment : IFormattable, INotifyPropertyChanged
    {
        DateTime Start { get; }
        DateTime End { get; }
        Zeitraum Period { get; }
        string AppointmentSubject { get; }
        string Description { get; }
        string Location { get; }
        string Category { get; }
        eAppStatus AppStatus { get; }
        string Key { get; }
        BackAndForeColor Colors { get; }
        bool Highlight { get; }
        bool AllDay { get; }
        Image AppointmentImage { get; }
        /// <summary>When the entry was created and last changed, and its id; entries that don't keep them answer default.</summary>
        DateTime CreatedOn => default;
        DateTime LastChangedOn => default;
        int Id => default;
    }
}
