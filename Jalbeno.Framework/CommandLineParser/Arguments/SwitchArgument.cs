namespace Jalbeno.Framework.CommandLineParser.Arguments
{
    /// <summary>
    /// An argument without value: given, its Value is the opposite of the default.
    /// </summary>
    public class SwitchArgument : Argument
    {
        public SwitchArgument(char shortName, string longName, bool defaultValue)
            : this(shortName, longName, null, defaultValue)
        {
        }

        public SwitchArgument(char shortName, string longName, string description, bool defaultValue)
            : base(shortName, longName, description)
        {
            DefaultValue = defaultValue;
            // Value equals the default until the switch is parsed.
            Value = defaultValue;
        }

        public bool DefaultValue { get; }
        public bool Value { get; private set; }

        internal override bool TakesValue => false;

        /// <summary>
        /// The value text is ignored. Giving the switch twice still yields the opposite of the
        /// default; it never toggles back.
        /// </summary>
        internal override void Parse(string value)
        {
            Value = !DefaultValue;
            Parsed = true;
        }

        internal override void Reset()
        {
            base.Reset();
            Value = DefaultValue;
        }
    }
}
