using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Outbox
{
    public int OutboxId { get; set; }

    /// <summary>The side effect (an e-mail) as JSON, and the result of its last processing attempt.</summary>
    public string? Data { get; set; }

    public string? Result { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }
}
