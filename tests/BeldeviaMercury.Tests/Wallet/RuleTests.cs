// The rules the wallet's jobs rest on (src/Code and the storage pieces), one class a rule.
// Expected values come from the rules and their comments. What touches App, NanoDept.Instance or the
// data folder runs in the "Wallet" collection, after WalletFixture has set the environment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Beldevia.Mercury.Common.Crypto;
using Beldevia.Mercury.Common.Services;
using Beldevia.Mercury.Common.Validators;
using Beldevia.Mercury.Wallet;
using Beldevia.Mercury.Wallet.Api;
using Beldevia.Mercury.Wallet.Code;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.Impl;
using Beldevia.Mercury.Wallet.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using Contract = Beldevia.Mercury.Common.Services.DataContracts;
using IOFile = System.IO.File;
using ModelType = Beldevia.Mercury.Common.Models.TransactionType;

namespace Beldevia.Mercury.Tests.Wallet.RuleTests
{
    public class CombinedIdTests
    {
        /// <summary>
        /// Thirty-two hex digits with no dashes. "x/" + Item therefore has a valid item part, so
        /// only its non-numeric carnet part can make it fail.
        /// </summary>
        private const string Item = "0123456789abcdef0123456789abcdef";

        [Theory]
        [InlineData(42L, "d3b07384-d9a0-4c9b-8f3e-1a2b3c4d5e6f", "42/d3b07384d9a04c9b8f3e1a2b3c4d5e6f")]
        public void CarnetItemId_IsCarnetSlash32HexDigits_AndParsesBack(long carnetId, string item, string expected)
        {
            // The expected value shows the shape: the carnet number, a slash, then the Guid as 32
            // digits with its dashes removed.
            var id = CombinedId.Combine(carnetId, Guid.Parse(item));

            Assert.Equal(expected, id);
            // Parse must invert Combine. It returns true and gives back the same carnet number and
            // the same Guid that went in.
            Assert.True(CombinedId.Parse(id, out var carnet, out var parsed));
            Assert.Equal((carnetId, Guid.Parse(item)), (carnet, parsed));
        }

        [Fact]
        public void NewItemId_OfACarnet_IsFreshEachTime()
        {
            // With no Guid given, each call is expected to make its own item Guid. Two calls for
            // carnet 7 must therefore differ while both still parse to carnet 7.
            var first = CombinedId.Combine(7L);
            var second = CombinedId.Combine(7L);

            Assert.NotEqual(first, second);
            Assert.True(CombinedId.Parse(first, out var carnet, out var item));
            Assert.Equal(7L, carnet);
            Assert.NotEqual(Guid.Empty, item);
        }

        // Each malformed id is refused, and the outputs are then 0 and Guid.Empty, whatever part parsed.
        [Theory]
        [InlineData(null)]
        [InlineData("42")]
        [InlineData("x/" + Item)]
        [InlineData("42/not-a-guid")]
        public void MalformedCarnetItemId_IsRefusedWithEmptyOutputs(string? id)
        {
            // Each input fails at a different step: null, no slash in "42", a non-numeric carnet
            // in "x/…", and a bad Guid in "42/not-a-guid". The last one has a carnet part that
            // could parse, yet carnet must still come back as 0.
            Assert.False(CombinedId.Parse(id, out var carnet, out var item));
            Assert.Equal((0L, Guid.Empty), (carnet, item));
        }

        [Fact]
        public void CustomsTerritoryId_IsCountryUnderscoreTerritory_AndExtractsBack()
        {
            // Combine on a country and customs territory joins the two codes with an underscore.
            // Extract splits the string back into an object with the same two codes.
            var id = new Contract.CountryCustomsTerritory { Country = "XA", CustomsTerritory = "XT" }.Combine();

            Assert.Equal("XA_XT", id);
            var back = id.Extract();
            Assert.Equal(("XA", "XT"), (back.Country, back.CustomsTerritory));
            // The cast picks the CountryCustomsTerritory overload of Combine, which must return
            // null for a null object rather than throw.
            Assert.Null(CombinedId.Combine((Contract.CountryCustomsTerritory)null));
        }

