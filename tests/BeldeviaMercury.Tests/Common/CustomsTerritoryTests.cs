/*
 * Checks, against one fixed table of two territories, that membership in a customs territory is
 * judged day by day and that LoadInfos derives its allowed and domestic flags from the same check.
 * Every test hands the static Territories table and a UTC date to one shared
 * CustomsTerritoryUtilities. The Member and Utc helpers turn text into the table's bounds and the
 * query dates.
 */
using System;
using System.Collections.Generic;
using Beldevia.Mercury.Common.CustomsTerritories;
using Beldevia.Mercury.Common.Services.DataContracts;
using Xunit;

namespace Beldevia.Mercury.Tests.Common
{
    public class CustomsTerritoryTests
    {
        private readonly CustomsTerritoryUtilities _utilities = new CustomsTerritoryUtilities();

        /// <summary>
        /// Builds one membership period. When no end is given, To stays null, and the tests treat
        /// FR and CH as members on any later day.
        /// </summary>
        private static CustomsTerritoryMember Member(string country, string from, string to = null) => new CustomsTerritoryMember
        {
            Country = country,
            From = DateTime.Parse(from),
            To = to == null ? null : DateTime.Parse(to),
        };

        // Union "EU": FR since 2000, XK from 2000 to the end of 2020. "CH" on its own.
        private static readonly ICollection<CustomsTerritory> Territories = new[]
        {
            new CustomsTerritory { Code = "EU", Members = new[] { Member("FR", "2000-01-01"), Member("XK", "2000-01-01", "2020-12-31") } },
            new CustomsTerritory { Code = "CH", Members = new[] { Member("CH", "1990-01-01") } },
        };

        /// <summary>
        /// Query dates are marked UTC, because DateTime.Parse alone gives the Unspecified kind.
        /// </summary>
        private static DateTime Utc(string date) => DateTime.SpecifyKind(DateTime.Parse(date), DateTimeKind.Utc);

        [Fact]
        public void DomesticCheckAndInfos_FollowTheMembershipOfTheDay()
        {
            Assert.True(_utilities.IsDomestic(Territories, "FR", "EU", Utc("2024-06-01")));

            // FR is an EU member on that day, and both the carnet and the transaction are EU, so
            // both flags must come back true.
            _utilities.LoadInfos(Territories, "FR", "EU", "EU", Utc("2024-06-01"), out var allowed, out var domestic);
            Assert.True(allowed);
            Assert.True(domestic);
        }

        // Membership is judged by whole UTC days, both bounds included; codes and countries
        // ignore case; an unknown territory is not domestic.
        [Theory]
        [InlineData("XK", "EU", "2020-12-31T23:59:59", true)]
        [InlineData("XK", "EU", "2021-01-01T00:00:00", false)]
        [InlineData("FR", "EU", "1999-12-31T23:59:59", false)]
        [InlineData("fr", "eu", "2024-06-01T00:00:00", true)]
        [InlineData("FR", "XX", "2024-06-01T00:00:00", false)]
        public void IsDomestic_ChecksTheMemberOnTheDate(string country, string territory, string date, bool expected)
        {
            Assert.Equal(expected, _utilities.IsDomestic(Territories, country, territory, Utc(date)));
            // The same clock time with Kind Unspecified must give the same answer, so a date's
            // kind must not move it to another day.
            Assert.Equal(expected, _utilities.IsDomestic(Territories, country, territory, DateTime.SpecifyKind(Utc(date), DateTimeKind.Unspecified)));
        }

        // allowed: the user's country is a member of the transaction's territory; domestic: and
        // the carnet belongs to that same territory.
        [Theory]
        [InlineData("FR", "CH", "EU", true, false)]
        [InlineData("CH", "CH", "EU", false, false)]
        [InlineData("FR", "EU", "XX", false, false)]
        public void LoadInfos_TellsAllowedFromDomestic(string user, string carnetTerritory, string transactionTerritory, bool allowed, bool domestic)
        {
            // Traced: FR with an EU transaction is allowed, and a CH carnet makes it not domestic.
            // A CH user with an EU transaction is not allowed. An unknown transaction territory XX
            // allows nothing.
            _utilities.LoadInfos(Territories, user, carnetTerritory, transactionTerritory, Utc("2015-01-01"), out var a, out var d);

            Assert.Equal((allowed, domestic), (a, d));
        }

        [Fact]
        public void MissingArguments_AreRefused()
        {
            var date = Utc("2024-06-01");

            // Each null argument here must throw ArgumentNullException rather than give false.
            Assert.Throws<ArgumentNullException>(() => _utilities.IsDomestic(null, "FR", "EU", date));
            Assert.Throws<ArgumentNullException>(() => _utilities.IsDomestic(Territories, "FR", null, date));
            Assert.Throws<ArgumentNullException>(() => _utilities.LoadInfos(Territories, "FR", null, "EU", date, out _, out _));
        }
    }
}
