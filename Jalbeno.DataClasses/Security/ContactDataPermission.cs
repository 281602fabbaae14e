/*
 * Bit options of a contact-data permission, tested with the IsFlaggedWith overloads. The single
 * options use bits 0 to 24, and the last three members add no new bits: one is an alias and two
 * are combinations.
 */
using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Options of a contact/person-data permission (the permission's OptionsFlag).</summary>
    [Flags]
    public enum ContactDataPermission
    {
        None = 0,
        SeeContactDataNotSecret = 1 << 0,
        SeeContactDataSecret = 1 << 1,
        SeeAddressNotSecret = 1 << 2,
        SeeAddressSecret = 1 << 3,
        SeePersonInformationNotSecret = 1 << 4,
        SeePersonInformationSecret = 1 << 5,
        EditAddress = 1 << 6,
        EditEmail = 1 << 7,
        EditFax = 1 << 8,
        EditMaritalStatus = 1 << 9,
        EditMobile = 1 << 10,
        EditPhone = 1 << 11,
        EditInformation = 1 << 12,
        Lesen = 1 << 13,
        Schreiben = 1 << 14,
        Secret = 1 << 15,
        SecretContactData = 1 << 16,
        Address = 1 << 17,
        SecretAddress = 1 << 18,
        BasicContactData = 1 << 19,
        SecretBasicContactData = 1 << 20,
        ListReadBusinessData = 1 << 21,
        ListReadOnlyBusinessData = 1 << 22,
        PlaceAdd = 1 << 23,
        PlaceEdit = 1 << 24,
        /// <summary>
        /// Same value as Lesen (8192), so both names test the same bit.
        /// </summary>
        Read = Lesen,
        /// <summary>
        /// Bits 0 to 5, value 63. The single-flag IsFlaggedWith returns true for it only when all
        /// six see-options are set.
        /// </summary>
        ReadAll = SeeContactDataNotSecret | SeeContactDataSecret | SeeAddressNotSecret | SeeAddressSecret | SeePersonInformationNotSecret | SeePersonInformationSecret,
        /// <summary>
        /// Bits 6 to 12, value 64+128+…+4096 = 8128.
        /// </summary>
        ModifyAll = EditAddress | EditEmail | EditFax | EditMaritalStatus | EditMobile | EditPhone | EditInformation,
    }
}
