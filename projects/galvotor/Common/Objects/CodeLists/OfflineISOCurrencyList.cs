/*
 * Builds a fixed table of currencies in memory, one OfflineISOCurrency per numeric id, stored in
 * the inherited _Values under the id's digit string. The constructor calls InitList, which empties
 * _Values and refills it through two AddCurrency overloads: one for current entries, which leave
 * Obsolete false, and one that also sets the obsolete flag. Each entry carries a letter code, a
 * display name and the number of digits after the decimal point; GetDescription on an entry then
 * formats these as "(EUR) Euro".
 */
using System;
using System.Globalization;

namespace galvotor.Common.Objects.CodeLists
{
	/// <summary>
	/// Derives from BaseCodeList, whose _Values store this class fills. Lookups go by the numeric
	/// id string such as "978", not by the letter code, because several entries share a code.
	/// </summary>
	public class OfflineISOCurrencyList : BaseCodeList<OfflineISOCurrency>
	{
		/// <summary>
		/// Every new instance rebuilds the full table, so the data is ready as soon as construction
		/// returns and nothing else has to be called first.
		/// </summary>
		public OfflineISOCurrencyList()
		{
			InitList();
		}

		/// <summary>
		/// Protected so a subclass can call it again; because it starts by clearing, a second call
		/// gives the same content rather than duplicates.
		/// </summary>
		protected void InitList()
		{
			// Without this Clear, a repeated InitList would add every id a second time to a store
			// that already holds it.
			_Values.Clear();
			// Arguments are numeric id, letter code, description and digits after the decimal
			// point. The digit count says how many minor units an amount keeps: 2 for EUR (12.34),
			// 0 for JPY (1234), 3 for BHD and the other dinars with 3 (12.345).
			AddCurrency(978, "EUR", "Euro", 2);
			AddCurrency(826, "GBP", "Pfund Sterling", 2);
			AddCurrency(840, "USD", "US-Dollar", 2);
			AddCurrency(124, "CAD", "Kanadischer Dollar", 2);
			AddCurrency(756, "CHF", "Schweizer Franken", 2);
			AddCurrency(203, "CZK", "Tschechische Krone", 2);
			AddCurrency(208, "DKK", "Dänische Krone", 2);
			AddCurrency(752, "SEK", "Schwedische Krone", 2);
			AddCurrency(8, "ALL", "Albanische Lek", 2);
			AddCurrency(12, "DZD", "Algerischer Dinar", 2);
			AddCurrency(32, "ARS", "Argentinischer Peso", 2);
			AddCurrency(36, "AUD", "Australischer Dollar", 2);
			AddCurrency(44, "BSD", "Bahama-Dollar", 2);
			AddCurrency(48, "BHD", "Bahrain-Dinar", 3);
			AddCurrency(50, "BDT", "Bangladeschischer Taka", 2);
			AddCurrency(51, "AMD", "Armenischer Dram", 2);
			AddCurrency(52, "BBD", "Barbados-Dollar", 2);
			AddCurrency(60, "BMD", "Bermuda-Dollar", 2);
			AddCurrency(64, "BTN", "Bhutaner Ngultrum", 2);
			AddCurrency(68, "BOB", "Bolivianischer Boliviano", 2);
			AddCurrency(72, "BWP", "Botswanischer Pula", 2);
			AddCurrency(84, "BZD", "Belizischer Dollar", 2);
			AddCurrency(90, "SBD", "Salomonen-Dollar", 2);
			AddCurrency(96, "BND", "Brunei-Dollar", 2);
			AddCurrency(104, "MMK", "Myanmarischer Kyat", 2);
			AddCurrency(108, "BIF", "Burundi-Franc", 0);
			AddCurrency(116, "KHR", "Kambodschanischer Riel", 2);
			AddCurrency(132, "CVE", "Cabo-verdische Escudo", 2);
			AddCurrency(136, "KYD", "Kaiman-Dollar", 2);
			AddCurrency(144, "LKR", "Sri-lankische Rupie", 2);
			AddCurrency(152, "CLP", "Chilenischer Peso", 0);
			AddCurrency(156, "CNY", "Chinesischer Renminbi Yuan", 2);
			AddCurrency(170, "COP", "Kolumbianischer Peso", 2);
			AddCurrency(174, "KMF", "Komoren-Franc", 0);
			AddCurrency(188, "CRC", "Costa-ricanischer Colón", 2);
			AddCurrency(191, "HRK", "Kroatische Kuna", 2);
			AddCurrency(192, "CUP", "Kubanischer Peso", 2);
			AddCurrency(214, "DOP", "Dominikanischer Peso", 2);
			AddCurrency(222, "SVC", "El-Salvador-Colón", 2);
			AddCurrency(230, "ETB", "Äthiopischer Birr", 2);
			AddCurrency(232, "ERN", "Eritrëischer Nakfa", 2);
			AddCurrency(238, "FKP", "Falkland-Inseln-Pfund", 2);
			AddCurrency(242, "FJD", "Fidschi-Dollar", 2);
			AddCurrency(262, "DJF", "Djibouti-Franc", 0);
			AddCurrency(270, "GMD", "Gambischer Dalasi", 2);
			AddCurrency(292, "GIP", "Gibraltar-Pfund", 2);
			AddCurrency(320, "GTQ", "Guatemaltekischer Quetzal", 2);
			AddCurrency(324, "GNF", "Guinea-Franc", 0);
			AddCurrency(328, "GYD", "Guyana-Dollar", 2);
			AddCurrency(332, "HTG", "Gourde", 2);
			AddCurrency(340, "HNL", "Honduranischer Lempira", 2);
			AddCurrency(344, "HKD", "Hongkong-Dollar", 2);
			AddCurrency(348, "HUF", "Ungarischer Forint", 2);
			AddCurrency(352, "ISK", "Isländische Krone", 0);
			AddCurrency(356, "INR", "Indische Rupie", 2);
			AddCurrency(360, "IDR", "Indonesische Rupiah", 2);
			AddCurrency(364, "IRR", "Iranischer Rial", 2);
			AddCurrency(368, "IQD", "Irakischer Dinar", 3);
			AddCurrency(376, "ILS", "Israelischer Schekel", 2);
			AddCurrency(388, "JMD", "Jamaika-Dollar", 2);
			AddCurrency(392, "JPY", "Japanischer Yen", 0);
			AddCurrency(398, "KZT", "Kasachischer Tenge", 2);
			AddCurrency(400, "JOD", "Jordanischer Dinar", 3);
			AddCurrency(404, "KES", "Kenia-Schilling", 2);
			AddCurrency(408, "KPW", "Nordkoreanischer Won", 2);
			AddCurrency(410, "KRW", "Südkoreanischer Won", 0);
			AddCurrency(414, "KWD", "Kuwait-Dinar", 3);
			AddCurrency(417, "KGS", "Kirgisischer Som", 2);
			AddCurrency(418, "LAK", "Laotischer Kip", 2);
			AddCurrency(422, "LBP", "Libanesisches Pfund", 2);
			AddCurrency(426, "LSL", "Loti", 2);
			AddCurrency(430, "LRD", "Liberianischer Dollar", 2);
			AddCurrency(434, "LYD", "Libyscher Dinar", 3);
			AddCurrency(446, "MOP", "Macao-Pataca", 2);
			AddCurrency(454, "MWK", "Malawischer Kwacha", 2);
			AddCurrency(458, "MYR", "Malaysischer Ringgit", 2);
			AddCurrency(462, "MVR", "Maledivische Rufiyaa", 2);
			AddCurrency(478, "MRU", "Mauretanischer Ouguiya", 2);
			AddCurrency(480, "MUR", "Mauritius-Rupie", 2);
			AddCurrency(484, "MXN", "Mexikanischer Peso", 2);
			AddCurrency(496, "MNT", "Mongolischer Tögrög", 2);
			AddCurrency(498, "MDL", "Moldau-Leu", 2);
			AddCurrency(504, "MAD", "Marokkanischer Dirham", 2);
			AddCurrency(512, "OMR", "Omanischer Rial", 3);
			AddCurrency(516, "NAD", "Namibia-Dollar", 2);
			AddCurrency(524, "NPR", "Nepalesische Rupie", 2);
			AddCurrency(532, "ANG", "Niederländischer-Antillen-Gulden", 2);
			AddCurrency(533, "AWG", "Aruba-Gulden", 2);
			AddCurrency(548, "VUV", "Vanuatu Vatu", 0);
			AddCurrency(554, "NZD", "Neuseeländischer Dollar", 2);
			AddCurrency(558, "NIO", "Córdoba Oro", 2);
			AddCurrency(566, "NGN", "Nigerianischer Naira", 2);
			AddCurrency(578, "NOK", "Norwegische Krone", 2);
			AddCurrency(586, "PKR", "Pakistanische Rupie", 2);
			AddCurrency(590, "PAB", "Panamaischer Balboa", 2);
			AddCurrency(598, "PGK", "Papua-neuguineischer Kina", 2);
			AddCurrency(600, "PYG", "Paraguayischer Guaraní", 0);
			AddCurrency(604, "PEN", "Peruanischer Sol", 2);
			AddCurrency(608, "PHP", "Philippinischer Peso", 2);
			AddCurrency(634, "QAR", "Katar-Riyal", 2);
			AddCurrency(643, "RUB", "Russischer Rubel", 2);
			AddCurrency(646, "RWF", "Ruanda-Franc", 0);
			AddCurrency(654, "SHP", "St.-Helena-Pfund", 2);
			AddCurrency(678, "STN", "São-toméische Dobra", 2);
			AddCurrency(682, "SAR", "Saudi-Riyal", 2);
			AddCurrency(690, "SCR", "Seychellen-Rupie", 2);
			AddCurrency(694, "SLL", "Sierra-leonischer Leone", 2);
			AddCurrency(702, "SGD", "Singapur-Dollar", 2);
			AddCurrency(704, "VND", "Vietnamesischer Dong", 0);
			AddCurrency(706, "SOS", "Somalischer Schilling", 2);
			AddCurrency(710, "ZAR", "Südafrikanischer Rand", 2);
			AddCurrency(728, "SSP", "Südsudanesisches Pfund", 2);
			AddCurrency(748, "SZL", "Lilangeni", 2);
			AddCurrency(760, "SYP", "Syrisches Pfund", 2);
			AddCurrency(764, "THB", "Thailändischer Baht", 2);
			AddCurrency(776, "TOP", "Paʻanga", 2);
			AddCurrency(780, "TTD", "Trinidad-und-Tobago-Dollar", 2);
			AddCurrency(784, "AED", "VAE-Dirham", 2);
			AddCurrency(788, "TND", "Tunesischer Dinar", 3);
			AddCurrency(800, "UGX", "Uganda-Schilling", 0);
			AddCurrency(807, "MKD", "Mazedonischer Denar", 2);
			AddCurrency(818, "EGP", "Ägyptisches Pfund", 2);
			AddCurrency(834, "TZS", "Tansania-Schilling", 2);
			AddCurrency(858, "UYU", "Uruguayischer Peso", 2);
			AddCurrency(860, "UZS", "Usbekischer Sum", 2);
			AddCurrency(882, "WST", "Tala", 2);
			AddCurrency(886, "YER", "Jemen-Rial", 2);
			AddCurrency(901, "TWD", "Neunter Neuer Taiwan-Dollar", 2);
			AddCurrency(931, "CUC", "Kubanischer konvertibler Peso", 2);
			AddCurrency(932, "ZWL", "Simbabwe-Dollar", 2);
			AddCurrency(934, "TMT", "Turkmenischer Manat", 2);
			AddCurrency(936, "GHS", "Ghanaischer Cedi", 2);
			AddCurrency(937, "VEF", "Bolívar Soberano", 2);
			AddCurrency(938, "SDG", "Sudanesisches Pfund", 2);
			AddCurrency(940, "UYI", "Uruguayischer Peso Uruguayischer Peso en unidades indexadas", 0);
			AddCurrency(941, "RSD", "Serbischer Dinar", 2);
			AddCurrency(943, "MZN", "Mosambik-Metical", 2);
			AddCurrency(944, "AZN", "Aserbaidschanischer Manat", 2);
			AddCurrency(946, "RON", "Rumänischer Leu", 2);
			AddCurrency(947, "CHE", "WIR Euro", 2);
			AddCurrency(948, "CHW", "WIR Franken", 2);
			AddCurrency(949, "TRY", "Türkische Lira", 2);
			AddCurrency(950, "XAF", "Zentralafrikanischer Franc", 0);
			AddCurrency(951, "XCD", "Ostkaribischer Dollar", 2);
			AddCurrency(952, "XOF", "Westafrikanischer Franc", 0);
			AddCurrency(953, "XPF", "CFP-Franc", 0);
			AddCurrency(967, "ZMW", "Sambischer Kwacha", 2);
			AddCurrency(968, "SRD", "Suriname-Dollar", 2);
			AddCurrency(969, "MGA", "Madagaskar-Ariary", 2);
			AddCurrency(970, "COU", "Unidad de Valor Real", 2);
			AddCurrency(971, "AFN", "Afghanische Afghani (1927–2002)", 2);
			AddCurrency(972, "TJS", "Tadschikischer Somoni", 2);
			AddCurrency(973, "AOA", "Angolanischer Kwanza", 2);
			AddCurrency(974, "BYR", "Belarussischer Rubel", 0);
			AddCurrency(975, "BGN", "Bulgarischer Lew", 2);
			AddCurrency(976, "CDF", "Kongo-Franc", 2);
			AddCurrency(977, "BAM", "Bosnien-Herzegowina Konvertible Mark", 2);
			AddCurrency(979, "MXV", "Mexikanischer Investitionswert (UDI)", 2);
			AddCurrency(980, "UAH", "Ukrainische Hrywnja", 2);
			AddCurrency(981, "GEL", "Georgischer Lari", 2);
			AddCurrency(984, "BOV", "Boliviano Mvdol", 2);
			AddCurrency(985, "PLN", "Polnischer złoty", 2);
			AddCurrency(986, "BRL", "Brasilianischer Datum", 2);
			// The only entry with four digits after the decimal point, so an amount in CLF keeps a
			// form such as 12.3456.
			AddCurrency(990, "CLF", "Chilenische Unidad de Fomento", 4);
			// These ids from 1000 upward lie above the three-digit range used elsewhere in the
			// table; they are still plain keys and need no special handling.
			AddCurrency(1000, "TMM", "Turkmenischer Manat", 2);
			AddCurrency(1001, "MDC", "Moldauischer Cupon", 2);
			AddCurrency(1002, "ZWD", "Simbabwischer Dollar (1980–2008)", 2);
			AddCurrency(1003, "UGW", "Ugandischer Shilling (1966–1987)", 2);
			// These ids, 955 to 999, are lower than the 1000 to 1003 added just before, but each
			// is added under its own id key. All of them use 0 digits after the decimal point
			// except USN, which uses 2.
			AddCurrency(955, "XBA", "Zusammengesetzte Euro-Einheit", 0);
			AddCurrency(956, "XBB", "Europäische Währungseinheit", 0);
			AddCurrency(957, "XBC", "Europäische Rechnungseinheit 9", 0);
			AddCurrency(958, "XBD", "Europäische Rechnungseinheit 17", 0);
			AddCurrency(959, "XAU", "Unze Gold", 0);
			AddCurrency(960, "XDR", "Sonderziehungsrechte", 0);
			AddCurrency(961, "XAG", "Unze Silber", 0);
			AddCurrency(962, "XPT", "Unze Platin", 0);
			AddCurrency(963, "XTS", "Testwährung", 0);
			AddCurrency(964, "XPD", "Unze Palladium", 0);
			AddCurrency(965, "XUA", "ADB-Rechnungseinheit", 0);
			AddCurrency(994, "XSU", "Sucre", 0);
			AddCurrency(997, "USN", "US-Dollar (nachfolgend verfügbar)", 2);
			AddCurrency(999, "XXX", "Kein Währung", 0);

			// Each entry in this group reuses code EUR and the description "Euro (historical)"
			// under its own id and is flagged obsolete through the five-argument overload. A
			// search by Code alone therefore matches the id 978 entry and all of these, and only
			// Obsolete tells them apart; GetDescription gives "(EUR) Euro (historical)" for them.
			AddCurrency(20, "EUR", "Euro (historical)", 2, true);
			AddCurrency(40, "EUR", "Euro (historical)", 2, true);
			AddCurrency(56, "EUR", "Euro (historical)", 2, true);
			AddCurrency(233, "EUR", "Euro (historical)", 2, true);
			AddCurrency(246, "EUR", "Euro (historical)", 2, true);
			AddCurrency(250, "EUR", "Euro (historical)", 2, true);
			AddCurrency(280, "EUR", "Euro (historical)", 2, true);
			AddCurrency(300, "EUR", "Euro (historical)", 2, true);
			AddCurrency(372, "EUR", "Euro (historical)", 2, true);
			AddCurrency(380, "EUR", "Euro (historical)", 2, true);
			AddCurrency(440, "EUR", "Euro (historical)", 2, true);
			AddCurrency(442, "EUR", "Euro (historical)", 2, true);
			AddCurrency(528, "EUR", "Euro (historical)", 2, true);
			AddCurrency(620, "EUR", "Euro (historical)", 2, true);
			AddCurrency(705, "EUR", "Euro (historical)", 2, true);
			AddCurrency(724, "EUR", "Euro (historical)", 2, true);
			AddCurrency(736, "EUR", "Euro (historical)", 2, true);
			AddCurrency(862, "EUR", "Euro (historical)", 2, true);
		}

