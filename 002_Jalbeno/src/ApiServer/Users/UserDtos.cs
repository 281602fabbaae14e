/*
 * Data shapes for the user endpoints: a request record, flattened contract and license views, user
 * views and a paged user query. ContractDto.MapContract is the only logic here. It turns a
 * Contract entity and its navigations into plain names, dates and percentages; the other types
 * only carry values.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Jalbeno.ApiServer.Persons;
using Jalbeno.Api.Pagination;
using Jalbeno.Data;
using Jalbeno.Data.Filtering;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;



namespace Jalbeno.ApiServer.Users
{
    using Contract = Jalbeno.Data.Models.Contract;
    public record GetInitialValuesRequest(int PersonId);
    
    public class ContractDto
    {
        public int ContractId { get; set; }
        public string ContractType { get; set; }
        
        public List<string> WorkAreas { get; set; }
        
        public DateOnly? StartDate { get; set; }
        public DateOnly? EndDate { get; set; }

        public List<float> WorkPercentages { get; set; }

        /// <summary>
        /// Follows navigations to build the result: ContractType.Name, each department's
        /// WorkArea.Name and each part-time period's WorkPercent, kept in source order. These
        /// navigations must be populated first. A null ContractType or WorkArea throws
        /// NullReferenceException, while an empty collection just gives an empty list.
        /// </summary>
        public static ContractDto MapContract(Contract contract)
        {
            return new ContractDto
            {
                ContractId = contract.ContractId,
                ContractType = contract.ContractType.Name,
                WorkAreas = contract.ContractDepartments.Select(v => v.WorkArea.Name).ToList(),
                StartDate = contract.StartDate,
                EndDate = contract.EndDate,
                WorkPercentages = contract.ContractPartTimePeriods.Select(v => v.WorkPercent).ToList()
            };
        }

        
    }

    public class SimpleLicense
    {
        public JalbenoLicenseType LicenseType { get; set; }
        public JalbenoProduct Product { get; set; }
    }


    public class UserDto
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Nullable, so a user can exist without a linked person.
        /// </summary>
        public int? PersonId { get; set; }


        public SimplePerson? Person { get; set; }

        public UserType UserType { get; set; }

        public DateOnly? InactiveDate { get; set; }

		/// <summary>
		/// A null value passes both checks. Any other value must have the form of an email address
		/// and be at most 200 characters.
		/// </summary>
		[EmailAddress]
		[StringLength(200)]
        public string? Email { get; set; }

        public bool IsInactive { get; set; }

        public bool IsIntegratedSecurity { get; set; }

        public MfaTypeDto MfaType { get; set; }
    }


    public record MfaTypeDto(MfaType? MfaType, bool IsInherited);


    public class SimpleUser
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        public SimplePerson? Person { get; set; }
    }


    /// <summary>
    /// Adds user-type, inactive and free-text filters to the paging fields from
    /// PaginatedListRequest. SearchString may be null.
    /// </summary>
    public class PaginatedUserDataRequest : PaginatedListRequest
    {
        public UserTypeFilter UserTypeFilter { get; set; }
        public bool FilterInactive { get; set; }
        public string? SearchString { get; set; }
}
}
