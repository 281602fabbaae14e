/*
 * Carries an appointment to FormatText handlers, which set FormatedString to the text shown for
 * it.
 */
using Jalbeno.Framework;
using System;

namespace Jalbeno.Core
{
    public class FormatStringEventArgs : EventArgs
    {
        public IAppointment Appointment
        {
            get;
            set;
        }

        public string FormatedString
        {
            get;
            set;
        }
    }
}
