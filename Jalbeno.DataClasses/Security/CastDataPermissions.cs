/*
 * Bit options of a cast-data permission, each on its own bit so they can be combined freely.
 * FullSecretCastData is the union of the five, 1+2+4+8+16 = 31.
 */
using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Options of a secret-cast-data permission.</summary>
    [Flags]
    public enum CastDataPermissions
    {
        None = 0,
        SeeSecretCasts = 1 << 0,
        ReadCostumeWorkData = 1 << 1,
        WriteCostumeWorkData = 1 << 2,
        ReadMakeUpData = 1 << 3,
        WriteMakeUpData = 1 << 4,
        FullSecretCastData = SeeSecretCasts | ReadCostumeWorkData | WriteCostumeWorkData | ReadMakeUpData | WriteMakeUpData,
    }
}
