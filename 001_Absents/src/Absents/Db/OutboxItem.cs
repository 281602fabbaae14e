using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.FSharp.Core;

namespace Absents.Db;

/// <summary>A side effect (an e-mail) waiting in the Outbox table, with the result of its last processing attempt and when it happened.</summary>
public class OutboxItem
{
    public int OutboxId { get; set; }
    public SideEffect Data { get; set; }
    public FSharpOption<Tuple<FSharpResult<string, string>, DateTimeOffset>> Result { get; set; }

    [NotMapped]
    public FSharpOption<Tuple<FSharpResult<string, string>, DateTimeOffset>> LastProcessingResult => Result;
}
