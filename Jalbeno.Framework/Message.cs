namespace Jalbeno.Framework
{
    /// <summary>
    /// A message of a check. A message that cannot be proceeded past blocks the action it belongs to.
    /// </summary>
    public readonly struct Message
    {
        public Message(MessageType type, bool canProceed, string description)
        {
            Type = type;
            CanProceed = canProceed;
            Description = description;
        }

        public MessageType Type { get; }
        public bool CanProceed { get; }
        public string Description { get; }

        public override string ToString() => Description;
    }
}
