/*
 * Plain data holder pairing one ts_DataProduction with its list of ts_DataActivity and a Zeitraum
 * period; every property is settable and nullable.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.Activity;
/// <summary>
/// Groups <see cref="ts_DataActivity"/> by <see cref="ts_DataProduction"/>
/// </summary>
[UsedImplicitly]
public class ActivitiesProductionGroup
{
    public ts_DataProduction? Production { get; set; }

    public List<ts_DataActivity>? Activities { get; set; }

    public Zeitraum? Period { get; set; }
}