        // Exactly one '_' is expected; an underscore inside a part (here "X_A" + "XT") makes the id unreadable.
        [Theory]
        [InlineData(null)]
        [InlineData("X_A_XT")]
        public void CustomsTerritoryId_WithoutExactlyOneUnderscore_ExtractsToNull(string? id)
        {
            Assert.Null(CombinedId.Extract(id));
        }
    }

    /// <summary>
    /// StorageComputer.Compute is checked to rebuild a stored carnet's codes and its per-type Total
    /// and Remaining counters from the tokens alone.
    /// </summary>
    public class StorageComputerTests
    {
        /// <summary>
        /// The six transaction types that have counters on WalletCarnet. Validation and PreExport
        /// are deliberately absent.
        /// </summary>
        private static readonly ModelType[] Counted =
            { ModelType.Export, ModelType.Import, ModelType.ReExport, ModelType.ReImport, ModelType.TransitIn, ModelType.TransitOut };

        /// <summary>
        /// Reads each type's Total and Remaining pair off the carnet so all twelve counters can be
        /// compared in one assertion.
        /// </summary>
        private static Dictionary<ModelType, (int Total, int Remaining)> Counters(WalletCarnet c) => new()
        {
            [ModelType.Export] = (c.TotalExport, c.RemainingExport),
            [ModelType.Import] = (c.TotalImport, c.RemainingImport),
            [ModelType.ReExport] = (c.TotalReExport, c.RemainingReExport),
            [ModelType.ReImport] = (c.TotalReImport, c.RemainingReImport),
            [ModelType.TransitIn] = (c.TotalTransitIn, c.RemainingTransitIn),
            [ModelType.TransitOut] = (c.TotalTransitOut, c.RemainingTransitOut),
        };

        /// <summary>
        /// Each field is derived from the index: Version is index + 10, with codes "C" + index and
        /// "X" + index. A code copied from the wrong token, or copied with a field mismatched,
        /// shows up in the comparison.
        /// </summary>
        private static Contract.CarnetToken Token(Contract.TransactionType type, byte index, bool used = false, bool reserved = false) => new()
        {
            Type = type, Index = index, Version = (byte)(index + 10), Code = "C" + index, CancelationCode = "X" + index,
            Used = used, Reserved = reserved,
        };

        // As in RemainingCode's comment: 5 codes of a type, 2 used and 1 reserved, give 5 in total and 2
        // remaining. Validation and pre-export codes are counted nowhere; old codes and counters are dropped.
        [Theory]
        [InlineData(Contract.TransactionType.Export)]
        [InlineData(Contract.TransactionType.Import)]
        [InlineData(Contract.TransactionType.ReExport)]
        [InlineData(Contract.TransactionType.ReImport)]
        [InlineData(Contract.TransactionType.TransitIn)]
        [InlineData(Contract.TransactionType.TransitOut)]
        public void Compute_RebuildsCodesFromTokens_AndCountsOnlyFreeCodesOfTheirOwnType(Contract.TransactionType type)
        {
            var carnet = new WalletCarnet();
            // Every Total* and Remaining* property is set to 9 through reflection. A counter that
            // Compute forgot to reset would then stay at 9 instead of 0.
            foreach (var counter in typeof(WalletCarnet).GetProperties().Where(p => p.Name.StartsWith("Total") || p.Name.StartsWith("Remaining")))
            {
                counter.SetValue(carnet, 9);
            }

            // The stored code at index 99 exists only to be replaced. It must not survive into the
            // rebuilt list.
            var storage = new StorageCarnet
            {
                Carnet = carnet,
                Codes = new List<WalletTransactionCode> { new() { Index = 99, Type = ModelType.Import, Used = true } },
            };
            // For the tested type: tokens 1 and 2 are used and token 3 is reserved, which leaves 4
            // and 5 free. The total is therefore 5 and remaining is 2. Tokens 6 and 7 are of the
            // uncounted types.
            var tokens = new[]
            {
                Token(type, 1, used: true), Token(type, 2, used: true), Token(type, 3, reserved: true), Token(type, 4), Token(type, 5),
                Token(Contract.TransactionType.Validation, 6), Token(Contract.TransactionType.PreExport, 7),
            };

            StorageComputer.Compute(storage, tokens);

            // Every counted type starts at (0, 0), since the old 9s must be wiped. Only the tested
            // type is then set to (5, 2).
            var expected = Counted.ToDictionary(t => t, _ => (0, 0));
            // The contract and model enums are matched by member name, so the contract type is
            // converted through its string form.
            expected[Enum.Parse<ModelType>(type.ToString())] = (5, 2);
            Assert.Equal(expected, Counters(storage.Carnet));
            // All seven tokens, including Validation and PreExport, must become codes in input
            // order. The comparison is field by field, with Code going to TransactionCode and
            // CancelationCode going to CancellationCode.
            Assert.Equal(
                tokens.Select(t => (t.Index, t.Type.ToString(), t.Version, t.Code, t.CancelationCode, t.Used, t.Reserved)),
                storage.Codes.Select(c => (c.Index, c.Type.ToString(), c.Version, c.TransactionCode, c.CancellationCode, c.Used, c.Reserved)));
        }
    }

