/*
 * Builds a fixed in-memory table of languages and their ISO 639 codes from literal data, so the
 * list needs no external source at run time. The constructor calls InitList, which empties the
 * inherited Values collection and then calls the private Add helper once per row. Add turns each
 * row into an OfflineIsoLanguage record and stores it in Values under its numeric id written as a
 * string. Values is the only state, and it comes from BaseCodeList, so anything the base class
 * offers for lookups or listing works on exactly what InitList has loaded. The rows are plain
 * data, and each one keeps the same argument order as Add's parameters.
 */
using System.Globalization;
using galvotor.Library.Attributes;

// ReSharper disable StringLiteralTypo

namespace galvotor.Common.Objects.CodeLists {
    /// <summary>
    /// Code list specialised to OfflineIsoLanguage items, with its whole content supplied by
    /// InitList rather than read from a file, database or service.
    /// </summary>
    public class OfflineIsoLanguageList : BaseCodeList<OfflineIsoLanguage> {

        /// <summary>
        /// Filling the list here means a new instance is fully populated as soon as it is
        /// constructed, with no separate load call required before use.
        /// </summary>
        public OfflineIsoLanguageList() {
            InitList();
        }

        /// <summary>
        /// Protected, so a derived list can call it again to reset the table to these built-in
        /// rows. It clears Values first, so running it a second time on the same instance rebuilds
        /// the set instead of leaving the old entries next to new ones. Rows are added in the order
        /// written, and each id appears once.
        /// </summary>
        protected void InitList() {
            Values.Clear();

            // Argument order for every row: id, language family, English name, ISO 639-1
            // two-letter code, ISO 639-2/T code, ISO 639-2/B code, ISO 639-3 column, ISO 639-6
            // four-letter code, notes. Here the three three-letter columns agree ("abk"), and the
            // 639-6 value is "abks".
            Add(1, "Northwest Caucasian", "Abkhazian", "ab", "abk", "abk", "abk", "abks", "");
            Add(2, "Afro-Asiatic", "Afar", "aa", "aar", "aar", "aar", "aars", "");
            Add(3, "Indo-European", "Afrikaans", "af", "afr", "afr", "afr", "afrs", "");
            // For macrolanguages the ISO 639-3 column holds text such as "aka + 2" instead of a
            // bare code, and the 639-6 field is empty. Callers that read Code_3IsoCode_639_3
            // cannot assume it is always exactly three letters. The notes column refers to related
            // codes in a bracketed "[two/three]" form, such as [tw/twi].
            Add(4, "Niger-Congo", "Akan", "ak", "aka", "aka", "aka + 2", "", "macrolanguage, Twi is [tw/twi], Fanti is [fat]");
            // The 639-2/T and 639-2/B fields can differ. For Albanian the T column is "sqi" and
            // the B column is "alb", so a lookup must search the field that matches the code
            // variant it was given.
            Add(5, "Indo-European", "Albanian", "sq", "sqi", "alb", "sqi + 4", "", "macrolanguage");
            Add(6, "Afro-Asiatic", "Amharic", "am", "amh", "amh", "amh", "", "");
            // The notes column points here to a separate code, [arb]. That code has no row of its
            // own, so following such a reference through this list alone finds nothing.
            Add(7, "Afro-Asiatic", "Arabic", "ar", "ara", "ara", "ara + 30", "", "macrolanguage, Standard Arabic is [arb]");
            Add(8, "Indo-European", "Aragonese", "an", "arg", "arg", "arg", "", "");
            Add(9, "Indo-European", "Armenian", "hy", "hye", "arm", "hye", "", "");
            Add(10, "Indo-European", "Assamese", "as", "asm", "asm", "asm", "", "");
            Add(11, "Northeast Caucasian", "Avaric", "av", "ava", "ava", "ava", "", "");
            Add(12, "Indo-European", "Avestan", "ae", "ave", "ave", "ave", "", "ancient");
            // Some note strings keep a trailing space ("macrolanguage "). Add stores notes exactly
            // as given, so an exact string comparison against "macrolanguage" fails for those rows
            // but succeeds for rows such as Albanian's.
            Add(13, "Aymaran", "Aymara", "ay", "aym", "aym", "aym + 2", "", "macrolanguage ");
            Add(14, "Turkic", "Azerbaijani", "az", "aze", "aze", "aze + 2", "", "macrolanguage ");
            Add(15, "Niger-Congo", "Bambara", "bm", "bam", "bam", "bam", "", "");
            Add(16, "Turkic", "Bashkir", "ba", "bak", "bak", "bak", "", "");
            Add(17, "Language isolate", "Basque", "eu", "eus", "baq", "eus", "", "");
            Add(18, "Indo-European", "Belarusian", "be", "bel", "bel", "bel", "", "");
            Add(19, "Indo-European", "Bengali", "bn", "ben", "ben", "ben", "", "");
            // A collective code: it has two-letter and 639-2 codes but an empty ISO 639-3 column
            // and an empty 639-6 column. Code that needs a 639-3 value for every row must handle
            // the empty string.
            Add(20, "Indo-European", "Bihari languages", "bh", "bih", "bih", "", "", "collective language code for Bhojpuri, Magahi, and Maithili");
            Add(21, "Creole", "Bislama", "bi", "bis", "bis", "bis", "", "");
            Add(22, "Indo-European", "Bosnian", "bs", "bos", "bos", "bos", "boss", "");
            Add(23, "Indo-European", "Breton", "br", "bre", "bre", "bre", "", "");
            Add(24, "Indo-European", "Bulgarian", "bg", "bul", "bul", "bul", "buls", "");
            Add(25, "Sino-Tibetan", "Burmese", "my", "mya", "bur", "mya", "", "");
            Add(26, "Indo-European", "Catalan", "ca", "cat", "cat", "cat", "", "");
            Add(27, "Austronesian", "Chamorro", "ch", "cha", "cha", "cha", "", "");
            Add(28, "Northeast Caucasian", "Chechen", "ce", "che", "che", "che", "", "");
            Add(29, "Niger-Congo", "Chichewa", "ny", "nya", "nya", "nya", "", "");
            Add(30, "Sino-Tibetan", "Chinese", "zh", "zho", "chi", "zho + 13", "", "macrolanguage ");
            Add(31, "Turkic", "Chuvash", "cv", "chv", "chv", "chv", "", "");
            Add(32, "Indo-European", "Cornish", "kw", "cor", "cor", "cor", "", "");
            Add(33, "Indo-European", "Corsican", "co", "cos", "cos", "cos", "", "");
            Add(34, "Algonquian", "Cree", "cr", "cre", "cre", "cre + 6", "", "macrolanguage ");
            Add(35, "Indo-European", "Croatian", "hr", "hrv", "hrv", "hrv", "", "");
            // Another case where the T and B fields differ: "deu" is stored in
            // Code3_IsoCode_639_2T and "ger" in Code3_IsoCode_639_2B. A search for "ger" in the T
            // field alone would miss German.
            Add(36, "Indo-European", "Czech", "cs", "ces", "cze", "ces", "", "");
            Add(37, "Indo-European", "Danish", "da", "dan", "dan", "dan", "", "");
            Add(38, "Indo-European", "Dhivehi", "dv", "div", "div", "div", "", "");
            Add(39, "Indo-European", "Dutch", "nl", "nld", "dut", "nld", "", "");
            Add(40, "Sino-Tibetan", "Dzongkha", "dz", "dzo", "dzo", "dzo", "", "");
            Add(41, "Indo-European", "English", "en", "eng", "eng", "eng", "engs", "");
            Add(42, "Constructed", "Esperanto", "eo", "epo", "epo", "epo", "", "constructed, initiated in 1887");
            Add(43, "Uralic", "Estonian", "et", "est", "est", "est + 2", "", "macrolanguage ");
            Add(44, "Niger-Congo", "Ewe", "ee", "ewe", "ewe", "ewe", "", "");
            Add(45, "Indo-European", "Faroese", "fo", "fao", "fao", "fao", "", "");
            Add(46, "Austronesian", "Fijian", "fj", "fij", "fij", "fij", "", "");
            Add(47, "Uralic", "Finnish", "fi", "fin", "fin", "fin", "", "");
            // A note can link one row to another through its codes. Indonesian names the Malay row
            // by [ms/msa], and the Malay row names Indonesian back as [id/ind], so both entries
            // refer to each other.
            Add(48, "Indo-European", "French", "fr", "fra", "fre", "fra", "fras", "");
            Add(49, "Niger-Congo", "Fulah", "ff", "ful", "ful", "ful + 9", "", "macrolanguage ");
            Add(50, "Indo-European", "Galician", "gl", "glg", "glg", "glg", "", "");
            Add(51, "Kartvelian", "Georgian", "ka", "kat", "geo", "kat", "", "");
            Add(52, "Indo-European", "German", "de", "deu", "ger", "deu", "deus", "");
            // Rows for constructed languages keep a descriptive note, and this one also has a
            // 639-6 value ("idos"). This shows that the 639-6 field is not limited to widely
            // spoken languages.
            Add(53, "Indo-European", "Modern Greek (1453)", "el", "ell", "gre", "ell", "ells", "");
            Add(54, "Tupian", "Guarani", "gn", "grn", "grn", "grn + 5", "", "macrolanguage ");
            Add(55, "Indo-European", "Gujarati", "gu", "guj", "guj", "guj", "", "");
            Add(56, "Creole", "Haitian", "ht", "hat", "hat", "hat", "", "");
            Add(57, "Afro-Asiatic", "Hausa", "ha", "hau", "hau", "hau", "", "");
            Add(58, "Afro-Asiatic", "Hebrew", "he", "heb", "heb", "heb", "", "");
            Add(59, "Niger-Congo", "Herero", "hz", "her", "her", "her", "", "");
            Add(60, "Indo-European", "Hindi", "hi", "hin", "hin", "hin", "hins", "");
            Add(61, "Austronesian", "Hiri Motu", "ho", "hmo", "hmo", "hmo", "", "");
            Add(62, "Uralic", "Hungarian", "hu", "hun", "hun", "hun", "", "");
            Add(63, "Constructed", "Interlingua (International Auxiliary Language Association)", "ia", "ina", "ina", "ina", "", "constructed by the International Auxiliary Language Association");
            Add(64, "Austronesian", "Indonesian", "id", "ind", "ind", "ind", "", "Covered by macrolanguage [ms/msa]");
            Add(65, "Constructed", "Interlingue", "ie", "ile", "ile", "ile", "", "constructed, first published in 1922");
            Add(66, "Indo-European", "Irish", "ga", "gle", "gle", "gle", "", "");
            Add(67, "Niger-Congo", "Igbo", "ig", "ibo", "ibo", "ibo", "", "");
            Add(68, "Eskimo-Aleut", "Inupiaq", "ik", "ipk", "ipk", "ipk + 2", "", "macrolanguage ");
            Add(69, "Constructed", "Ido", "io", "ido", "ido", "ido", "idos", "constructed in 1907 as a variation of Esperanto");
            Add(70, "Indo-European", "Icelandic", "is", "isl", "ice", "isl", "", "");
            Add(71, "Indo-European", "Italian", "it", "ita", "ita", "ita", "itas", "");
            Add(72, "Eskimo-Aleut", "Inuktitut", "iu", "iku", "iku", "iku + 2", "", "macrolanguage ");
            Add(73, "Japonic", "Japanese", "ja", "jpn", "jpn", "jpn", "", "");
            Add(74, "Austronesian", "Javanese", "jv", "jav", "jav", "jav", "", "");
            Add(75, "Eskimo-Aleut", "Kalaallisut", "kl", "kal", "kal", "kal", "", "");
            Add(76, "Dravidian", "Kannada", "kn", "kan", "kan", "kan", "", "");
            Add(77, "Nilo-Saharan", "Kanuri", "kr", "kau", "kau", "kau + 3", "", "macrolanguage ");
            Add(78, "Indo-European", "Kashmiri", "ks", "kas", "kas", "kas", "", "");
            Add(79, "Turkic", "Kazakh", "kk", "kaz", "kaz", "kaz", "", "");
            Add(80, "Austroasiatic", "Khmer", "km", "khm", "khm", "khm", "", "also known as Central Khmer or Cambodian");
            Add(81, "Niger-Congo", "Kikuyu", "ki", "kik", "kik", "kik", "", "");
            Add(82, "Niger-Congo", "Kinyarwanda", "rw", "kin", "kin", "kin", "", "");
            Add(83, "Turkic", "Kyrgyz", "ky", "kir", "kir", "kir", "", "");
            Add(84, "Uralic", "Komi", "kv", "kom", "kom", "kom + 2", "", "macrolanguage ");
            Add(85, "Niger-Congo", "Kongo", "kg", "kon", "kon", "kon + 3", "", "macrolanguage ");
            Add(86, "Koreanic", "Korean", "ko", "kor", "kor", "kor", "", "");
            Add(87, "Indo-European", "Kurdish", "ku", "kur", "kur", "kur + 3", "", "macrolanguage ");
            Add(88, "Niger-Congo", "Kuanyama", "kj", "kua", "kua", "kua", "", "");
            Add(89, "Indo-European", "Latin", "la", "lat", "lat", "lat", "lats", "ancient");
            Add(90, "Indo-European", "Luxembourgish", "lb", "ltz", "ltz", "ltz", "", "");
            Add(91, "Niger-Congo", "Luganda", "lg", "lug", "lug", "lug", "", "");
            Add(93, "Niger-Congo", "Lingala", "ln", "lin", "lin", "lin", "", "");
            Add(94, "Tai-Kadai", "Lao", "lo", "lao", "lao", "lao", "", "");
            Add(95, "Indo-European", "Lithuanian", "lt", "lit", "lit", "lit", "", "");
            Add(96, "Niger-Congo", "Luba-Katanga", "lu", "lub", "lub", "lub", "", "");
            Add(97, "Indo-European", "Latvian", "lv", "lav", "lav", "lav + 2", "", "macrolanguage ");
            Add(98, "Indo-European", "Manx", "gv", "glv", "glv", "glv", "", "");
            Add(99, "Indo-European", "Macedonian", "mk", "mkd", "mac", "mkd", "", "");
            Add(100, "Austronesian", "Malagasy", "mg", "mlg", "mlg", "mlg + 10", "", "macrolanguage ");
            // The id is only a key inside this list and does not follow the alphabetical order of
            // the names. For example, Sichuan Yi (116) sits between Norwegian (115) and South
            // Ndebele (117).
            Add(101, "Austronesian", "Malay (macrolanguage)", "ms", "msa", "may", "msa + 13", "", "macrolanguage, Standard Malay is [zsm], Indonesian is [id/ind]");
            Add(102, "Dravidian", "Malayalam", "ml", "mal", "mal", "mal", "", "");
            Add(103, "Afro-Asiatic", "Maltese", "mt", "mlt", "mlt", "mlt", "", "");
            Add(104, "Austronesian", "Maori", "mi", "mri", "mao", "mri", "", "");
            Add(105, "Indo-European", "Marathi", "mr", "mar", "mar", "mar", "", "");
            Add(106, "Austronesian", "Marshallese", "mh", "mah", "mah", "mah", "", "");
            Add(107, "Mongolic", "Mongolian", "mn", "mon", "mon", "mon + 2", "", "macrolanguage ");
            Add(108, "Austronesian", "Nauru", "na", "nau", "nau", "nau", "", "");
            Add(109, "Dene-Yeniseian", "Navajo", "nv", "nav", "nav", "nav", "", "");
            Add(110, "Niger-Congo", "North Ndebele", "nd", "nde", "nde", "nde", "", "");
            Add(111, "Indo-European", "Nepali", "ne", "nep", "nep", "nep", "", "");
            Add(112, "Niger-Congo", "Ndonga", "ng", "ndo", "ndo", "ndo", "", "");
            Add(113, "Indo-European", "Norwegian Bokmal", "nb", "nob", "nob", "nob", "", "Covered by macrolanguage [no/nor]");
            Add(114, "Indo-European", "Norwegian Nynorsk", "nn", "nno", "nno", "nno", "", "Covered by macrolanguage [no/nor]");
            // Norwegian is stored as a macrolanguage row, and Bokmal (113) and Nynorsk (114) are
            // stored as separate rows. A lookup by "no", "nb" or "nn" therefore returns three
            // different records.
            Add(115, "Indo-European", "Norwegian", "no", "nor", "nor", "nor + 2", "", "macrolanguage, Bokmal is [nb/nob], Nynorsk is [nn/nno]");
            Add(116, "Sino-Tibetan", "Sichuan Yi", "ii", "iii", "iii", "iii", "", "Standard form of Yi languages");
            Add(117, "Niger-Congo", "South Ndebele", "nr", "nbl", "nbl", "nbl", "", "");
            Add(118, "Indo-European", "Occitan", "oc", "oci", "oci", "oci", "", "");
            Add(119, "Algonquian", "Ojibwa", "oj", "oji", "oji", "oji + 7", "", "macrolanguage ");
            Add(120, "Indo-European", "Church Slavic", "cu", "chu", "chu", "chu", "", "ancient, in use by Orthodox Church");
            Add(121, "Afro-Asiatic", "Oromo", "om", "orm", "orm", "orm + 4", "", "macrolanguage ");
            Add(122, "Indo-European", "Oriya", "or", "ori", "ori", "ori", "", "");
            Add(123, "Indo-European", "Ossetian", "os", "oss", "oss", "oss", "", "");
            Add(124, "Indo-European", "Punjabi", "pa", "pan", "pan", "pan", "", "");
            Add(125, "Indo-European", "Pali", "pi", "pli", "pli", "pli", "", "ancient");
            Add(126, "Indo-European", "Persian", "fa", "fas", "per", "fas + 2", "", "macrolanguage ");
            Add(127, "Indo-European", "Polish", "pl", "pol", "pol", "pol", "pols", "");
            Add(128, "Indo-European", "Pashto", "ps", "pus", "pus", "pus + 3", "", "macrolanguage ");
            Add(129, "Indo-European", "Portuguese", "pt", "por", "por", "por", "", "");
            // Slovak is another row where T ("slk") and B ("slo") differ, and the ISO 639-3 column
            // repeats the T value, as it does in the other non-macrolanguage rows with split 639-2
            // codes.
            Add(130, "Quechuan", "Quechua", "qu", "que", "que", "que + 44", "", "macrolanguage ");
            Add(131, "Indo-European", "Romansh", "rm", "roh", "roh", "roh", "", "");
            Add(132, "Niger-Congo", "Kirundi", "rn", "run", "run", "run", "", "");
            Add(133, "Indo-European", "Romanian", "ro", "ron", "rum", "ron", "", "the identifiers mo and mol are deprecated");
            Add(134, "Indo-European", "Russian", "ru", "rus", "rus", "rus", "", "");
            Add(135, "Indo-European", "Sanskrit", "sa", "san", "san", "san", "", "ancient, still spoken");
            Add(136, "Indo-European", "Sardinian", "sc", "srd", "srd", "srd + 4", "", "macrolanguage ");
            Add(137, "Indo-European", "Sindhi", "sd", "snd", "snd", "snd", "", "");
            Add(138, "Uralic", "Northern Sami", "se", "sme", "sme", "sme", "", "");
            Add(139, "Austronesian", "Samoan", "sm", "smo", "smo", "smo", "", "");
            Add(140, "Creole", "Sango", "sg", "sag", "sag", "sag", "", "");
            Add(141, "Indo-European", "Serbian", "sr", "srp", "srp", "srp", "", "the ISO 639-2/T code srp deprecated the ISO 639-2/B code scc");
            Add(142, "Indo-European", "Gaelic, Scottish Gaelic", "gd", "gla", "gla", "gla", "", "");
            Add(143, "Niger-Congo", "Shona", "sn", "sna", "sna", "sna", "", "");
            Add(144, "Indo-European", "Sinhala", "si", "sin", "sin", "sin", "", "");
            Add(145, "Indo-European", "Slovak", "sk", "slk", "slo", "slk", "", "");
            Add(146, "Indo-European", "Slovenian", "sl", "slv", "slv", "slv", "", "");
            Add(147, "Afro-Asiatic", "Somali", "so", "som", "som", "som", "", "");
            Add(148, "Niger-Congo", "Southern Sotho", "st", "sot", "sot", "sot", "", "");
            Add(149, "Indo-European", "Spanish", "es", "spa", "spa", "spa", "", "");
            Add(150, "Austronesian", "Sundanese", "su", "sun", "sun", "sun", "", "");
            Add(151, "Niger-Congo", "Swahili", "sw", "swa", "swa", "swa + 2", "", "macrolanguage ");
            Add(152, "Niger-Congo", "Swati", "ss", "ssw", "ssw", "ssw", "", "");
            Add(153, "Indo-European", "Swedish", "sv", "swe", "swe", "swe", "", "");
            Add(154, "Dravidian", "Tamil", "ta", "tam", "tam", "tam", "", "one of the classical languages of India");
            Add(155, "Dravidian", "Telugu", "te", "tel", "tel", "tel", "", "");
            Add(156, "Indo-European", "Tajik", "tg", "tgk", "tgk", "tgk", "", "");
            Add(157, "Tai-Kadai", "Thai", "th", "tha", "tha", "tha", "", "");
            Add(158, "Afro-Asiatic", "Tigrinya", "ti", "tir", "tir", "tir", "", "");
            Add(159, "Sino-Tibetan", "Tibetan", "bo", "bod", "tib", "bod", "", "");
            Add(160, "Turkic", "Turkmen", "tk", "tuk", "tuk", "tuk", "", "");
            Add(161, "Austronesian", "Tagalog", "tl", "tgl", "tgl", "tgl", "", "Filipino has the code [fil]");
            Add(162, "Niger-Congo", "Tswana", "tn", "tsn", "tsn", "tsn", "", "");
            Add(163, "Austronesian", "Tongan", "to", "ton", "ton", "ton", "", "");
            Add(164, "Turkic", "Turkish", "tr", "tur", "tur", "tur", "", "");
            Add(165, "Niger-Congo", "Tsonga", "ts", "tso", "tso", "tso", "", "");
            Add(166, "Turkic", "Tatar", "tt", "tat", "tat", "tat", "", "");
            // Twi has its own full row, and Akan's row (4) also mentions it in its notes. Because
            // the notes are free text, the relationship between these rows can only be read from
            // them, not from any structured field.
            Add(167, "Niger-Congo", "Twi", "tw", "twi", "twi", "twi", "", "Covered by macrolanguage [ak/aka]");
            Add(168, "Austronesian", "Tahitian", "ty", "tah", "tah", "tah", "", "one of the languages of French Polynesia");
            Add(169, "Turkic", "Uighur", "ug", "uig", "uig", "uig", "", "");
            Add(170, "Indo-European", "Ukrainian", "uk", "ukr", "ukr", "ukr", "", "");
            Add(171, "Indo-European", "Urdu", "ur", "urd", "urd", "urd", "", "");
            Add(172, "Turkic", "Uzbek", "uz", "uzb", "uzb", "uzb + 2", "", "macrolanguage ");
            Add(173, "Niger-Congo", "Venda", "ve", "ven", "ven", "ven", "", "");
            Add(174, "Austroasiatic", "Vietnamese", "vi", "vie", "vie", "vie", "", "");
            Add(175, "Constructed", "Volapuk", "vo", "vol", "vol", "vol", "", "constructed");
            Add(176, "Indo-European", "Walloon", "wa", "wln", "wln", "wln", "", "");
            Add(177, "Indo-European", "Welsh", "cy", "cym", "wel", "cym", "", "");
            Add(178, "Niger-Congo", "Wolof", "wo", "wol", "wol", "wol", "", "");
            Add(179, "Indo-European", "Frisian", "fy", "fry", "fry", "fry", "", "");
            Add(180, "Niger-Congo", "Xhosa", "xh", "xho", "xho", "xho", "", "");
            Add(181, "Indo-European", "Yiddish", "yi", "yid", "yid", "yid + 2", "", "macrolanguage ");
            Add(182, "Niger-Congo", "Yoruba", "yo", "yor", "yor", "yor", "", "");
            Add(183, "Tai-Kadai", "Zhuang", "za", "zha", "zha", "zha + 16", "", "macrolanguage ");
            // Last row. After it, Values holds every entry written above, keyed by the string
            // forms of their ids.
            Add(184, "Niger-Congo", "Zulu", "zu", "zul", "zul", "zul", "", "");
        }

        /// <summary>
        /// Maps one row of literal arguments onto the matching properties of a new
        /// OfflineIsoLanguage and adds it to Values. The numeric id becomes both the collection key
        /// and the record's Id text. All string arguments, including empty ones, are stored as
        /// given, with no trimming or validation.
        /// </summary>
        private void Add(int valueId, string family, string name, string code2, string code3T, string code3B, string code3, string code4, string notes) {
            // The record is created and inserted in one step, so every stored item has all nine
            // fields set. The Id property is formatted with the invariant culture, so id 41
            // becomes "41" no matter which culture the process runs under.
            Values.Add(valueId.ToString(), new OfflineIsoLanguage() {
                Id = valueId.ToString(CultureInfo.InvariantCulture),
                LanguageFamily = family,
                Name = name,
                Code2_IsoCode_639_1 = code2,
                Code3_IsoCode_639_2T = code3T,
                Code3_IsoCode_639_2B = code3B,
                Code_3IsoCode_639_3 = code3,
                Code_4_IsoCode_639_6 = code4,
                Notes = notes
            });
        }
    }
}
