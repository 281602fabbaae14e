/*
 * Declares record types bundling a time period, activity types, department and plain contract
 * data, and the formatted text, colors, font style and flags of a display cell.
 */
namespace Jalbeno.ApiServer.Orchestra;

using System;
using System.Collections.Generic;
using System.Text.Json;
using Jalbeno.Framework;
using Jalbeno.WCF.MasterDataService.Implementations;
using Jalbeno.ApiServer.Persons;


/// <summary>
/// The explicit init properties replace the compiler-generated ones and take their starting values
/// from the constructor parameters, so positional construction, deconstruction, equality and
/// with-expressions all use these two properties.
/// </summary>
public record Period(DateTime Start,DateTime End)
  {
  public DateTime
    Start {get;init;} = Start;
  public DateTime
    End {get;init;} = End;
  }
public record ActivityTypeDto(
  int ActivityTypeId,
  string Name,
  string ShortName,
  BackAndForeColor Color,
  bool IsPublic,
  bool IsPerformance);

public record DepartmentContractDto(
  int ContractDepartmentId,
  Period Period,
  int ContractId,
  SimpleWorkArea WorkArea,
  SimplePersonWithFirstAndLastName Person,
  string OrderKey,
  SimpleContractType ContractType);
public record ContractDataDto(
  Period Period,
  int ContractId,
  SimplePersonWithFirstAndLastName Person,
  SimpleContractType ContractType);

public record CellData(
List<FormattedText> TextFragments,
System.Drawing.Color BackgroundColor,
System.Drawing.Color ForegroundColor,
System.Drawing.FontStyle FontStyle,
bool HasAbsenceInfo,
bool HasNoContract);
