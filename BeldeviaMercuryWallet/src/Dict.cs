/*
 * Holds the wallet's interface wording. Each text key is a pair of private string constants,
 * key_EN and key_NotFound, plus a public static property that picks one of them by switching on
 * the shared Current language. GetDict walks the same keys by reflection instead. It matches each
 * public static string property to the constant named key plus "_" plus a language name, and falls
 * back to key_NotFound. Words registered through AddWords are kept apart and laid over GetDict's
 * map only; the per-key properties never read them. Both paths depend on the constant names, so a
 * key renamed in one place but not the others stops agreeing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
namespace Beldevia.Mercury.Wallet
{
    /// <summary>
    /// Static table of interface texts, one read-only property per text key. Each property returns
    /// its English text while Current is Language.EN. Any other value of Current returns the
    /// key in square brackets, so a text without a translation still shows which key it came from.
    /// New languages are added as one more case in every switch; a property that lacks the new case
    /// falls through to its bracketed key.
    /// </summary>
    public static class Dict
    {
        /// <summary>
        /// Selected interface language, shared by the whole process, with no locking. Every text
        /// property reads it on each access, so changing it affects only texts fetched afterwards.
        /// Labels that already hold a string keep the old wording until they read the property
        /// again. Until it is assigned, it holds the default value of the Language enum.
        /// </summary>
        public static Language Current { get; set; }

        /// <summary>
        /// Names of the languages that have texts, e.g. "EN".
        /// </summary>
        public static string[] Languages => Enum.GetNames(typeof(Language));

        /// <summary>
        /// Words the page added with AddWords; they stand beside the table's texts in GetDict and
        /// replace a text of the same key.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> AddedWords = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Every text key with its text in the given language (the name of a Language member, in
        /// any case and possibly JSON-quoted); a key without a text there gets its bracketed key.
        /// </summary>
        public static Dictionary<string, string> GetDict(string language)
        {
            // Trim('"') strips every leading and trailing double quote, so a JSON value such as
            // "\"en\"" becomes "en". TryParse ignores case, and the suffix is built from the
            // parsed member's own name, so "en" yields "_EN" and matches constants such as
            // Activate_EN. A null or unknown name leaves suffix null. A numeric string such as "7"
            // also parses; unless 7 is a defined member, its name prints as "7", which gives "_7"
            // and matches no constant.
            var suffix = Enum.TryParse(language?.Trim('"'), true, out Language lang) ? "_" + lang : null;
            // A new dictionary on every call, using the default case-sensitive string comparer.
            // "activate" and "Activate" are different keys, so callers must use the property names
            // exactly, including the lowercase ones such as chooseCarnet and subscribe.
            var words = new Dictionary<string, string>();
            // Only public static properties are visited, which includes Current and Languages as
            // well as the text keys; the type test below drops those two. Reflection gives no
            // guaranteed property order, so nothing may depend on the order in which keys were
            // inserted into the result.
            foreach (var property in typeof(Dict).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                // Current (a Language) and Languages (a string array) fail this test. Any later
                // public static string property is treated as a text key, whether or not it has
                // matching constants.
                if (property.PropertyType != typeof(string))
                {
                    continue;
                }

                // The constants carry no access modifier, so they are private, which is why
                // NonPublic is needed; if they were made public, this lookup would miss them and
                // every key would fall back. Const fields are static literal fields, so the Static
                // flag finds them and GetValue(null) reads their value without an instance. The
                // name must be exactly the property name plus the suffix: AddDocument with "_EN"
                // looks up AddDocument_EN.
                var field = suffix == null ? null : typeof(Dict).GetField(property.Name + suffix, BindingFlags.NonPublic | BindingFlags.Static);
                // When the language constant is missing, key_NotFound is read instead. Traced:
                // GetDict("EN") stores "Add document" under AddDocument, and GetDict("xx") stores
                // "[AddDocument]". If a property had neither constant, both lookups return null,
                // the ?. skips GetValue, and the entry is stored as null rather than left out. The
                // Current switch plays no part here, so the result does not depend on Current.
                words[property.Name] = (string)(field ?? typeof(Dict).GetField(property.Name + "_NotFound", BindingFlags.NonPublic | BindingFlags.Static))?.GetValue(null);
            }

            // Runs after the table loop, so an added word replaces a table text of the same key,
            // and keys unknown to the table are simply added. The same added words apply whatever
            // language was asked for. Enumerating a ConcurrentDictionary does not throw while
            // another thread writes to it, but the pass may or may not include such a write.
            foreach (var word in AddedWords)
            {
                // Uses indexer assignment, not Add, so a key that already came from the table is
                // overwritten instead of throwing. Example: after AddWords with {"Save": "Store"},
                // GetDict("EN")["Save"] is "Store", while the Save property still returns "Save".
                words[word.Key] = word.Value;
            }

            // The caller owns this dictionary; changing it affects neither the constants nor
            // AddedWords.
            return words;
        }

        /// <summary>
        /// Copies each pair into AddedWords. A key given again, in this call or a later one, keeps
        /// the last value. Nothing in this class removes added words, and they reach only GetDict,
        /// never the per-key properties. A null dictionary throws when foreach starts, and a null
        /// key throws from the ConcurrentDictionary indexer; pairs copied before that point stay.
        /// The copy is not atomic as a whole, so a concurrent GetDict may see only some of the
        /// pairs.
        /// </summary>
        public static void AddWords(Dictionary<string, string> words)
        {
            foreach (var word in words)
            {
                // Null values are accepted here and later show up as null entries in GetDict's
                // result.
                AddedWords[word.Key] = word.Value;
            }
        }

        /// <summary>
        /// Each key has an _EN constant with the English wording and a _NotFound constant with the
        /// key name in brackets. The property below picks one of the two from Current.
        /// </summary>
        const string Activate_EN = "Activate";
        /// <summary>
        /// The fallback is built from the key name and not from the English text. A screen showing
        /// "[Activate]" therefore means only that Current is not English.
        /// </summary>
        const string Activate_NotFound = "[Activate]";
        /// <summary>
        /// Every key below repeats this accessor: a switch on Current with one case per language
        /// that has a constant, and a default that returns the bracketed fallback. The constants
        /// are compile-time literals, so each read returns the same interned string instance and
        /// costs only the switch.
        /// </summary>
        public static string Activate
        {
            get
            {
                switch (Current)
                {
                    // Only Language.EN has a text of its own. Every other language value,
                    // including any added to the enum later, reaches the default branch.
                    case Language.EN: return Activate_EN;
                    // The default branch also catches enum values that have no named member, so a
                    // cast integer never throws here.
                    default: return Activate_NotFound;
                }
            }
        }

        const string AddDocument_EN = "Add document";
        const string AddDocument_NotFound = "[AddDocument]";
        public static string AddDocument
        {
            get
            {
                switch (Current)
                {
                    // Adding a language needs both a case here and a constant named AddDocument_
                    // plus the exact Language member name. The case serves the property, and the
                    // constant name serves GetDict. With only the case, GetDict still returns the
                    // bracketed key for that language; with only the constant, the property still
                    // does.
                    case Language.EN: return AddDocument_EN;
                    default: return AddDocument_NotFound;
                }
            }
        }

        /// <summary>
        /// AddPreDeclaration and EditPreDeclaration spell PreDeclaration with a capital D, while
        /// keys such as PredeclarationOptions use a lowercase d. Property names and GetDict keys
        /// are both case-sensitive, so a caller must copy each key's casing as it stands.
        /// </summary>
        const string AddPreDeclaration_EN = "Add predeclaration";
        const string AddPreDeclaration_NotFound = "[AddPreDeclaration]";
        public static string AddPreDeclaration
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AddPreDeclaration_EN;
                    default: return AddPreDeclaration_NotFound;
                }
            }
        }

        /// <summary>
        /// The English text repeats the key name in brackets after the word shown. It is returned
        /// exactly as written in this constant.
        /// </summary>
        const string AddShare_EN = "Transfert (AddShare)";
        /// <summary>
        /// The fallback shows "[AddShare]" without the word "Transfert", so outside English this
        /// label loses both parts of its English wording. The separate key Transfert holds that
        /// word alone under its own constants.
        /// </summary>
        const string AddShare_NotFound = "[AddShare]";
        public static string AddShare
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AddShare_EN;
                    default: return AddShare_NotFound;
                }
            }
        }

        /// <summary>
        /// This is one of three transit keys with different wording: AddTransit reads "Add
        /// transit", Transit reads "Transit" and Transits reads "Transit(s)". Each has its own
        /// constants, so editing one text leaves the other two as they are.
        /// </summary>
        const string AddTransit_EN = "Add transit";
        const string AddTransit_NotFound = "[AddTransit]";
        public static string AddTransit
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AddTransit_EN;
                    default: return AddTransit_NotFound;
                }
            }
        }

        /// <summary>
        /// Air, Sea and Ground are one-word labels with their own constants. The Ground key shows
        /// "Land", so a caller choosing among them has to go by the key names, not by the English
        /// words.
        /// </summary>
        const string Air_EN = "Air";
        const string Air_NotFound = "[Air]";
        public static string Air
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Air_EN;
                    default: return Air_NotFound;
                }
            }
        }

        /// <summary>
        /// A plain label with no placeholder, so any state shown next to it, such as on or off, has
        /// to be rendered by the caller. The same holds for AllowOnlyPreNotif.
        /// </summary>
        const string AllowAutomaticTransaction_EN = "Allow automatic transaction";
        const string AllowAutomaticTransaction_NotFound = "[AllowAutomaticTransaction]";
        public static string AllowAutomaticTransaction
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AllowAutomaticTransaction_EN;
                    default: return AllowAutomaticTransaction_NotFound;
                }
            }
        }

        /// <summary>
        /// Heading shown before a list of destinations; the colon at the end expects the list to
        /// follow it.
        /// </summary>
        const string AllowedDestinations_EN = "This carnet may be used in the following countries/Customs territories:";
        /// <summary>
        /// The fallback "[AllowedDestinations]" has no trailing colon, so outside English the list
        /// follows the bracketed key with no separator unless the caller adds one.
        /// </summary>
        const string AllowedDestinations_NotFound = "[AllowedDestinations]";
        public static string AllowedDestinations
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AllowedDestinations_EN;
                    default: return AllowedDestinations_NotFound;
                }
            }
        }

        /// <summary>
        /// Legal notice on the holder's responsibility. The wording is displayed exactly as it is
        /// stored here.
        /// </summary>
        const string AllowedDestinationsCompliance_EN = "The holder of this Carnet and his representative will be held responsible for compliance with the laws and regulations of the country/Customs territory of departure and the countries/Customs territories of importation.";
        /// <summary>
        /// The English sentence is a single line with no line breaks or placeholders, so any
        /// wrapping is left to the view that displays it.
        /// </summary>
        const string AllowedDestinationsCompliance_NotFound = "[AllowedDestinationsCompliance]";
        public static string AllowedDestinationsCompliance
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AllowedDestinationsCompliance_EN;
                    default: return AllowedDestinationsCompliance_NotFound;
                }
            }
        }

        /// <summary>
        /// The key name and the English text use different words for the same thing. Callers use
        /// the key exactly as written, since both lookup paths match it by exact name.
        /// </summary>
        const string AllowOnlyPreNotif_EN = "Allow only pre-notification";
        const string AllowOnlyPreNotif_NotFound = "[AllowOnlyPreNotif]";
        public static string AllowOnlyPreNotif
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AllowOnlyPreNotif_EN;
                    default: return AllowOnlyPreNotif_NotFound;
                }
            }
        }

        /// <summary>
        /// The key and the text both speak of articles, while the Goods key shows "Items". The
        /// table uses no single word for these entries, so searching by English text turns up keys
        /// under different names.
        /// </summary>
        const string ArticleInDouble_EN = "Articles in double";
        const string ArticleInDouble_NotFound = "[ArticleInDouble]";
        public static string ArticleInDouble
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ArticleInDouble_EN;
                    default: return ArticleInDouble_NotFound;
                }
            }
        }

        /// <summary>
        /// The message has no placeholder and cannot name which articles are meant, so any list of
        /// them is shown separately by the caller.
        /// </summary>
        const string ArticleMustBeDeclared_EN = "Articles must be declared";
        const string ArticleMustBeDeclared_NotFound = "[ArticleMustBeDeclared]";
        public static string ArticleMustBeDeclared
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ArticleMustBeDeclared_EN;
                    default: return ArticleMustBeDeclared_NotFound;
                }
            }
        }

        /// <summary>
        /// The key says ask, but the text reads "Send again". DidNotReceive ("Did not receive?") is
        /// a separate key, so a prompt combining the two is built by the caller from both
        /// properties.
        /// </summary>
        const string AskAgain_EN = "Send again";
        const string AskAgain_NotFound = "[AskAgain]";
        public static string AskAgain
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AskAgain_EN;
                    default: return AskAgain_NotFound;
                }
            }
        }

        /// <summary>
        /// The stated minimum of 12 characters is display text only. No length is checked in this
        /// class, so any change to the rule enforced elsewhere has to be copied into this wording
        /// by hand.
        /// </summary>
        const string AtLeastNumbersOfChar_EN = "At least 12 characters (you can use more)";
        /// <summary>
        /// Outside English the whole checklist shows bracketed keys such as
        /// "[AtLeastNumbersOfChar]". These carry none of the figures stated in the English texts:
        /// neither the 12 characters nor the four special characters.
        /// </summary>
        const string AtLeastNumbersOfChar_NotFound = "[AtLeastNumbersOfChar]";
        public static string AtLeastNumbersOfChar
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AtLeastNumbersOfChar_EN;
                    default: return AtLeastNumbersOfChar_NotFound;
                }
            }
        }

        /// <summary>
        /// One of a group of password rule texts: length, capital, digit, lowercase and special
        /// character. The group is meant to be shown together as a checklist.
        /// </summary>
        const string AtLeastOneCapital_EN = "At least one capital letter";
        const string AtLeastOneCapital_NotFound = "[AtLeastOneCapital]";
        public static string AtLeastOneCapital
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AtLeastOneCapital_EN;
                    default: return AtLeastOneCapital_NotFound;
                }
            }
        }

        /// <summary>
        /// The four "At least one" texts share that opening phrase, but each is a separate
        /// constant. A changed wording means editing each matching constant, since there is no
        /// shared prefix constant.
        /// </summary>
        const string AtLeastOneDigit_EN = "At least one digit";
        const string AtLeastOneDigit_NotFound = "[AtLeastOneDigit]";
        public static string AtLeastOneDigit
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AtLeastOneDigit_EN;
                    default: return AtLeastOneDigit_NotFound;
                }
            }
        }

        const string AtLeastOneLowercase_EN = "At least one lowercase letter";
        const string AtLeastOneLowercase_NotFound = "[AtLeastOneLowercase]";
        public static string AtLeastOneLowercase
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AtLeastOneLowercase_EN;
                    default: return AtLeastOneLowercase_NotFound;
                }
            }
        }

        /// <summary>
        /// Lists the accepted special characters @, #, % and $ as display text only. No check of
        /// these characters is made in this class.
        /// </summary>
        const string AtLeastOneSpecialChar_EN = "At least one special character (@, #, % or $)";
        const string AtLeastOneSpecialChar_NotFound = "[AtLeastOneSpecialChar]";
        public static string AtLeastOneSpecialChar
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AtLeastOneSpecialChar_EN;
                    default: return AtLeastOneSpecialChar_NotFound;
                }
            }
        }

        /// <summary>
        /// A singular label. PredeclarationAttachments is a separate key with the plural
        /// "Attachments", and PredeclarationRequiredAttachment holds a full sentence, so the three
        /// are edited independently.
        /// </summary>
        const string Attachment_EN = "Attachment";
        const string Attachment_NotFound = "[Attachment]";
        public static string Attachment
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Attachment_EN;
                    default: return Attachment_NotFound;
                }
            }
        }

        /// <summary>
        /// The error text itself asks whether the environment used for login and the one used for
        /// the request differ.
        /// </summary>
        const string AuthenticationError_EN = "Authentication error. Preprod/Prod mismatch ?";
        const string AuthenticationError_NotFound = "[AuthenticationError]";
        public static string AuthenticationError
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AuthenticationError_EN;
                    default: return AuthenticationError_NotFound;
                }
            }
        }

        /// <summary>
        /// The condition "at startup" appears only in the English text, not in the key name, so a
        /// search of key names for startup finds nothing.
        /// </summary>
        const string AutoLogin_EN = "Auto-login at startup";
        const string AutoLogin_NotFound = "[AutoLogin]";
        public static string AutoLogin
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return AutoLogin_EN;
                    default: return AutoLogin_NotFound;
                }
            }
        }

        /// <summary>
        /// Has no placeholder, so any count or value to show with it must be joined by the caller,
        /// with its own separator.
        /// </summary>
        const string Available_EN = "Available";
        const string Available_NotFound = "[Available]";
        public static string Available
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Available_EN;
                    default: return Available_NotFound;
                }
            }
        }

        /// <summary>
        /// Shown when the old PIN entered does not equal the current PIN.
        /// </summary>
        const string BadOldPin_EN = "Old Pin not match with current Pin Code";
        /// <summary>
        /// OldPinCode is the field label and this key is its error message. Both mention the old
        /// PIN but are separate constants, so rewording one does not touch the other.
        /// </summary>
        const string BadOldPin_NotFound = "[BadOldPin]";
        public static string BadOldPin
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return BadOldPin_EN;
                    default: return BadOldPin_NotFound;
                }
            }
        }

        const string Both_EN = "Both";
        const string Both_NotFound = "[Both]";
        public static string Both
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Both_EN;
                    default: return Both_NotFound;
                }
            }
        }

        /// <summary>
        /// The English word "Cancel" is also the text of ConfirmKeyPrepareTravelOk and
        /// ConfirmKeyShareTravelCancel. The three keys have separate constants, so changing this
        /// one leaves the dialog buttons as they are.
        /// </summary>
        const string Cancel_EN = "Cancel";
        const string Cancel_NotFound = "[Cancel]";
        public static string Cancel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Cancel_EN;
                    default: return Cancel_NotFound;
                }
            }
        }

        /// <summary>
        /// CancellationCode, CancellationRemarks and CancellationTime share a prefix only in their
        /// names. Their English texts are plain field labels with no colon, unlike labels such as
        /// TotalValue that end in one.
        /// </summary>
        const string CancellationCode_EN = "Cancellation code";
        const string CancellationCode_NotFound = "[CancellationCode]";
        public static string CancellationCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CancellationCode_EN;
                    default: return CancellationCode_NotFound;
                }
            }
        }

        const string CancellationRemarks_EN = "Cancellation remarks";
        const string CancellationRemarks_NotFound = "[CancellationRemarks]";
        public static string CancellationRemarks
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CancellationRemarks_EN;
                    default: return CancellationRemarks_NotFound;
                }
            }
        }

        const string CancellationTime_EN = "Cancellation time";
        const string CancellationTime_NotFound = "[CancellationTime]";
        public static string CancellationTime
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CancellationTime_EN;
                    default: return CancellationTime_NotFound;
                }
            }
        }

        /// <summary>
        /// The key ends in ID with both letters capitalised. Keys are matched case-sensitively, so
        /// a caller writing CardPassportId would find no property and no GetDict entry.
        /// </summary>
        const string CardPassportID_EN = "Card / Passport ID";
        const string CardPassportID_NotFound = "[CardPassportID]";
        public static string CardPassportID
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CardPassportID_EN;
                    default: return CardPassportID_NotFound;
                }
            }
        }

        /// <summary>
        /// The key is Carnet, but the text shown is "Carnet details".
        /// </summary>
        const string Carnet_EN = "Carnet details";
        const string Carnet_NotFound = "[Carnet]";
        public static string Carnet
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Carnet_EN;
                    default: return Carnet_NotFound;
                }
            }
        }

        /// <summary>
        /// Shown when the carnet asked for is already in the wallet.
        /// </summary>
        const string CarnetAlreadyExist_EN = "Carnet already downloaded";
        /// <summary>
        /// The key name uses Exist without a trailing s, and callers must use that exact spelling
        /// in both the property name and any GetDict lookup.
        /// </summary>
        const string CarnetAlreadyExist_NotFound = "[CarnetAlreadyExist]";
        public static string CarnetAlreadyExist
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetAlreadyExist_EN;
                    default: return CarnetAlreadyExist_NotFound;
                }
            }
        }

        /// <summary>
        /// CarnetDownload reads "Carnet download" and Download reads "Download". They are separate
        /// keys, so the generic button word and the carnet heading can be reworded on their own.
        /// </summary>
        const string CarnetDownload_EN = "Carnet download";
        const string CarnetDownload_NotFound = "[CarnetDownload]";
        public static string CarnetDownload
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetDownload_EN;
                    default: return CarnetDownload_NotFound;
                }
            }
        }

        const string CarnetNotFound_EN = "Carnet not found";
        /// <summary>
        /// The key name itself ends in NotFound, so its fallback constant is
        /// CarnetNotFound_NotFound. GetDict builds that name by appending "_NotFound" to the
        /// property name, so the doubled word is required; renaming this constant would leave
        /// GetDict with no fallback for the key.
        /// </summary>
        const string CarnetNotFound_NotFound = "[CarnetNotFound]";
        public static string CarnetNotFound
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetNotFound_EN;
                    default: return CarnetNotFound_NotFound;
                }
            }
        }

        /// <summary>
        /// The text says "Carnet number or ID", while CarnetNumberRequired says "Carnet number / ID
        /// required". The two wordings are separate constants and do not follow each other.
        /// </summary>
        const string CarnetNumber_EN = "Carnet number or ID";
        const string CarnetNumber_NotFound = "[CarnetNumber]";
        public static string CarnetNumber
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetNumber_EN;
                    default: return CarnetNumber_NotFound;
                }
            }
        }

        const string CarnetNumberRequired_EN = "Carnet number / ID required";
        const string CarnetNumberRequired_NotFound = "[CarnetNumberRequired]";
        public static string CarnetNumberRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetNumberRequired_EN;
                    default: return CarnetNumberRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// Refers to the carnet's PIN, which is distinct from PinCode ("Wallet PIN code"). Keeping
        /// the two keys apart keeps the two PINs apart on screen.
        /// </summary>
        const string CarnetPinCode_EN = "Carnet PIN code";
        const string CarnetPinCode_NotFound = "[CarnetPinCode]";
        public static string CarnetPinCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetPinCode_EN;
                    default: return CarnetPinCode_NotFound;
                }
            }
        }

        const string CarnetPinCodeRequired_EN = "Carnet PIN code required";
        const string CarnetPinCodeRequired_NotFound = "[CarnetPinCodeRequired]";
        public static string CarnetPinCodeRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetPinCodeRequired_EN;
                    default: return CarnetPinCodeRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// A plural heading. Carnet shows "Carnet details" and NotificationsCarnet shows "Carnet",
        /// so three keys give three different carnet labels.
        /// </summary>
        const string Carnets_EN = "Carnets";
        const string Carnets_NotFound = "[Carnets]";
        public static string Carnets
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Carnets_EN;
                    default: return Carnets_NotFound;
                }
            }
        }

        /// <summary>
        /// CarnetStatus1 to CarnetStatus8 each hold the text for one carnet status. The digit in
        /// the key name is the only link between a status and its text here: 1 Issued, 2 Activated,
        /// 3 Returned, 4 Canceled, 5 Blocked, 6 Expired, 7 Claims, 8 Archived.
        /// </summary>
        const string CarnetStatus1_EN = "Issued";
        /// <summary>
        /// A caller that turns a status number into a key, e.g. "CarnetStatus" + 3, gets
        /// "CarnetStatus3", and GetDict("EN") maps it to "Returned". Keys exist for 1 to 8 only. A
        /// status of 0 or 9 produces a name with no entry, and indexing the dictionary with it
        /// throws KeyNotFoundException.
        /// </summary>
        const string CarnetStatus1_NotFound = "[CarnetStatus1]";
        public static string CarnetStatus1
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetStatus1_EN;
                    default: return CarnetStatus1_NotFound;
                }
            }
        }

        const string CarnetStatus2_EN = "Activated";
        const string CarnetStatus2_NotFound = "[CarnetStatus2]";
        public static string CarnetStatus2
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetStatus2_EN;
                    default: return CarnetStatus2_NotFound;
                }
            }
        }

        const string CarnetStatus3_EN = "Returned";
        const string CarnetStatus3_NotFound = "[CarnetStatus3]";
        public static string CarnetStatus3
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetStatus3_EN;
                    default: return CarnetStatus3_NotFound;
                }
            }
        }

        const string CarnetStatus4_EN = "Canceled";
        const string CarnetStatus4_NotFound = "[CarnetStatus4]";
        public static string CarnetStatus4
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetStatus4_EN;
                    default: return CarnetStatus4_NotFound;
                }
            }
        }

        const string CarnetStatus5_EN = "Blocked";
        const string CarnetStatus5_NotFound = "[CarnetStatus5]";
        public static string CarnetStatus5
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetStatus5_EN;
                    default: return CarnetStatus5_NotFound;
                }
            }
        }

        const string CarnetStatus6_EN = "Expired";
        const string CarnetStatus6_NotFound = "[CarnetStatus6]";
        public static string CarnetStatus6
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetStatus6_EN;
                    default: return CarnetStatus6_NotFound;
                }
            }
        }

        const string CarnetStatus7_EN = "Claims";
        const string CarnetStatus7_NotFound = "[CarnetStatus7]";
        public static string CarnetStatus7
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetStatus7_EN;
                    default: return CarnetStatus7_NotFound;
                }
            }
        }

        /// <summary>
        /// This is the highest numbered status key. A ninth status would need a new pair of
        /// constants and a property named CarnetStatus9 before either lookup path could serve it.
        /// </summary>
        const string CarnetStatus8_EN = "Archived";
        const string CarnetStatus8_NotFound = "[CarnetStatus8]";
        public static string CarnetStatus8
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CarnetStatus8_EN;
                    default: return CarnetStatus8_NotFound;
                }
            }
        }

        /// <summary>
        /// The label asks for the number with its national prefix, in the form "+national prefix".
        /// </summary>
        const string Cell_EN = "Mobile Number (+national prefix)";
        /// <summary>
        /// The fallback "[Cell]" drops the hint about the national prefix, so outside English the
        /// expected number format is no longer shown.
        /// </summary>
        const string Cell_NotFound = "[Cell]";
        public static string Cell
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Cell_EN;
                    default: return Cell_NotFound;
                }
            }
        }

        /// <summary>
        /// Cell, CellNumber and CodeCell all label a phone number in different words; only Cell
        /// mentions the prefix. Each is its own key.
        /// </summary>
        const string CellNumber_EN = "Cell number";
        const string CellNumber_NotFound = "[CellNumber]";
        public static string CellNumber
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CellNumber_EN;
                    default: return CellNumber_NotFound;
                }
            }
        }

        /// <summary>
        /// The key writes Cellphone as one word, while the text says "Cell phone" as two, and the
        /// related keys Cell and CellNumber use neither form. Use the key exactly as declared.
        /// </summary>
        const string CellphoneInvalid_EN = "Cell phone invalid";
        const string CellphoneInvalid_NotFound = "[CellphoneInvalid]";
        public static string CellphoneInvalid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CellphoneInvalid_EN;
                    default: return CellphoneInvalid_NotFound;
                }
            }
        }

        const string CellphoneRequired_EN = "Cell phone required";
        const string CellphoneRequired_NotFound = "[CellphoneRequired]";
        public static string CellphoneRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CellphoneRequired_EN;
                    default: return CellphoneRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// ChangePassword, ChangePhoneNumber and ChangePinCode are three separate keys. Their texts
        /// all start with "Change", but there is no shared prefix constant, so rewording that verb
        /// means editing each.
        /// </summary>
        const string ChangePassword_EN = "Change password";
        const string ChangePassword_NotFound = "[ChangePassword]";
        public static string ChangePassword
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ChangePassword_EN;
                    default: return ChangePassword_NotFound;
                }
            }
        }

        const string ChangePhoneNumber_EN = "Change phone number";
        const string ChangePhoneNumber_NotFound = "[ChangePhoneNumber]";
        public static string ChangePhoneNumber
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ChangePhoneNumber_EN;
                    default: return ChangePhoneNumber_NotFound;
                }
            }
        }

        const string ChangePinCode_EN = "Change PIN code";
        const string ChangePinCode_NotFound = "[ChangePinCode]";
        public static string ChangePinCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ChangePinCode_EN;
                    default: return ChangePinCode_NotFound;
                }
            }
        }

        /// <summary>
        /// Despite the key name, the text asks the user to look for a code in a text message. It
        /// holds no phone number and no placeholder for one.
        /// </summary>
        const string CheckPhoneNumber_EN = "Check your text for code";
        const string CheckPhoneNumber_NotFound = "[CheckPhoneNumber]";
        public static string CheckPhoneNumber
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CheckPhoneNumber_EN;
                    default: return CheckPhoneNumber_NotFound;
                }
            }
        }

        /// <summary>
        /// The key starts with a lowercase letter, and callers refer to it by that exact name.
        /// Keeping the case of the property name matters because C# names are case-sensitive.
        /// </summary>
        const string chooseCarnet_EN = "You must select a carnet";
        /// <summary>
        /// SelectCarnet is a separate key with the shorter text "Select carnet"; this one holds the
        /// full sentence "You must select a carnet".
        /// </summary>
        const string chooseCarnet_NotFound = "[chooseCarnet]";
        public static string chooseCarnet
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return chooseCarnet_EN;
                    default: return chooseCarnet_NotFound;
                }
            }
        }

        /// <summary>
        /// City, State, Street1, NPA and Country are address labels. Only Country carries the
        /// required-field asterisk in its text, and only City, Street1, NPA and Country have a
        /// matching Required message key.
        /// </summary>
        const string City_EN = "City";
        const string City_NotFound = "[City]";
        public static string City
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return City_EN;
                    default: return City_NotFound;
                }
            }
        }

        const string CityRequired_EN = "City required";
        const string CityRequired_NotFound = "[CityRequired]";
        public static string CityRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CityRequired_EN;
                    default: return CityRequired_NotFound;
                }
            }
        }

        const string ClickToAcceptQrConditions_EN = "I, duly authorised, declare the items described in the General list for this transaction. I undertake to comply with the laws, regulations of the country/Customs territory where the declaration is made to. I confirm that the information given is true and complete.";
        const string ClickToAcceptQrConditions_NotFound = "[ClickToAcceptQrConditions]";
        public static string ClickToAcceptQrConditions
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ClickToAcceptQrConditions_EN;
                    default: return ClickToAcceptQrConditions_NotFound;
                }
            }
        }

        const string Close_EN = "Close";
        const string Close_NotFound = "[Close]";
        public static string Close
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Close_EN;
                    default: return Close_NotFound;
                }
            }
        }

        /// <summary>
        /// The bare word "Code". CodeCell, SmsCode, VerificationCode, ConfirmationCode and
        /// TransactionCode are each separate keys with their own wording.
        /// </summary>
        const string Code_EN = "Code";
        const string Code_NotFound = "[Code]";
        public static string Code
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Code_EN;
                    default: return Code_NotFound;
                }
            }
        }

        /// <summary>
        /// The slash in "Code / Cell" is part of the text, and there is no placeholder for either
        /// value.
        /// </summary>
        const string CodeCell_EN = "Code / Cell";
        const string CodeCell_NotFound = "[CodeCell]";
        public static string CodeCell
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CodeCell_EN;
                    default: return CodeCell_NotFound;
                }
            }
        }

        /// <summary>
        /// One text serves both directions, "Expand/Collapse", so nothing here changes with the
        /// state of the list.
        /// </summary>
        const string CollapseDestinations_EN = "Expand/Collapse allowed destinations";
        const string CollapseDestinations_NotFound = "[CollapseDestinations]";
        public static string CollapseDestinations
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CollapseDestinations_EN;
                    default: return CollapseDestinations_NotFound;
                }
            }
        }

        /// <summary>
        /// Company is the single word, CompanyName is the field label and CompanyNameRequired is
        /// its error message. The three are separate constants.
        /// </summary>
        const string Company_EN = "Company";
        const string Company_NotFound = "[Company]";
        public static string Company
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Company_EN;
                    default: return Company_NotFound;
                }
            }
        }

        const string CompanyName_EN = "Company name";
        const string CompanyName_NotFound = "[CompanyName]";
        public static string CompanyName
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CompanyName_EN;
                    default: return CompanyName_NotFound;
                }
            }
        }

        const string CompanyNameRequired_EN = "Company name required";
        const string CompanyNameRequired_NotFound = "[CompanyNameRequired]";
        public static string CompanyNameRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CompanyNameRequired_EN;
                    default: return CompanyNameRequired_NotFound;
                }
            }
        }

        const string ConfirmAcceptQrConditions_EN = "I confirm";
        const string ConfirmAcceptQrConditions_NotFound = "[ConfirmAcceptQrConditions]";
        public static string ConfirmAcceptQrConditions
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ConfirmAcceptQrConditions_EN;
                    default: return ConfirmAcceptQrConditions_NotFound;
                }
            }
        }

        const string Confirmation_EN = "Confirmation";
        const string Confirmation_NotFound = "[Confirmation]";
        public static string Confirmation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Confirmation_EN;
                    default: return Confirmation_NotFound;
                }
            }
        }

        /// <summary>
        /// The same kind of label as VerificationCode ("Verification code"). The two keys are
        /// separate constants, so they can be reworded apart.
        /// </summary>
        const string ConfirmationCode_EN = "Confirmation code";
        const string ConfirmationCode_NotFound = "[ConfirmationCode]";
        public static string ConfirmationCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ConfirmationCode_EN;
                    default: return ConfirmationCode_NotFound;
                }
            }
        }

        /// <summary>
        /// In the dialog for leaving an unsaved travel, the Cancel key shows "Keep editing" and the
        /// Ok key shows "Cancel". The names describe the buttons' roles, not the words shown on
        /// them.
        /// </summary>
        const string ConfirmKeyPrepareTravelCancel_EN = "Keep editing";
        const string ConfirmKeyPrepareTravelCancel_NotFound = "[ConfirmKeyPrepareTravelCancel]";
        public static string ConfirmKeyPrepareTravelCancel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ConfirmKeyPrepareTravelCancel_EN;
                    default: return ConfirmKeyPrepareTravelCancel_NotFound;
                }
            }
        }

        /// <summary>
        /// Text for the confirming button of the leave-without-saving dialog. Despite the key name
        /// Ok, it reads "Cancel".
        /// </summary>
        const string ConfirmKeyPrepareTravelOk_EN = "Cancel";
        /// <summary>
        /// Outside English the two buttons show "[ConfirmKeyPrepareTravelCancel]" and
        /// "[ConfirmKeyPrepareTravelOk]", so the reversed wording of the English texts disappears
        /// along with them.
        /// </summary>
        const string ConfirmKeyPrepareTravelOk_NotFound = "[ConfirmKeyPrepareTravelOk]";
        public static string ConfirmKeyPrepareTravelOk
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ConfirmKeyPrepareTravelOk_EN;
                    default: return ConfirmKeyPrepareTravelOk_NotFound;
                }
            }
        }

        /// <summary>
        /// Unlike the prepare-travel pair, the share dialog's keys match their texts: Cancel shows
        /// "Cancel" and Ok shows "Confirm".
        /// </summary>
        const string ConfirmKeyShareTravelCancel_EN = "Cancel";
        const string ConfirmKeyShareTravelCancel_NotFound = "[ConfirmKeyShareTravelCancel]";
        public static string ConfirmKeyShareTravelCancel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ConfirmKeyShareTravelCancel_EN;
                    default: return ConfirmKeyShareTravelCancel_NotFound;
                }
            }
        }

        const string ConfirmKeyShareTravelOk_EN = "Confirm";
        const string ConfirmKeyShareTravelOk_NotFound = "[ConfirmKeyShareTravelOk]";
        public static string ConfirmKeyShareTravelOk
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ConfirmKeyShareTravelOk_EN;
                    default: return ConfirmKeyShareTravelOk_NotFound;
                }
            }
        }

        /// <summary>
        /// The \' escape in the constant yields a plain apostrophe in the text.
        /// </summary>
        const string ConfirmQuitPrepareTravel_EN = "Warning, you changed an information on this travel and didn\'t save the changes. Do you really want to proceed?";
        const string ConfirmQuitPrepareTravel_NotFound = "[ConfirmQuitPrepareTravel]";
        public static string ConfirmQuitPrepareTravel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ConfirmQuitPrepareTravel_EN;
                    default: return ConfirmQuitPrepareTravel_NotFound;
                }
            }
        }

        /// <summary>
        /// The trailing asterisk marks the field as required and is part of the text itself.
        /// </summary>
        const string Country_EN = "Country *";
        /// <summary>
        /// The fallback "[Country]" has no asterisk, so outside English the field no longer shows
        /// as required. FromCountry and ToCountry behave the same way.
        /// </summary>
        const string Country_NotFound = "[Country]";
        public static string Country
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Country_EN;
                    default: return Country_NotFound;
                }
            }
        }

        const string CountryRequired_EN = "Country required";
        const string CountryRequired_NotFound = "[CountryRequired]";
        public static string CountryRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CountryRequired_EN;
                    default: return CountryRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// Register reads "Create profile", while Create is the bare verb under its own key. The
        /// two texts are edited separately.
        /// </summary>
        const string Create_EN = "Create";
        const string Create_NotFound = "[Create]";
        public static string Create
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Create_EN;
                    default: return Create_NotFound;
                }
            }
        }

        const string CustomsPortOffice_EN = "Customs port/office";
        const string CustomsPortOffice_NotFound = "[CustomsPortOffice]";
        public static string CustomsPortOffice
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return CustomsPortOffice_EN;
                    default: return CustomsPortOffice_NotFound;
                }
            }
        }

        const string Date_EN = "Date";
        const string Date_NotFound = "[Date]";
        public static string Date
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Date_EN;
                    default: return Date_NotFound;
                }
            }
        }

        /// <summary>
        /// The key says goods, but the text reads "Declared items".
        /// ValidationErrorNotSameDeclaredGoods ("Declared items mismatch") carries the same wording
        /// in a separate constant.
        /// </summary>
        const string DeclaredGoods_EN = "Declared items";
        const string DeclaredGoods_NotFound = "[DeclaredGoods]";
        public static string DeclaredGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeclaredGoods_EN;
                    default: return DeclaredGoods_NotFound;
                }
            }
        }

        /// <summary>
        /// The key and the text describe the same group in different words, importation against
        /// "not being re-exported". ValidationErrorNotSameDefinitiveImportationGoods keeps the
        /// key's wording in its text, "Definitive imported items mismatch".
        /// </summary>
        const string DefinitiveImportationGoods_EN = "Items not being re-exported";
        const string DefinitiveImportationGoods_NotFound = "[DefinitiveImportationGoods]";
        public static string DefinitiveImportationGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DefinitiveImportationGoods_EN;
                    default: return DefinitiveImportationGoods_NotFound;
                }
            }
        }

        const string DeleteAccount_EN = "Delete my account";
        const string DeleteAccount_NotFound = "[DeleteAccount]";
        public static string DeleteAccount
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeleteAccount_EN;
                    default: return DeleteAccount_NotFound;
                }
            }
        }

        /// <summary>
        /// Confirmation text for deleting the account. It states that carnet and transaction data
        /// are kept after the account is deleted.
        /// </summary>
        const string DeleteAccountText_EN = "Are you sure you want to DELETE your account? This cannot be undone. Once deleted, you will not be able to access your account anymore. Carnet and transaction data will NOT be deleted.";
        const string DeleteAccountText_NotFound = "[DeleteAccountText]";
        public static string DeleteAccountText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeleteAccountText_EN;
                    default: return DeleteAccountText_NotFound;
                }
            }
        }

        /// <summary>
        /// The title is the generic word "Warning", not a phrase about deletion. The deletion
        /// wording sits only in DeleteAccountText and DeleteAccount.
        /// </summary>
        const string DeleteAccountTitle_EN = "Warning";
        const string DeleteAccountTitle_NotFound = "[DeleteAccountTitle]";
        public static string DeleteAccountTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeleteAccountTitle_EN;
                    default: return DeleteAccountTitle_NotFound;
                }
            }
        }

        /// <summary>
        /// Carnet and travel deletion use matching pairs, DeleteCarnetText/DeleteCarnetTitle and
        /// DeleteTravelText/DeleteTravelTitle. Their texts differ only in the word carnet or
        /// travel, yet each is its own constant.
        /// </summary>
        const string DeleteCarnetText_EN = "Do you really want to delete this carnet ?";
        const string DeleteCarnetText_NotFound = "[DeleteCarnetText]";
        public static string DeleteCarnetText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeleteCarnetText_EN;
                    default: return DeleteCarnetText_NotFound;
                }
            }
        }

        const string DeleteCarnetTitle_EN = "Delete carnet";
        const string DeleteCarnetTitle_NotFound = "[DeleteCarnetTitle]";
        public static string DeleteCarnetTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeleteCarnetTitle_EN;
                    default: return DeleteCarnetTitle_NotFound;
                }
            }
        }

        /// <summary>
        /// Pre-declaration delete dialog. This constant is the body text; DeletePredeclarationTitle
        /// is its title.
        /// </summary>
        const string DeletePredeclarationText_EN = "This pre-declaration will be deleted permanently. Are you sure you want to proceed?";
        const string DeletePredeclarationText_NotFound = "[DeletePredeclarationText]";
        public static string DeletePredeclarationText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeletePredeclarationText_EN;
                    default: return DeletePredeclarationText_NotFound;
                }
            }
        }

        /// <summary>
        /// Title of the same dialog, which reads "Delete".
        /// </summary>
        const string DeletePredeclarationTitle_EN = "Delete";
        const string DeletePredeclarationTitle_NotFound = "[DeletePredeclarationTitle]";
        public static string DeletePredeclarationTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeletePredeclarationTitle_EN;
                    default: return DeletePredeclarationTitle_NotFound;
                }
            }
        }

        /// <summary>
        /// Short button text "Delete"; the longer dialog texts are DeleteTravelText and
        /// DeleteTravelTitle.
        /// </summary>
        const string DeleteTravel_EN = "Delete";
        const string DeleteTravel_NotFound = "[DeleteTravel]";
        public static string DeleteTravel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeleteTravel_EN;
                    default: return DeleteTravel_NotFound;
                }
            }
        }

        const string DeleteTravelText_EN = "Do you really want to delete this travel ?";
        const string DeleteTravelText_NotFound = "[DeleteTravelText]";
        public static string DeleteTravelText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeleteTravelText_EN;
                    default: return DeleteTravelText_NotFound;
                }
            }
        }

        const string DeleteTravelTitle_EN = "Delete travel";
        const string DeleteTravelTitle_NotFound = "[DeleteTravelTitle]";
        public static string DeleteTravelTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DeleteTravelTitle_EN;
                    default: return DeleteTravelTitle_NotFound;
                }
            }
        }

        /// <summary>
        /// The slash joins two labels into one text. There is no key for departure or destination
        /// alone; From and To are the separate prefixed labels.
        /// </summary>
        const string DepartureDestination_EN = "Departure/Destination";
        const string DepartureDestination_NotFound = "[DepartureDestination]";
        public static string DepartureDestination
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DepartureDestination_EN;
                    default: return DepartureDestination_NotFound;
                }
            }
        }

        const string Details_EN = "Details";
        const string Details_NotFound = "[Details]";
        public static string Details
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Details_EN;
                    default: return Details_NotFound;
                }
            }
        }

        /// <summary>
        /// Ends in a question mark with no space before it, unlike texts such as DeleteCarnetText
        /// that put a space before it.
        /// </summary>
        const string DidNotReceive_EN = "Did not receive?";
        const string DidNotReceive_NotFound = "[DidNotReceive]";
        public static string DidNotReceive
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DidNotReceive_EN;
                    default: return DidNotReceive_NotFound;
                }
            }
        }

        const string Documents_EN = "Documents";
        const string Documents_NotFound = "[Documents]";
        public static string Documents
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Documents_EN;
                    default: return Documents_NotFound;
                }
            }
        }

        /// <summary>
        /// Introduces a list but, unlike AllowedDestinations, ends without a colon; a caller that
        /// wants one must add it.
        /// </summary>
        const string DocumentsPresented_EN = "In support of this declaration, present the following documents";
        const string DocumentsPresented_NotFound = "[DocumentsPresented]";
        public static string DocumentsPresented
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return DocumentsPresented_EN;
                    default: return DocumentsPresented_NotFound;
                }
            }
        }

        const string Download_EN = "Download";
        const string Download_NotFound = "[Download]";
        public static string Download
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Download_EN;
                    default: return Download_NotFound;
                }
            }
        }

        const string EditPreDeclaration_EN = "Edit predeclaration";
        const string EditPreDeclaration_NotFound = "[EditPreDeclaration]";
        public static string EditPreDeclaration
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EditPreDeclaration_EN;
                    default: return EditPreDeclaration_NotFound;
                }
            }
        }

        /// <summary>
        /// The key says EditTravel, but the text is just "Edit". ModifyTravel reads "Modify
        /// travel", so two keys label the same kind of action in different words.
        /// </summary>
        const string EditTravel_EN = "Edit";
        const string EditTravel_NotFound = "[EditTravel]";
        public static string EditTravel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EditTravel_EN;
                    default: return EditTravel_NotFound;
                }
            }
        }

        /// <summary>
        /// Username also shows "Email". Both keys exist, so the two places can be reworded
        /// separately.
        /// </summary>
        const string Email_EN = "Email";
        const string Email_NotFound = "[Email]";
        public static string Email
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Email_EN;
                    default: return Email_NotFound;
                }
            }
        }

        /// <summary>
        /// EmailInvalid and EmailRequired use the same Invalid and Required suffixes as the cell
        /// phone keys, one message per failed check.
        /// </summary>
        const string EmailInvalid_EN = "Email not valid";
        const string EmailInvalid_NotFound = "[EmailInvalid]";
        public static string EmailInvalid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EmailInvalid_EN;
                    default: return EmailInvalid_NotFound;
                }
            }
        }

        const string EmailRequired_EN = "Email required";
        const string EmailRequired_NotFound = "[EmailRequired]";
        public static string EmailRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EmailRequired_EN;
                    default: return EmailRequired_NotFound;
                }
            }
        }

        const string EnterComment_EN = "Enter your comment";
        const string EnterComment_NotFound = "[EnterComment]";
        public static string EnterComment
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EnterComment_EN;
                    default: return EnterComment_NotFound;
                }
            }
        }

        /// <summary>
        /// Capitalises "Wallet PIN Code", while PinCode writes "Wallet PIN code"; each constant is
        /// shown exactly as stored.
        /// </summary>
        const string EnterPinCode_EN = "Enter Wallet PIN Code";
        const string EnterPinCode_NotFound = "[EnterPinCode]";
        public static string EnterPinCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EnterPinCode_EN;
                    default: return EnterPinCode_NotFound;
                }
            }
        }

        /// <summary>
        /// Placeholder text that suggests the kind of details to enter, such as a flight number or
        /// licence plate.
        /// </summary>
        const string EnterUrRemarks_EN = "Enter your remarks, flight number, license plate, ...";
        /// <summary>
        /// Remarks labels the same kind of field and reads "Extra details"; this key holds only the
        /// placeholder text.
        /// </summary>
        const string EnterUrRemarks_NotFound = "[EnterUrRemarks]";
        public static string EnterUrRemarks
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EnterUrRemarks_EN;
                    default: return EnterUrRemarks_NotFound;
                }
            }
        }

        /// <summary>
        /// The key runs the letters together with no separator, while the text reads "EOR / ID".
        /// Callers use the key as written.
        /// </summary>
        const string EORID_EN = "EOR / ID";
        const string EORID_NotFound = "[EORID]";
        public static string EORID
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EORID_EN;
                    default: return EORID_NotFound;
                }
            }
        }

        /// <summary>
        /// A bare title word. The message texts such as ErrorDownloadCarnet are separate keys.
        /// </summary>
        const string Error_EN = "Error";
        const string Error_NotFound = "[Error]";
        public static string Error
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Error_EN;
                    default: return Error_NotFound;
                }
            }
        }

        /// <summary>
        /// This key puts Error first, unlike PreDeclarationDeleteError and TravelSaveError, which
        /// put it last. Each key must be called with its own word order.
        /// </summary>
        const string ErrorDownloadCarnet_EN = "Unable to download the Carnet. Please check your record and try again or contact your Issuing Association.";
        const string ErrorDownloadCarnet_NotFound = "[ErrorDownloadCarnet]";
        public static string ErrorDownloadCarnet
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ErrorDownloadCarnet_EN;
                    default: return ErrorDownloadCarnet_NotFound;
                }
            }
        }

        /// <summary>
        /// EstimatedTime and CancellationTime are time labels with no format in the text, so any
        /// date or time value beside them is formatted by the caller.
        /// </summary>
        const string EstimatedTime_EN = "Estimated time";
        const string EstimatedTime_NotFound = "[EstimatedTime]";
        public static string EstimatedTime
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return EstimatedTime_EN;
                    default: return EstimatedTime_NotFound;
                }
            }
        }

        /// <summary>
        /// ExportReimport and ImportReexport write "Reimport" and "Reexport" without hyphens. Type4
        /// and Type5 write "Re-export" and "Re-import", so the same words appear in two spellings.
        /// </summary>
        const string ExportReimport_EN = "Export - Reimport";
        const string ExportReimport_NotFound = "[ExportReimport]";
        public static string ExportReimport
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ExportReimport_EN;
                    default: return ExportReimport_NotFound;
                }
            }
        }

        /// <summary>
        /// Label for the final date for duty-free re-export, re-import or production to customs.
        /// </summary>
        const string FinalDateForReExportation_EN = "Final date for duty-free re-export/re-import or production to customs";
        /// <summary>
        /// The three FinalDate keys differ. This one covers re-export, re-import and production to
        /// customs, while FinalDateForReImportation and FinalDateForTransitReExportation each name
        /// one case.
        /// </summary>
        const string FinalDateForReExportation_NotFound = "[FinalDateForReExportation]";
        public static string FinalDateForReExportation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return FinalDateForReExportation_EN;
                    default: return FinalDateForReExportation_NotFound;
                }
            }
        }

        const string FinalDateForReImportation_EN = "Final date for duty-free re-importation";
        const string FinalDateForReImportation_NotFound = "[FinalDateForReImportation]";
        public static string FinalDateForReImportation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return FinalDateForReImportation_EN;
                    default: return FinalDateForReImportation_NotFound;
                }
            }
        }

        const string FinalDateForTransitReExportation_EN = "Final date for transit re-exportation";
        const string FinalDateForTransitReExportation_NotFound = "[FinalDateForTransitReExportation]";
        public static string FinalDateForTransitReExportation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return FinalDateForTransitReExportation_EN;
                    default: return FinalDateForTransitReExportation_NotFound;
                }
            }
        }

        /// <summary>
        /// Login failure message. It names neither email nor password as the one that is wrong.
        /// </summary>
        const string FirstLoginFail_EN = "Email or password is invalid";
        /// <summary>
        /// LoginFail, a separate key, reads "Bad PIN". Despite the similar names, one message is
        /// about email and password and the other about the PIN.
        /// </summary>
        const string FirstLoginFail_NotFound = "[FirstLoginFail]";
        public static string FirstLoginFail
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return FirstLoginFail_EN;
                    default: return FirstLoginFail_NotFound;
                }
            }
        }

        /// <summary>
        /// The "(s)" in the label allows several first names. FirstNameRequired drops it and reads
        /// "First name required".
        /// </summary>
        const string FirstName_EN = "First name(s)";
        const string FirstName_NotFound = "[FirstName]";
        public static string FirstName
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return FirstName_EN;
                    default: return FirstName_NotFound;
                }
            }
        }

        const string FirstNameRequired_EN = "First name required";
        const string FirstNameRequired_NotFound = "[FirstNameRequired]";
        public static string FirstNameRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return FirstNameRequired_EN;
                    default: return FirstNameRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// The colon at the end is part of the label, so callers place the value directly after it.
        /// </summary>
        const string From_EN = "From:";
        /// <summary>
        /// The fallback has no colon, so outside English a value placed straight after it runs into
        /// the key: "[From]" plus "France" gives "[From]France".
        /// </summary>
        const string From_NotFound = "[From]";
        public static string From
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return From_EN;
                    default: return From_NotFound;
                }
            }
        }

        /// <summary>
        /// The asterisk marks this field as required.
        /// </summary>
        const string FromCountry_EN = "From country *";
        /// <summary>
        /// As with Country, the fallback loses the asterisk that marks the field as required.
        /// </summary>
        const string FromCountry_NotFound = "[FromCountry]";
        public static string FromCountry
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return FromCountry_EN;
                    default: return FromCountry_NotFound;
                }
            }
        }

        /// <summary>
        /// The Goods key shows "Items", while SelectGoods and SelectNumberOfGoods keep "goods" in
        /// their texts, so the screen may show both words.
        /// </summary>
        const string Goods_EN = "Items";
        const string Goods_NotFound = "[Goods]";
        public static string Goods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Goods_EN;
                    default: return Goods_NotFound;
                }
            }
        }

        const string Ground_EN = "Land";
        const string Ground_NotFound = "[Ground]";
        public static string Ground
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Ground_EN;
                    default: return Ground_NotFound;
                }
            }
        }

        /// <summary>
        /// Help is the heading. HelpDocuments, HelpFaq, HelpLinks and HelpVideos share its prefix,
        /// and each is a separate key.
        /// </summary>
        const string Help_EN = "Help";
        const string Help_NotFound = "[Help]";
        public static string Help
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Help_EN;
                    default: return Help_NotFound;
                }
            }
        }

        /// <summary>
        /// Same English word as Documents, under a separate key so the help menu can be reworded on
        /// its own.
        /// </summary>
        const string HelpDocuments_EN = "Documents";
        const string HelpDocuments_NotFound = "[HelpDocuments]";
        public static string HelpDocuments
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return HelpDocuments_EN;
                    default: return HelpDocuments_NotFound;
                }
            }
        }

        const string HelpFaq_EN = "FAQ";
        const string HelpFaq_NotFound = "[HelpFaq]";
        public static string HelpFaq
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return HelpFaq_EN;
                    default: return HelpFaq_NotFound;
                }
            }
        }

        const string HelpLinks_EN = "Links";
        const string HelpLinks_NotFound = "[HelpLinks]";
        public static string HelpLinks
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return HelpLinks_EN;
                    default: return HelpLinks_NotFound;
                }
            }
        }

        const string HelpVideos_EN = "Videos";
        const string HelpVideos_NotFound = "[HelpVideos]";
        public static string HelpVideos
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return HelpVideos_EN;
                    default: return HelpVideos_NotFound;
                }
            }
        }

        /// <summary>
        /// Holder has no colon and HolderAndAddress ends with one. Choose between them by whether
        /// the caller adds its own separator.
        /// </summary>
        const string Holder_EN = "Holder";
        const string Holder_NotFound = "[Holder]";
        public static string Holder
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Holder_EN;
                    default: return Holder_NotFound;
                }
            }
        }

        const string HolderAndAddress_EN = "Holder and address:";
        const string HolderAndAddress_NotFound = "[HolderAndAddress]";
        public static string HolderAndAddress
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return HolderAndAddress_EN;
                    default: return HolderAndAddress_NotFound;
                }
            }
        }

        const string Home_EN = "Home";
        const string Home_NotFound = "[Home]";
        public static string Home
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Home_EN;
                    default: return Home_NotFound;
                }
            }
        }

        const string IagreeWith_EN = "I agree with";
        const string IagreeWith_NotFound = "[IagreeWith]";
        public static string IagreeWith
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return IagreeWith_EN;
                    default: return IagreeWith_NotFound;
                }
            }
        }

        /// <summary>
        /// Starts with a lowercase i, like iDoNotHaveAnAccount, while IagreeWith uses a capital I.
        /// Each key is matched case-sensitively as written.
        /// </summary>
        const string iAlreadyHaveAnAccount_EN = "I already have an account";
        const string iAlreadyHaveAnAccount_NotFound = "[iAlreadyHaveAnAccount]";
        public static string iAlreadyHaveAnAccount
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return iAlreadyHaveAnAccount_EN;
                    default: return iAlreadyHaveAnAccount_NotFound;
                }
            }
        }

        const string Identification_EN = "Identification";
        const string Identification_NotFound = "[Identification]";
        public static string Identification
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Identification_EN;
                    default: return Identification_NotFound;
                }
            }
        }

        const string iDoNotHaveAnAccount_EN = "I do not have an account";
        const string iDoNotHaveAnAccount_NotFound = "[iDoNotHaveAnAccount]";
        public static string iDoNotHaveAnAccount
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return iDoNotHaveAnAccount_EN;
                    default: return iDoNotHaveAnAccount_NotFound;
                }
            }
        }

        const string ImportReexport_EN = "Import - Reexport";
        const string ImportReexport_NotFound = "[ImportReexport]";
        public static string ImportReexport
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ImportReexport_EN;
                    default: return ImportReexport_NotFound;
                }
            }
        }

        /// <summary>
        /// The key states a need, while the text asks "Password forgotten ?" with a space before
        /// the question mark. ResetPasswordButton and ResetPasswordTitle hold the action wording.
        /// </summary>
        const string INeedResetPassword_EN = "Password forgotten ?";
        const string INeedResetPassword_NotFound = "[INeedResetPassword]";
        public static string INeedResetPassword
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return INeedResetPassword_EN;
                    default: return INeedResetPassword_NotFound;
                }
            }
        }

        /// <summary>
        /// Asks the user to enter and confirm a password. The rules themselves are the separate
        /// AtLeast texts, so a changed rule does not touch this one.
        /// </summary>
        const string InfoCreatePassword_EN = "Enter a password to secure your account and confirm it.";
        const string InfoCreatePassword_NotFound = "[InfoCreatePassword]";
        public static string InfoCreatePassword
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return InfoCreatePassword_EN;
                    default: return InfoCreatePassword_NotFound;
                }
            }
        }

        /// <summary>
        /// The text states a minimum of 6 digits for the PIN, the same figure as in PinCodeInvalid.
        /// Both texts are changed together if that rule changes.
        /// </summary>
        const string InfoCreateProfile_EN = "Please, enter a PIN code (6 digits min.) and confirm in order to secure your wallet. This PIN code is safely stored in your wallet and never transmitted over the network. Keep this PIN code safely, because if you forget it, you will need to reinstall your wallet.";
        const string InfoCreateProfile_NotFound = "[InfoCreateProfile]";
        public static string InfoCreateProfile
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return InfoCreateProfile_EN;
                    default: return InfoCreateProfile_NotFound;
                }
            }
        }

        /// <summary>
        /// The key starts with a lowercase letter; callers use that exact name.
        /// </summary>
        const string infoEnterCarnetNumberPin_EN = "Enter Carnet number/ID and PIN code to download Carnet in your wallet.";
        /// <summary>
        /// The text asks for the number or ID and a PIN, the same items as the labels CarnetNumber
        /// and CarnetPinCode. The three constants are not linked in code.
        /// </summary>
        const string infoEnterCarnetNumberPin_NotFound = "[infoEnterCarnetNumberPin]";
        public static string infoEnterCarnetNumberPin
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return infoEnterCarnetNumberPin_EN;
                    default: return infoEnterCarnetNumberPin_NotFound;
                }
            }
        }

        /// <summary>
        /// The key spells Profil without a final e, while ProfileValidation spells it with one.
        /// Both names must be used exactly.
        /// </summary>
        const string InfoNotifProfilValid_EN = "We sent you a verification code via SMS to the number you registered with.";
        const string InfoNotifProfilValid_NotFound = "[InfoNotifProfilValid]";
        public static string InfoNotifProfilValid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return InfoNotifProfilValid_EN;
                    default: return InfoNotifProfilValid_NotFound;
                }
            }
        }

        const string Information_EN = "Information";
        const string Information_NotFound = "[Information]";
        public static string Information
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Information_EN;
                    default: return Information_NotFound;
                }
            }
        }

        /// <summary>
        /// The key says UsedAt, but the text reads "To location/city/event/use".
        /// ViaLocationCityEventUse is the matching "Via" text under a key named after its words.
        /// </summary>
        const string IntendedUsedAt_EN = "To location/city/event/use";
        const string IntendedUsedAt_NotFound = "[IntendedUsedAt]";
        public static string IntendedUsedAt
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return IntendedUsedAt_EN;
                    default: return IntendedUsedAt_NotFound;
                }
            }
        }

        /// <summary>
        /// IntendedUseOfGood0, 1, 2 and 4 are the texts for intended-use options, named by their
        /// number. 0 is "Other".
        /// </summary>
        const string IntendedUseOfGood0_EN = "Other";
        /// <summary>
        /// There is no IntendedUseOfGood3, so a caller building "IntendedUseOfGood" + 3 finds no
        /// entry in GetDict's result unless AddWords supplies one. The key IntendedUseOfGoods, with
        /// an s, is the heading and never collides with a numbered name.
        /// </summary>
        const string IntendedUseOfGood0_NotFound = "[IntendedUseOfGood0]";
        public static string IntendedUseOfGood0
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return IntendedUseOfGood0_EN;
                    default: return IntendedUseOfGood0_NotFound;
                }
            }
        }

        /// <summary>
        /// Traced: option number 1 gives the name "IntendedUseOfGood1", whose English text is
        /// "Professional equipment". The property IntendedUseOfGood1 returns the same while Current
        /// is Language.EN.
        /// </summary>
        const string IntendedUseOfGood1_EN = "Professional equipment";
        const string IntendedUseOfGood1_NotFound = "[IntendedUseOfGood1]";
        public static string IntendedUseOfGood1
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return IntendedUseOfGood1_EN;
                    default: return IntendedUseOfGood1_NotFound;
                }
            }
        }

        const string IntendedUseOfGood2_EN = "Commercial samples";
        const string IntendedUseOfGood2_NotFound = "[IntendedUseOfGood2]";
        public static string IntendedUseOfGood2
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return IntendedUseOfGood2_EN;
                    default: return IntendedUseOfGood2_NotFound;
                }
            }
        }

        /// <summary>
        /// The numbers here are 0, 1, 2 and 4, so they cannot be treated as consecutive positions.
        /// A loop from 0 to 3 would reach a name with no entry and miss this one.
        /// </summary>
        const string IntendedUseOfGood4_EN = "Fairs and exhibitions";
        const string IntendedUseOfGood4_NotFound = "[IntendedUseOfGood4]";
        public static string IntendedUseOfGood4
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return IntendedUseOfGood4_EN;
                    default: return IntendedUseOfGood4_NotFound;
                }
            }
        }

        const string IntendedUseOfGoods_EN = "Intended use of goods";
        const string IntendedUseOfGoods_NotFound = "[IntendedUseOfGoods]";
        public static string IntendedUseOfGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return IntendedUseOfGoods_EN;
                    default: return IntendedUseOfGoods_NotFound;
                }
            }
        }

        const string InvalidCarnetNumber_EN = "Invalid carnet number";
        const string InvalidCarnetNumber_NotFound = "[InvalidCarnetNumber]";
        public static string InvalidCarnetNumber
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return InvalidCarnetNumber_EN;
                    default: return InvalidCarnetNumber_NotFound;
                }
            }
        }

        /// <summary>
        /// Not to be confused with QrCodeInvalid, which reads "Not confirmed". The word order in
        /// the key name is all that separates the two.
        /// </summary>
        const string InvalidQrCode_EN = "Invalid QRCode scanned";
        const string InvalidQrCode_NotFound = "[InvalidQrCode]";
        public static string InvalidQrCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return InvalidQrCode_EN;
                    default: return InvalidQrCode_NotFound;
                }
            }
        }

        /// <summary>
        /// The text starts with a space so that it can be appended directly to another text. For
        /// example, a name plus this text gives "Name (cancelled)".
        /// </summary>
        const string IsCancelled_EN = " (cancelled)";
        /// <summary>
        /// The fallback lacks the leading space: "Name" plus "[IsCancelled]" gives
        /// "Name[IsCancelled]".
        /// </summary>
        const string IsCancelled_NotFound = "[IsCancelled]";
        public static string IsCancelled
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return IsCancelled_EN;
                    default: return IsCancelled_NotFound;
                }
            }
        }

        const string Issuance_EN = "Issuance";
        const string Issuance_NotFound = "[Issuance]";
        public static string Issuance
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Issuance_EN;
                    default: return Issuance_NotFound;
                }
            }
        }

        /// <summary>
        /// Ends with a colon and no space, so a caller appending the count adds its own: "Items
        /// number:" + " " + "5" gives "Items number: 5".
        /// </summary>
        const string ItemsCount_EN = "Items number:";
        const string ItemsCount_NotFound = "[ItemsCount]";
        public static string ItemsCount
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ItemsCount_EN;
                    default: return ItemsCount_NotFound;
                }
            }
        }

        const string LastName_EN = "Last name";
        const string LastName_NotFound = "[LastName]";
        public static string LastName
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return LastName_EN;
                    default: return LastName_NotFound;
                }
            }
        }

        const string LastNameRequired_EN = "Last name required";
        const string LastNameRequired_NotFound = "[LastNameRequired]";
        public static string LastNameRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return LastNameRequired_EN;
                    default: return LastNameRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// The three dots are part of the English text; the fallback "[Loading]" has none.
        /// </summary>
        const string Loading_EN = "Loading...";
        const string Loading_NotFound = "[Loading]";
        public static string Loading
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Loading_EN;
                    default: return Loading_NotFound;
                }
            }
        }

        const string Login_EN = "Login";
        const string Login_NotFound = "[Login]";
        public static string Login
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Login_EN;
                    default: return Login_NotFound;
                }
            }
        }

        const string LoginFail_EN = "Bad PIN";
        const string LoginFail_NotFound = "[LoginFail]";
        public static string LoginFail
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return LoginFail_EN;
                    default: return LoginFail_NotFound;
                }
            }
        }

        /// <summary>
        /// Written in capitals in the text itself.
        /// </summary>
        const string Menu_EN = "MENU";
        /// <summary>
        /// The fallback is "[Menu]" in mixed case, so the all-capitals look of the English text is
        /// lost outside English.
        /// </summary>
        const string Menu_NotFound = "[Menu]";
        public static string Menu
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Menu_EN;
                    default: return Menu_NotFound;
                }
            }
        }

        /// <summary>
        /// Writes "pin" in lowercase, while NewPinCode writes "PIN"; each text is shown as stored.
        /// </summary>
        const string MissingNewPin_EN = "Please enter a new pin";
        const string MissingNewPin_NotFound = "[MissingNewPin]";
        public static string MissingNewPin
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return MissingNewPin_EN;
                    default: return MissingNewPin_NotFound;
                }
            }
        }

        /// <summary>
        /// Three keys label transport: ModeOfTransportation ("Means of transport"), TransportMean
        /// ("Transport mean") and TransportMode ("Transport mode"). ModeOfTransportation's text
        /// speaks of means, not mode.
        /// </summary>
        const string ModeOfTransportation_EN = "Means of transport";
        const string ModeOfTransportation_NotFound = "[ModeOfTransportation]";
        public static string ModeOfTransportation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ModeOfTransportation_EN;
                    default: return ModeOfTransportation_NotFound;
                }
            }
        }

        const string ModifyTravel_EN = "Modify travel";
        const string ModifyTravel_NotFound = "[ModifyTravel]";
        public static string ModifyTravel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ModifyTravel_EN;
                    default: return ModifyTravel_NotFound;
                }
            }
        }

        const string Name_EN = "Name";
        const string Name_NotFound = "[Name]";
        public static string Name
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Name_EN;
                    default: return Name_NotFound;
                }
            }
        }

        /// <summary>
        /// NewPassword, NewPasswordConfirmation and NewPasswordRequired parallel Password,
        /// PasswordConfirmation and PasswordRequired. The texts differ, e.g. "Re-enter new
        /// password" against "Password confirmation".
        /// </summary>
        const string NewPassword_EN = "New password";
        const string NewPassword_NotFound = "[NewPassword]";
        public static string NewPassword
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NewPassword_EN;
                    default: return NewPassword_NotFound;
                }
            }
        }

        const string NewPasswordConfirmation_EN = "Re-enter new password";
        const string NewPasswordConfirmation_NotFound = "[NewPasswordConfirmation]";
        public static string NewPasswordConfirmation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NewPasswordConfirmation_EN;
                    default: return NewPasswordConfirmation_NotFound;
                }
            }
        }

        const string NewPasswordRequired_EN = "New password required";
        const string NewPasswordRequired_NotFound = "[NewPasswordRequired]";
        public static string NewPasswordRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NewPasswordRequired_EN;
                    default: return NewPasswordRequired_NotFound;
                }
            }
        }

        const string NewPinCode_EN = "New PIN code";
        const string NewPinCode_NotFound = "[NewPinCode]";
        public static string NewPinCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NewPinCode_EN;
                    default: return NewPinCode_NotFound;
                }
            }
        }

        /// <summary>
        /// Shown when no travel remains; the text refers the user to the IA for more sheets.
        /// </summary>
        const string NoCodeRemaining_EN = "No travel remaining, ask for additional sheets to your IA";
        /// <summary>
        /// The key speaks of codes, while the text speaks of travels and sheets; search by key when
        /// changing it.
        /// </summary>
        const string NoCodeRemaining_NotFound = "[NoCodeRemaining]";
        public static string NoCodeRemaining
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NoCodeRemaining_EN;
                    default: return NoCodeRemaining_NotFound;
                }
            }
        }

        /// <summary>
        /// NoDocument, NoPreDeclaration and NoNotification are empty-list texts. The first two end
        /// in "yet" and NoNotification does not.
        /// </summary>
        const string NoDocument_EN = "No document yet";
        const string NoDocument_NotFound = "[NoDocument]";
        public static string NoDocument
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NoDocument_EN;
                    default: return NoDocument_NotFound;
                }
            }
        }

        /// <summary>
        /// Shown exactly as stored when no goods are selected.
        /// </summary>
        const string NoGoodsDeclared_EN = "No goods delcared, please select goods";
        const string NoGoodsDeclared_NotFound = "[NoGoodsDeclared]";
        public static string NoGoodsDeclared
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NoGoodsDeclared_EN;
                    default: return NoGoodsDeclared_NotFound;
                }
            }
        }

        const string NoNotification_EN = "No notification";
        const string NoNotification_NotFound = "[NoNotification]";
        public static string NoNotification
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NoNotification_EN;
                    default: return NoNotification_NotFound;
                }
            }
        }

        const string NoPreDeclaration_EN = "No predeclaration yet";
        const string NoPreDeclaration_NotFound = "[NoPreDeclaration]";
        public static string NoPreDeclaration
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NoPreDeclaration_EN;
                    default: return NoPreDeclaration_NotFound;
                }
            }
        }

        const string Notifications_EN = "Notifications";
        const string Notifications_NotFound = "[Notifications]";
        public static string Notifications
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Notifications_EN;
                    default: return Notifications_NotFound;
                }
            }
        }

        /// <summary>
        /// Short label "Carnet" used in the notifications list, kept separate from the carnet texts
        /// used elsewhere.
        /// </summary>
        const string NotificationsCarnet_EN = "Carnet";
        const string NotificationsCarnet_NotFound = "[NotificationsCarnet]";
        public static string NotificationsCarnet
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsCarnet_EN;
                    default: return NotificationsCarnet_NotFound;
                }
            }
        }

        /// <summary>
        /// See less and See more are two keys, so a toggle switches between two properties rather
        /// than rewording one text.
        /// </summary>
        const string NotificationsSeeLess_EN = "See less";
        const string NotificationsSeeLess_NotFound = "[NotificationsSeeLess]";
        public static string NotificationsSeeLess
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsSeeLess_EN;
                    default: return NotificationsSeeLess_NotFound;
                }
            }
        }

        const string NotificationsSeeMore_EN = "See more";
        const string NotificationsSeeMore_NotFound = "[NotificationsSeeMore]";
        public static string NotificationsSeeMore
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsSeeMore_EN;
                    default: return NotificationsSeeMore_NotFound;
                }
            }
        }

        /// <summary>
        /// Despite the key name, the text shown is "Search".
        /// </summary>
        const string NotificationsText_EN = "Search";
        const string NotificationsText_NotFound = "[NotificationsText]";
        public static string NotificationsText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsText_EN;
                    default: return NotificationsText_NotFound;
                }
            }
        }

        /// <summary>
        /// NotificationsType1 to NotificationsType4 are the texts for notification types, linked to
        /// them only by the digit: 1 Bug, 2 Release, 3 New feature, 4 Transaction.
        /// NotificationsTypeAll is the choice that shows every type.
        /// </summary>
        const string NotificationsType1_EN = "Bug";
        /// <summary>
        /// Traced: type number 2 gives "NotificationsType2", whose English text is "Release". Only
        /// 1 to 4 exist, and NotificationsTypeAll has no number, so it cannot be reached by
        /// appending a digit.
        /// </summary>
        const string NotificationsType1_NotFound = "[NotificationsType1]";
        public static string NotificationsType1
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsType1_EN;
                    default: return NotificationsType1_NotFound;
                }
            }
        }

        const string NotificationsType2_EN = "Release";
        const string NotificationsType2_NotFound = "[NotificationsType2]";
        public static string NotificationsType2
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsType2_EN;
                    default: return NotificationsType2_NotFound;
                }
            }
        }

        const string NotificationsType3_EN = "New feature";
        const string NotificationsType3_NotFound = "[NotificationsType3]";
        public static string NotificationsType3
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsType3_EN;
                    default: return NotificationsType3_NotFound;
                }
            }
        }

        const string NotificationsType4_EN = "Transaction";
        const string NotificationsType4_NotFound = "[NotificationsType4]";
        public static string NotificationsType4
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsType4_EN;
                    default: return NotificationsType4_NotFound;
                }
            }
        }

        const string NotificationsTypeAll_EN = "All";
        const string NotificationsTypeAll_NotFound = "[NotificationsTypeAll]";
        public static string NotificationsTypeAll
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NotificationsTypeAll_EN;
                    default: return NotificationsTypeAll_NotFound;
                }
            }
        }

        /// <summary>
        /// Despite the key name, the English text is a prompt, "Prepare travel for the first time",
        /// not a notice that no travel exists. PrepareTravel holds the shorter "Prepare travel".
        /// </summary>
        const string NoTravel_EN = "Prepare travel for the first time";
        const string NoTravel_NotFound = "[NoTravel]";
        public static string NoTravel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NoTravel_EN;
                    default: return NoTravel_NotFound;
                }
            }
        }

        /// <summary>
        /// NPA is the key for the postal code label.
        /// </summary>
        const string NPA_EN = "Postal code";
        const string NPA_NotFound = "[NPA]";
        public static string NPA
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NPA_EN;
                    default: return NPA_NotFound;
                }
            }
        }

        /// <summary>
        /// The key capitalises Npa differently from NPA, and both spellings must be used exactly.
        /// </summary>
        const string NpaRequired_EN = "Postal code required";
        const string NpaRequired_NotFound = "[NpaRequired]";
        public static string NpaRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return NpaRequired_EN;
                    default: return NpaRequired_NotFound;
                }
            }
        }

        const string OldPassword_EN = "Old password";
        const string OldPassword_NotFound = "[OldPassword]";
        public static string OldPassword
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return OldPassword_EN;
                    default: return OldPassword_NotFound;
                }
            }
        }

        const string OldPinCode_EN = "Old PIN code";
        const string OldPinCode_NotFound = "[OldPinCode]";
        public static string OldPinCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return OldPinCode_EN;
                    default: return OldPinCode_NotFound;
                }
            }
        }

        /// <summary>
        /// Order, OrderAdditionalTravels and OrderSets are separate keys, and Sets alone reads
        /// "Sets".
        /// </summary>
        const string Order_EN = "Order";
        const string Order_NotFound = "[Order]";
        public static string Order
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Order_EN;
                    default: return Order_NotFound;
                }
            }
        }

        const string OrderAdditionalTravels_EN = "Order additional travels";
        const string OrderAdditionalTravels_NotFound = "[OrderAdditionalTravels]";
        public static string OrderAdditionalTravels
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return OrderAdditionalTravels_EN;
                    default: return OrderAdditionalTravels_NotFound;
                }
            }
        }

        const string OrderSets_EN = "Order sets";
        const string OrderSets_NotFound = "[OrderSets]";
        public static string OrderSets
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return OrderSets_EN;
                    default: return OrderSets_NotFound;
                }
            }
        }

        const string OtherCountryName_EN = "Other Country";
        const string OtherCountryName_NotFound = "[OtherCountryName]";
        public static string OtherCountryName
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return OtherCountryName_EN;
                    default: return OtherCountryName_NotFound;
                }
            }
        }

        /// <summary>
        /// PackagingDetailsMore holds "(Number, Kind, Marks, etc.)" in parentheses, so it reads as
        /// an addition to this label when placed after it with a space.
        /// </summary>
        const string PackagingDetails_EN = "Packaging details";
        const string PackagingDetails_NotFound = "[PackagingDetails]";
        public static string PackagingDetails
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PackagingDetails_EN;
                    default: return PackagingDetails_NotFound;
                }
            }
        }

        const string PackagingDetailsMore_EN = "(Number, Kind, Marks, etc.)";
        const string PackagingDetailsMore_NotFound = "[PackagingDetailsMore]";
        public static string PackagingDetailsMore
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PackagingDetailsMore_EN;
                    default: return PackagingDetailsMore_NotFound;
                }
            }
        }

        const string Password_EN = "Password";
        const string Password_NotFound = "[Password]";
        public static string Password
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Password_EN;
                    default: return Password_NotFound;
                }
            }
        }

        const string PasswordConfirmation_EN = "Password confirmation";
        const string PasswordConfirmation_NotFound = "[PasswordConfirmation]";
        public static string PasswordConfirmation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PasswordConfirmation_EN;
                    default: return PasswordConfirmation_NotFound;
                }
            }
        }

        /// <summary>
        /// PasswordConfirmInvalid ("Password not match") and PasswordMatch ("Password and its
        /// confirmation must match") both cover a mismatch in different words. They are separate
        /// keys.
        /// </summary>
        const string PasswordConfirmInvalid_EN = "Password not match";
        const string PasswordConfirmInvalid_NotFound = "[PasswordConfirmInvalid]";
        public static string PasswordConfirmInvalid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PasswordConfirmInvalid_EN;
                    default: return PasswordConfirmInvalid_NotFound;
                }
            }
        }

        const string PasswordConfirmRequired_EN = "Password confirmation required";
        const string PasswordConfirmRequired_NotFound = "[PasswordConfirmRequired]";
        public static string PasswordConfirmRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PasswordConfirmRequired_EN;
                    default: return PasswordConfirmRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// A generic complexity message that names none of the rules listed in the AtLeast texts.
        /// </summary>
        const string PasswordInvalid_EN = "Password not complex enough";
        const string PasswordInvalid_NotFound = "[PasswordInvalid]";
        public static string PasswordInvalid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PasswordInvalid_EN;
                    default: return PasswordInvalid_NotFound;
                }
            }
        }

        const string PasswordMatch_EN = "Password and its confirmation must match";
        const string PasswordMatch_NotFound = "[PasswordMatch]";
        public static string PasswordMatch
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PasswordMatch_EN;
                    default: return PasswordMatch_NotFound;
                }
            }
        }

        const string PasswordRequired_EN = "Password required";
        const string PasswordRequired_NotFound = "[PasswordRequired]";
        public static string PasswordRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PasswordRequired_EN;
                    default: return PasswordRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// The key and the text both use the plural "informations", and callers use the key
        /// exactly.
        /// </summary>
        const string PersonalInformations_EN = "Personal informations";
        const string PersonalInformations_NotFound = "[PersonalInformations]";
        public static string PersonalInformations
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PersonalInformations_EN;
                    default: return PersonalInformations_NotFound;
                }
            }
        }

        /// <summary>
        /// PinCode, PinCodeConfirmation, PinCodeConfirmationInvalid, PinCodeConfirmationRequired,
        /// PinCodeInvalid and PinCodeRequired share the PinCode prefix. Only the first two mention
        /// the wallet in their text.
        /// </summary>
        const string PinCode_EN = "Wallet PIN code";
        const string PinCode_NotFound = "[PinCode]";
        public static string PinCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PinCode_EN;
                    default: return PinCode_NotFound;
                }
            }
        }

        const string PinCodeConfirmation_EN = "Re-enter wallet PIN code";
        const string PinCodeConfirmation_NotFound = "[PinCodeConfirmation]";
        public static string PinCodeConfirmation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PinCodeConfirmation_EN;
                    default: return PinCodeConfirmation_NotFound;
                }
            }
        }

        const string PinCodeConfirmationInvalid_EN = "Pin code not match";
        const string PinCodeConfirmationInvalid_NotFound = "[PinCodeConfirmationInvalid]";
        public static string PinCodeConfirmationInvalid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PinCodeConfirmationInvalid_EN;
                    default: return PinCodeConfirmationInvalid_NotFound;
                }
            }
        }

        const string PinCodeConfirmationRequired_EN = "Pin code confirmation required";
        const string PinCodeConfirmationRequired_NotFound = "[PinCodeConfirmationRequired]";
        public static string PinCodeConfirmationRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PinCodeConfirmationRequired_EN;
                    default: return PinCodeConfirmationRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// Validation message naming the same 6-digit minimum that InfoCreateProfile tells the
        /// user.
        /// </summary>
        const string PinCodeInvalid_EN = "Pin code not complex enough (6 digits min.)";
        const string PinCodeInvalid_NotFound = "[PinCodeInvalid]";
        public static string PinCodeInvalid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PinCodeInvalid_EN;
                    default: return PinCodeInvalid_NotFound;
                }
            }
        }

        const string PinCodeRequired_EN = "Pin code required";
        const string PinCodeRequired_NotFound = "[PinCodeRequired]";
        public static string PinCodeRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PinCodeRequired_EN;
                    default: return PinCodeRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// Written in lowercase, so it can follow a number, as in "12 positions".
        /// </summary>
        const string Positions_EN = "positions";
        const string Positions_NotFound = "[Positions]";
        public static string Positions
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Positions_EN;
                    default: return Positions_NotFound;
                }
            }
        }

        /// <summary>
        /// Also lowercase, so it can follow a number: 25 and this text give "25 positions in
        /// general list".
        /// </summary>
        const string PositionsInGeneralList_EN = "positions in general list";
        const string PositionsInGeneralList_NotFound = "[PositionsInGeneralList]";
        public static string PositionsInGeneralList
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PositionsInGeneralList_EN;
                    default: return PositionsInGeneralList_NotFound;
                }
            }
        }

        /// <summary>
        /// Uses a lowercase d in Predeclaration, as do PredeclarationOptions and
        /// PredeclarationRequiredAttachment. The keys starting with PreDeclaration use a capital D.
        /// </summary>
        const string PredeclarationAttachments_EN = "Attachments";
        const string PredeclarationAttachments_NotFound = "[PredeclarationAttachments]";
        public static string PredeclarationAttachments
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PredeclarationAttachments_EN;
                    default: return PredeclarationAttachments_NotFound;
                }
            }
        }

        /// <summary>
        /// Shares the opening "Sorry, it is not possible to" with TravelPrepareNotPossible and
        /// TravelSaveError but gives no reason, where those two name being offline.
        /// </summary>
        const string PreDeclarationDeleteError_EN = "Sorry, it is not possible to delete this predeclaration.";
        const string PreDeclarationDeleteError_NotFound = "[PreDeclarationDeleteError]";
        public static string PreDeclarationDeleteError
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PreDeclarationDeleteError_EN;
                    default: return PreDeclarationDeleteError_NotFound;
                }
            }
        }

        /// <summary>
        /// PreDeclarationDocumentsCarnet, PreDeclarationDocumentsDecla and
        /// PreDeclarationDocumentsTitle share a prefix. The "(read only)" note is part of this
        /// text, while ReadOnly is a separate key.
        /// </summary>
        const string PreDeclarationDocumentsCarnet_EN = "Carnet documents (read only)";
        const string PreDeclarationDocumentsCarnet_NotFound = "[PreDeclarationDocumentsCarnet]";
        public static string PreDeclarationDocumentsCarnet
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PreDeclarationDocumentsCarnet_EN;
                    default: return PreDeclarationDocumentsCarnet_NotFound;
                }
            }
        }

        const string PreDeclarationDocumentsDecla_EN = "Predeclaration specific documents";
        const string PreDeclarationDocumentsDecla_NotFound = "[PreDeclarationDocumentsDecla]";
        public static string PreDeclarationDocumentsDecla
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PreDeclarationDocumentsDecla_EN;
                    default: return PreDeclarationDocumentsDecla_NotFound;
                }
            }
        }

        const string PreDeclarationDocumentsTitle_EN = "Documents";
        const string PreDeclarationDocumentsTitle_NotFound = "[PreDeclarationDocumentsTitle]";
        public static string PreDeclarationDocumentsTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PreDeclarationDocumentsTitle_EN;
                    default: return PreDeclarationDocumentsTitle_NotFound;
                }
            }
        }

        const string PredeclarationOptions_EN = "Options";
        const string PredeclarationOptions_NotFound = "[PredeclarationOptions]";
        public static string PredeclarationOptions
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PredeclarationOptions_EN;
                    default: return PredeclarationOptions_NotFound;
                }
            }
        }

        const string PredeclarationRequiredAttachment_EN = "Select required attachments for this transaction";
        const string PredeclarationRequiredAttachment_NotFound = "[PredeclarationRequiredAttachment]";
        public static string PredeclarationRequiredAttachment
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PredeclarationRequiredAttachment_EN;
                    default: return PredeclarationRequiredAttachment_NotFound;
                }
            }
        }

        const string PreDeclarations_EN = "Predeclarations";
        const string PreDeclarations_NotFound = "[PreDeclarations]";
        public static string PreDeclarations
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PreDeclarations_EN;
                    default: return PreDeclarations_NotFound;
                }
            }
        }

        /// <summary>
        /// Text shown while the pre-declaration function is off.
        /// </summary>
        const string PreDeclarationsDisabled_EN = "The predeclaration function is currently disabled while we work on its improvement";
        const string PreDeclarationsDisabled_NotFound = "[PreDeclarationsDisabled]";
        public static string PreDeclarationsDisabled
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PreDeclarationsDisabled_EN;
                    default: return PreDeclarationsDisabled_NotFound;
                }
            }
        }

        const string Preferences_EN = "Preferences";
        const string Preferences_NotFound = "[Preferences]";
        public static string Preferences
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Preferences_EN;
                    default: return Preferences_NotFound;
                }
            }
        }

        const string PrepareTravel_EN = "Prepare travel";
        const string PrepareTravel_NotFound = "[PrepareTravel]";
        public static string PrepareTravel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PrepareTravel_EN;
                    default: return PrepareTravel_NotFound;
                }
            }
        }

        /// <summary>
        /// Private, Company and Both are short single words. Each is its own key, and no list of
        /// them exists in code.
        /// </summary>
        const string Private_EN = "Private";
        const string Private_NotFound = "[Private]";
        public static string Private
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Private_EN;
                    default: return Private_NotFound;
                }
            }
        }

        const string ProfileValidation_EN = "Profile validation";
        const string ProfileValidation_NotFound = "[ProfileValidation]";
        public static string ProfileValidation
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ProfileValidation_EN;
                    default: return ProfileValidation_NotFound;
                }
            }
        }

        const string PushNotifications_EN = "Push notifications";
        const string PushNotifications_NotFound = "[PushNotifications]";
        public static string PushNotifications
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return PushNotifications_EN;
                    default: return PushNotifications_NotFound;
                }
            }
        }

        /// <summary>
        /// QrCodeValid reads "Confirmed" and QrCodeInvalid "Not confirmed", so the texts speak of
        /// confirmation while the key names speak of validity.
        /// </summary>
        const string QrCodeInvalid_EN = "Not confirmed";
        const string QrCodeInvalid_NotFound = "[QrCodeInvalid]";
        public static string QrCodeInvalid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return QrCodeInvalid_EN;
                    default: return QrCodeInvalid_NotFound;
                }
            }
        }

        const string QrCodeValid_EN = "Confirmed";
        const string QrCodeValid_NotFound = "[QrCodeValid]";
        public static string QrCodeValid
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return QrCodeValid_EN;
                    default: return QrCodeValid_NotFound;
                }
            }
        }

        /// <summary>
        /// ReadOnly is the bare label. TravelReadonly, with a lowercase o, is a full message about
        /// deleting; the two spellings are separate keys.
        /// </summary>
        const string ReadOnly_EN = "Read only";
        const string ReadOnly_NotFound = "[ReadOnly]";
        public static string ReadOnly
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ReadOnly_EN;
                    default: return ReadOnly_NotFound;
                }
            }
        }

        const string Register_EN = "Create profile";
        const string Register_NotFound = "[Register]";
        public static string Register
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Register_EN;
                    default: return Register_NotFound;
                }
            }
        }

        /// <summary>
        /// Generic text for a failed registration.
        /// </summary>
        const string RegisterFail500_EN = "Registration failed";
        const string RegisterFail500_NotFound = "[RegisterFail500]";
        public static string RegisterFail500
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return RegisterFail500_EN;
                    default: return RegisterFail500_NotFound;
                }
            }
        }

        const string Remarks_EN = "Extra details";
        const string Remarks_NotFound = "[Remarks]";
        public static string Remarks
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Remarks_EN;
                    default: return Remarks_NotFound;
                }
            }
        }

        const string Remove_EN = "Remove";
        const string Remove_NotFound = "[Remove]";
        public static string Remove
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Remove_EN;
                    default: return Remove_NotFound;
                }
            }
        }

        /// <summary>
        /// The title key RemovePreDeclarationFileTitle reads "Delete" while the keys say Remove.
        /// The body asks the user to confirm the file deletion.
        /// </summary>
        const string RemovePreDeclarationFileText_EN = "I confirm the file deletion";
        const string RemovePreDeclarationFileText_NotFound = "[RemovePreDeclarationFileText]";
        public static string RemovePreDeclarationFileText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return RemovePreDeclarationFileText_EN;
                    default: return RemovePreDeclarationFileText_NotFound;
                }
            }
        }

        const string RemovePreDeclarationFileTitle_EN = "Delete";
        const string RemovePreDeclarationFileTitle_NotFound = "[RemovePreDeclarationFileTitle]";
        public static string RemovePreDeclarationFileTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return RemovePreDeclarationFileTitle_EN;
                    default: return RemovePreDeclarationFileTitle_NotFound;
                }
            }
        }

        const string Representative_EN = "Representative";
        const string Representative_NotFound = "[Representative]";
        public static string Representative
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Representative_EN;
                    default: return Representative_NotFound;
                }
            }
        }

        /// <summary>
        /// The text lists three parts, "Company, Firstname, Lastname", as one label. They are not
        /// separate keys here, and the spellings differ from the FirstName and LastName labels.
        /// </summary>
        const string RepresentativeName_EN = "Company, Firstname, Lastname";
        const string RepresentativeName_NotFound = "[RepresentativeName]";
        public static string RepresentativeName
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return RepresentativeName_EN;
                    default: return RepresentativeName_NotFound;
                }
            }
        }

        /// <summary>
        /// Ends with a colon, while Representative does not, so the two are not interchangeable
        /// where a separator matters.
        /// </summary>
        const string Representatives_EN = "Representatives:";
        const string Representatives_NotFound = "[Representatives]";
        public static string Representatives
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Representatives_EN;
                    default: return Representatives_NotFound;
                }
            }
        }

        /// <summary>
        /// ResetPasswordButton and ResetPasswordTitle both read "Reset password", and
        /// ResetPasswordValidateSms adds "and log in".
        /// </summary>
        const string ResetPasswordButton_EN = "Reset password";
        const string ResetPasswordButton_NotFound = "[ResetPasswordButton]";
        public static string ResetPasswordButton
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ResetPasswordButton_EN;
                    default: return ResetPasswordButton_NotFound;
                }
            }
        }

        const string ResetPasswordFail_EN = "Error during password reset";
        const string ResetPasswordFail_NotFound = "[ResetPasswordFail]";
        public static string ResetPasswordFail
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ResetPasswordFail_EN;
                    default: return ResetPasswordFail_NotFound;
                }
            }
        }

        /// <summary>
        /// Tells the user the code goes to the mobile, although the field asked for is the email.
        /// SmsCode and SmsRequired label the code itself.
        /// </summary>
        const string ResetPasswordIntro_EN = "Enter your email and a verification code will be sent to your mobile";
        const string ResetPasswordIntro_NotFound = "[ResetPasswordIntro]";
        public static string ResetPasswordIntro
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ResetPasswordIntro_EN;
                    default: return ResetPasswordIntro_NotFound;
                }
            }
        }

        const string ResetPasswordTitle_EN = "Reset password";
        const string ResetPasswordTitle_NotFound = "[ResetPasswordTitle]";
        public static string ResetPasswordTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ResetPasswordTitle_EN;
                    default: return ResetPasswordTitle_NotFound;
                }
            }
        }

        const string ResetPasswordUserUnknown_EN = "User unknown";
        const string ResetPasswordUserUnknown_NotFound = "[ResetPasswordUserUnknown]";
        public static string ResetPasswordUserUnknown
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ResetPasswordUserUnknown_EN;
                    default: return ResetPasswordUserUnknown_NotFound;
                }
            }
        }

        const string ResetPasswordValidateSms_EN = "Reset password and log in";
        const string ResetPasswordValidateSms_NotFound = "[ResetPasswordValidateSms]";
        public static string ResetPasswordValidateSms
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ResetPasswordValidateSms_EN;
                    default: return ResetPasswordValidateSms_NotFound;
                }
            }
        }

        const string Return_EN = "Return";
        const string Return_NotFound = "[Return]";
        public static string Return
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Return_EN;
                    default: return Return_NotFound;
                }
            }
        }

        /// <summary>
        /// The message names departure and destination, while FromCountry and ToCountry label the
        /// two fields. The key keeps the From/To names.
        /// </summary>
        const string SameFromTo_EN = "Destination cannot be the same as departure";
        const string SameFromTo_NotFound = "[SameFromTo]";
        public static string SameFromTo
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SameFromTo_EN;
                    default: return SameFromTo_NotFound;
                }
            }
        }

        const string Save_EN = "Save";
        const string Save_NotFound = "[Save]";
        public static string Save
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Save_EN;
                    default: return Save_NotFound;
                }
            }
        }

        const string Sea_EN = "Sea";
        const string Sea_NotFound = "[Sea]";
        public static string Sea
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Sea_EN;
                    default: return Sea_NotFound;
                }
            }
        }

        /// <summary>
        /// Select is the bare verb. SelectAllGoods and UnselectAllGoods read "Select all" and
        /// "Unselect all" without naming goods.
        /// </summary>
        const string Select_EN = "Select";
        const string Select_NotFound = "[Select]";
        public static string Select
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Select_EN;
                    default: return Select_NotFound;
                }
            }
        }

        const string SelectAllGoods_EN = "Select all";
        const string SelectAllGoods_NotFound = "[SelectAllGoods]";
        public static string SelectAllGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SelectAllGoods_EN;
                    default: return SelectAllGoods_NotFound;
                }
            }
        }

        const string SelectCarnet_EN = "Select carnet";
        const string SelectCarnet_NotFound = "[SelectCarnet]";
        public static string SelectCarnet
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SelectCarnet_EN;
                    default: return SelectCarnet_NotFound;
                }
            }
        }

        const string SelectGoods_EN = "Select goods";
        const string SelectGoods_NotFound = "[SelectGoods]";
        public static string SelectGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SelectGoods_EN;
                    default: return SelectGoods_NotFound;
                }
            }
        }

        const string SelectNumberOfGoods_EN = "Select a number of goods";
        const string SelectNumberOfGoods_NotFound = "[SelectNumberOfGoods]";
        public static string SelectNumberOfGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SelectNumberOfGoods_EN;
                    default: return SelectNumberOfGoods_NotFound;
                }
            }
        }

        /// <summary>
        /// Send and SendPredeclarationTitle both read "Send" but are separate keys.
        /// </summary>
        const string Send_EN = "Send";
        const string Send_NotFound = "[Send]";
        public static string Send
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Send_EN;
                    default: return Send_NotFound;
                }
            }
        }

        /// <summary>
        /// Ends with a question mark and no space before it, unlike DeleteCarnetText. It says the
        /// pre-declaration goes to the office the user specified.
        /// </summary>
        const string SendPredeclarationText_EN = "This pre-declaration will be sent to the office you specified for pre-approval. Are you sure you want to submit the predeclaration?";
        const string SendPredeclarationText_NotFound = "[SendPredeclarationText]";
        public static string SendPredeclarationText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SendPredeclarationText_EN;
                    default: return SendPredeclarationText_NotFound;
                }
            }
        }

        const string SendPredeclarationTitle_EN = "Send";
        const string SendPredeclarationTitle_NotFound = "[SendPredeclarationTitle]";
        public static string SendPredeclarationTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SendPredeclarationTitle_EN;
                    default: return SendPredeclarationTitle_NotFound;
                }
            }
        }

        const string Sets_EN = "Sets";
        const string Sets_NotFound = "[Sets]";
        public static string Sets
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Sets_EN;
                    default: return Sets_NotFound;
                }
            }
        }

        /// <summary>
        /// Settings and Preferences are separate keys with different words.
        /// </summary>
        const string Settings_EN = "Settings";
        const string Settings_NotFound = "[Settings]";
        public static string Settings
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Settings_EN;
                    default: return Settings_NotFound;
                }
            }
        }

        const string Shares_EN = "Shares";
        const string Shares_NotFound = "[Shares]";
        public static string Shares
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Shares_EN;
                    default: return Shares_NotFound;
                }
            }
        }

        /// <summary>
        /// Format template with placeholders {0} to {3}, filled by the caller with string.Format.
        /// {0} and {1} are placed in "Carnet ID/Nr : {0}/{1}", {2} after "Transaction type :", and
        /// {3} on a line of its own, lines ending in \r\n. The bracketed fallback has no
        /// placeholders, so formatting it with the same arguments returns only the key.
        /// </summary>
        const string ShareText_EN = "A holder wants to share an ATA Carnet voucher with you. \r\n\r\nCarnet ID/Nr : {0}/{1}\r\nTransaction type : {2} \r\n\r\n{3}\r\n\r\nPlease keep this voucher securely \r\n\r\nICC World Chambers Federation (WCF) \r\nInternational Chamber of Commerce (ICC)\r\n";
        /// <summary>
        /// Any literal brace added to the English text must be doubled ({{ or }}), or string.Format
        /// rejects the template. Traced: formatting with "123", "ABC", "Export" and "QR" gives the
        /// lines "Carnet ID/Nr : 123/ABC", "Transaction type : Export " and "QR".
        /// </summary>
        const string ShareText_NotFound = "[ShareText]";
        public static string ShareText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ShareText_EN;
                    default: return ShareText_NotFound;
                }
            }
        }

        /// <summary>
        /// HTML fragment with p, br and strong tags. It is meant for a view that renders HTML; a
        /// plain label shows the tags as text.
        /// </summary>
        const string ShareTravelText_EN = "<p>Sharing of digital Carnet and Vouchers:<br /><br />ATA Carnets and Declarations stored in the ATA Carnet App are digital mediums. The Carnet Holder, therefore, has the ability to transfer this data to a third party. Declaration is shared by forwarding the transaction QR code and the Carnet is shared as a PIN. By divulging this data to a third party, the Carnet Holder expressly and unequivocally grants them the authority to manage the declaration process in respect of that Carnet and to submit declarations to Customs on their behalf.<br /><br />It must be noted that in both cases, the Carnet Holder remains fully responsible for compliance with the applicable rules and regulations in the country of temporary admission as well as payment of duties and taxes.</p> <p><strong>I confirm that I am duly authorized to share this declaration with the recipient and authorise them to present it to Customs on my behalf.</strong></p>";
        /// <summary>
        /// The English text holds no {n} placeholders and no double quotes. Adding an attribute to
        /// its tags would need \" escapes inside this C# literal.
        /// </summary>
        const string ShareTravelText_NotFound = "[ShareTravelText]";
        public static string ShareTravelText
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ShareTravelText_EN;
                    default: return ShareTravelText_NotFound;
                }
            }
        }

        /// <summary>
        /// The title speaks of a voucher while the key says travel. The button keys that share the
        /// ShareTravel part are ConfirmKeyShareTravelCancel and ConfirmKeyShareTravelOk.
        /// </summary>
        const string ShareTravelTitle_EN = "Share Voucher";
        const string ShareTravelTitle_NotFound = "[ShareTravelTitle]";
        public static string ShareTravelTitle
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ShareTravelTitle_EN;
                    default: return ShareTravelTitle_NotFound;
                }
            }
        }

        const string ShipmentNumber_EN = "Shipment number";
        const string ShipmentNumber_NotFound = "[ShipmentNumber]";
        public static string ShipmentNumber
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ShipmentNumber_EN;
                    default: return ShipmentNumber_NotFound;
                }
            }
        }

        const string SmsCode_EN = "SMS Code";
        const string SmsCode_NotFound = "[SmsCode]";
        public static string SmsCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SmsCode_EN;
                    default: return SmsCode_NotFound;
                }
            }
        }

        /// <summary>
        /// The sentence ends at "at" because the support contact is shown after it by the caller.
        /// </summary>
        const string SmsCodeCantReceive_EN = "If you are not able to receive the SMS code, please contact our support at";
        const string SmsCodeCantReceive_NotFound = "[SmsCodeCantReceive]";
        public static string SmsCodeCantReceive
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SmsCodeCantReceive_EN;
                    default: return SmsCodeCantReceive_NotFound;
                }
            }
        }

        const string SmsRequired_EN = "SMS Code required";
        const string SmsRequired_NotFound = "[SmsRequired]";
        public static string SmsRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return SmsRequired_EN;
                    default: return SmsRequired_NotFound;
                }
            }
        }

        const string State_EN = "State";
        const string State_NotFound = "[State]";
        public static string State
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return State_EN;
                    default: return State_NotFound;
                }
            }
        }

        /// <summary>
        /// The table has Street1 only. A second street line would need its own constants and
        /// property before either lookup path could serve it.
        /// </summary>
        const string Street1_EN = "Street 1";
        const string Street1_NotFound = "[Street1]";
        public static string Street1
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Street1_EN;
                    default: return Street1_NotFound;
                }
            }
        }

        const string Street1Required_EN = "Street 1 required";
        const string Street1Required_NotFound = "[Street1Required]";
        public static string Street1Required
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Street1Required_EN;
                    default: return Street1Required_NotFound;
                }
            }
        }

        /// <summary>
        /// The key starts with a lowercase letter, and the English text is "Register". The key
        /// Register shows "Create profile" instead.
        /// </summary>
        const string subscribe_EN = "Register";
        const string subscribe_NotFound = "[subscribe]";
        public static string subscribe
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return subscribe_EN;
                    default: return subscribe_NotFound;
                }
            }
        }

        const string TermsAndConditions_EN = "Terms and Conditions";
        const string TermsAndConditions_NotFound = "[TermsAndConditions]";
        public static string TermsAndConditions
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TermsAndConditions_EN;
                    default: return TermsAndConditions_NotFound;
                }
            }
        }

        /// <summary>
        /// Ends with " : " so the value can be appended directly after the label.
        /// </summary>
        const string Title_EN = "Title : ";
        /// <summary>
        /// The fallback lacks the " : ", so a value appended to it touches the key: "[Title]Mr".
        /// </summary>
        const string Title_NotFound = "[Title]";
        public static string Title
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Title_EN;
                    default: return Title_NotFound;
                }
            }
        }

        /// <summary>
        /// TitleMr, TitleMrs and TitleMs are the only title words in the table, and their texts
        /// have no trailing period.
        /// </summary>
        const string TitleMr_EN = "Mr";
        const string TitleMr_NotFound = "[TitleMr]";
        public static string TitleMr
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TitleMr_EN;
                    default: return TitleMr_NotFound;
                }
            }
        }

        const string TitleMrs_EN = "Mrs";
        const string TitleMrs_NotFound = "[TitleMrs]";
        public static string TitleMrs
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TitleMrs_EN;
                    default: return TitleMrs_NotFound;
                }
            }
        }

        const string TitleMs_EN = "Ms";
        const string TitleMs_NotFound = "[TitleMs]";
        public static string TitleMs
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TitleMs_EN;
                    default: return TitleMs_NotFound;
                }
            }
        }

        const string TitleRequired_EN = "Title required";
        const string TitleRequired_NotFound = "[TitleRequired]";
        public static string TitleRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TitleRequired_EN;
                    default: return TitleRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// The colon at the end is part of the label, like From.
        /// </summary>
        const string To_EN = "To:";
        /// <summary>
        /// Like From's, the fallback has no colon, so a value appended outside English runs
        /// straight into "[To]".
        /// </summary>
        const string To_NotFound = "[To]";
        public static string To
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return To_EN;
                    default: return To_NotFound;
                }
            }
        }

        /// <summary>
        /// The asterisk marks this field as required.
        /// </summary>
        const string ToCountry_EN = "To country *";
        const string ToCountry_NotFound = "[ToCountry]";
        public static string ToCountry
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ToCountry_EN;
                    default: return ToCountry_NotFound;
                }
            }
        }

        /// <summary>
        /// Total has no colon, while TotalValue and TotalWeight end with one.
        /// </summary>
        const string Total_EN = "Total";
        const string Total_NotFound = "[Total]";
        public static string Total
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Total_EN;
                    default: return Total_NotFound;
                }
            }
        }

        const string TotalValue_EN = "Total value:";
        const string TotalValue_NotFound = "[TotalValue]";
        public static string TotalValue
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TotalValue_EN;
                    default: return TotalValue_NotFound;
                }
            }
        }

        /// <summary>
        /// The slash in "weight/volume" means one label covers both; there is no separate volume
        /// key.
        /// </summary>
        const string TotalWeight_EN = "Total weight/volume:";
        const string TotalWeight_NotFound = "[TotalWeight]";
        public static string TotalWeight
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TotalWeight_EN;
                    default: return TotalWeight_NotFound;
                }
            }
        }

        const string TransactionCode_EN = "Transaction code";
        const string TransactionCode_NotFound = "[TransactionCode]";
        public static string TransactionCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TransactionCode_EN;
                    default: return TransactionCode_NotFound;
                }
            }
        }

        const string Transactions_EN = "Transactions";
        const string Transactions_NotFound = "[Transactions]";
        public static string Transactions
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Transactions_EN;
                    default: return Transactions_NotFound;
                }
            }
        }

        /// <summary>
        /// The English text is the same as the key name.
        /// </summary>
        const string Transfert_EN = "Transfert";
        const string Transfert_NotFound = "[Transfert]";
        public static string Transfert
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Transfert_EN;
                    default: return Transfert_NotFound;
                }
            }
        }

        const string Transit_EN = "Transit";
        const string Transit_NotFound = "[Transit]";
        public static string Transit
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Transit_EN;
                    default: return Transit_NotFound;
                }
            }
        }

        const string Transits_EN = "Transit(s)";
        const string Transits_NotFound = "[Transits]";
        public static string Transits
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Transits_EN;
                    default: return Transits_NotFound;
                }
            }
        }

        const string TransportMean_EN = "Transport mean";
        const string TransportMean_NotFound = "[TransportMean]";
        public static string TransportMean
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TransportMean_EN;
                    default: return TransportMean_NotFound;
                }
            }
        }

        const string TransportMode_EN = "Transport mode";
        const string TransportMode_NotFound = "[TransportMode]";
        public static string TransportMode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TransportMode_EN;
                    default: return TransportMode_NotFound;
                }
            }
        }

        /// <summary>
        /// TransportMode1 and TransportMode2 are the texts for the two transport modes, named by
        /// number: 1 Cargo, 2 Hand carry.
        /// </summary>
        const string TransportMode1_EN = "Cargo";
        /// <summary>
        /// Traced: mode 2 gives "TransportMode2", whose text is "Hand carry". TransportMode with no
        /// digit is the heading, and there is no TransportMode0, so appending 0 finds nothing.
        /// </summary>
        const string TransportMode1_NotFound = "[TransportMode1]";
        public static string TransportMode1
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TransportMode1_EN;
                    default: return TransportMode1_NotFound;
                }
            }
        }

        const string TransportMode2_EN = "Hand carry";
        const string TransportMode2_NotFound = "[TransportMode2]";
        public static string TransportMode2
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TransportMode2_EN;
                    default: return TransportMode2_NotFound;
                }
            }
        }

        const string TravelNotFound_EN = "Travel not found";
        const string TravelNotFound_NotFound = "[TravelNotFound]";
        public static string TravelNotFound
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TravelNotFound_EN;
                    default: return TravelNotFound_NotFound;
                }
            }
        }

        /// <summary>
        /// TravelPrepareNotPossible and TravelSaveError differ only in "prepare" against "save".
        /// Both name being offline as the reason.
        /// </summary>
        const string TravelPrepareNotPossible_EN = "Sorry, it is not possible to prepare the travel because you are offline. Please retry when online.";
        const string TravelPrepareNotPossible_NotFound = "[TravelPrepareNotPossible]";
        public static string TravelPrepareNotPossible
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TravelPrepareNotPossible_EN;
                    default: return TravelPrepareNotPossible_NotFound;
                }
            }
        }

        const string TravelReadonly_EN = "Impossible to delete this trip as it is read only";
        const string TravelReadonly_NotFound = "[TravelReadonly]";
        public static string TravelReadonly
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TravelReadonly_EN;
                    default: return TravelReadonly_NotFound;
                }
            }
        }

        const string Travels_EN = "Travels";
        const string Travels_NotFound = "[Travels]";
        public static string Travels
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Travels_EN;
                    default: return Travels_NotFound;
                }
            }
        }

        const string TravelSaveError_EN = "Sorry, it is not possible to save the travel because you are offline. Please retry when online.";
        const string TravelSaveError_NotFound = "[TravelSaveError]";
        public static string TravelSaveError
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TravelSaveError_EN;
                    default: return TravelSaveError_NotFound;
                }
            }
        }

        /// <summary>
        /// TripReference is the label and TripReferencePlaceholder the hint. These key names say
        /// trip, while texts elsewhere say travel.
        /// </summary>
        const string TripReference_EN = "Trip reference";
        const string TripReference_NotFound = "[TripReference]";
        public static string TripReference
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TripReference_EN;
                    default: return TripReference_NotFound;
                }
            }
        }

        const string TripReferencePlaceholder_EN = "Give a nickname to your trip";
        const string TripReferencePlaceholder_NotFound = "[TripReferencePlaceholder]";
        public static string TripReferencePlaceholder
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TripReferencePlaceholder_EN;
                    default: return TripReferencePlaceholder_NotFound;
                }
            }
        }

        /// <summary>
        /// Ends with " : " so the type text can be appended after it.
        /// </summary>
        const string Type_EN = "Type : ";
        /// <summary>
        /// Like Title's, the fallback lacks the " : ": "[Type]" plus "Export" gives "[Type]Export".
        /// </summary>
        const string Type_NotFound = "[Type]";
        public static string Type
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type_EN;
                    default: return Type_NotFound;
                }
            }
        }

        /// <summary>
        /// Type1 to Type8 are the texts for transaction types, named by number: 1 Activation, 2
        /// Export, 3 Import, 4 Re-export, 5 Re-import, 6 Transit open, 7 Transit close, 8 Export
        /// without exit. TypeExit is a separate key with no number.
        /// </summary>
        const string Type1_EN = "Activation";
        /// <summary>
        /// Traced: transaction type 6 gives "Type6", whose text is "Transit open". Numbers outside
        /// 1 to 8 give names with no entry. Type itself, TypeExit and TypeRequired share the prefix
        /// but are not numbered.
        /// </summary>
        const string Type1_NotFound = "[Type1]";
        public static string Type1
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type1_EN;
                    default: return Type1_NotFound;
                }
            }
        }

        const string Type2_EN = "Export";
        const string Type2_NotFound = "[Type2]";
        public static string Type2
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type2_EN;
                    default: return Type2_NotFound;
                }
            }
        }

        const string Type3_EN = "Import";
        const string Type3_NotFound = "[Type3]";
        public static string Type3
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type3_EN;
                    default: return Type3_NotFound;
                }
            }
        }

        const string Type4_EN = "Re-export";
        const string Type4_NotFound = "[Type4]";
        public static string Type4
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type4_EN;
                    default: return Type4_NotFound;
                }
            }
        }

        const string Type5_EN = "Re-import";
        const string Type5_NotFound = "[Type5]";
        public static string Type5
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type5_EN;
                    default: return Type5_NotFound;
                }
            }
        }

        const string Type6_EN = "Transit open";
        const string Type6_NotFound = "[Type6]";
        public static string Type6
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type6_EN;
                    default: return Type6_NotFound;
                }
            }
        }

        const string Type7_EN = "Transit close";
        const string Type7_NotFound = "[Type7]";
        public static string Type7
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type7_EN;
                    default: return Type7_NotFound;
                }
            }
        }

        /// <summary>
        /// Export without exit and TypeExit ("Exit") are separate constants, and neither text
        /// depends on the other.
        /// </summary>
        const string Type8_EN = "Export without exit";
        const string Type8_NotFound = "[Type8]";
        public static string Type8
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Type8_EN;
                    default: return Type8_NotFound;
                }
            }
        }

        const string TypeExit_EN = "Exit";
        const string TypeExit_NotFound = "[TypeExit]";
        public static string TypeExit
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TypeExit_EN;
                    default: return TypeExit_NotFound;
                }
            }
        }

        const string TypeRequired_EN = "Type required";
        const string TypeRequired_NotFound = "[TypeRequired]";
        public static string TypeRequired
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return TypeRequired_EN;
                    default: return TypeRequired_NotFound;
                }
            }
        }

        /// <summary>
        /// The key spells Proces with one s, and callers use it as written.
        /// </summary>
        const string UndergoneProcesAbroadGoods_EN = "Items processed or repaired abroad";
        const string UndergoneProcesAbroadGoods_NotFound = "[UndergoneProcesAbroadGoods]";
        public static string UndergoneProcesAbroadGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return UndergoneProcesAbroadGoods_EN;
                    default: return UndergoneProcesAbroadGoods_NotFound;
                }
            }
        }

        const string UnselectAllGoods_EN = "Unselect all";
        const string UnselectAllGoods_NotFound = "[UnselectAllGoods]";
        public static string UnselectAllGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return UnselectAllGoods_EN;
                    default: return UnselectAllGoods_NotFound;
                }
            }
        }

        const string Update_EN = "Update";
        const string Update_NotFound = "[Update]";
        public static string Update
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Update_EN;
                    default: return Update_NotFound;
                }
            }
        }

        /// <summary>
        /// Username shows "Email", so the login field asks for the email address.
        /// </summary>
        const string Username_EN = "Email";
        const string Username_NotFound = "[Username]";
        public static string Username
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Username_EN;
                    default: return Username_NotFound;
                }
            }
        }

        const string Validate_EN = "Validate";
        const string Validate_NotFound = "[Validate]";
        public static string Validate
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Validate_EN;
                    default: return Validate_NotFound;
                }
            }
        }

        /// <summary>
        /// The ValidationError keys share a prefix but not a pattern in their texts: "Verification
        /// code mismatch", "Code not found", "Travel not found" and two "mismatch" messages about
        /// items.
        /// </summary>
        const string ValidationErrorDifferentCode_EN = "Verification code mismatch";
        const string ValidationErrorDifferentCode_NotFound = "[ValidationErrorDifferentCode]";
        public static string ValidationErrorDifferentCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ValidationErrorDifferentCode_EN;
                    default: return ValidationErrorDifferentCode_NotFound;
                }
            }
        }

        const string ValidationErrorNoCode_EN = "Code not found";
        const string ValidationErrorNoCode_NotFound = "[ValidationErrorNoCode]";
        public static string ValidationErrorNoCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ValidationErrorNoCode_EN;
                    default: return ValidationErrorNoCode_NotFound;
                }
            }
        }

        /// <summary>
        /// Same English text as TravelNotFound, under a separate key used for validation errors.
        /// </summary>
        const string ValidationErrorNoTravel_EN = "Travel not found";
        const string ValidationErrorNoTravel_NotFound = "[ValidationErrorNoTravel]";
        public static string ValidationErrorNoTravel
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ValidationErrorNoTravel_EN;
                    default: return ValidationErrorNoTravel_NotFound;
                }
            }
        }

        const string ValidationErrorNotSameDeclaredGoods_EN = "Declared items mismatch";
        const string ValidationErrorNotSameDeclaredGoods_NotFound = "[ValidationErrorNotSameDeclaredGoods]";
        public static string ValidationErrorNotSameDeclaredGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ValidationErrorNotSameDeclaredGoods_EN;
                    default: return ValidationErrorNotSameDeclaredGoods_NotFound;
                }
            }
        }

        const string ValidationErrorNotSameDefinitiveImportationGoods_EN = "Definitive imported items mismatch";
        const string ValidationErrorNotSameDefinitiveImportationGoods_NotFound = "[ValidationErrorNotSameDefinitiveImportationGoods]";
        public static string ValidationErrorNotSameDefinitiveImportationGoods
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ValidationErrorNotSameDefinitiveImportationGoods_EN;
                    default: return ValidationErrorNotSameDefinitiveImportationGoods_NotFound;
                }
            }
        }

        /// <summary>
        /// The key ends in Markeds, while the text reads "Items marked". Callers use the key as
        /// written.
        /// </summary>
        const string ValidationGoodsMarkeds_EN = "Items marked";
        const string ValidationGoodsMarkeds_NotFound = "[ValidationGoodsMarkeds]";
        public static string ValidationGoodsMarkeds
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ValidationGoodsMarkeds_EN;
                    default: return ValidationGoodsMarkeds_NotFound;
                }
            }
        }

        const string Validity_EN = "Validity";
        const string Validity_NotFound = "[Validity]";
        public static string Validity
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return Validity_EN;
                    default: return Validity_NotFound;
                }
            }
        }

        const string VerificationCode_EN = "Verification code";
        const string VerificationCode_NotFound = "[VerificationCode]";
        public static string VerificationCode
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return VerificationCode_EN;
                    default: return VerificationCode_NotFound;
                }
            }
        }

        /// <summary>
        /// Unlike FromCountry and ToCountry, this label has no asterisk and so does not mark the
        /// field as required.
        /// </summary>
        const string ViaCountry_EN = "Via country/territory";
        const string ViaCountry_NotFound = "[ViaCountry]";
        public static string ViaCountry
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ViaCountry_EN;
                    default: return ViaCountry_NotFound;
                }
            }
        }

        /// <summary>
        /// This is the last key of the table. A key added after it needs all three parts, the _EN
        /// and _NotFound constants and the property, for both the property path and GetDict to
        /// serve it.
        /// </summary>
        const string ViaLocationCityEventUse_EN = "Via location/city/event/use";
        const string ViaLocationCityEventUse_NotFound = "[ViaLocationCityEventUse]";
        public static string ViaLocationCityEventUse
        {
            get
            {
                switch (Current)
                {
                    case Language.EN: return ViaLocationCityEventUse_EN;
                    default: return ViaLocationCityEventUse_NotFound;
                }
            }
        }
    }
}
