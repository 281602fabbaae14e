/*
 * Holds one contact entry of a person for editing. It either mirrors a stored contact data row or
 * is a placeholder for a communication type that has no row yet. Exists and Id tell the two apart.
 * The stored-row constructor sets Exists to true and copies the row id. The type constructor sets
 * Exists to false, Id to 0 and a null DataValue, so a later update can choose between changing an
 * existing row and inserting a new one.
 */
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.Persons.ContactData;

public class CommunicationValue
{
    public int CommunicationTypeId { get; set; }

    public int PersonId { get; set; }

    public int Sort { get; set; }

    public KomTyp CommunicationTypeEnum { get; set; }
    public string CommunicationTypeName { get; set; }

    public int Id { get; set; }

    /// <summary>
    /// True only when the value came from a stored row; the update logic uses this flag to choose
    /// between update/delete and insert.
    /// </summary>
    public bool Exists { get; set; }

    public string DataValue { get; set; }

    public string Note { get; set; } = "";

    public bool IsPrimary { get; set; }

    public CommunicationValue()
    {

    }

    public CommunicationValue(Data.Models.PersonContactData contactData, Person person)
    {
        this.CommunicationTypeId = contactData.CommunicationTypeId;
        this.PersonId = contactData.PersonId;
        this.Sort = contactData.Sort;
        this.CommunicationTypeEnum = contactData.CommunicationType.Medium;
        this.CommunicationTypeName = contactData.CommunicationType.Name;
        this.Id = contactData.PersonContactDataId;
        this.Exists = true;
        this.Note = contactData.Note;
        this.DataValue = contactData.DataValue;
        // When GetPrimaryEmail returns null, the ?. yields a null int?, which never equals the row
        // id, so IsPrimary is false.
        this.IsPrimary = person.GetPrimaryEmail()?.PersonContactDataId == contactData.PersonContactDataId;
    }

    public CommunicationValue(CommunicationType communicationType, int personId)
    {
        this.CommunicationTypeId = communicationType.CommunicationTypeId;
        this.PersonId = personId;
        this.Sort = communicationType.Sort;
        this.CommunicationTypeEnum = communicationType.Medium;
        this.CommunicationTypeName = communicationType.Name;
        this.Id = 0;
        this.Exists = false;
        this.Note = "";
        // A null value marks an empty placeholder; it is only inserted if the caller later fills
        // in a non-blank value.
        this.DataValue = null;
        this.IsPrimary = false;
    }
    }
