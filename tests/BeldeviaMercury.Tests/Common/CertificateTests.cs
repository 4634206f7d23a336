/*
 * Checks how certificate common names are built and checked per deployment stage.
 * CertificateInformations builds a name and a common name from type, country and stage.
 * CertificateValidator, given the current stage through IEnvironmentLoader, decides whether a
 * common name fits a certificate type and returns its country. Aliases keep apart the two enums
 * both called environment: Stage belongs to the informations, Environment to the validator.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Beldevia.Mercury.Common.DigitalSignatures;
using Beldevia.Mercury.Common.Services;
using Xunit;
using Environment = Beldevia.Mercury.Common.Services.Environment;
using Kind = Beldevia.Mercury.Common.DigitalSignatures.CertificateInformations.CertificateType;
using Stage = Beldevia.Mercury.Common.DigitalSignatures.CertificateInformations.CertificateEnvironment;

namespace Beldevia.Mercury.Tests.Common
{
    /// <summary>
    /// Gives the validator a current environment chosen by the test.
    /// </summary>
    internal class FixedEnvironment : IEnvironmentLoader
    {
        public FixedEnvironment(Environment current) => Current = current;

        public Environment Current { get; }
    }

    public class CertificateTests
    {
        /// <summary>
        /// Only CommonName and Subject carry values, so every outcome here rests on the common
        /// name.
        /// </summary>
        private class Certificate : ICertificate
        {
            public Certificate(string commonName) => CommonName = commonName;

            public string CommonName { get; }
            public string Subject => "CN=" + CommonName;
            public string Thumbprint => null;
            public X509Certificate2 X509Certificate2() => null;
            public AsymmetricAlgorithm AsymmetricAlgorithm() => null;
        }

        /// <summary>
        /// Customs is the default arm, so any kind other than Ngo or Io goes to IsValidCustoms.
        /// </summary>
        private static bool Check(Environment environment, string commonName, Kind kind, out string country)
        {
            var validator = new CertificateValidator(new FixedEnvironment(environment));
            var certificate = new Certificate(commonName);
            return kind switch
            {
                Kind.Ngo => validator.IsValidNgo(certificate, out country),
                Kind.Io => validator.IsValidIo(certificate, out country),
                _ => validator.IsValidCustoms(certificate, out country),
            };
        }

        [Fact]
        public void Informations_BuildTheNameAndTheCommonNameOfTheStage()
        {
            var informations = new CertificateInformations { Type = Kind.Customs, CountryId = "fr", Environment = Stage.Test };

            // CommonName stays null until Name has been read.
            Assert.Null(informations.CommonName);
            Assert.Equal("customs-fr", informations.Name);
            // The test stage adds "-test" to the "atacarnet" label.
            Assert.Equal("customs-fr.atacarnet-test.registry.example", informations.CommonName);

            // A change drops the cached names.
            informations.Environment = Stage.Prod;
            // After both properties change, the names built next reflect the new type and stage.
            informations.Type = Kind.Ngo;
            Assert.Equal("ngo-fr", informations.Name);
            Assert.Equal("ngo-fr.atacarnet.registry.example", informations.CommonName);
        }

        // Names built for a stage pass the validator of the same stage, with their country.
        [Theory]
        [InlineData(Stage.Prod, Environment.Prod, Kind.Ngo)]
        [InlineData(Stage.PreProd, Environment.PreProd, Kind.Io)]
        [InlineData(Stage.Test, Environment.Test, Kind.Customs)]
        [InlineData(Stage.Dev, Environment.Dev, Kind.Ngo)]
        public void Validator_AcceptsTheNamesThatInformationsBuild(Stage stage, Environment environment, Kind kind)
        {
            var informations = new CertificateInformations { Type = kind, CountryId = "be", Environment = stage };
            // Name is read only to fill CommonName before it is used.
            _ = informations.Name;

            // The country comes back in the case it was given.
            Assert.True(Check(environment, informations.CommonName, kind, out var country));
            Assert.Equal("be", country);
        }

        // Prod: no prefix, no suffix. PreProd: "preprod-" prefix or "-preprod" suffix, not both.
        // Test: "-test" suffix only. Dev: anything. Type tokens: ngo/nga/nics, io/ia, customs.
        [Theory]
        [InlineData(Environment.Prod, "nga-de.ATACARNET.registry.example", Kind.Ngo, "de")]
        [InlineData(Environment.Prod, "preprod-ngo-de.atacarnet.registry.example", Kind.Ngo, null)]
        [InlineData(Environment.Prod, "ngo-de.atacarnet.registry.example", Kind.Customs, null)]
        [InlineData(Environment.Prod, "ngo-deu.atacarnet.registry.example", Kind.Ngo, null)]
        [InlineData(Environment.PreProd, "preprod-customs-it.atacarnet.registry.example", Kind.Customs, "it")]
        [InlineData(Environment.PreProd, "preprod-customs-it.atacarnet-preprod.registry.example", Kind.Customs, null)]
        public void Validator_ChecksShapeStageAndType(Environment environment, string? commonName, Kind kind, string? expected)
        {
            // A null expected country means the name is refused, and the country output is then
            // null too. The cases cover the "nga" token and an upper-case label accepted in Prod,
            // a preprod prefix refused in Prod, an ngo name asked as customs, a three-letter
            // country, and prefix plus suffix together.
            Assert.Equal(expected != null, Check(environment, commonName, kind, out var country));
            Assert.Equal(expected, country);
        }

        [Fact]
        public void Validator_RefusesAnUnknownStage()
        {
            // The cast of 7 gives a stage the validator has no rule for.
            Assert.Throws<ArgumentOutOfRangeException>(() => Check((Environment)7, "ngo-de.atacarnet.registry.example", Kind.Ngo, out _));
        }
    }
}
