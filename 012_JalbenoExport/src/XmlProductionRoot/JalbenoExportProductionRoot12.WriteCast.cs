using System.Collections.Generic;
using System.Globalization;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Export.XmlProductionRoot
{
    public partial class JalbenoExportProductionRoot12
    {
        /// <summary>
        /// Writes one Cast element of the open Role element: the person's place in the role (cast order or group
        /// position) and who plays it, and adds the person to the persons written in the person list.
        /// A missing person writes nothing.
        /// </summary>
        private static void WriteCast(System.Xml.XmlWriter writer, ts_DataPerson person, int index, HashSet<ts_DataPerson> persons)
        {
            if (person == null)
            {
                return;
            }

            writer.WriteStartElement("Cast");
            writer.WriteAttributeString("Ordernumber", index.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ArtistId", person.PersonId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", person.LastName);
            writer.WriteAttributeString("Firstname", person.FirstName);
            writer.WriteEndElement();
            persons?.Add(person);
        }
    }
}
