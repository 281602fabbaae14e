/*
 * Serves person records to the API, restricted to the groups in which the current user holds
 * permissions for the person area. It offers a paged list, a configurable virtual table and a
 * detail view, and decides which related data the detail view loads from the user's permission
 * flags. The nested PersonTable shares this service's context and permissions and calls back into
 * GetAuthorizedGroups, so both views filter by the same groups. The licence check additionally
 * needs a licence manager, which the constructor leaves optional.
 */
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Api.Pagination;
using Jalbeno.ApiServer.Settings;
using Jalbeno.ApiServer.VirtualTable;
using Jalbeno.Core.License;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Framework.Extensions;
using static Jalbeno.DataClasses.Security.ts_DataPermission;

namespace Jalbeno.ApiServer.Persons;

public class PersonService
{
    private readonly JalbenoContext ctx;
    private readonly UserPermissions permissions;
    private readonly PersonTable personTable;

    private readonly TableConfig tableConfig;
    private readonly ILicenseManager licenseManager;

    private readonly JalbenoProduct[] requiredLicenses =
    [
        JalbenoProduct.Jalbeno, JalbenoProduct.JalbenoApi, JalbenoProduct.JalbenoBasic
    ];

    public PersonService(JalbenoContext ctx, UserPermissions permissions, ILicenseManager licenseManager = null)
    {
        // The table is keyed "Persons.PersonTable", sorts by lastName ascending by default, and
        // gives rows a navigate action on the /app/persons/$id url.
        tableConfig = new TableConfig("Persons.PersonTable", new MantineReactTableSettings(),
            [new Sort { id = "lastName", desc = false }],
            new NavToAction { Url = "/app/persons/$id" });

        this.ctx = ctx;
        this.permissions = permissions;
        this.licenseManager = licenseManager;
        // PersonTable keeps a reference to this service and reads ctx and permissions only when
        // columns or queries are requested, so both are already set by then.
        personTable = new PersonTable(this, tableConfig);
    }

    /// <summary>
    /// The user needs one of the required licences and read permission on the persons of at least one group;
    /// without a licence manager nobody is licensed.
    /// </summary>
    public bool UserHasLicenseAndPermissionForContactData(int userId)
        => licenseManager != null && licenseManager.HasLicenseForProduct(userId, requiredLicenses) && GetAuthorizedGroups().Count > 0;

    public async Task<int> GetOwnerGroupIdAsync(int personId)
    {
        // Only OwnerGroupId is projected, and the first match is returned; an empty result becomes
        // a NotFoundException instead of a default zero group id.
        var ownerGroupIds = await ctx.Persons.Where(v => v.PersonId == personId).Select(v => v.OwnerGroupId).ToListAsync();
        if (ownerGroupIds.Count == 0)
            throw new NotFoundException($"Person {personId} not found");
        return ownerGroupIds[0];
    }

    /// <summary>
    /// The persons of the groups the user may read, ordered by key name; the search string narrows by key, last
    /// or first name.
    /// </summary>
    public async Task<PaginatedList<PersonListItemDto>> GetPersonsPage(PaginatedListRequest request)
    {
        // The group ids are materialised as a list so the query can test membership with Contains
        // on the database side.
        var groups = GetAuthorizedGroups();
        var search = request.SearchString;
        var persons = ctx.Persons
                         .Include(v => v.PersonInCategories)
                         .ThenInclude(v => v.PersonCategory)
                         .Where(p => p.PersonPermissions.Any(n => groups.Contains(n.OwnerGroupId)))
                         .Where(p => string.IsNullOrEmpty(search) || p.KeyName.Contains(search) ||
                                     p.LastName.Contains(search) || p.FirstName.Contains(search))
                         .OrderBy(p => p.KeyName)
                         .AsSplitQuery()
                         .AsNoTracking();

        // The total is counted on the filtered query before paging, so it reports every matching
        // person and not just this page.
        var count = await persons.CountAsync();
        // Page is 1-based: with Page 3 and PageSize 20, the query skips 40 rows and takes 20.
        var page = await persons.Skip((request.Page - 1) * request.PageSize).Take(request.PageSize).ToListAsync();
        // Mapping runs in memory after the page is loaded, because MapPersonToPersonListDto is a
        // plain C# method.
        return new PaginatedList<PersonListItemDto>(page.Select(MapPersonToPersonListDto).ToList(), count, request.Page, request.PageSize);
    }

