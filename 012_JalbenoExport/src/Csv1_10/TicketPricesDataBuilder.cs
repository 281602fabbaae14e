using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    /// <summary>
    /// DataBuilder für die Spielpreise ("TicketPrice")
    /// </summary>
    public class TicketPricesDataBuilder : CsvDataBuilder<ts_DataTicketPrice>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Die Metadaten (Dateiname) für die Datei mit den Spielpreisen
        /// </summary>
        /// <remarks>
        /// Dieser Wert muss immer mit dir Rückgabe von <see cref="GetMetaData"/> übereinstimmen!
        /// </remarks>
        public const string FileName = "ticketprices.csv";

        /// <summary>
        /// Name der Spalte des Primärschlüssels
        /// </summary>
        /// <remarks>
        /// Dieser Wert muss immer mit der Spalte und dem Datentyp der Rückgabe von <see cref="GetMetaData"/> übereinstimmen!
        /// </remarks>
        public const string IdentityColumnName = "TicketPriceId";

        /// <summary>
        /// Die Funktionen zur Generiung der zu exportierenden Daten
        /// </summary>
        /// <remarks>
        /// TS-Purpose: Die <see cref="Tuple"/> enthält jeweils den Namen und die Funktion für eine Spalte.
        /// <br/><br/>
        /// TS-Rules: Die Liste muss die Spalten in der genauen Reihenfolge enthalten.
        ///           Die Namen der Spalten sollen mit den C#-Variablen übereinstimmen um leichter prüfen zu können, ob alles implementiert wurde.
        ///           Alle in dieser Methode angelegten Spalten müssen einen Eintrag in der Metadaten-Datei haben.
        ///           Der Dateiname muss kleingeschrieben sein (wegen Linux).
        /// </remarks>
        protected override Tuple<string, Func<ts_DataTicketPrice, object>>[] InitializeFunctions()
        {
            // The order of this array is the column order of the CSV file, and each name here must
            // match a column in GetMetaData exactly. Adding, renaming or moving an entry without
            // the same change in GetMetaData makes the data and its metadata disagree. The source
            // property is SeatGroupId, but the exported column is named SeatingGroupId, so the
            // column name must not be derived from the property name.
            return new[]
                   {
                       new Tuple<string, Func<ts_DataTicketPrice, object>>(IdentityColumnName, data => data.TicketPriceId),
                       new Tuple<string, Func<ts_DataTicketPrice, object>>("SeasonId", data => data.SeasonId),
                       new Tuple<string, Func<ts_DataTicketPrice, object>>("SeatingGroupId", data => data.SeatGroupId),
                       new Tuple<string, Func<ts_DataTicketPrice, object>>("PriceValue", data => data.PriceValue),
                       new Tuple<string, Func<ts_DataTicketPrice, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                       new Tuple<string, Func<ts_DataTicketPrice, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                   };
        }

        /// <summary>
        /// Liefert die Metadaten der Datei mit den Spielpreisen
        /// </summary>
        /// <param name="cultures">Die gewünschten Kulturen zur Übersetzung der Inhalte</param>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Name must stay equal to FileName, and the column list must follow the same order and
            // names as InitializeFunctions. The localized file name is taken from
            // ts_DataTicketPrice_C, not from ts_DataTicketPrice, so a rename of either type
            // affects different parts of the output.
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataTicketPrice_C), cultures),
                Columns = new[]
                       {
                           new CsvColumn
                           {
                               // The primary key column carries no LocalizedNames and no
                               // Relations. Its name and Int type must stay in line with
                               // IdentityColumnName and with what TicketPriceId yields.
                               Name = IdentityColumnName,
                               DataType = CsvDataType.Int
                           },
                           new CsvColumn
                           {
                               Name = "SeasonId",
                               DataType = CsvDataType.Int,
                               LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.SeasonId, cultures),
                               Relations = new[]
                                           {
                                               new CsvRelation
                                               {
                                                   // The relation names another export file and its key
                                                   // column by literal strings. They have to match that
                                                   // file's lowercase file name and its identity
                                                   // column, or the link points to nothing.
                                                   CsvFile = "seasons.csv",
                                                   Column = "SeasonId"
                                               }
                                           }
                           },
                           new CsvColumn
                           {
                               Name = "SeatingGroupId",
                               DataType = CsvDataType.Int,
                               LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.SeatGroupId, cultures),
                               Relations = new[]
                                           {
                                               new CsvRelation
                                               {
                                                   // As with seasons, the target file name is lowercase
                                                   // and the column name SeatingGroupId is the exported
                                                   // name, not the property name SeatGroupId.
                                                   CsvFile = "seatinggroups.csv",
                                                   Column = "SeatingGroupId"
                                               }
                                           }
                           },
                           new CsvColumn
                           {
                               Name = "PriceValue",
                               DataType = CsvDataType.Double,
                               LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataTicketPrice>(a => a.PriceValue, cultures)
                           },
                           ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                           ExportHelper.CreateLastModifiedByCsvColumn(cultures),
                       }
            };
        }
    }
}
