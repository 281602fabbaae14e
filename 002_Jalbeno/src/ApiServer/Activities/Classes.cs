/*
 * Defines the data shapes for activities that the API server exchanges. ActivityTableRow is a flat
 * row type whose properties are tagged with VirtualColumn attributes, each naming a column from
 * ColNames and a DataCategory. The DTOs share fields through the abstract ActivityBaseDto: the
 * list variant adds nothing, and the details variant adds notes and a list of labelled fields. The
 * small helper classes hold time ranges, display colours, filter options, request parameters and
 * rehearsal numbers.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Jalbeno.ApiServer.Productions;
using Jalbeno.ApiServer.VirtualTable;
using Jalbeno.Data;
using Jalbeno.DataClasses;
using Jalbeno.DataTypes;
using Jalbeno.Framework;
using Jalbeno.Framework.Reporting;

namespace Jalbeno.ApiServer.Activities;

public class ActivityTableRow : Jalbeno.ApiServer.VirtualTable.VirtualTableRow
{
    [VirtualColumn(ColNames.ActivityId, DataCategory.Internal, ColumnIdType.Int)]
    public int Id { get; set; }


    [VirtualColumn(ColNames.Date, DataCategory.Date)]
    public DateOnly Date { get; set; }

    [VirtualColumn(ColNames.Start, DataCategory.Time)]
    public DateTime StartTime { get; set; }

    [VirtualColumn(ColNames.End, DataCategory.Time)]
    public DateTime EndTime { get; set; }

    /// <summary>
    /// Title is the only property that passes an array of column names and a label string to
    /// VirtualColumn, and the only one that also carries a TableColumn attribute.
    /// </summary>
    [VirtualColumn(
        [ColNames.Production],
        DataCategory.Production,
        ColumnIdType.Int,
        "Zu Produktion navigieren")]
        [TableColumn("text")]
        public ProductionTitle Title { get; set; }

    [VirtualColumn(ColNames.PerformanceStage, DataCategory.PerformanceStage)]
    public string PerformanceStage { get; set; }

    [VirtualColumn(ColNames.ActivityType, DataCategory.ActivityType)]
    public string ActivityType { get; set; }

    /// <summary>
    /// ArtisticNote and TechnicalNote have internal setters, so only code in this assembly can
    /// assign them, unlike the other row properties.
    /// </summary>
    [VirtualColumn(ColNames.ArtisticNote, DataCategory.ArtisticNote)]
    public string ArtisticNote { get; internal set; }

    [VirtualColumn(ColNames.TechnicalNote, DataCategory.TechnicalNote)]
    public string TechnicalNote { get; internal set; }

    [VirtualColumn(ColNames.Status, DataCategory.Status)]
    public StatusDto Status { get; set; }
}

public abstract class ActivityBaseDto
{
    public int Id { get; set; }

    public ProductionTitle Title { get; set; }

    public DateOnly Date { get; set; }

    public TimePeriod TimePeriod { get; set; }

    public string Location { get; set; }

    public string LocationShort { get; set; }

    public ActivityTypeDto ActivityType { get; set; }

    public int? RehearseNumber { get; set; }

    public StatusDto Status { get; set; }
}

public class TimePeriod
{
    /// <summary>
    /// Start and End are both nullable, so a period may have either end, both ends or neither end
    /// set.
    /// </summary>
    public DateTime? Start { get; set; }

    public DateTime? End { get; set; }
}

public class ActivityTypeDto
{
    public string Name { get; set; }

    public string ShortName { get; set; }

    public string BackColor { get; set; }

    public string ForeColor { get; set; }
}

public class StatusDto
{
    public string Name { get; set; }

    public string Color { get; set; }
}

/// <summary>
/// Has no members of its own, so a list item carries exactly the fields declared in
/// ActivityBaseDto.
/// </summary>
public class ActivityListItem : ActivityBaseDto
{

}

public class ActivityDetailsDto : ActivityBaseDto
{
    public string TechnicalNote { get; set; }

    public string ArtisticNote { get; set; }

    public List<ActivityField> ActivityFields { get; set; }
}
public class ActivityField
{
    public string Label { get; set; }

    public string Value { get; set; }

    public FieldDataType Type { get; set; }
}

public class ProductionFilterItem
{
    public string Value { get; set; }

    public string Label { get; set; }
}

public class GetRoleCastsRequest
{
    public int ActivityId { get; set; }

    public string OwnerGroupFilter { get; set; }
}

public class ActivityRehearsalNumber
{
    public DateOnlyPeriod Period { get; set; }

    /// <summary>
    /// Pairs an int key with an int value for the activities within Period.
    /// </summary>
    public Dictionary<int, int> NumberDictionary { get; set; }
}