    /// <summary>
    /// NewsUtility is checked to merge remote news and transaction notices into one stored list,
    /// and to carry over the read flags of entries that already existed.
    /// </summary>
    public class NewsUtilityTests
    {
        /// <summary>A news file kept as JSON in memory, so each read gives fresh objects as the real file does.</summary>
        private sealed class JsonMemoryFile : IFile<ICollection<WalletNews>>
        {
            /// <summary>
            /// A null Json stands for a missing file. Exists and Read follow from that, and Delete
            /// sets Json back to null.
            /// </summary>
            public string Json;
            public bool Exists() => Json != null;
            public ICollection<WalletNews> Read() => Json == null ? null : JsonConvert.DeserializeObject<ICollection<WalletNews>>(Json);
            public void Write(ICollection<WalletNews> obj) => Json = JsonConvert.SerializeObject(obj);
            public void Delete() => Json = null;
        }

        /// <summary>
        /// Makes a Guid whose last group is n padded to 12 digits. G(2) therefore sorts before
        /// G(3), which the same-date ordering in Sync relies on.
        /// </summary>
        private static Guid G(int n) => new Guid($"00000000-0000-0000-0000-{n:D12}");
        /// <summary>
        /// Day d of one fixed month at 09:00 UTC, so PublicationDate values compare by day alone.
        /// </summary>
        private static DateTime Day(int d) => new DateTime(2025, 3, d, 9, 0, 0, DateTimeKind.Utc);

        private static readonly IList<Contract.Country> Countries = new List<Contract.Country>
        {
            new() { Id = "XA", AllowPreExport = false },
            new() { Id = "XB", AllowPreExport = true },
        };

        /// <summary>
        /// Serializes the given entries up front so the first Read already returns copies, just as
        /// the later reads do.
        /// </summary>
        private static JsonMemoryFile Stored(params WalletNews[] news) => new() { Json = JsonConvert.SerializeObject(news) };

        private static WalletNews Entry(int uid, WalletNewsType type, int day, bool unread, string title = "stored") =>
            new() { Uid = G(uid), Type = type, PublicationDate = Day(day), Title = title, UnRead = unread };

        private static Contract.News Remote(int uid, Contract.NewsType type, int day, string title) =>
            new() { Uid = G(uid), Type = type, PublicationDate = Day(day), Title = title, ShortDescription = "s" + title, LongDescription = "l" + title };

        /// <summary>
        /// Index is always 1 here. A cancelling transaction built with Tx therefore matches any
        /// original of its type.
        /// </summary>
        private static WalletTransaction Tx(int uid, Contract.TransactionType type, int day, bool cancel = false) =>
            new() { MercuryProxyId = G(uid), Type = type, Time = Day(day), Cancelation = cancel, Index = 1 };

        /// <summary>
        /// The params array becomes the carnet's transactions. Called with none, it gives an empty
        /// but non-null list.
        /// </summary>
        private static StorageCarnet Carnet(string number, string origin, params WalletTransaction[] transactions) =>
            new() { Carnet = new WalletCarnet { Number = number, CountryOrigin = origin }, Transactions = transactions };

