/*
 * Flags that choose which related person data a load reads ahead. There are ten parts, one bit
 * each, and each has alias names of the same value. Combinations are built from these bits, and
 * the zero-valued names ask for no extra data.
 */
using System;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>Which related data of persons a load reads ahead; the persons' own row is always read. The several names of a part are the callers'.</summary>
    [Flags]
    public enum PersonPreload
    {
        /// <summary>
        /// Minimum, BasicData, New, Person and noPersonAddress all equal 0, so they read only the
        /// persons' own row. HasFlag with any of them is true for every value.
        /// </summary>
        None = 0,
        Minimum = None,
        BasicData = None,
        New = None,
        Person = None,
        noPersonAddress = None,
        Address = 1 << 0, Addresses = Address, AdrTypes = Address, AnreigeOrtData = Address,
        Communication = 1 << 1, Communications = Communication, emails = Communication, phones = Communication, EMailData = Communication, favorites = Communication,
        Contact = 1 << 2, Contacts = Contact, Ansprechpartner = Contact,
        Contract = 1 << 3, Contracts = Contract, ContractRoles = Contract, Workarea = Contract,
        Field = 1 << 4, Fields = Field, Felder = Field, PersonFields = Field, PersonFieldData = Field, Rechnungsfelder = Field, Custom1 = Field,
        Anrede = 1 << 5, PersonTypInfo = Anrede,
        Group = 1 << 6, Functions = Group, Responsibilities = Group,
        Portrait = 1 << 7,
        /// <summary>
        /// Bits 0 to 6, value 127: every part except Portrait (128), FamilyData (256) and
        /// HobbysAndSkills (512).
        /// </summary>
        DefaultNoPicture = Address | Communication | Contact | Contract | Field | Anrede | Group,
        FamilyData = 1 << 8, Birthday = FamilyData,
        HobbysAndSkills = 1 << 9, KeyWords = HobbysAndSkills, Resultate = HobbysAndSkills, Zeitungen = HobbysAndSkills, CastStageTypes = HobbysAndSkills,
        /// <summary>
        /// All ten bits, value 1023; All and AllToIncludefilter are the same value.
        /// </summary>
        Everything = DefaultNoPicture | Portrait | FamilyData | HobbysAndSkills,
        All = Everything,
        AllToIncludefilter = Everything,
    }
}
