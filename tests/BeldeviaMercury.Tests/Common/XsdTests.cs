/*
 * Checks that XML written by XmlSerializer from the schema classes passes the matching XSD from
 * Xsd, and that a schema refuses content its classes cannot hold. Write serializes a value into an
 * in-memory XDocument and returns its root. Schema picks a stream factory by name. Errors loads
 * that schema into a set and collects every validation message.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Beldevia.Mercury.Common.Xml;
using Xunit;

namespace Beldevia.Mercury.Tests.Common
{
    public class XsdTests
    {
        private static XElement Write<T>(T value, string root = null)
        {
            // Part classes are given a root name so they serialize under the element names the
            // carnet schema expects rather than under their class names.
            var serializer = root == null ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), new XmlRootAttribute(root));
            var document = new XDocument();
            // The writer must be disposed before document.Root is read, because an XmlWriter can
            // hold back nodes until it is flushed.
            using (var writer = document.CreateWriter())
                serializer.Serialize(writer, value);
            return document.Root;
        }

        /// <summary>
        /// Any name other than carnet or transaction gets the manifest schema.
        /// </summary>
        private static Func<Stream> Schema(string name) => name switch
        {
            "carnet" => Xsd.Carnet,
            "transaction" => Xsd.Transaction,
            _ => Xsd.Manifest,
        };

        /// <summary>
        /// The validation errors of the document against the schema, one a line; empty when valid.
        /// </summary>
        private static string Errors(string schema, XElement root)
        {
            var set = new XmlSchemaSet();
            // The stream can be disposed once Add returns, since the schema is read into the set
            // during that call.
            using (var stream = Schema(schema)())
                set.Add(null, XmlReader.Create(stream));
            var errors = "";
            // With a handler given, Validate reports each problem to it instead of throwing on the
            // first, so one run lists them all; an empty string means valid.
            new XDocument(root).Validate(set, (_, e) => errors += e.Message + "\n");
            return errors;
        }

        private static readonly transaction Transaction = new transaction
        {
            carnetNumber = "BE12AB34",
            type = TransactionKind.reexport,
            time = new DateTime(2024, 3, 5, 10, 20, 30, DateTimeKind.Utc),
            country = "BE",
            customsoffice = "BE000100",
            customsofficername = "Officer",
            articles = new[] { "1", "2", "5" },
        };

        [Fact]
        public void Transaction_WrittenByItsClassIsValid()
        {
            Assert.Equal("", Errors("transaction", Write(Transaction)));
        }

        [Fact]
        public void Manifest_WrittenByItsClassIsValid()
        {
            var manifest = new manifest
            {
                version = "1",
                files = new[] { new FileType { name = "carnet.xml", sum = "3f2a" }, new FileType { name = "transaction.xml", sum = "9bc1" } },
            };

            Assert.Equal("", Errors("manifest", Write(manifest)));
        }

        // The carnet's parts are written by their classes under the element names the schema
        // gives them; a weight without value is written as nil.
        [Fact]
        public void Carnet_WrittenByItsPartClassesIsValid()
        {
            var pages = new carnetPages { exportreimport = 4, importreexport = 4, transit = 2 };
            var articles = new carnetArticles
            {
                Items = new[]
                {
                    new carnetArticlesArticle { position = "1", name = "Camera", quantity = "2", weight = new carnetArticlesArticleWeight { value = 1.25m, unit = "kg" }, value = "1500", origin = "BE" },
                    new carnetArticlesArticle { position = "3", name = "Cable", quantity = "10", weight = new carnetArticlesArticleWeight { value = null, unit = "kg" }, value = "20", origin = "FR" },
                },
            };
            var territory = new carnetCountryCustomsTerritory { country = "56", customsTerritory = "EU" };

            // The three parts are placed under a carnet root built by hand, and that document
            // alone must pass the carnet schema.
            var carnet = new XElement("carnet", Write(pages, "pages"), Write(articles, "articles"), Write(territory, "countryCustomsTerritory"));

            Assert.Equal("", Errors("carnet", carnet));
            // The weight whose value is null must be written with xsi:nil, not left out.
            Assert.Contains("nil=\"true\"", carnet.ToString());
        }

        // Each schema holds what its classes hold, and no more.
        [Theory]
        [InlineData("transaction", "<transaction><type>exit</type><time>2024-03-05T10:20:30Z</time></transaction>")]
        public void Schemas_RefuseWhatTheClassesCannotHold(string schema, string xml)
        {
            // Any message counts here; the test does not check which rule failed.
            Assert.NotEqual("", Errors(schema, XElement.Parse(xml)));
        }
    }
}