    /// <summary>
    /// Item1 of each authorised entry is the group id; the permission in Item2 is dropped here.
    /// </summary>
    private List<int> GetAuthorizedGroups()
    {
        // groups with permission, user can read Person data
        return permissions.GetAuthorisedGroups(ts_PermissionArea.PersonArea).Select(v => v.Item1).ToList();
    }

    public async Task<VirtualTable<PersonTableRow>> GetTable(VirtualTableRequest request)
    {
        return await personTable.GetTableAsync(request);
    }

    /// <summary>
    /// The result holds the permissions the user has in the person's owner group; an empty list
    /// means the user may not see this person.
    /// </summary>
    private List<UserPermissions.Permission> GetPersonContactPermission(int personId)
    {
        var person = ctx.Persons.FirstOrDefault(v => v.PersonId == personId);

        return permissions.GetAuthorisedGroups(ts_PermissionArea.PersonArea)
            .Where(v => v.Item1 == person.OwnerGroupId).Select(v => v.Item2).ToList();
    }

    public async Task<Person> GetPersonDetails(int personId)
    {
        var permission = GetPersonContactPermission(personId);
        if (permission.Count == 0)
            throw new ForbiddenException();
        // A null result means the user lacks body measurement permission in the owner group.
        var bodymeasurePermission = GetPersonBodymeasurePermission(personId);

        var query = ctx.Persons
                       .Include(v => v.Salutation)
                       .Include(v => v.PersonInCategories)
                       .ThenInclude(v => v.PersonCategory)
                       .AsQueryable();

        // Read loads all contact data, the two list flags load only entries not marked secret, and
        // without any of them no contact data is loaded at all.
        if (permission.Any(v => v.OptionsFlag.IsFlaggedWith(ContactDataPermission.Read)))
        {
            query = query
                    .Include(v => v.PersonContactData)
                    .ThenInclude(v => v.CommunicationType);
        }
        else if (permission.Any(v =>
                     v.OptionsFlag.IsFlaggedWith(ContactDataPermission.ListReadOnlyBusinessData) ||
                     v.OptionsFlag.IsFlaggedWith(ContactDataPermission.ListReadBusinessData)))
        {
            query = query
                    .Include(v => v.PersonContactData.Where(x => !x.IsSecret))
                    .ThenInclude(v => v.CommunicationType);
        }

        // Body measurements come newest first, with their data, measure and measure category.
        if (bodymeasurePermission != null)
        {
            query = query
                    .Include(v => v.BodyMeasurements.OrderByDescending(m => m.MeasuredAt))
                    .ThenInclude(v => v.BodyMeasurementData)
                    .ThenInclude(v => v.BodyMeasure)
                    .ThenInclude(v => v.BodyMeasureCategory);
        }

        // Addresses are only loaded when a permission allows adding or editing places.
        if (permission.Any(v => v.OptionsFlag.IsFlaggedWith(ContactDataPermission.PlaceAdd) |
                                v.OptionsFlag.IsFlaggedWith(ContactDataPermission.PlaceEdit)))
        {
            query = query.Include(v => v.PersonAddresses);
        }

        // Split queries keep the many collection includes from multiplying rows in a single join,
        // and no tracking returns detached entities for read-only use.
        return await query
                     .AsSplitQuery()
                     .AsNoTracking()
                     .FirstOrDefaultAsync(x => x.PersonId == personId);
    }

