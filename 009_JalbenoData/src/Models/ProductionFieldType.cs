using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;

namespace Jalbeno.Data.Models;

/// <summary>
/// Definition of a configurable production field, grouped by section and ordered by SortInSection
/// within it.
/// </summary>
public class ProductionFieldType
{
    public int ProductionFieldTypeId { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Code is required, and several field types may share one Code when a regular field is
    /// duplicated.
    /// </summary>
    public string Code { get; set; } = null!;

    public string? GroupName { get; set; }

    public string SectionName { get; set; } = null!;

    public short SortInSection { get; set; }

    /// <summary>
    /// Eine Bitmaske, die mit ts_Data.ProductionFieldTypes.FieldVisibility übereinstimmt
    /// </summary>
    public ts_DataProductionFieldTypes.FieldVisibility IsVisibleIn { get; set; }

    /// <summary>
    /// ID-Liste der regulären Felder, wenn mit gleichem Code dupliziert wird.
    /// </summary>
    public ts_DataProductionFieldTypes.KnownFields? KnownField { get; set; }

    /// <summary>
    /// DataType decides how Settings and the stored field data are interpreted.
    /// </summary>
    public FieldDataType DataType { get; set; }

    public string? Settings { get; set; }

    public string? Note { get; set; }

    public DateTime Lm { get; set; }

    /// <summary>
    /// Unlike several sibling entities, the audit user ids here are not nullable, so every insert
    /// must supply them.
    /// </summary>
    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public bool IsExportable { get; set; }

    /// <summary>
    /// 0-Normal; 1-Keine Suchtextbox; 2-Keine Suchtextbox im unteren Teil
    /// </summary>
    public ts_DataProductionFieldTypes.ShowOnProductionFieldPage ShowOnPage { get; set; }

    public string? FilterSettings { get; set; }

    /// <summary>
    /// 0,1,2, im Stammdaten-Feld kann dieses Feld neben einem anderen Feld erscheinen 
    /// </summary>
    public byte InColumn { get; set; }

    public virtual ICollection<ActivityProductionFieldData> ActivityProductionFieldData { get; set; } = new List<ActivityProductionFieldData>();

    public virtual ICollection<ProductionFieldData> ProductionFieldData { get; set; } = new List<ProductionFieldData>();
}
