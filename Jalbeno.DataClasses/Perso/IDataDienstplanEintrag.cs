using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>One day of a person's duty roster under a contract (Dienstplaneintrag).</summary>
    public interface IDataDienstplanEintrag
    {
        int DutyRosterId { get; }

        DateTime Date { get; }

        Jalbeno.Framework.Tools.Date Date2 { get; }

        ts_DataContract Contract { get; }
    }
}
