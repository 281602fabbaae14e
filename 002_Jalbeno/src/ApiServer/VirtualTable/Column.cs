/*
 * Enumerates the filter variants, named in lowercase, and a single render type, TimeOnly.
 */
using System.ComponentModel.DataAnnotations;

namespace Jalbeno.ApiServer.VirtualTable;

public enum FilterVariant
{
    select,
    text,
    date,
    autocomplete,
    checkbox
}

public enum RenderType
{
    TimeOnly
}
