/*
 * Loads, creates, updates and deletes a person's body measurements, and checks the caller's group
 * permissions for that person. A person's owner group is compared with the groups that
 * UserPermissions authorises for the Gruppenergebnisse area. The read methods attach only the
 * measures that fit the person's salutation type, using BodyMeasureIsPersonsGender. Add and Update
 * mark the measurement and each of its data rows themselves before one SaveChangesAsync call, so
 * the whole graph is written together.
 */
namespace Jalbeno.ApiServer.Persons.BodyMeasurements;

using Microsoft.EntityFrameworkCore;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

public class BodyMeasurementService
{
    private readonly JalbenoContext ctx;

    private readonly UserPermissions permissions;

    /// <summary>
    /// Groups everything a table view needs in one result: the measurements, the sorted categories
    /// and the data rows for each measurement.
    /// </summary>
    public class BodyMeasurementsTable
    {
        public List<BodyMeasurement> Measurements { get; set; } = null!;

        public List<BodyMeasureCategory> Categories { get; set; } = null!;

        // bodyMeasurementId => dataList
        public Dictionary<int, List<BodyMeasurementData>> Data { get; set; } = null!;
    }

    public BodyMeasurementService(JalbenoContext ctx, UserPermissions permissions)
    {
        this.ctx = ctx;
        this.permissions = permissions;
    }

    /// <summary>
    /// Expects the person to exist. Passes if any authorised group's id equals the person's
    /// OwnerGroupId, and throws ForbiddenException otherwise.
    /// </summary>
    public void CheckReadPermission(int personId)
    {
        Person person = ctx.Persons.FirstOrDefault(v => v.PersonId == personId)!;
        if (!permissions.GetAuthorisedGroups(ts_DataPermission.ts_PermissionArea.Gruppenergebnisse).Where(v => v.Item1 == person.OwnerGroupId).Any())
        {
            throw new ForbiddenException("Keine Leserechte für PersonId: " + personId);
        }
    }

    /// <summary>
    /// Same group match as the read check, but that group's entry must also have CanWrite set, so
    /// read-only access is refused.
    /// </summary>
    public void CheckWritePermission(int personId)
    {
        Person person = ctx.Persons.FirstOrDefault(v => v.PersonId == personId)!;
        if (!permissions.GetAuthorisedGroups(ts_DataPermission.ts_PermissionArea.Gruppenergebnisse).Where(v => v.Item1 == person.OwnerGroupId).Where(v => v.Item2.CanWrite).Any())
        {
            throw new ForbiddenException("Keine Schreibrechte für PersonId: " + personId);
        }
    }

    /// <summary>
    /// Returns the permission type for the person's owner group rather than throwing, so callers
    /// can decide what to show.
    /// </summary>
    internal async Task<UserPermissions.PermissionType> GetPermissions(int personId)
    {
        var person = await ctx.Persons.FirstOrDefaultAsync(v => v.PersonId == personId);
        return permissions.GetPermissionType(ts_DataPermission.ts_PermissionArea.Gruppenergebnisse, person!.OwnerGroupId);
    }

    public async Task<BodyMeasurementsTable> GetBodyMeasurementTable(int personId)
    {
        // The salutation is included because the gender filter below reads it.
        var person = await ctx.Persons.Include(v => v.Salutation).FirstOrDefaultAsync(v => v.PersonId == personId);
        var bodyMeasurements = (await ctx.BodyMeasurements.Where(v => v.PersonId == personId).OrderByDescending(v => v.MeasuredAt).ToListAsync())!;
        var categories = await ctx.BodyMeasureCategories
            .OrderBy(v => v.Sort)
            .Include(v => v.BodyMeasures.OrderBy(v => v.Sort))
            .ToListAsync();
        // Data rows are loaded in a second untracked query and keyed by BodyMeasurementId, so
        // lookups per measurement need no further queries.
        var data = await ctx.BodyMeasurements
            .Include(v => v.BodyMeasurementData)
            .AsNoTracking()
            .Where(v => v.PersonId == personId)
            .ToDictionaryAsync(v => v.BodyMeasurementId, v => v.BodyMeasurementData.ToList());

        // Narrows each category's measures in memory to those matching the person, keeping the
        // Sort order from the filtered include.
        foreach (var category in categories)
        {
            category.BodyMeasures = category.BodyMeasures
                .Where(v => BodyMeasureIsPersonsGender(v, person!))
                .ToList();
        }

        return new()
        {
            Measurements = bodyMeasurements!,
            Categories = categories,
            Data = data
        };
    }

