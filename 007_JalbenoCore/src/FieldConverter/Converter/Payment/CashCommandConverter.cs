/*
 * Exposes a cash command (ts_DataCashCommand) as named, formatted output fields. A static,
 * case-insensitive table maps each field name to a lambda over the current item. Prefixed
 * sub-converters and child converters pass nested data to their own converters: bank account,
 * person, agency, address, allocation group and positions. The static constructor builds these
 * tables once and every instance shares them; only the wrapped item, held by ConverterBase,
 * differs between instances. SalesTaxInfo summarizes the positions grouped by tax rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Converter.Payment; 

public class CashCommandConverter : ConverterBase<ts_DataCashCommand> {
	/// <summary>
	/// Built once in the static constructor. ToDictionary throws there if two field names collide
	/// when case is ignored, which makes type initialization fail.
	/// </summary>
	private static readonly Dictionary<string, IConverterField> m_fields;
	/// <summary>
	/// Each key ends with a dot so it works as a name prefix, for example "person." for person
	/// fields. Lookup ignores case.
	/// </summary>
	private static readonly Dictionary<string, Func<ts_DataCashCommand, IConverter>> m_subConverter;

	/// <summary>
	/// Static, so a change applies to the compact positions of every instance until it is reset.
	/// </summary>
	public static bool IgnoreDateAndDescriptionForCompactOutput { get; set; }

	static CashCommandConverter() {
		// Numbers use "N2" and dates use "d". FreeTextAddress falls back to the person's Adresse
		// when it is empty. The tax field is the highest rate among the positions, and 0 when
		// there are no positions or no taxes. The has-fee flags treat magnitudes under 0.001 as
		// zero, so 0.0004 gives false. The positions filter keeps only positions that have a
		// WageType whose Number passes EqualsAnyIC against the filter.
		m_fields = new IConverterField[] {
			new DynamicStringConverterField<ts_DataCashCommand>("FreeTextAddress", Core.Properties.Resources.CashCommandConverter_CashCommandConverter_FreeTextAdress_Description, cc => !string.IsNullOrEmpty(cc.FreeTextAddress)
																																	   ? cc.FreeTextAddress
																																	   : cc.Person?.Adresse),
			new DynamicStringConverterField<ts_DataCashCommand>("contractNote", Core.Properties.Resources.CashCommandConverter_CashCommandConverter_ContractNote_Description,
																cc => cc.ContractNote),
			new DynamicDateTimeConverterField<ts_DataCashCommand>("StartDate", Core.Properties.Resources.CashCommandConverter_CashCommandConverter_Startdate_Description,
																  c => c.BillingPeriodStart, "d"),
			new DynamicDateTimeConverterField<ts_DataCashCommand>("EndDate", Core.Properties.Resources.CashCommandConverter_CashCommandConverter_EndDate_Description,
																  cc => cc.BillingPeriodEnd, "d"),
			new DynamicStringConverterField<ts_DataCashCommand>("noteForAccounting",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_NoteForAccounting_Description, cc => cc.NoteForAccounting),
			new DynamicDateTimeConverterField<ts_DataCashCommand>("cashDate",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_CashDate_Description, cc => cc.CashDate, "d"),
            new DynamicConverterField<ts_DataCashCommand>("bookingYear",
                                                                Core.Properties.Resources.CashCommandConverter_CashCommandConverter_BookingYear_Description, (cc, s) => cc.BookingYear.ToString()),
			new DynamicBoolConverterField<ts_DataCashCommand>("hasBankAccount",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_HasBankAccount_Description, cc => cc.BankAccount != null),
			new DynamicBoolConverterField<ts_DataCashCommand>("hasAgency",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_HasAgency_Description, cc => cc.Agency != null),
			new DynamicNumberConverterField<ts_DataCashCommand>("agencyFeeGuestPart",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_AgencyFeeGuestPart_Description, cc => cc.AgencyFeeGuestPart, "N2"),
			new DynamicBoolConverterField<ts_DataCashCommand>("hasAgencyFeeGuestPart",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_HasAgencyGuestPart_Description, cc => Math.Abs(cc.AgencyFeeGuestPart) >= 0.001),
			new DynamicNumberConverterField<ts_DataCashCommand>("agencyFeeTheaterPart",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_AgencyFeeTheaterPart_Description, cc => cc.AgencyFeeTheaterPart, "N2"),
			new DynamicBoolConverterField<ts_DataCashCommand>("hasAgencyFeeTheaterPart",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_HasAgencyFeeTheaterPart_Description, cc => Math.Abs(cc.AgencyFeeTheaterPart) >= 0.001),
			new DynamicNumberConverterField<ts_DataCashCommand>("tax", Core.Properties.Resources.CashCommandConverter_CashCommandConverter_Tax_Description,
																cc => cc.Positions.Any() ? cc.Positions.Max(n => n.Tax == null ? 0f : n.Tax.SalesTaxValue) : 0f, "N2"),
			new DynamicStringConverterField<ts_DataCashCommand>("cashCommandNo",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_CashCommandNo_Description, cc => !cc.CashCommandNo.HasValue
																																							   ? string.Empty
																																							   : cc.CashCommandNo.ToString()),
			new DynamicStringConverterField<ts_DataCashCommand>("costUnitDescriptions",
																Core.Properties.Resources.CashCommandConverter_CashCommandConverter_CostUnitDescription, cc => cc.Positions.Select(n => n.CostUnit).Distinct().JoinToString(
																			", ", n => n.Description)),
			new DynamicNumberConverterField<ts_DataCashCommand>("sumCashValue", cc => cc.GetCashValueSum(), "N2"),
			new DynamicNumberConverterField<ts_DataCashCommand>("sumDutyValue", cc => cc.GetDutyValueSum(), "N2"),
			new DynamicNumberConverterField<ts_DataCashCommand>("SumOfQuantity", cc => cc.GetSumOfQuantitySum(), "N2"),
			new DynamicNumberConverterField<ts_DataCashCommand>("sumSalesTaxValues", cc => cc.GetSalesTaxValuesSum(), "N2"),
			new DynamicStringConverterField<ts_DataCashCommand>("salesTaxRates",
																cc => cc.Positions.JoinToString("/",
																								n => n.Tax == null ? 0.ToString("N2") :
																												n.Tax.SalesTaxValue.ToString("N2"), JoinToStringOptions.AllowEmptyValues)),
			new DynamicStringConverterField<ts_DataCashCommand>("salesTaxInfo", SalesTaxInfo),
			new DynamicNumberConverterField<ts_DataCashCommand>("sumCashValueWithSalesTax", cc => cc.GetCashValueWithSalesTaxSum(), "N2"),
			new DynamicCashCommandPositionsConverterField<ts_DataCashCommand>("positions",
																			  Core.Properties.Resources.CashCommandConverter_Positions_Description, c => c.Positions,
																			  (c, positions) => new CashCommandPositionConverter(positions),
																			  (position, filter) => position.WageType is not null && position.WageType.Number.EqualsAnyIC(filter))
		}.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
		// "document." ignores the command and always wraps a new CommonDocumentData.
		m_subConverter = new Dictionary<string, Func<ts_DataCashCommand, IConverter>>(StringComparer.OrdinalIgnoreCase) {
			{ "bankAccount.", GetBankAccountConverter },
			{ "person.", GetPersonConverter },
			{ "agency.", GetAgencyConverter },
			{ "address.", GetAddressConverter },
			{ "allocationGroup.", GetAllocationGroupConverter },
			{ "document.", a => new CommonDocumentDataConverter(new CommonDocumentData()) }
		};
	}

	/// <summary>
	/// Returns an empty string when there are no positions. With one rate group it returns just
	/// that rate in N2, or 0 in N2 when the rate is null. With several groups it returns one entry
	/// per rate, giving the tax and the gross amount.
	/// </summary>
	private static string SalesTaxInfo(ts_DataCashCommand cc) {
		var sb = string.Empty;
		// Groups by the nullable rate, so positions without Tax form their own null-keyed group.
		var grouped = cc.Positions.ToLookup(n => n.Tax?.SalesTaxValue);

		if(grouped.Count > 1) {
			foreach(var group in grouped) {
				// The group without tax adds a fixed "0:0" entry joined with " / ", not with the
				// newline used for rated groups.
				if(group.Key.HasValue == false) {
					sb = sb.Add("0:0", " / ");
					continue;
				}

				// Tax is the sum of CashValue × Quantity × rate / 100. For example, rate 19 with
				// positions 10×2 and 5×1 gives 25 × 19 / 100 = 4.75.
				var tax = group.Sum(n => (n.CashValue * n.Quantity) * group.Key.Value / 100.0);
				// Net amount of the group, without tax. In the example it is 25.
				var value = group.Sum(n => n.CashValue * n.Quantity);

				// Joins the rate (format "0.#") with ":" to the tax and the gross separated by " /
				// ". The example yields rate 19, tax 4.75 and gross 29.75. Entries are separated
				// by newlines.
				sb = sb.Add(group.Key.Value.ToString("0.#").Add(tax.ToString("N2").Add((tax + value).ToString("N2"), " / "), ":"), "\n");
			}
		} else if(grouped.Count == 1) {
			// With a single group, its key is the rate shared by all positions.
			var salesTax = grouped.First().Key;

			sb = salesTax.HasValue == false ? 0.ToString("N2") : salesTax.Value.ToString("N2");
		}
		return sb;
	}

	/// <summary>
	/// A null command yields a ContactConverter over a null person; the cast selects the
	/// constructor overload. A command without an agency yields an EmptyConverter, so agency fields
	/// come out empty.
	/// </summary>
	private static IConverter GetAgencyConverter(ts_DataCashCommand arg) {
		if(arg == null) {return new ContactConverter((ts_DataPerson)null);
}
		return arg.Agency == null ? (IConverter) new EmptyConverter() : new ContactConverter(arg.Agency);
	}

	/// <summary>
	/// Same null handling as GetAgencyConverter, applied to the allocation group.
	/// </summary>
	private static IConverter GetAllocationGroupConverter(ts_DataCashCommand arg) {
		if(arg == null) {return new AllocationGroupConverter((ts_DataAllocationGroup)null);
}
		return arg.AllocationGroup == null ? (IConverter) new EmptyConverter() : new AllocationGroupConverter(arg.AllocationGroup);
	}

	/// <summary>
	/// Same null handling as GetAgencyConverter, applied to the address.
	/// </summary>
	private static IConverter GetAddressConverter(ts_DataCashCommand arg) {
		if(arg == null) {return new AddressConverter((ts_DataPersonAddress)null);
}
		return arg.Address == null ? (IConverter) new EmptyConverter() : new AddressConverter(arg.Address);
	}

	/// <summary>
	/// Same null handling as GetAgencyConverter, applied to the person.
	/// </summary>
	private static IConverter GetPersonConverter(ts_DataCashCommand arg) {
		if(arg == null) {return new ContactConverter((ts_DataPerson)null);
}
		return arg.Person == null ? (IConverter) new EmptyConverter() : new ContactConverter(arg.Person);
	}

	private static IConverter GetBankAccountConverter(ts_DataCashCommand command) {
		if(command == null) {return new BankAccountConverter((ts_DataBankAccount)null);
}
		// Unlike the other getters, a missing bank account gives an EmptyConverter constructed
		// with an empty string.
		return command.BankAccount == null ? (IConverter) new EmptyConverter(string.Empty) : new BankAccountConverter(command.BankAccount);
	}

	/// <summary>
	/// The command may be null. In that case the sub-converter getters return converters over null
	/// items instead of EmptyConverter.
	/// </summary>
	public CashCommandConverter([CanBeNull]ts_DataCashCommand cashCommand) : base(cashCommand) { }

	public CashCommandConverter(IEnumerable<ts_DataCashCommand> cashCommands) : base(cashCommands) { }

	public override string FieldNamePrefix => "cashcommand.";
	public override Dictionary<string, IConverterField> Fields => m_fields;

	public override Dictionary<string, Func<ts_DataCashCommand, IConverter>> SubConverter => m_subConverter;

	/// <summary>
	/// Creates a new dictionary on every call, using the default case-sensitive key comparison,
	/// unlike the static tables. Each factory reads CurrentItem only when it is invoked.
	/// </summary>
	public override IDictionary<string, Func<IConverter>> GetChildConverter() {
		// "compactpositions" passes the positions through CreateCompactPositions using the static
		// IgnoreDateAndDescriptionForCompactOutput. It has no EmptyConverter case for an item
		// without positions.
		return new Dictionary<string, Func<IConverter>> {
				{"positions",() => this.GetPositionsConverter()},
				{"compactpositions",() => CurrentItem==null ? new CashCommandPositionConverter((ICashCommandPosition)null)
				                                            : new CashCommandPositionConverter(CurrentItem.Positions.CreateCompactPositions(IgnoreDateAndDescriptionForCompactOutput).ToList<ICashCommandPosition>())}
			};
	}

	private IConverter GetPositionsConverter() {
		// There are three cases. No current item gives a converter over a null position.
		// HasPositions false gives an EmptyConverter. Otherwise all positions are cast to
		// ICashCommandPosition and passed as a list.
		return CurrentItem == null ? new CashCommandPositionConverter((ICashCommandPosition)null) : (CurrentItem.HasPositions == false ? (IConverter)new EmptyConverter() : new CashCommandPositionConverter(CurrentItem.Positions.Cast<ICashCommandPosition>().ToList()));
	}
}
