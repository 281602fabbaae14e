using System;

namespace Absents;

/// <summary>An activity of a production as the absence pages list it.</summary>
public sealed record ActivityDto(int Id, DateOnly Date, int ProductionId);
