/*
 * Stores the function that gives a T's RoleCastOrNN values, and the field's name and description,
 * for the rest of this partial class.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;

namespace Jalbeno.Dispo.Cast;

public partial class RoleCastOrNNListConverterField<T>
{
  public RoleCastOrNNListConverterField(Func<T, IEnumerable<RoleCastOrNN>> dataFunc, string name, string description)
  {
    m_dataFunc = dataFunc;
    m_name = name;
    m_description = description;
  }
}
