namespace Absents;

/// <summary>The kinds of event streams the absence store holds; stored as the Type byte of Absence_Streams and Absence_Events.</summary>
public enum Discriminator : byte
{
    AbsenceRequest = 1
}
