/*
 * Immutable response records for castable roles, colored formula results and per-day column sets,
 * where each day groups its activity or period columns under one background color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jalbeno.Framework;

namespace Jalbeno.ApiServer.Orchestra;

public record CastableRole(
	int Id,
	string Name,
	bool IsContractual,
	int ContractId,
	bool CreationProhibited);

public record FormulaResult(
	string Value,
	BackAndForeColor Color);

public record DayColumnSet(
	DateTime Day,
	Color BackgroundColor,
	List<ActivityOrPeriodColumn> Columns);

public record ActivityOrPeriodColumn(
	FontStyleAndColor FontStyleAndColor,
	string Caption,
	ActivityDto ActivityDto,
	Period Period,
	bool IsFirst);