        /// <summary>
        /// Reduces each stored entry to Uid, type, unread flag, title and computed transaction
        /// type. Remote entries have no Transaction, so the last field is null for them.
        /// </summary>
        private static IEnumerable<(Guid, WalletNewsType, bool, string, string)> Shape(JsonMemoryFile file) =>
            file.Read().Select(n => (n.Uid, n.Type, n.UnRead, n.Title, n.Transaction?.ComputedType));

        // Newest first; the same date orders by Uid. Read flags stay by Uid, what neither source returns is
        // dropped, cancellations give no notice, and carnets without transactions are skipped.
        [Fact]
        public void Sync_RebuildsTheListFromBothSources_KeepingReadFlags()
        {
            // G(1) and G(11) are stored as read and will be sent again. G(9) is stored as read but
            // will be sent by neither source, so it is expected to disappear.
            var file = Stored(Entry(1, WalletNewsType.Bug, 1, unread: false), Entry(9, WalletNewsType.Feature, 9, unread: false),
                Entry(11, WalletNewsType.Transaction, 1, unread: false));
            var remotes = new[]
            {
                Remote(1, Contract.NewsType.Bug, 5, "A"), Remote(3, Contract.NewsType.Release, 3, "B"), Remote(2, Contract.NewsType.Feature, 3, "C"),
            };
            // Tx 13 cancels tx 11, since both are Export with index 1. It produces no notice of
            // its own. The null entry, the carnet with no transaction list and the one with an
            // empty list must all be skipped without error.
            var carnets = new[]
            {
                Carnet("XB0001", "XB", Tx(11, Contract.TransactionType.Export, 4), Tx(13, Contract.TransactionType.Export, 6, cancel: true),
                    Tx(12, Contract.TransactionType.Import, 2)),
                null, new StorageCarnet { Carnet = new WalletCarnet { Number = "XA0009" } }, Carnet("XA0008", "XA"),
            };

            file.Sync(remotes, carnets, Countries);

            // The worked order: G1 (day 5), G11 (day 4), then G2 and G3 (both day 3, so Uid
            // decides), then G12 (day 2). XB allows pre-export, so export 11 reads "Exit" while
            // import 12 reads "3". Only G2, G3 and G12 are new, so only they are unread.
            Assert.Equal(new[]
            {
                (G(1), WalletNewsType.Bug, false, "A", (string)null),
                (G(11), WalletNewsType.Transaction, false, "XB0001", "Exit"),
                (G(2), WalletNewsType.Feature, true, "C", null),
                (G(3), WalletNewsType.Release, true, "B", null),
                (G(12), WalletNewsType.Transaction, true, "XB0001", "3"),
            }, Shape(file));
            // A transaction notice takes the carnet number as both title and short description,
            // and the transaction's time as its date.
            var notice = file.Read().Single(n => n.Uid == G(12));
            Assert.Equal(("XB0001", Day(2)), (notice.ShortDescription, notice.PublicationDate));
            // A remote entry copies the short and long descriptions straight from the server news.
            var remote = file.Read().Single(n => n.Uid == G(2));
            Assert.Equal(("sC", "lC"), (remote.ShortDescription, remote.LongDescription));
        }

        // Stored remote entries are replaced by the new ones (a fresh copy keeps the old read flag), the
        // ones no longer sent are dropped, and transaction notices are kept.
        [Fact]
        public void AppendRemoteNews_ReplacesRemoteEntriesOnly()
        {
            // G(2) is stored but will not be sent again, so it must be dropped. G(11) is a
            // transaction notice, which AppendRemoteNews must leave alone.
            var file = Stored(Entry(1, WalletNewsType.Bug, 1, unread: false, title: "old"), Entry(2, WalletNewsType.Feature, 2, unread: false),
                Entry(11, WalletNewsType.Transaction, 3, unread: false));

            NewsUtility.AppendRemoteNews(file, new[] { Remote(1, Contract.NewsType.Bug, 4, "new"), Remote(3, Contract.NewsType.Release, 5, "R") });

            // Ordered newest first: G3 on day 5, G1 on day 4 with its new title and stored read
            // flag, and G11 on day 3 unchanged.
            Assert.Equal(new[]
            {
                (G(3), WalletNewsType.Release, true, "R", (string)null),
                (G(1), WalletNewsType.Bug, false, "new", null),
                (G(11), WalletNewsType.Transaction, false, "stored", null),
            }, Shape(file));
        }

