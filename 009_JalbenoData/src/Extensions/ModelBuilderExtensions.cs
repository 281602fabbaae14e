using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Jalbeno.Data.Extensions;

/// <summary>Mapping rules that hold for every table of the scaffolded model.</summary>
public static class ModelBuilderExtensions
{
    /// <summary>The audit columns are named LC, LM, UC and UM.</summary>
    public static ModelBuilder MapAuditColumns(this ModelBuilder modelBuilder)
    {
        foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(t => t.BaseType == null))
            foreach (var name in new[] { "Lc", "Lm", "Uc", "Um" })
                entityType.FindProperty(name)?.SetColumnName(name.ToUpperInvariant());
        return modelBuilder;
    }

    /// <summary>
    /// SQL Server stored dates without a time zone (datetime, smalldatetime), so do these columns, and took
    /// a date of any kind as it is (Npgsql refuses a UTC DateTime for them); the classes were written without
    /// nullable annotations, so their text columns take NULL.
    /// </summary>
    public static ModelBuilder MapSqlServerTypes(this ModelBuilder modelBuilder)
    {
        foreach (var property in modelBuilder.Model.GetEntityTypes().SelectMany(t => t.GetDeclaredProperties()))
        {
            if ((Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType) == typeof(DateTime))
            {
                property.SetColumnType("timestamp without time zone");
                property.SetValueConverter(AsStoredDate);
            }
            else if (property.ClrType == typeof(string) && !property.IsKey() && !property.IsForeignKey())
                property.IsNullable = true;
        }
        return modelBuilder;
    }

    private static readonly ValueConverter<DateTime, DateTime> AsStoredDate =
        new(v => DateTime.SpecifyKind(v, DateTimeKind.Unspecified), v => v);
}
