using System.Collections.Generic;
using System.Globalization;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Export
{
    public abstract partial class ActivityExportBase
    {
        /// <summary>
        /// Writes one Cast element of the open Role element of the XML production root exports: the person's place in
        /// the role (cast order or group position) and who plays it. A missing person writes nothing.
        /// </summary>
        protected static void WriteCast(System.Xml.XmlWriter writer, ts_DataPerson person, int index)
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
        }

        /// <summary>As above, and adds the person to the persons written in the person list.</summary>
        protected static void WriteCast(System.Xml.XmlWriter writer, ts_DataPerson person, int index, HashSet<ts_DataPerson> persons)
        {
            WriteCast(writer, person, index);
            if (person != null)
            {
                persons?.Add(person);
            }
        }
    }
}
