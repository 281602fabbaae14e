/*
 * Flat view of one stored contact entry, with its communication type's medium and name copied in.
 */
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.Persons.ContactData;

public class ContactDataDto
{
    public KomTyp KomTyp { get; set; }
    public string Name { get; set; }
    public string Value { get; set; }
    public bool IsSecret { get; set; }
    public string Note { get; set; }
}
