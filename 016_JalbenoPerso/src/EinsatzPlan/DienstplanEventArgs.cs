using System;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>A duty roster day was changed or saved.</summary>
    public class DienstplanEventArgs : EventArgs
    {
        public DienstplanEventArgs(DutyDay eintrag)
        {
            Eintrag = eintrag;
        }

        public DutyDay Eintrag { get; }
    }
}
