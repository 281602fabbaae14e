/*
 * Join entity pairing one audition type with one audition field type through two required foreign
 * keys, with Sort giving the field's position within that type.
 */
using System;


namespace Jalbeno.Data.Models;

public class AuditionTypesAuditionFieldType
{
    public int AuditionTypeAuditionFieldTypeId { get; set; }

    public int AuditionFieldTypeId { get; set; }

    public int AuditionTypeId { get; set; }

    public int Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual AuditionFieldType AuditionFieldType { get; set; }

    public virtual AuditionType AuditionType { get; set; }
}
