/*
 * Checks the JSON wrapper, the date-format attribute converter, the attachment byte layout,
 * Base64Url and the blob endpoint extension. The attachment tests write a payload with
 * EataAttachmentTools.Combine, read it back with Extract, and expect the same names and data.
 * Other tests run encoding in both directions to show that each one inverts the other.
 */
using System;
using System.Linq;
using System.Text;
using Beldevia.Mercury.Common.Converters;
using Beldevia.Mercury.Common.Crypto;
using Newtonsoft.Json;
using Xunit;
using JsonConverter = Beldevia.Mercury.Common.Converters.JsonConverter;

namespace Beldevia.Mercury.Tests.Common
{
    public class ConverterTests
    {
        /// <summary>
        /// Day uses DateFormatConverter's own format, which writes "yyyy-MM-dd". Until passes
        /// "dd.MM.yyyy" to the converter.
        /// </summary>
        public class Sample
        {
            public string Name { get; set; }
            public int Count { get; set; }
            public bool Flag { get; set; }

            [JsonConverter(typeof(DateFormatConverter))]
            public DateTime Day { get; set; }

            [JsonConverter(typeof(DateFormatConverter), "dd.MM.yyyy")]
            public DateTime? Until { get; set; }
        }

        [Fact]
        public void Json_SmallestLeavesOutNullsAndDefaults()
        {
            var converter = new JsonConverter();
            // Day carries a time, but only its date is written.
            var sample = new Sample { Flag = true, Day = new DateTime(2024, 3, 5, 10, 20, 30) };

            // SerializeNormal keeps null and default members.
            Assert.Equal("{\"Name\":null,\"Count\":0,\"Flag\":true,\"Day\":\"2024-03-05\",\"Until\":null}", converter.SerializeNormal(sample));
            var smallest = converter.SerializeSmallest(sample);
            // SerializeSmallest drops Name (null), Count (0) and Until (null), keeping only Flag
            // and Day.
            Assert.Equal("{\"Flag\":true,\"Day\":\"2024-03-05\"}", smallest);

            var back = converter.Deserialize<Sample>(smallest);
            // Dropped members come back as their defaults, and Day comes back at midnight because
            // the time was never written.
            Assert.Equal((null, 0, true, new DateTime(2024, 3, 5), (DateTime?)null), (back.Name, back.Count, back.Flag, back.Day, back.Until));
        }

        [Fact]
        public void DateFormat_WritesAndReadsTheGivenFormat()
        {
            // Plain JsonConvert honours the attributes too, so the formats do not depend on the
            // wrapper.
            var json = JsonConvert.SerializeObject(new Sample { Day = new DateTime(2024, 12, 31), Until = new DateTime(2025, 1, 2) });

            Assert.Contains("\"Day\":\"2024-12-31\",\"Until\":\"02.01.2025\"", json);
            Assert.Equal(new DateTime(2025, 1, 2), JsonConvert.DeserializeObject<Sample>(json).Until);
        }

        [Fact]
        public void Attachment_CombinesNamesAndDataAndExtractsThemBack()
        {
            var tools = new EataAttachmentTools();

            // "résumé.pdf" is 10 characters but 12 UTF-8 bytes, since each é takes two.
            tools.Combine("résumé.pdf", "CV", new byte[] { 1, 2, 3 }, out var bytes);

            // [version 0][12 = UTF-8 length of the file name][2][file name][display name][data]
            var expected = new byte[] { 0, 12, 2 }.Concat(Encoding.UTF8.GetBytes("résumé.pdfCV")).Concat(new byte[] { 1, 2, 3 });
            Assert.Equal(expected, bytes);
            // Extract splits the bytes using the two length bytes, so the names can sit next to
            // each other with no separator.
            tools.Extract(bytes, out var fileName, out var displayName, out var data);
            Assert.Equal(("résumé.pdf", "CV"), (fileName, displayName));
            Assert.Equal(new byte[] { 1, 2, 3 }, data);
        }

        [Theory]
        [InlineData(null, "CV")]
        [InlineData("a.pdf", null)]
        [InlineData(null, null)]
        public void Attachment_GivesMissingNamesBackEmpty(string? fileName, string? displayName)
        {
            var tools = new EataAttachmentTools();

            tools.Combine(fileName, displayName, new byte[0], out var bytes);
            tools.Extract(bytes, out var f, out var d, out var data);

            // Null names are written with length 0 and read back as "".
            Assert.Equal((fileName ?? "", displayName ?? "", 0), (f, d, data.Length));
        }

        // Each name length is one byte, so a name holds at most 255 UTF-8 bytes.
        [Fact]
        public void Attachment_RefusesWhatTheLayoutCannotHold()
        {
            var tools = new EataAttachmentTools();
            // 127 é at two bytes each is 254 bytes, and "x" makes exactly 255.
            var longest = new string('é', 127) + "x";

            tools.Combine(longest, longest, new byte[] { 9 }, out var bytes);
            tools.Extract(bytes, out var fileName, out var displayName, out _);
            Assert.Equal((longest, longest), (fileName, displayName));

            // 128 é is 256 bytes, and so is 256 'x'; both exceed what one length byte holds.
            Assert.Throws<ArgumentOutOfRangeException>(() => tools.Combine(new string('é', 128), "", new byte[0], out _));
            Assert.Throws<ArgumentOutOfRangeException>(() => tools.Combine("a", new string('x', 256), new byte[0], out _));
            Assert.Throws<ArgumentNullException>(() => tools.Combine("a", "b", null, out _));
            // The first byte 1 is a layout version other than 0.
            Assert.Throws<ArgumentOutOfRangeException>(() => tools.Extract(new byte[] { 1, 0, 0 }, out _, out _, out _));
            Assert.Throws<ArgumentNullException>(() => tools.Extract(null, out _, out _, out _));
        }

        // Base64 with '-' for '+', '_' for '/' and no '=' padding.
        [Theory]
        [InlineData("", "")]
        [InlineData("FB", "-w")]
        [InlineData("FBFF", "-_8")]
        [InlineData("FBFFBF", "-_-_")]
        public void Base64Url_EncodesAndDecodes(string hex, string text)
        {
            // 0xFB is 11111011. Its first six bits, 62, map to '-'. The last two bits, padded to
            // 110000 (48), map to 'w'. No '=' follows.
            var bytes = Convert.FromHexString(hex);

            Assert.Equal(text, Base64Url.Encode(bytes));
            Assert.Equal(bytes, Base64Url.Decode(text));
        }

        [Fact]
        public void Base64Url_RefusesNullAndImpossibleLengths()
        {
            Assert.Throws<ArgumentNullException>(() => Base64Url.Encode(null));
            Assert.Throws<ArgumentNullException>(() => Base64Url.Decode(null));
            // Five characters cannot come from whole bytes, so any exception passes.
            Assert.NotNull(Record.Exception(() => Base64Url.Decode("abcde"))); // 4n+1 characters
        }

        // The storage account is the first label of the host; anything not absolute is kept.
        [Theory]
        [InlineData("https://mercurystore.blob.core.example/", "mercurystore")]
        [InlineData("files/blob", "files/blob")]
        public void BlobEndpoint_IsTheAccountName(string uri, string expected)
        {
            // An absolute URI keeps only its first host label; a relative one comes back as its
            // text.
            Assert.Equal(expected, new Uri(uri, UriKind.RelativeOrAbsolute).BlobEndpointToString());
        }
    }
}
