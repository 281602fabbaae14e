using System;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A document template (Vorlage) that cannot be used, e.g. its file is missing.</summary>
    public class tsDataVorlagenException : Exception
    {
        public tsDataVorlagenException(string message) : base(message)
        {
        }
    }
}
