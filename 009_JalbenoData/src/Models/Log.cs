/*
 * Holds one log entry: level, message, template, exception and properties as nullable strings plus
 * a TimeStamp, keyed on Id without Lm, Um, Lc or Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Log
{
    public int Id { get; set; }

    public string? Level { get; set; }

    public string? Message { get; set; }

    public string? MessageTemplate { get; set; }

    public string? Exception { get; set; }

    public string? Properties { get; set; }

    public DateTime TimeStamp { get; set; }
}
