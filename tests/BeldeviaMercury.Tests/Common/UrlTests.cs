/*
 * Pins the query strings that HttpGetUrlBuilder and GetUrlBuilder build, which must agree exactly.
 * Also pins the service addresses UrlManager derives from a stage and a country code. The builders
 * receive anonymous objects, and the expected strings show how nesting, arrays, escaping and the
 * host's culture are handled.
 */
using System;
using System.Globalization;
using Beldevia.Mercury.Common.Services;
using Beldevia.Mercury.Common.Services.Clients;
using Xunit;
using Environment = Beldevia.Mercury.Common.Services.Environment;

namespace Beldevia.Mercury.Tests.Common
{
    public class UrlTests
    {
        // Object keys join with '.', array items repeat their key, keys and values are URL-encoded.
        [Fact]
        public void GetUrl_FlattensTheDataIntoTheQuery()
        {
            var data = new
            {
                carnetId = 42L,
                device = new { id = "a b&c", lang = "fr" },
                ids = new[] { 1, 2 },
                items = new[] { new { p = "é" }, new { p = "/" } },
            };
            // Traced: "a b&c" becomes a+b%26c, with the space as + and & escaped. ids repeats its
            // key for each item, each items element adds its p under items.p, and é is written as
            // its UTF-8 bytes in lowercase hex.
            const string expected = "https://nics-be.portal.example/Carnet?carnetId=42&device.id=a+b%26c&device.lang=fr&ids=1&ids=2&items.p=%c3%a9&items.p=%2f";

            Assert.Equal(expected, HttpGetUrlBuilder.Convert("https://nics-be.portal.example/Carnet", data));
            Assert.Equal(expected, GetUrlBuilder.Convert("https://nics-be.portal.example/Carnet", data));
        }

        // Dates and numbers go into the query as the JSON has them, whatever the host's culture.
        [Fact]
        public void GetUrl_WritesDatesAndDecimalsAsInTheJson()
        {
            var culture = CultureInfo.CurrentCulture;
            // fr-FR writes decimals with a comma, so a culture-dependent format would give 1,5
            // here. The finally block restores the culture for the other tests.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                var data = new { at = new DateTimeOffset(2026, 5, 1, 14, 30, 0, 123, TimeSpan.FromHours(2)), weight = 1.5m };
                // The date keeps its milliseconds and its +02:00 offset, with ':' and '+' escaped
                // as %3a and %2b.
                const string expected = "https://h/x?at=2026-05-01T14%3a30%3a00.123%2b02%3a00&weight=1.5";

                Assert.Equal(expected, HttpGetUrlBuilder.Convert("https://h/x", data));
                Assert.Equal(expected, GetUrlBuilder.Convert("https://h/x", data));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void GetUrl_WithoutDataIsTheBaseAddress()
        {
            Assert.Equal("https://h/x", GetUrlBuilder.Convert("https://h/x", null));
        }

        [Theory]
        [InlineData(Environment.Dev, "https://core.dev.portal.example", "https://nics-be.dev.portal.example", "https://customs-be.dev.portal.example")]
        [InlineData(Environment.Test, "https://core.test.portal.example", "https://nics-be.test.portal.example", "https://customs-be.test.portal.example")]
        [InlineData(Environment.PreProd, "https://core.preprod.portal.example", "https://nics-be.preprod.portal.example", "https://customs-be.preprod.portal.example")]
        [InlineData(Environment.Prod, "https://core.portal.example", "https://nics-be.portal.example", "https://customs-be.portal.example")]
        public void ServiceAddresses_FollowTheStageAndTheCountry(Environment environment, string mercury, string nics, string customs)
        {
            // FixedEnvironment pins the stage. Prod hosts carry no stage segment; the other stages
            // add dev, test or preprod after the service name.
            var urls = new UrlManager(new FixedEnvironment(environment));

            Assert.Equal(mercury, urls.Mercury());
            Assert.Equal(nics, urls.NicsProxy("be"));
            Assert.Equal(customs, urls.CustomsProxy("be"));
            // The proxy and monitoring hosts are the core host with core replaced by coreproxy or
            // status.
            Assert.Equal(mercury.Replace("core", "coreproxy"), urls.MercuryProxy());
            Assert.Equal(mercury.Replace("core", "status"), urls.Monitoring());
        }

        [Fact]
        public void ServiceAddresses_RefuseBadCountriesAndUnknownStages()
        {
            var urls = new UrlManager(new FixedEnvironment(Environment.Prod));

            Assert.Throws<ArgumentNullException>(() => urls.NicsProxy(null));
            // A null country throws ArgumentNullException, and a three-letter code is out of
            // range.
            Assert.Throws<ArgumentOutOfRangeException>(() => urls.CustomsProxy("bel"));
            // A stage cast from a number with no Environment member makes Mercury throw
            // InvalidOperationException carrying this exact message.
            var error = Assert.Throws<InvalidOperationException>(() => new UrlManager(new FixedEnvironment((Environment)9)).Mercury());
            Assert.Equal("Invalid environment 9/9", error.Message);
        }
    }
}