        // Stored notices are replaced by those of the carnets' transactions; remote entries are kept. Without
        // pre-export in the origin country an export keeps its number, "2".
        [Fact]
        public void AppendTransactionNews_ReplacesNoticesOnly()
        {
            // G(10) is a stored notice with no matching transaction any more, so it is expected to
            // vanish. G(11) will be rebuilt and must keep its read flag.
            var file = Stored(Entry(1, WalletNewsType.Bug, 1, unread: false), Entry(10, WalletNewsType.Transaction, 2, unread: false),
                Entry(11, WalletNewsType.Transaction, 3, unread: false));
            var carnets = new[]
            {
                Carnet("XA0001", "XA", Tx(11, Contract.TransactionType.Export, 4), Tx(12, Contract.TransactionType.ReExport, 5),
                    Tx(13, Contract.TransactionType.Export, 6, cancel: true)),
            };

            NewsUtility.AppendTransactionNews(file, carnets, Countries);

            // The ReExport reads "4". Export 11 reads "2" because XA disallows pre-export.
            // Cancellation 13 adds nothing, and remote Bug 1 stays.
            Assert.Equal(new[]
            {
                (G(12), WalletNewsType.Transaction, true, "XA0001", "4"),
                (G(11), WalletNewsType.Transaction, false, "XA0001", "2"),
                (G(1), WalletNewsType.Bug, false, "stored", (string)null),
            }, Shape(file));
        }

        [Fact]
        public void AppendRemoteNews_OfAnUnmappedType_ThrowsAndWritesNothing()
        {
            // NewsType.News has no WalletNewsType mapping in this test's expectation, so the
            // append must fail.
            var file = Stored(Entry(1, WalletNewsType.Bug, 1, unread: false));
            var before = file.Json;

            Assert.Throws<ArgumentOutOfRangeException>(() =>
                NewsUtility.AppendRemoteNews(file, new[] { Remote(2, Contract.NewsType.News, 2, "N") }));
            // Json is compared as a string. The file must not have been written at all before the
            // exception.
            Assert.Equal(before, file.Json);
        }
    }

    /// <summary>
    /// ConsolidateTransactions.Compute is checked to pair each original transaction with at most
    /// one cancellation and to give each original its displayed type.
    /// </summary>
    public class ConsolidateTransactionsTests
    {
        private static readonly IList<Contract.Country> Countries = new List<Contract.Country>
        {
            new() { Id = "XA", AllowPreExport = false },
            new() { Id = "XB", AllowPreExport = true },
        };

        private static WalletTransaction Tx(long id, Contract.TransactionType type, byte index, bool cancel = false) =>
            new() { Id = id, Type = type, Index = index, Cancelation = cancel };

        private static StorageCarnet Storage(string origin, params WalletTransaction[] transactions) =>
            new() { Carnet = new WalletCarnet { CountryOrigin = origin }, Transactions = transactions.ToList() };

