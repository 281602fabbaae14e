/*
 * Declares GetConfiguration as an F#-module-mapped static class with no members.
 */
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class GetConfiguration
    {
    }
}