    /// <summary>
    /// Yields the permission of the first authorised entry whose group is the person's owner group,
    /// or null when there is none.
    /// </summary>
    private UserPermissions.Permission? GetPersonBodymeasurePermission(int personId)
    {
        var person = ctx.Persons.FirstOrDefault(v => v.PersonId == personId);

        return permissions.GetAuthorisedGroups(ts_PermissionArea.BodyMeasurementListArea)
            .FirstOrDefault(v => v.Item1 == person.OwnerGroupId)?.Item2;
    }

    /// <summary>
    /// Returns each enum value that is set in at least one of the user's permissions for the
    /// person's owner group; for example, a flag combining Read and PlaceAdd yields both values.
    /// </summary>
    public List<ContactDataPermission> GetContactDataPermissions(int id)
    {
        List<ContactDataPermission> contactDataPermissions = [];

        var permissions = GetPersonContactPermission(id).Select(v => (ContactDataPermission)v.OptionsFlag);

        foreach (var permission in Enum.GetValues(typeof(ContactDataPermission)))
        {
            if (permissions.Any(v => v.IsFlaggedWith((ContactDataPermission)permission)))
                contactDataPermissions.Add((ContactDataPermission)permission);
        }

        return contactDataPermissions;
    }


    /// <summary>
    /// The list name comes from FullName2, and the category names are joined with commas.
    /// </summary>
    private static PersonListItemDto MapPersonToPersonListDto(Person person)
    {
        var name = person.FullName2;
        string civilName = null;
        var categories = person.PersonInCategories.Select(v => v.PersonCategory.Name).ToList().JoinToString(",",
            n =>
            {
                return n;
            });

        return new PersonListItemDto(person.PersonId, name, civilName, categories);
    }


    public record PersonListItemDto(int PersonId, string Name, string CivilName, string Categories);

    private static SimplePerson MapPersonToSimplePerson(Person person)
    {
        return new SimplePerson(person.PersonId, person.FullName);
    }

    /// <summary>
    /// Lists active persons that have no user account and belong to at least one category of type
    /// 0, ordered by key name.
    /// </summary>
    public async Task<List<SimplePerson>> GetPersonsWithoutUser()
    {
        return await ctx.Persons
                        .Where(p => p.IsInactive == false &&
                                    !p.Users.Any() &&
                                    p.PersonInCategories.Any(n => n.PersonCategory.PersonCategoryType == 0))
                        .OrderBy(n => n.KeyName)
                        .Select(p => MapPersonToSimplePerson(p))
                        .ToListAsync();
    }

    // The idea behind PersonTable is to abstract the action a user can set and modifications 
    // that has to be done on this query.  
    private class PersonTable : VirtualTableBase<PersonTableRow, VirtualTableRequest>
    {
        private readonly PersonService personService;

        public PersonTable(PersonService service, TableConfig config)
            : base(config)
        {
            this.personService = service;
        }

