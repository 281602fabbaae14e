/*
 * Searches active persons with optional criteria and returns them as external Person objects.
 * SearchContacts narrows one EF Core query filter by filter, looks up trait and field codes as ids
 * in separate database queries, then adds the related data the request asks for. A contract period
 * is worked out once and used twice: to filter contracts in SQL, and during projection to choose
 * each contract's department through ConvertContract, GetDepartment and ContractDepartmentFilter.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Jalbeno.Data;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Api.External
{
    public class ExternalPersonApiService
    {
        private readonly JalbenoContext _ctx;

        public ExternalPersonApiService(JalbenoContext ctx)
        {
            _ctx = ctx;
        }

        public async Task<List<Person>> SearchContacts(PersonsSearchRequest request)
        {
            // Every search starts from persons not marked inactive; each later filter is combined
            // with AND.
            var baseQuery = _ctx.Persons.Where(n => !n.IsInactive);

            if (request.PersonId != null)
            {
                baseQuery = baseQuery.Where(n => n.PersonId == request.PersonId);
            }

            // An explicit start or end in the request defines the period; otherwise it is built
            // from today's date. It is used for filtering and again for department selection.
            DateOnlyPeriod contractPeriod;
            if (request.ContractStart != null || request.ContractEnd != null)
            {
                contractPeriod = new DateOnlyPeriod(request.ContractStart, request.ContractEnd);
            }
            else
            {
                contractPeriod = new DateOnlyPeriod(DateOnly.FromDateTime(DateTime.Today), 1);
            }

            if (request.DepartmentIds != null)
            {
                // A person matches if any contract that is not canceled overlaps the period and
                // has a department in the list. A null start or end date counts as open. For a
                // March 1–31 period, a contract from Feb 15 to Mar 5 overlaps, while one ending
                // Feb 28 does not.
                baseQuery = baseQuery.Where(
                        p => p.Contracts.Any(n => !n.IsCanceled && (n.StartDate <= contractPeriod.End || n.StartDate == null) && (n.EndDate >= contractPeriod.Start || n.EndDate == null) &&
                        n.ContractDepartments.Any(cd => request.DepartmentIds.Contains(cd.WorkArea.DepartmentId))));
            }


            if (!string.IsNullOrEmpty(request.PersonalNumber))
            {
                baseQuery = baseQuery.Where(n => n.PersonnelNo == request.PersonalNumber);
            }

            // Any one of the listed categories is enough for a match.
            if (request.ContactCategoryIds != null)
            {
                baseQuery = baseQuery.Where(
                        n => n.PersonInCategories.Any(nn => request.ContactCategoryIds.Contains(nn.PersonCategoryId)));
            }

            if (!string.IsNullOrEmpty(request.FirstName))
            {
                // Prefix match on either the display first name or the civil first name.
                baseQuery = baseQuery.Where(
                        n => n.FirstName.StartsWith(request.FirstName)
                        || n.PersonDetailPerson.CivilFirstName.StartsWith(request.FirstName));
            }
            if (!string.IsNullOrEmpty(request.LastName))
            {
                baseQuery = baseQuery.Where(
                    n => n.LastName.StartsWith(request.LastName)
                    || n.PersonDetailPerson.CivilName.StartsWith(request.LastName));
            }

            if (request.TraitTypeCodes != null)
            {
                // Codes with no matching type are dropped. If none match, the id list is empty and
                // AddTraitFilter adds no restriction.
                var result = await _ctx.PersonAdditionalDataTypes
                        .Where(n => request.TraitTypeCodes.Any(nn => nn == n.Code))
                        .Select(n => n.PersonAdditionalDataTypeId)
                        .ToListAsync();

                baseQuery = AddTraitFilter(result, baseQuery);
            }

            if (request.TraitTypeIds != null)
            {
                // Ids are used as given, with no lookup.
                baseQuery = AddTraitFilter(request.TraitTypeIds, baseQuery);
            }

            if (request.PersonFieldCodes != null)
            {
                var result = await _ctx.PersonFields
                    .Where(n => request.PersonFieldCodes.Any(nn => nn == n.Code))
                    .Select(n => n.PersonFieldId)
                    .ToListAsync();

                baseQuery = AddFieldFilter(result, baseQuery);
            }

            // These references are always loaded because ConvertPerson reads Salutation.Name,
            // OwnerGroup.Name and the category names.
            baseQuery = baseQuery.Include(n => n.PersonDetailPerson);
            baseQuery = baseQuery.Include(n => n.OwnerGroup);
            baseQuery = baseQuery.Include(n => n.Salutation);
            baseQuery = baseQuery.Include(n => n.PersonInCategories).ThenInclude(n => n.PersonCategory);

            // Counts the optional collection includes, to decide on split queries. The
            // person-field include is not counted.
            int counter = 0;
            if (request.IncludeTraitData)
            {
                baseQuery = baseQuery.Include(n => n.PersonAdditionalData).ThenInclude(n => n.PersonAdditionalDataType);
                counter++;
            }
            if (request.IncludeQualificationsData)
            {
                baseQuery = baseQuery.Include(n => n.QualificationPeople).ThenInclude(n => n.Qualification);
                counter++;
            }
            if (request.IncludePersonFields != null)
            {
                var ids = await _ctx.PersonFields
                    .Where(n => request.IncludePersonFields.Any(nn => nn == n.Code))
                    .Select(n => n.PersonFieldId)
                    .ToListAsync();

                if (ids.Count > 0)
                {
                    // A filtered include loads only the requested fields' values. If none of the
                    // codes resolve, no field data is included.
                    baseQuery = baseQuery.Include(n => n.PersonFieldData.Where(f => ids.Contains(f.PersonFieldId))).ThenInclude(n => n.PersonField);
                }
            }

            if (request.IncludeContractData)
            {
                // Uses the same overlap test as the department filter, but without the department
                // condition. Contracts of a matched person in other departments are loaded too,
                // and end up with a null department.
                baseQuery = baseQuery.Include(n => n.Contracts.Where(n => !n.IsCanceled && (n.StartDate <= contractPeriod.End || n.StartDate == null) && (n.EndDate >= contractPeriod.Start || n.EndDate == null)))
                    .ThenInclude(n => n.ContractDepartments).ThenInclude(n => n.WorkArea).ThenInclude(n => n.Department);
                counter++;
            }

            if (request.IncludeContactData)
            {
                baseQuery = baseQuery.Include(n => n.PersonContactData).ThenInclude(n => n.CommunicationType);
                counter++;
            }

            if (request.IncludeProfilePictureData)
            {
                // Only profile-picture attachments are loaded, which is why ConvertPerson can take
                // the first one.
                baseQuery = baseQuery.Include(n => n.PersonAttachments.Where(n => n.Category == SpecialUsages.ProfilePicture)).ThenInclude(n => n.Attachment);
                counter++;
            }

            // With more than two collections joined, one SQL statement would repeat each person
            // row once per combination. Split queries load each collection separately instead.
            if (counter > 2)
            {
                baseQuery = baseQuery.AsSplitQuery();
            }

            // The query is turned into objects through ConvertPerson. The period always has a
            // value here, so contract departments are always checked against it.
            return await baseQuery.Select(y => ConvertPerson(y, contractPeriod, request.DepartmentIds)).ToListAsync();
        }

        /// <summary>
        /// Each id adds its own Where, so a person must have data of every listed type. Ids [3, 7]
        /// require both type 3 and type 7 data.
        /// </summary>
        private static IQueryable<Data.Models.Person> AddTraitFilter(IEnumerable<int> ids, IQueryable<Data.Models.Person> persons)
        {
            foreach (var filter in ids)
            {
                persons = persons.Where(n => n.PersonAdditionalData.Any(n => n.PersonAdditionalDataTypeId == filter));
            }

            return persons;
        }

        /// <summary>
        /// Same AND logic as AddTraitFilter, applied to person field values.
        /// </summary>
        private static IQueryable<Data.Models.Person> AddFieldFilter(IEnumerable<int> ids, IQueryable<Data.Models.Person> persons)
        {
            foreach (var filter in ids)
            {
                persons = persons.Where(n => n.PersonFieldData.Any(n => n.PersonFieldId == filter));
            }

            return persons;
        }

        /// <summary>
        /// Copies the loaded entity into the external Person. Contact data is sorted by
        /// communication type order, then by each entry's own sort value.
        /// </summary>
        private static Person ConvertPerson(Data.Models.Person y, DateOnlyPeriod? contractPeriod, int[] departmentContentId)
        {
            var result = new Person
            {
                AcademicTitle = y.AcademicTitle,
                FirstName = y.FirstName,
                LastName = y.LastName,
                SearchName = y.KeyName,
                Gender = y.Salutation.Name,
                CivilFirstName = y.PersonDetailPerson?.CivilFirstName,
                CivilLastName = y.PersonDetailPerson?.CivilName,
                PersonId = y.PersonId,
                PersonnelNumber = y.PersonnelNo,
                Owner = new OwnerGroup(y.OwnerGroupId, y.OwnerGroup.Name),
                ContactCategories = y.PersonInCategories.Select(n => new ContactCategory(n.PersonCategoryId, n.PersonCategory.Name)).ToArray(),
                Contracts = y.Contracts.Select(n => ConvertContract(n, contractPeriod, departmentContentId)).ToArray(),
                PersonFields = y.PersonFieldData.Select(n => new PersonFields(n.PersonField.Code, n.TextValue)).ToArray(),
                Traits = y.PersonAdditionalData.Select(n => new PersonTrait(n.PersonAdditionalDataType.Code, n.Zdtext)).ToArray(),
                Qualifications = y.QualificationPeople.Select(n => new Qualification(n.QualificationId, n.Qualification.Name)).ToArray(),
                ContactData = y.PersonContactData.OrderBy(n => n.CommunicationType.Sort).ThenBy(n => n.Sort).Select(n => new PersonContactData(n.CommunicationTypeId, n.CommunicationType.Name, n.DataValue)).ToArray(),
            };

            // The include limits attachments to profile pictures, so the first one is taken as the
            // picture.
            var profilePicture = y.PersonAttachments.FirstOrDefault();
            if (profilePicture != null)
            {
                result.ProfilePicture = new FileAttachment(profilePicture.PersonAttachmentsId, profilePicture.Attachment.OriginalFileName, profilePicture.Attachment.Lm);
            }

            return result;
        }

        private static PersonContract ConvertContract(Data.Models.Contract n, DateOnlyPeriod? period, int[] departmentContractIds)
        {
            // The department is derived from the contract's department assignments, not stored on
            // the contract.
            return new PersonContract(n.ContractId, n.StartDate, n.EndDate, GetDepartment(n, period, departmentContractIds));
        }

        private static Department GetDepartment(Data.Models.Contract contract, DateOnlyPeriod? period, int[] departmentContractIds)
        {
            // Takes the first assignment that passes the period and department checks, in
            // collection order. It returns null when none pass.
            var cd = contract.ContractDepartments.FirstOrDefault(n => ContractDepartmentFilter(n, period, departmentContractIds));

            if (cd != null)
            {
                return new Department(cd.WorkArea.DepartmentId, cd.WorkArea.Department.Name);
            }
            return null;
        }

        private static bool ContractDepartmentFilter(Data.Models.ContractDepartment n, DateOnlyPeriod? contractPeriod, int[] departmentContractIds)
        {
            if (contractPeriod.HasValue)
            {
                // Uses the same open-ended overlap rule as the contract query. The empty branch
                // lets overlapping assignments go on to the department check.
                if (((n.StartDate <= contractPeriod.Value.End) || (n.StartDate == null)) && ((n.EndDate >= contractPeriod.Value.Start) || (n.EndDate == null)))
                {
                }
                else
                {
                    return false;
                }
            }

            if (departmentContractIds != null)
            {
                // With ids [4, 9], an assignment in department 5 is rejected even if its dates
                // overlap.
                if (!departmentContractIds.Contains(n.WorkArea.DepartmentId))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
