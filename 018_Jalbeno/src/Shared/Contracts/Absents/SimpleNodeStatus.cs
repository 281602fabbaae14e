/*
 * Five node states numbered 1 to 5, with display text supplied through LocalizedEnumConverter.
 */
using System.ComponentModel;
using Jalbeno.Shared.Contracts.Tools;

namespace Jalbeno.Shared.Contracts.Absents;

[TypeConverter(typeof(LocalizedEnumConverter))]
public enum SimpleNodeStatus
{
    Pending = 1,
    Active = 2,
    Approved = 3,
    Rejected = 4,
    Canceled = 5
}
