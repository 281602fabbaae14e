/*
 * Fixed identifiers for the BSO export: an organisation number, two department keys and an
 * administration number. They are internal to the assembly.
 */
using Aspose.Words;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Perso.Export.BSO
{
	internal static class Constants
    {
        internal const string OrganisationNumber = "39112";
        internal const string DepartmentKeyBso = "1581016";
        internal const string DepartmentKeyBfd = "0615401";
        internal const string AdministrationNumberBso = "T001";
    }
}
