// Stand-in for Aspose.Words.Loading.EditingLanguage (paid library, not served): Windows locale ids.
namespace Aspose.Words.Loading
{
    public enum EditingLanguage
    {
        Czech = 1029, German = 1031, EnglishUS = 1033, French = 1036, Italian = 1040, Dutch = 1043,
        EnglishUK = 2057, GermanSwitzerland = 2055, GermanAustria = 3079
    }
}