        // Each cancellation takes the newest original of the same type and index that is not cancelled yet;
        // one with no such original (before it, or of another index) is dropped. Originals keep input order.
        [Fact]
        public void Cancellation_AttachesToTheNewestUncancelledMatchingOriginal()
        {
            // Traced: tx 1 has no earlier Import, so it is dropped. Tx 5 takes Export 4, the
            // newest. Tx 6 takes Export 2, the only one left. Tx 7 finds none and is dropped. Tx 8
            // is index 2 and matches nothing.
            var storage = Storage("XA",
                Tx(1, Contract.TransactionType.Import, 1, cancel: true),
                Tx(2, Contract.TransactionType.Export, 1),
                Tx(3, Contract.TransactionType.Import, 1),
                Tx(4, Contract.TransactionType.Export, 1),
                Tx(5, Contract.TransactionType.Export, 1, cancel: true),
                Tx(6, Contract.TransactionType.Export, 1, cancel: true),
                Tx(7, Contract.TransactionType.Export, 1, cancel: true),
                Tx(8, Contract.TransactionType.Import, 2, cancel: true));

            var result = ConsolidateTransactions.Compute(storage, Countries);

            // A missing cancellation is written as 0 so that every original fits the same pair
            // shape. The result is 2 with 6, 3 alone, and 4 with 5.
            Assert.Equal(new[] { (2L, 6L), (3L, 0L), (4L, 5L) }, result.Select(r => (r.Original.Id, r.Cancellation?.Id ?? 0L)));
        }

        // Only an export from a country allowing pre-export reads "Exit"; other types, and unknown countries,
        // give the type's number.
        [Theory]
        [InlineData("XB", Contract.TransactionType.Export, "Exit")]
        [InlineData("XA", Contract.TransactionType.Export, "2")]
        [InlineData("ZZ", Contract.TransactionType.Export, "2")]
        public void Original_GetsItsComputedType(string origin, Contract.TransactionType type, string expected)
        {
            // "ZZ" is not in Countries. An unknown origin must fall back to the number instead of
            // throwing.
            var result = ConsolidateTransactions.Compute(Storage(origin, Tx(1, type, 1)), Countries);

            Assert.Equal(expected, Assert.Single(result).Original.ComputedType);
        }

        [Fact]
        public void NoStorageOrNoTransactions_GivesAnEmptyList()
        {
            // Both a null storage and a storage whose Transactions list is null must give an empty
            // list, not null.
            Assert.Empty(ConsolidateTransactions.Compute(null, Countries));
            Assert.Empty(ConsolidateTransactions.Compute(new StorageCarnet { Carnet = new WalletCarnet() }, Countries));
        }
    }

    public class WalletCryptoTests
    {
        /// <summary>
        /// Record.Exception returns null when nothing is thrown. A wrong PIN that loads therefore
        /// fails the type check, with an empty error in the message.
        /// </summary>
        private static void AssertRefused(Action load)
        {
            // A wrong key breaks the padding, or in the rare case it passes, gives a length that is not a key.
            var error = Record.Exception(load);
            Assert.True(error is CryptographicException || error is ArgumentException, "wrong PIN accepted: " + error);
        }

        [Fact]
        public void MasterKey_MadeWithAPin_LoadsBackWithThatPinOnly()
        {
            // WalletCrypto is checked to derive a master key from a PIN and seed, to re-lock it
            // under a new PIN, and to encrypt streams.
            var crypto = new WalletCrypto();

            // Each call draws a new random seed and master key. Two calls with the same PIN must
            // therefore give different results.
            crypto.GenerateMasterKey("1234", out var seed, out var encrypted, out var masterKey);
            crypto.GenerateMasterKey("1234", out var otherSeed, out _, out var otherKey);

            // The seed is 8 bytes carried as Base64. Key and IV are 16 bytes each.
            Assert.Equal(8, Convert.FromBase64String(seed).Length);
            Assert.Equal((16, 16), (masterKey.Key.Length, masterKey.Iv.Length));
            Assert.NotEqual(seed, otherSeed);
            // The master keys are compared by value, as in the later Equal between the generated
            // and loaded keys.
            Assert.NotEqual(masterKey, otherKey);
            crypto.LoadMasterKey("1234", seed, encrypted, out var loaded);
            Assert.Equal(masterKey, loaded);
            // "1243" swaps two digits of the right PIN, so a near miss must be refused too.
            AssertRefused(() => crypto.LoadMasterKey("1243", seed, encrypted, out _));
        }