    /// <summary>
    /// UNDEFINED measures match everyone. FEMALE measures match only Eheg1 and MALE measures match
    /// only Lpart1. For example, a Single person keeps just the UNDEFINED measures.
    /// </summary>
    private static bool BodyMeasureIsPersonsGender(BodyMeasure v, Person person)
    {
        if (v.Gender == ts_DataBodyMeasure.tsGender.UNDEFINED)
            return true;
        if (v.Gender == ts_DataBodyMeasure.tsGender.FEMALE && person.Salutation.SalutationType == SalutationType.Eheg1)
            return true;
        if (v.Gender == ts_DataBodyMeasure.tsGender.MALE && person.Salutation.SalutationType == SalutationType.Lpart1)
            return true;
        return false;
    }

    /// <summary>
    /// Only Eheg1, Lpart1 and Single salutations get body measurements. Every other type makes
    /// GetInitialDataAdd return null.
    /// </summary>
    private static bool SalutationTypeHasBodyMeasurements(SalutationType salutationType) => salutationType switch
    {
        SalutationType.Eheg1 or SalutationType.Lpart1 or SalutationType.Single => true,
        _ => false
    };

    public async Task<BodyMeasurementDtos.InitialAddData?> GetInitialDataAdd(int personId)
    {
        var person = await ctx.Persons.Include(v => v.Salutation).FirstOrDefaultAsync(v => v.PersonId == personId);
        // Returns null when the person is missing or their salutation type takes no measurements.
        if (person == null || !SalutationTypeHasBodyMeasurements(person.Salutation.SalutationType))
            return null;

        var allCategories = await ctx.BodyMeasures.ToListAsync();
        // Builds one empty data row, with a null value, for each measure matching the person, as
        // the form template.
        var bodyMeasurementData = allCategories
            .Where(v => BodyMeasureIsPersonsGender(v, person))
            .Select(v => new BodyMeasurementData() { BodyMeasure = v, MeasuredValue = null })
            .ToList();
        // Dates already measured are returned so the caller can see which days are taken.
        var measuredDays = await ctx.BodyMeasurements
            .Where(v => v.PersonId == personId)
            .Select(v => v.MeasuredAt)
            .ToListAsync();

        return new()
        {
            BodyMeasurementData = new BodyMeasurement()
            {
                PersonId = personId,
                MeasuredAt = DateTime.Today,
                BodyMeasurementData = bodyMeasurementData,
            },
            MeasuredDays = measuredDays
        };
    }

    public async Task<BodyMeasurement> Add(BodyMeasurement measurement)
    {
        // Each entry is marked Added explicitly, so new rows are inserted for the measurement and
        // every data row.
        ctx.Entry(measurement).State = EntityState.Added;
        foreach (var data in measurement.BodyMeasurementData)
        {
            ctx.Entry(data).State = EntityState.Added;
        }
        await ctx.SaveChangesAsync();
        return measurement;
    }

    public async Task<BodyMeasurement?> Get(int bodyMeasurementId)
    {
        return await ctx.BodyMeasurements
            .Include(v => v.BodyMeasurementData)
            .ThenInclude(v => v.BodyMeasure)
            .Where(v => v.BodyMeasurementId == bodyMeasurementId)
            .FirstOrDefaultAsync();
    }

    public async Task<BodyMeasurement> Update(BodyMeasurement measurement)
    {
        // Marks the measurement and every data row as Modified, so all their columns are written
        // back even if unchanged.
        ctx.Entry(measurement).State = EntityState.Modified;
        foreach (var data in measurement.BodyMeasurementData)
        {
            ctx.Entry(data).State = EntityState.Modified;
        }
        await ctx.SaveChangesAsync();
        return measurement;
    }

    public async Task Delete(int bodyMeasurementId)
    {
        // Loads the measurement together with its data rows. Nothing happens when the id is not
        // found.
        var measurement = await Get(bodyMeasurementId);
        if (measurement != null)
        {
            ctx.BodyMeasurements.Remove(measurement);
            await ctx.SaveChangesAsync();
        }
    }
}
