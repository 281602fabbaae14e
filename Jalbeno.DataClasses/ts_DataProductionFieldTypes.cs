using Jalbeno.DataTypes.Enums;

namespace Jalbeno.DataClasses
{
    /// <summary>A configurable production field (table ProductionFieldTypes).</summary>
    [ts_Table("ProductionFieldTypeId", "ProductionFieldTypes", "ProductionFieldType")]
    public class ts_DataProductionFieldTypes : ts_DataBase
    {
        /// <summary>Where a field's value is shown.</summary>
        public enum FieldVisibility
        {
            Undefined = 0,
            Production = 1,
            Activity = 2,
            Both = 3,
            OnlyActivityPage = 4,
            OnPublicOutput = 5,
            Web = 6,
            Hidden = 7,
            Invisible = Hidden,
            ShowNowhere = 8,
        }

        /// <summary>Fields the program itself reads or fills.</summary>
        public enum KnownFields
        {
            Title = 1, ProductionName, Originaltitle, AlternativeTitle, Creator, Writer, FirstWriter, KeyPerson1,
            Gratis, INDESIGN1, INDESIGN2, PrintStart, PrintEnd, PublicStartTime, PublicEndTime, TextInsteadOfEndTime,
        }

        /// <summary>The page of the production dialog a field is shown on.</summary>
        public enum ShowOnProductionFieldPage
        {
            Regie = 0,
            ActivityPage = 1,
        }

        /// <summary>The data types of production fields that the production list leaves out (values of DataType).</summary>
        public static class ProductionFieldTypeDataType
        {
            public const FieldDataType Bool = FieldDataType.Bool;
            public const FieldDataType Document = FieldDataType.Document;
        }

        /// <summary>Activity categories the production fields refer to.</summary>
        public static class ActivityCategory
        {
            public const ActivityTypeCategory Perfomance = ActivityTypeCategory.Performance;
        }

        public int ProductionFieldTypeId => Get<int>("ProductionFieldTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string SectionName { get => Get<string>("SectionName"); set => Set("SectionName", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public FieldDataType DataType { get => Get<FieldDataType>("DataType"); set => Set("DataType", value); }
        public FieldVisibility IsVisibleIn { get => Get<FieldVisibility>("IsVisibleIn"); set => Set("IsVisibleIn", value); }
        public KnownFields? KnownField { get => Get<KnownFields?>("KnownField"); set => Set("KnownField", value); }
        public ShowOnProductionFieldPage ShowOnPage { get => Get<ShowOnProductionFieldPage>("ShowOnPage"); set => Set("ShowOnPage", value); }

        public bool IsExportable { get => Get<bool>("IsExportable"); set => Set("IsExportable", value); }

        /// <summary>Whether the export of all activity fields writes this field: the fields shown on activities.</summary>
        public bool InAllActivityFieldExport
            => IsVisibleIn == FieldVisibility.Activity || IsVisibleIn == FieldVisibility.Both || IsVisibleIn == FieldVisibility.OnlyActivityPage;

        public override string ToString() => Name;

        /// <summary>The place of the field over all groups (its place in its section where none is set).</summary>
        public int SortOverGroup => Get<short?>("SortOverGroup") ?? Get<short>("SortInSection");
    }
}