		/// <summary>
		/// Overload for current currencies; Obsolete keeps its default of false. The key comes from
		/// id.ToString() and Id from the invariant-culture form; for the non-negative ids passed
		/// here both give the same plain digits with no leading zeros, so id 8 is stored and found
		/// under "8", not "008".
		/// </summary>
		private void AddCurrency(int id, string code, string description, int digitsAfterDecimal)
		{
			// The initializer sets DigitsAfterDecimal explicitly, overriding the default of 2 from
			// the OfflineISOCurrency constructor, so a 0, 3 or 4 passed in is the value the entry
			// keeps.
			_Values.Add(id.ToString(), new OfflineISOCurrency()
			{
				Id = id.ToString(CultureInfo.InvariantCulture),
				Code = code,
				Description = description,
				DigitsAfterDecimal = digitsAfterDecimal
			});
		}

		/// <summary>
		/// Works like the four-argument overload but also sets Obsolete; InitList passes true here
		/// for the historical EUR entries. Passing false would give an entry identical to one made
		/// by the shorter overload.
		/// </summary>
		private void AddCurrency(int id, string code, string description, int digitsAfterDecimal, bool obsolete)
		{
			// Ids must be distinct across both overloads because each becomes the key in _Values,
			// while Code may repeat, as EUR does.
			_Values.Add(id.ToString(), new OfflineISOCurrency()
			{
				Id = id.ToString(CultureInfo.InvariantCulture),
				Code = code,
				Description = description,
				DigitsAfterDecimal = digitsAfterDecimal,
				Obsolete = obsolete
			});
		}
	}
}
