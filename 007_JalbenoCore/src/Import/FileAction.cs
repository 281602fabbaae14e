/*
 * What happens to an import file afterwards: nothing, deletion, or moving it.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Import
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum FileAction
    {
        Nothing = 0, // For backwards compatibility
        DeleteFile,
        MoveFile
    }
}
