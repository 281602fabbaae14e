namespace Jalbeno.Core.DataModel
{
    /// <summary>
    /// Class to add additional informations for a letter.
    /// </summary>
    public class ZusatzDatenBrief
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZusatzDatenBrief"/> class.
        /// </summary>
        /// <param name="adressKopf">The adress kopf.</param>
        /// <param name="salutationInOpening">The salutation in opening.</param>
        public ZusatzDatenBrief(string adressKopf, string salutationInOpening)
        {
            // Subject is left null here and must be set separately when a letter needs it.
            this.AdressKopf = adressKopf;
            this.SalutationInOpening = salutationInOpening;
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>
        /// The subject of the letter.
        /// </value>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the adress kopf.
        /// </summary>
        /// <value>
        /// The address kopf of the letter.
        /// </value>
        public string AdressKopf { get; set; }

        /// <summary>
        /// Gets or sets the salutation in opening.
        /// </summary>
        /// <value>
        /// The salutation in opening.
        /// </value>
        public string SalutationInOpening { get; set; }
    }
}
