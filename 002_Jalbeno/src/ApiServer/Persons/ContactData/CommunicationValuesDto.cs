/*
 * Wraps the sorted list of communication values returned for one person.
 */
namespace Jalbeno.ApiServer.Persons.ContactData;

using System.Collections.Generic;
using Jalbeno.Data.Models;

public class CommunicationValuesDto
{
    public List<CommunicationValue> CommunicationValues { get; set; }
}