        [Fact]
        public void ChangeCode_LocksTheSameMasterKeyUnderTheNewPin()
        {
            var crypto = new WalletCrypto();
            crypto.GenerateMasterKey("1234", out var seed, out _, out var masterKey);

            // Only the lock changes: a new seed and a new encrypted form are made, while masterKey
            // itself is reused.
            crypto.ChangeCode("5678", out var newSeed, out var newEncrypted, masterKey);

            Assert.NotEqual(seed, newSeed);
            crypto.LoadMasterKey("5678", newSeed, newEncrypted, out var loaded);
            Assert.Equal(masterKey, loaded);
            // After the change, the old PIN must no longer open the new encrypted form.
            AssertRefused(() => crypto.LoadMasterKey("1234", newSeed, newEncrypted, out _));
        }

        [Fact]
        public void StreamEncryption_ReadsBackTheClearText_AndClosesTheSourceWithTheStream()
        {
            var crypto = new WalletCrypto();
            crypto.GenerateMasterKey("1234", out _, out _, out var key);
            var source = new MemoryStream(new byte[] { 1, 2, 3 });
            var encrypted = new MemoryStream();

            // Encrypt returns a readable stream of cipher text over the source. Disposing it is
            // what the next assertion checks closes the source.
            using (var stream = crypto.Encrypt(source, key))
            {
                stream.CopyTo(encrypted);
            }

            // A disposed MemoryStream reports CanRead as false, which shows the source was closed
            // along with the stream.
            Assert.False(source.CanRead);
            // Decrypt works on a byte array and must return the original three bytes.
            Assert.Equal(new byte[] { 1, 2, 3 }, crypto.Decrypt(encrypted.ToArray(), key));
        }
    }

    /// <summary>
    /// The queue files live in the shared data folder. These tests share the "Wallet" collection so
    /// that WalletFixture sets up the environment first.
    /// </summary>
    [Collection("Wallet")]
    public class QueueTests
    {
        public QueueTests(WalletFixture fixture)
        {
            // Taking the fixture forces its setup. The value itself is not needed.
            _ = fixture;
        }

        /// <summary>
        /// The folder comes from MERCURY_WALLET_DATA, which the fixture is expected to set. If it
        /// were unset, Path.Combine would throw on the null.
        /// </summary>
        private static string Durable(string name) =>
            Path.Combine(System.Environment.GetEnvironmentVariable("MERCURY_WALLET_DATA")!, "files", name);

        /// <summary>Runs the body on an empty queue file and puts back what was there before.</summary>
        private static void OnEmptyQueue(string name, Action body)
        {
            var path = Durable(name);
            var saved = IOFile.Exists(path) ? IOFile.ReadAllBytes(path) : null;
            // File.Delete does nothing when the file is missing, so this works whether or not a
            // queue existed.
            IOFile.Delete(path);
            try
            {
                body();
            }
            finally
            {
                // The finally block restores the state even when an assertion fails. If there was
                // no file before, whatever the body wrote is removed.
                if (saved == null)
                {
                    IOFile.Delete(path);
                }
                else
                {
                    IOFile.WriteAllBytes(path, saved);
                }
            }
        }

        /// <summary>
        /// Reads the queue file straight from disk, to show that each call persisted its change.
        /// </summary>
        private static JArray InFile(string name) => JArray.Parse(IOFile.ReadAllText(Durable(name)));

        [Fact]
        public void RefreshQueue_KeepsEachCarnetOnceInItsFile_PeeksWithNext_AndForgetsRemovedIds()
        {
            // App.RefreshCarnetsManager is used as a long-id queue backed by CarnetToUpdate.json.
            var queue = App.RefreshCarnetsManager;
            OnEmptyQueue("CarnetToUpdate.json", () =>
            {
                Assert.False(queue.Any());
                queue.Add(910000000001L);
                queue.Add(910000000002L);
                // Adding 910000000001 a second time must not create a second entry.
                queue.Add(910000000001L);

                // The ids are sorted before comparing, so the order inside the file does not
                // matter.
                Assert.Equal(new[] { 910000000001L, 910000000002L }, InFile("CarnetToUpdate.json").Select(t => (long)t).Order());
                // Next only peeks. Two calls in a row give the same id, and here that is the first
                // one added.
                Assert.True(queue.Next(out var first));
                Assert.True(queue.Next(out var again));
                Assert.Equal((910000000001L, 910000000001L), (first, again));

                queue.Remove(first);
                Assert.True(queue.Next(out var second));
                Assert.Equal(910000000002L, second);
                queue.Remove(second);

                Assert.Empty(InFile("CarnetToUpdate.json"));
                Assert.False(queue.Any());
                // On an empty queue Next returns false and sets the id to 0.
                Assert.False(queue.Next(out var none));
                Assert.Equal(0L, none);
            });
        }

