/*
 * Declares immutable positional records with value-based equality that carry contact, file,
 * contract, trait, field, department, qualification and contact-data values; only PersonContract
 * nests another of these records, a Department.
 */
using System;

namespace Jalbeno.Api.External
{
    // Define the domain types
    public record ContactCategory(
        int ContactCategoryId,
        string Name);

    public record FileAttachment(
        int FileId,
        string FileName,
        DateTime LastModified);

    /// <summary>
    /// Start and End are nullable DateOnly values, so a contract may have no start or end date.
    /// </summary>
    public record PersonContract(
        int ContractId,
        DateOnly? Start,
        DateOnly? End,
        Department Department);

    public record PersonTrait(
        string Code,
        string Value);

    public record PersonFields(
        string Code,
        string Value);

    public record Department(
        int DepartmentId,
        string Name);

    public record Qualification(
        int QualificationId,
        string Name);

    public record PersonContactData(
        int CommunicationTypeId,
        string Name,
        string Value);
}
