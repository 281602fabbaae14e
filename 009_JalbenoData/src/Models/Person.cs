/*
 * Maps a person's stored columns and adds computed display names and helpers that each pick one
 * related row from the collections already held in memory. The name properties and CivilFullName
 * build their strings through StringExtensions. The Get methods filter and order
 * PersonAttachments, Contracts and PersonContactData, so they only see the rows those collections
 * already contain. The long tail of virtual collections are relationship navigations, and several
 * are pairs of the same type that stand for separate relationships.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Jalbeno.Data.Interfaces;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Data.Models;

public partial class Person: IHasGetAttachments<PersonAttachment> {

    /// <summary>
    /// The three NotMapped names are computed on each read and have no database column. FullName
    /// puts the first name first. FullName2 and LastNameWithCode put the last name first with a
    /// comma separator, and LastNameWithCode uses FirstNameCode instead of FirstName.
    /// </summary>
    [NotMapped] public string FullName => StringExtensions.AddWithSpace(FirstName, LastName);
    [NotMapped] public string FullName2 => StringExtensions.Add(LastName, FirstName, ", ");
    [NotMapped] public string LastNameWithCode => StringExtensions.Add(LastName, FirstNameCode, ", ");

    /// <summary>
    /// Returns the civil name from PersonDetailPerson, surname first, only when it differs from the
    /// ordinary name. Both strings come from the same Add call with the same order and separator,
    /// so the comparison is like for like. Civil parts equal to LastName and FirstName give null,
    /// and so does a missing PersonDetailPerson. The == check is an ordinal, case-sensitive
    /// comparison, so a difference in case alone yields a result.
    /// </summary>
    public string? CivilFullName {
        get {
            if (PersonDetailPerson != null) {
                string civilFullName = StringExtensions.Add(PersonDetailPerson.CivilName, PersonDetailPerson.CivilFirstName, ", ");
                if (civilFullName == FullName2) {
                    return null;
                } else {
                    return civilFullName;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Keeps only attachments whose Category is Personenfoto and whose PublicPermission is Public,
    /// then takes the one with the lowest Sort. A null Category never matches. MinBy returns null
    /// when nothing qualifies. On a tie it keeps the first tied entry, and because OrderBy is
    /// stable that is the earlier one in collection order. Example: qualifying entries with Sort 3,
    /// 1 and 1 give the first of the two with Sort 1.
    /// </summary>
    public PersonAttachment? GetPublicProfilePicture() {
        var attachments = PersonAttachments.OrderBy(n => n.Sort).Where(n => n.Category == DataClasses.Personal.SpecialUsages.Personenfoto && n.PublicPermission == DataClasses.Personal.PublicPermission.Public).MinBy(n => n.Sort);
        return attachments; 
    }

    /// <summary>
    /// Returns the first contract, in collection order, that is primary, not canceled and has a
    /// Period containing today's local date, or null if none does. If several such contracts cover
    /// today, the collection's order decides which is returned, not any date.
    /// </summary>
    public Contract? GetCurrentPrimaryContract() => Contracts.FirstOrDefault(x => x.IsPrimaryContract && !x.IsCanceled && x.Period.ContainsDate(DateOnly.FromDateTime(DateTime.Today)));
     
    /// <summary>
    /// Keeps entries whose CommunicationType medium is kMail and that have a DataValue. It orders
    /// them by the communication type's Sort, then by the entry's own Sort. The filter reads
    /// CommunicationType on every entry, not just the email ones, so it must be present on all
    /// rows. Example: a type with Sort 1 beats a type with Sort 2, even if the second type's entry
    /// has Sort 0.
    /// </summary>
    public PersonContactData? GetPrimaryEmail() => PersonContactData.Where(v => v.CommunicationType.Medium == KomTyp.kMail && v.DataValue != null).OrderBy(v => v.CommunicationType.Sort).ThenBy(v => v.Sort).FirstOrDefault();

    /// <summary>
    /// Returns the PersonAttachments collection itself, unfiltered and unsorted, for shared
    /// attachment handling.
    /// </summary>
    public IEnumerable<PersonAttachment> GetAttachments() => PersonAttachments;

    public int PersonId { get; set; }

    public string KeyName { get; set; } = null!;

    public string FirstName { get; set; } = null!;

    public string LastName { get; set; } = null!;

    public int SalutationId { get; set; }

    public bool IsInactive { get; set; }

    public string? FirstNameCode { get; set; }

    public string MatchCode { get; set; } = null!;

    public int OwnerGroupId { get; set; }

    public string? SalutationInOpening { get; set; }

    public int? PreferredAddress { get; set; }

    public string? AcademicTitle { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public string? FunctionName { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int ShowInModul { get; set; }

    public string? PersonnelNo { get; set; }

    public string CompanyName { get; set; } = null!;

    public bool PrintFunctionInAddress { get; set; }

    public bool IsOfficialOrDignitary { get; set; }

    public string? KeyWords { get; set; }

    public virtual ICollection<Audition> Auditions { get; set; } = new List<Audition>();

    /// <summary>
    /// BankAccountBankPeople and BankAccountPeople are two distinct navigations to BankAccount, as
    /// are the other same-typed pairs below. Each pair member belongs to its own relationship, so
    /// they must not be merged or swapped.
    /// </summary>
    public virtual ICollection<BankAccount> BankAccountBankPeople { get; set; } = new List<BankAccount>();

    public virtual ICollection<BankAccount> BankAccountPeople { get; set; } = new List<BankAccount>();

    public virtual ICollection<BasicCastHistory> BasicCastHistoryPersonNews { get; set; } = new List<BasicCastHistory>();

    public virtual ICollection<BasicCastHistory> BasicCastHistoryPersonOlds { get; set; } = new List<BasicCastHistory>();

    public virtual ICollection<BasicCast> BasicCasts { get; set; } = new List<BasicCast>();

    public virtual ICollection<BodyMeasurement> BodyMeasurements { get; set; } = new List<BodyMeasurement>();

    public virtual ICollection<CashCommand> CashCommandAgencies { get; set; } = new List<CashCommand>();

    public virtual ICollection<CashCommand> CashCommandPeople { get; set; } = new List<CashCommand>();

    public virtual ICollection<Cast> Casts { get; set; } = new List<Cast>();

    public virtual ICollection<CheckListItemTemplate> CheckListItemTemplates { get; set; } = new List<CheckListItemTemplate>();

    public virtual ICollection<CheckListItem> CheckListItems { get; set; } = new List<CheckListItem>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual ICollection<CostPlanPosition> CostPlanPositions { get; set; } = new List<CostPlanPosition>();

    public virtual ICollection<DepartmentCollective> DepartmentCollectives { get; set; } = new List<DepartmentCollective>();

    public virtual ICollection<Department> Departments { get; set; } = new List<Department>();

    public virtual ICollection<Invoice> Invoices { get; set; } = new List<Invoice>();

    public virtual ICollection<Location> Locations { get; set; } = new List<Location>();

    public virtual ICollection<MailingListEntry> MailingListEntries { get; set; } = new List<MailingListEntry>();

    public virtual ICollection<MeasureParticipation> MeasureParticipations { get; set; } = new List<MeasureParticipation>();

    public virtual ICollection<MeasureType> MeasureTypes { get; set; } = new List<MeasureType>();

    public virtual ICollection<OrderTraveler> OrderTravelers { get; set; } = new List<OrderTraveler>();

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();

    public virtual ICollection<PersonAdditionalData> PersonAdditionalData { get; set; } = new List<PersonAdditionalData>();

    public virtual ICollection<PersonAddress> PersonAddresses { get; set; } = new List<PersonAddress>();

    public virtual ICollection<PersonAttachment> PersonAttachments { get; set; } = new List<PersonAttachment>();

    public virtual ICollection<PersonContactData> PersonContactData { get; set; } = new List<PersonContactData>();

    /// <summary>
    /// This single optional reference is the one CivilFullName reads. PersonDetail also appears
    /// below in two collections, which are separate relationships from this one.
    /// </summary>
    public virtual PersonDetail? PersonDetailPerson { get; set; }

    public virtual ICollection<PersonDetail> PersonDetailHealthInsurances { get; set; } = new List<PersonDetail>();

    public virtual ICollection<PersonDetail> PersonDetailTaxOffices { get; set; } = new List<PersonDetail>();

    public virtual PersonEmployee? PersonEmployee { get; set; }

    public virtual ICollection<PersonFieldData> PersonFieldData { get; set; } = new List<PersonFieldData>();

    public virtual PersonFeeNote? PersonFeeNote { get; set; }

    public virtual ICollection<PersonInCategory> PersonInCategories { get; set; } = new List<PersonInCategory>();

    public virtual ICollection<PersonMemo> PersonMemos { get; set; } = new List<PersonMemo>();

    public virtual ICollection<PersonPermission> PersonPermissions { get; set; } = new List<PersonPermission>();

    public virtual ICollection<PersonRelation> PersonRelationChildPeople { get; set; } = new List<PersonRelation>();

    public virtual ICollection<PersonRelation> PersonRelationPeople { get; set; } = new List<PersonRelation>();

    public virtual ICollection<PersonRequiredMeasureType> PersonRequiredMeasureTypes { get; set; } = new List<PersonRequiredMeasureType>();

    public virtual ICollection<PersonStatus> PersonStatuses { get; set; } = new List<PersonStatus>();

    public virtual ICollection<ProductionPartner> ProductionPartners { get; set; } = new List<ProductionPartner>();

    public virtual ICollection<ProductionTaskTemplate> ProductionTaskTemplates { get; set; } = new List<ProductionTaskTemplate>();

    public virtual ICollection<ProjectTaskMember> ProjectTaskMembers { get; set; } = new List<ProjectTaskMember>();

    public virtual ICollection<QualificationPerson> QualificationPeople { get; set; } = new List<QualificationPerson>();

    public virtual ICollection<ResourceCreationPartList> ResourceCreationPartLists { get; set; } = new List<ResourceCreationPartList>();

    public virtual ICollection<ResourceObjectBorrowSet> ResourceObjectBorrowSets { get; set; } = new List<ResourceObjectBorrowSet>();

    public virtual ICollection<ResourceObjectBorrow> ResourceObjectBorrows { get; set; } = new List<ResourceObjectBorrow>();

    public virtual ICollection<ResourceObjectInsurance> ResourceObjectInsurances { get; set; } = new List<ResourceObjectInsurance>();

    public virtual ICollection<ResourceObjectMonetaryValue> ResourceObjectMonetaryValues { get; set; } = new List<ResourceObjectMonetaryValue>();

    public virtual ICollection<ResourceObjectPerson> ResourceObjectPeople { get; set; } = new List<ResourceObjectPerson>();

    public virtual ICollection<ResourceObject> ResourceObjects { get; set; } = new List<ResourceObject>();

    public virtual ICollection<RoleJobStep> RoleJobSteps { get; set; } = new List<RoleJobStep>();

    public virtual ICollection<RoleType> RoleTypeCollectivePeople { get; set; } = new List<RoleType>();

    public virtual ICollection<RoleType> RoleTypeTemplateCastPeople { get; set; } = new List<RoleType>();

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;

    public virtual Salutation Salutation { get; set; } = null!;

    public virtual ICollection<Subscription> Subscriptions { get; set; } = new List<Subscription>();

    public virtual ICollection<ToursContract> ToursContracts { get; set; } = new List<ToursContract>();

    public virtual ICollection<TravelStep> TravelSteps { get; set; } = new List<TravelStep>();

    public virtual ICollection<Travel> Travels { get; set; } = new List<Travel>();

    public virtual ICollection<User> Users { get; set; } = new List<User>();

    public virtual ICollection<WorkCreator> WorkCreators { get; set; } = new List<WorkCreator>();

    public virtual ICollection<WorkVersionRolesRepertoire> WorkVersionRolesRepertoirePeople { get; set; } = new List<WorkVersionRolesRepertoire>();

    public virtual ICollection<WorkVersionRolesRepertoire> WorkVersionRolesRepertoireTheaters { get; set; } = new List<WorkVersionRolesRepertoire>();

    public virtual ICollection<WorkVersion> WorkVersions { get; set; } = new List<WorkVersion>();
}
