/*
 * Holds one product's license entry and reads and writes it as XML by hand. Setting Product also
 * updates IsUnknownProduct and ProductName, so every path that changes the product goes through
 * that setter. ReadXml derives LicenseCompatibilityLevel from the product name it reads, and
 * WriteXml uses that level to choose the product name and date format. An entry read in the
 * level-1 form is therefore written back in that same form, while new instances use the highest
 * level. GetSummary and the expiry checks only read the stored fields.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Jalbeno.Core.License
{
    /// <summary>
    /// Enthält die produktbezogenen Lizenzdaten aus der Lizenzdatei.
    /// </summary>
    [XmlRoot("ProductLicenseData")]
    public class ProductLicenseData : IXmlSerializable
    {
        /// <summary>
        /// Höchste Kompatibilitätsstufe, die von dieser Klasse unterstützt wird.
        /// </summary>
        public static readonly int HighestCompatibilityLevel = 2;


        /// <summary>
        /// Written only by the Product setter, which keeps the derived name fields in step with it.
        /// </summary>
        private JalbenoProduct m_product;


        /// <summary>
        /// Erzeugt eine neue Instanz von <see cref="ProductLicenseData"/>.
        /// </summary>
        public ProductLicenseData()
        {
            // Goes through the setter so that ProductName and IsUnknownProduct are initialised
            // too.
            Product = default(JalbenoProduct);
            // New instances serialise in the newest format unless a read or a caller lowers the
            // level.
            LicenseCompatibilityLevel = HighestCompatibilityLevel;
        }


        /// <summary>
        /// Produkt, auf das sich die Lizenzen beziehen.
        /// </summary>
        public JalbenoProduct Product
        {
            get { return m_product; }
            set
            {
                m_product = value;

                // An enum value with no named member, for example one cast from an int, counts as
                // unknown.
                if (EnumHelpers.IsDefined(value))
                {
                    IsUnknownProduct = false;
                    ProductName = value.ConvertToString();
                }
                else
                {
                    IsUnknownProduct = true;
                    // The "D" format yields the number, so an undefined value 99 gives the
                    // unknown-product text with 99 attached via AddWithBrackets.
                    ProductName = Resources.ProductLicenseData_UnknownProduct.AddWithBrackets(Product.ToString("D"));
                }
            }
        }

        /// <summary>
        /// Gibt an ob es sich um eine HouseLicense handelt.
        /// </summary>
        public bool IsHouseLicense { get; set; }

        /// <summary>
        /// Anzahl der lizenzierten View-Lizenzen.
        /// </summary>
        public int ViewLicenseCount { get; set; }

        /// <summary>
        /// Anzahl der lizenzierten Full-Lizenzen.
        /// </summary>
        public int FullLicenseCount { get; set; }

        /// <summary>
        /// Datum an dem diese Lizenz ungültig wird.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Gibt an ob es sich um eine Testversion handelt.
        /// </summary>
        public bool IsDemo { get; set; }

        /// <summary>
        /// Gibt an ob das Ablaufdatum überschritten wurde.
        /// </summary>
        public bool IsExpired
        {
            // Compares against today's date only, so the time of day has no effect.
            get { return IsExpiredOn(DateTime.Today); }
        }

        /// <summary>
        /// Gibt an ob es sich um ein unbekanntes Produkt handelt.
        /// </summary>
        public bool IsUnknownProduct { get; private set; }

        /// <summary>
        /// Leserfreundlicher Name des Produkts.
        /// </summary>
        public string ProductName { get; private set; }


        /// <summary>
        /// Gibt an ob das Ablaufdatum an dem angegebenen Datum bereits erreicht wurde.
        /// </summary>
        public bool IsExpiredOn(DateTime date)
        {
            if (!ExpirationDate.HasValue) return false;

            // Strictly greater, so the expiration day itself is still valid and only the following
            // day counts as expired.
            return date.Date > ExpirationDate.Value;
        }

        /// <summary>
        /// Gibt an ob das Ablaufdatum innerhalb des angegebenen Zeitraumes erreicht wurde.
        /// </summary>
        public bool WillExpireIn(Zeitraum referencePeriod)
        {
            if (!ExpirationDate.HasValue) return false;

            return referencePeriod.ContainsDate(ExpirationDate.Value, false);
        }

        /// <summary>
        /// Erzeugt eine Zusammenfassung der Lizenzdaten.
        /// </summary>
        /// <param name="validateExpiration">true to checks whether the license expired.</param>
        public string GetSummary(bool validateExpiration = false)
        {
            var b = new StringBuilder();
            b.Append(ProductName).Append(": ");
            if (IsHouseLicense)
                b.Append(Resources.ProductLicenseData_HouseLicense);
            else
            {
                // Set once the view part is written, and only used to put ", " before the full
                // part; View 3 and Full 5 give "<view text> 3, <full text> 5", and both zero leave
                // nothing after ": ".
                var haveFull = false;
                if (ViewLicenseCount > 0)
                {
                    b.Append(Resources.ProductLicenseData_ViewLicense).Append(" ").Append(ViewLicenseCount);
                    haveFull = true;
                }
                if (FullLicenseCount > 0)
                {
                    if (haveFull) b.Append(", ");
                    b.Append(Resources.ProductLicenseData_FullLicense).Append(" ").Append(FullLicenseCount);
                }
            }

            if (IsDemo)
                b.Append(" ").Append(Resources.ProductLicenseData_Demo);

            if (ExpirationDate.HasValue)
            {
                // The expired marker is added only when the caller asks for validation and the
                // date has passed.
                var expired = validateExpiration && IsExpired ? Resources.ProductLicenseData_GetSummary_Expired : string.Empty;
                b.Append(" ").AppendFormat(Resources.ProductLicenseData_ValidUntil, ExpirationDate.Value.ToShortDateString().Add(expired, " / "));
            }

            return b.ToString();
        }

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The loop first meets the root element, which the default branch steps into one node
            // at a time. It then reads each known child with a ReadElementContent call that moves
            // past that element, and it stops at the root's end tag.
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                switch (reader.Name)
                {
                    case "Product":
                        {
                            var productName = reader.ReadElementContentAsString();
                            (var product, var compatibilityLevel) = GetProductFromProductName(productName);
                            Product = product;
                            LicenseCompatibilityLevel = compatibilityLevel;

                            // Must follow the Product assignment, because the setter would
                            // otherwise overwrite this name.
                            if (!EnumHelpers.IsDefined(Product))
                                ProductName = Resources.ProductLicenseData_UnknownProduct.AddWithBrackets(productName);

                            break;
                        }
                    case "IsHouseLicense":
                        IsHouseLicense = reader.ReadElementContentAsBoolean();
                        break;
                    case "ViewLicenseCount":
                        ViewLicenseCount = reader.ReadElementContentAsInt();
                        break;
                    case "FullLicenseCount":
                        FullLicenseCount = reader.ReadElementContentAsInt();
                        break;
                    case "ExpirationDate":
                        {
                            var dateString = reader.ReadElementContentAsString();

                            // An empty element leaves ExpirationDate null.
                            if (!string.IsNullOrEmpty(dateString))
                            {
                                DateTime expirationDate;
                                // Tries the level-2 date-only form first, then falls back to a
                                // general, culture-dependent parse, such as for the level-1
                                // date-time form. The fallback drops the time with .Date.
                                if (DateTime.TryParseExact(dateString, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out expirationDate))
                                {
                                    ExpirationDate = expirationDate;
                                }
                                else if (DateTime.TryParse(dateString, out expirationDate))
                                {
                                    ExpirationDate = expirationDate.Date;
                                }
                                else
                                {
                                    throw new SerializationException("The value '" + dateString + "' can not be parsed as datetime.");
                                }
                            }

                            break;
                        }
                    case "IsDemo":
                        IsDemo = reader.ReadElementContentAsBoolean();
                        break;
                    default:
                        // Root start tags, whitespace and other unmatched nodes are stepped over
                        // one node at a time.
                        reader.Read();
                        break;
                }

            }
            // Consumes the root end tag on which the loop stopped.
            reader.ReadEndElement();
        }

        private static (JalbenoProduct product, int compatibilityLevel) GetProductFromProductName(string productName)
        {
            // Enum.TryParse also accepts numeric strings, which may yield undefined values.
            if (Enum.TryParse(productName, out JalbenoProduct product))
            {
                return (product, HighestCompatibilityLevel);
            }

            // Legacy name: mapped to PaymentFileTranslator at level 1 so that WriteXml restores
            // "PaymentOrders".
            if (productName == "PaymentOrders")
            {
                return (JalbenoProduct.PaymentFileTranslator, 1);
            }

            // The unmatched text is not kept in Product, so a later WriteXml writes Unknown's
            // member name instead.
            return (JalbenoProduct.Unknown, HighestCompatibilityLevel);
        }

        private static string GetProductName(JalbenoProduct product, int compatibilityLevel)
        {
            // The only name that depends on the level; every other product is written by its
            // member name, or by its number if undefined.
            if (compatibilityLevel == 1 && product == JalbenoProduct.PaymentFileTranslator)
                return "PaymentOrders";

            return product.ToString("G");
        }

        public void WriteXml(XmlWriter writer)
        {
            // Product is always written, while the other elements are written only when they
            // differ from their defaults, which ReadXml leaves in place when an element is absent.
            writer.WriteElementString("Product", GetProductName(Product, LicenseCompatibilityLevel));
            if (IsDemo)
                writer.WriteElementString("IsDemo", XmlConvert.ToString(IsDemo));
            if (IsHouseLicense)
                writer.WriteElementString("IsHouseLicense", XmlConvert.ToString(IsHouseLicense));
            if (ViewLicenseCount > 0)
                writer.WriteElementString("ViewLicenseCount", ViewLicenseCount.ToString());
            if (FullLicenseCount > 0)
                writer.WriteElementString("FullLicenseCount", FullLicenseCount.ToString());
            if (ExpirationDate != null)
            {
                // Level 1 writes a date-time with a literal T, and any other level writes the date
                // alone, which is the form ReadXml's exact parse expects.
                var format = LicenseCompatibilityLevel == 1 ? "yyyy-MM-dd\"T\"HH:mm:ss" : "yyyy-MM-dd";
                writer.WriteElementString("ExpirationDate", ExpirationDate.Value.ToString(format, CultureInfo.InvariantCulture));
            }
        }


        /// <summary>
        /// Level with which WriteXml serializes the data.
        /// Let it default and do not set the LicenseCompatibilityLevel unless specialized or for test needs.
        /// </summary>

        [XmlIgnore]
        public int LicenseCompatibilityLevel { get; set; }

        #endregion
    }
}
