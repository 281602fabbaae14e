/*
 * Groups the addressee and sender persons with the letter's extra data; each property starts null.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.DataModel
{
    public class Letter
    {
        public ts_DataPerson AddresseeContact { get; set; }

        public ts_DataPerson SenderContact { get; set; }

        public ZusatzDatenBrief LetterInfos { get; set; }

        public Letter()
        {
        }
    }
}
