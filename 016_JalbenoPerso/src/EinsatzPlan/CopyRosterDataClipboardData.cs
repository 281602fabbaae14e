/*
 * Serializable wrapper holding at most one work shift, which may be null.
 */
using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.EinsatzPlan;

[Serializable]
public class CopyRosterDataClipboardData
{
    [CanBeNull]
    public IWorkShift? Shift { get; set; }
}