        /// <summary>
        /// Builds the column list for the requested culture; the fixed columns come first, followed
        /// by one column for each communication type.
        /// </summary>
        protected override List<ColumnDefinition> GetColumns(CultureInfo culture)
        {
            // Setting the culture on the shared resources makes the header lookups below return
            // text in that language.
            Properties.Resources.Culture = culture;

            List<ColumnDefinition> columns =
            [
                new()
                {
                    AccessorKey = "id",
                    Header = "Id"
                },
                new()
                {
                    AccessorKey = "firstName",
                    Header = Properties.Resources.FirstName
                },
                new()
                {
                    AccessorKey = "lastName",
                    Header = Properties.Resources.LastName
                },
                new()
                {
                    AccessorKey = "keyName",
                    Header = Properties.Resources.KeyName
                },
                new()
                {
                    AccessorKey = "keyWords",
                    Header = Properties.Resources.KeyWords
                },

                new()
                {
                    AccessorKey = "function",
                    Header = Properties.Resources.ContactArea
                },
                new()
                {
                    AccessorKey = "contactAreas",
                    Header = Properties.Resources.ContactArea,
                    EnableSorting = false
                },
                new()
                {
                    AccessorKey = "title",
                    Header = Properties.Resources.Title
                },
                new()
                {
                    AccessorKey = "salutation",
                    Header = Properties.Resources.Salutation
                },
                new()
                {
                    AccessorKey = "street",
                    Header = Properties.Resources.Street
                },
                new()
                {
                    AccessorKey = "postalCode",
                    Header = Properties.Resources.PostalCodeShort
                },
                new()
                {
                    AccessorKey = "city",
                    Header = Properties.Resources.City
                },
                new()
                {
                    AccessorKey = "country",
                    Header = Properties.Resources.Country
                }
            ];

            // Communication types are read in Sort order, and the column index i must match
            // position i in ComValues from MapPersonTableRows.
            List<CommunicationType> comTypes =
                personService.ctx.CommunicationTypes.OrderBy(v => v.Sort).ToList();
            for (int i = 0; i < comTypes.Count; i++)
            {
                // With two communication types, the added columns are "comValues.0" and
                // "comValues.1", and neither can be sorted or filtered.
                columns.Add(new ColumnDefinition
                {
                    AccessorKey = "comValues." + i,
                    Header = comTypes[i].Name,
                    EnableSorting = false,
                    EnableColumnFilter = false
                });
            }

            return columns;
        }

        /// <summary>
        /// Builds the unmaterialised row query for the table, limited to persons with a permission
        /// entry in one of the user's authorised groups.
        /// </summary>
        protected override IQueryable<PersonTableRow> GetQuery(
            VirtualTableRequest request)
        {
            // groups with permission, user can read Person data
            var groups = personService.GetAuthorizedGroups();

            var personContext = personService.ctx.Persons;
            var query = personContext
                        .Include(v => v.PersonDetailPerson)
                        .Include(v => v.Salutation)
                        .Include(v => v.PersonContactData)
                        .ThenInclude(v => v.CommunicationType)
                        .Include(v => v.PersonDetailPerson)
                        .Include(v => v.PersonInCategories)
                        .ThenInclude(v => v.PersonCategory)
                        .Include(v => v.PersonAddresses)
                        .ThenInclude(v => v.Country)
                        .Where(p => p.PersonPermissions.Any(n => groups.Any(z => z == n.OwnerGroupId)))
                        .AsSplitQuery();

            // The query is returned still composable, so the projection to rows is translated
            // together with the filter.
            return MapPersonTableRows(query);
        }

        /// <summary>
        /// Projects persons to table rows inside the query, so the mapping becomes part of the SQL
        /// statement.
        /// </summary>
        private IQueryable<PersonTableRow> MapPersonTableRows(IQueryable<Person> persons)
        {
            
            var comTypes = personService.ctx.CommunicationTypes;
            return persons.Select(person => new PersonTableRow
            {
                Id = person.PersonId,
                FirstName = person.PersonDetailPerson.CivilFirstName ?? person.FirstName,
                LastName = person.PersonDetailPerson.CivilName ?? person.LastName,
                KeyName = person.KeyName,
                KeyWords = person.KeyWords,
                Function = person.FunctionName,
                ContactAreas = person.PersonInCategories.Select(v => v.PersonCategory.Name),
                Title = person.AcademicTitle,
                Salutation = person.Salutation.Name,
                Street = person.PersonAddresses.FirstOrDefault().Street,
                PostalCode = person.PersonAddresses.FirstOrDefault().PostCode,
                City = person.PersonAddresses.FirstOrDefault().City,
                Country = person.PersonAddresses.FirstOrDefault().Country.Code,
                ComValues = comTypes.OrderBy(v => v.Sort).Select(v =>
                    v.PersonContactData.OrderBy(c => c.Sort)
                     .FirstOrDefault(c => c.PersonId == person.PersonId))
                     .Select(c => c.DataValue).AsEnumerable()
            });
        }
    }
} 
