/*
 * Declares each column of roles.csv as a shared static read-only CsvColumn whose initializer sets
 * only its Name; the Name string, not the field name, is the column name, and the two differ in
 * places.
 */
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>The columns of roles.csv in CSV export 1.0, in file order.</summary>
    public static class RoleFileSchema
    {
        public static readonly CsvColumn RoleIdField = new CsvColumn { Name = "RoleId" };
        public static readonly CsvColumn NameField = new CsvColumn { Name = "Name" };
        public static readonly CsvColumn LeadingTeamIdField = new CsvColumn { Name = "LeadingTeamId" };
        public static readonly CsvColumn Sort0Field = new CsvColumn { Name = "Sort0" };
        public static readonly CsvColumn Sort1Field = new CsvColumn { Name = "Sort1" };
        public static readonly CsvColumn Sort2Field = new CsvColumn { Name = "Sort2" };
        public static readonly CsvColumn IsStarRoleField = new CsvColumn { Name = "IsStarRole" };
        /// <summary>
        /// The field is LastModifiedField, but its column is named LastModifiedOn.
        /// </summary>
        public static readonly CsvColumn LastModifiedField = new CsvColumn { Name = "LastModifiedOn" };
        public static readonly CsvColumn LastModifiedByField = new CsvColumn { Name = "LastModifiedBy" };
        /// <summary>
        /// The Name spells "IsProductionteam" with a lowercase t, unlike the field name.
        /// </summary>
        public static readonly CsvColumn IsProductionTeamField = new CsvColumn { Name = "IsProductionteam" };
    }
}