        // A voucher is the pair country + voucher id: another instance of the same pair is the same voucher.
        [Fact]
        public void VoucherQueue_KnowsAVoucherByCountryAndId()
        {
            // App.DownloadVouchersManager is used as a queue of country and voucher-id pairs
            // backed by VoucherToDownload.json.
            var queue = App.DownloadVouchersManager;
            OnEmptyQueue("VoucherToDownload.json", () =>
            {
                queue.Add(new DownloadVoucherItem("XA", "V1"));
                queue.Add(new DownloadVoucherItem("XA", "V1"));
                // The same voucher id under another country is a different voucher, so this one is
                // kept.
                queue.Add(new DownloadVoucherItem("XB", "V1"));

                // Each entry is stored as a JSON object with Country and VoucherId properties.
                // Sorting the joined pairs makes the check independent of order.
                Assert.Equal(new[] { "XA/V1", "XB/V1" },
                    InFile("VoucherToDownload.json").Select(t => (string)t["Country"] + "/" + (string)t["VoucherId"]).Order());
                Assert.True(queue.Next(out var first));
                Assert.True(queue.Next(out var again));
                Assert.Equal(first, again);

                // A new instance with the same country and id must be enough to remove the queued
                // item.
                queue.Remove(new DownloadVoucherItem(first.Country, first.VoucherId));
                Assert.True(queue.Next(out var second));
                Assert.NotEqual(first, second);
                queue.Remove(new DownloadVoucherItem(second.Country, second.VoucherId));

                // Which voucher comes first is not fixed. The test only requires that both
                // countries were returned, one each.
                Assert.Equal(new[] { "XA", "XB" }, new[] { first.Country, second.Country }.Order());
                Assert.False(queue.Any());
            });
        }
    }

    /// <summary>
    /// These tests use the shared NanoDept.Instance. They only add failed registrations, so the
    /// container stays as the fixture left it.
    /// </summary>
    [Collection("Wallet")]
    public class NanoDeptTests
    {
        public NanoDeptTests(WalletFixture fixture)
        {
            _ = fixture;
        }

        // Every resolve builds a new object, its constructor's parameters resolved in turn (NicsProxyClient
        // takes an IUrlManager).
        [Theory]
        [InlineData(typeof(NicsProxyClient), typeof(NicsProxyClient))]
        public void Resolve_BuildsANewObjectOfTheRegisteredClass(Type registered, Type expected)
        {
            // Resolving twice must not hand back a cached object.
            var first = NanoDept.Instance.Resolve(registered);
            var second = NanoDept.Instance.Resolve(registered);

            Assert.IsType(expected, first);
            Assert.IsType(expected, second);
            Assert.NotSame(first, second);
        }

        [Fact]
        public void Resolve_OfAnUnregisteredType_Throws()
        {
            // IComparable is never registered, and resolving it is expected to throw
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => NanoDept.Instance.Resolve<IComparable>());
        }

        [Fact]
        public void RegisteringAnInterfaceAgain_Throws_AndKeepsTheFirstClass()
        {
            // Both the generic and the Type-based Register refuse an interface that already has a
            // class.
            Assert.Throws<ArgumentException>(() => NanoDept.Instance.Register<IFileAccess, GenericFileAccess>());
            Assert.Throws<ArgumentException>(() => NanoDept.Instance.Register(typeof(IWalletCrypto), typeof(WalletCrypto)));

            // After the failed attempts, resolving must still give the classes registered first.
            Assert.IsType<GenericFileAccess>(NanoDept.Instance.Resolve<IFileAccess>());
            Assert.IsType<WalletCrypto>(NanoDept.Instance.Resolve<IWalletCrypto>());
        }
    }
}
