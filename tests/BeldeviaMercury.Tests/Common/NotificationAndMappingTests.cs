/*
 * Tests two round trips. First, a notification's CarnetId and Type are written to a string
 * dictionary and parsed back. Second, transaction infos and enums are mapped between the model and
 * the contract through ModelsExtensions. The mapping tests go one way and then back, and compare
 * the result with the start, so a member lost or renamed on either side fails them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beldevia.Mercury.Common.Models;
using Beldevia.Mercury.Common.Notifications;
using Xunit;
using Contract = Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Tests.Common
{
    public class NotificationTests
    {
        [Fact]
        public void Payload_IsWrittenAsTextAndReadBack()
        {
            // The carnet id is 2^53 + 1, just above the largest integer a double holds exactly, so
            // it must travel as text digits; a trip through a double would round it to an id
            // ending in 2.
            var payload = new NotificationData { CarnetId = 9007199254740993L, Type = NotificationType.TriggerUpdate }.Serialize();

            // Type is written as its number, 1 for TriggerUpdate, not as its name.
            Assert.Equal(new Dictionary<string, string> { ["CarnetId"] = "9007199254740993", ["Type"] = "1" }, payload);
            var parsed = NotificationData.Parse(payload.ToDictionary(p => p.Key, p => p.Value));
            Assert.Equal((9007199254740993L, NotificationType.TriggerUpdate), (parsed.CarnetId, parsed.Type));
        }

        [Fact]
        public void Parse_GivesNothingForAnEmptyPayloadAndFailsOnABrokenOne()
        {
            // Null and an empty dictionary both mean no notification and give null. A payload with
            // keys but a missing or unreadable CarnetId throws instead.
            Assert.Null(NotificationData.Parse(null));
            Assert.Null(NotificationData.Parse(new Dictionary<string, string>()));
            Assert.Throws<KeyNotFoundException>(() => NotificationData.Parse(new Dictionary<string, string> { ["Type"] = "1" }));
            Assert.Throws<FormatException>(() => NotificationData.Parse(new Dictionary<string, string> { ["Type"] = "1", ["CarnetId"] = "x" }));
        }
    }

    public class ModelMappingTests
    {
        /// <summary>
        /// A minimal ITransactionInfos over the contract's MeanOfTransport, so the test owns the
        /// target that CopyTo writes into.
        /// </summary>
        private class Infos : ITransactionInfos<Contract.MeanOfTransport>
        {
            public string DeclaredGoods { get; set; }
            public string DefinitiveImportationGoods { get; set; }
            public string UndergoneProcesAbroadGoods { get; set; }
            public string IntendedUsedAt { get; set; }
            public string PackagingDetails { get; set; }
            public string DocumentsPresented { get; set; }
            public string Remarks { get; set; }
            public Contract.MeanOfTransport MeanOfTransport { get; set; }
        }

        [Fact]
        public void TransactionInfos_AreCopiedBothWays()
        {
            var model = new QrCodeTransactionPreparationInfos
            {
                DeclaredGoods = "1-3", DefinitiveImportationGoods = "4", UndergoneProcesAbroadGoods = "5", IntendedUsedAt = "Fair",
                PackagingDetails = "2 boxes", DocumentsPresented = "Invoice", Remarks = "None", MeanOfTransport = MeanOfTransport.Sea,
            };
            var contract = new Infos();

            // CopyTo runs both ways: the model into the contract, then the contract into a fresh
            // model, which must match the first in every property.
            model.CopyTo(contract);
            var back = new QrCodeTransactionPreparationInfos();
            contract.CopyTo(back);

            Assert.Equal(Contract.MeanOfTransport.Sea, contract.MeanOfTransport);
            Assert.Equal("1-3|4|5|Fair|2 boxes|Invoice|None", string.Join("|", contract.DeclaredGoods, contract.DefinitiveImportationGoods,
                contract.UndergoneProcesAbroadGoods, contract.IntendedUsedAt, contract.PackagingDetails, contract.DocumentsPresented, contract.Remarks));
            // strict: true also fails when either object has a member the other lacks.
            Assert.Equivalent(model, back, strict: true);
        }

        // Members map by name, whatever their numbers on each side.
        [Fact]
        public void Enums_MapEveryMemberToTheOneOfTheSameName()
        {
            // For each model value not listed in except, the contract value must bear the same
            // name, and mapping it back must give the original value.
            static void Same<TModel, TContract>(Func<TModel, TContract> toContract, Func<TContract, TModel> toModel, params TModel[] except)
                where TModel : struct, Enum where TContract : struct, Enum
            {
                foreach (var value in Enum.GetValues<TModel>().Except(except))
                {
                    Assert.Equal(value.ToString(), toContract(value).ToString());
                    Assert.Equal(value, toModel(toContract(value)));
                }
            }

            Same<TransactionType, Contract.TransactionType>(ModelsExtensions.ToDataContract, ModelsExtensions.ToModel);
            Same<MeanOfTransport, Contract.MeanOfTransport>(ModelsExtensions.ToDataContract, ModelsExtensions.ToModel);
            Same<TransportMode, Contract.TransportMode>(ModelsExtensions.ToDataContract, ModelsExtensions.ToModel);
            // Committed is skipped because it has no contract member of its name; the next test
            // expects it to throw.
            Same<PreDeclarationStatus, Contract.PreDeclarationStatus>(ModelsExtensions.ToDataContract, ModelsExtensions.ToModel, PreDeclarationStatus.Committed);
            Assert.Equal(Contract.PreDeclarationStatus.Cancelled, PreDeclarationStatus.Cancelled.ToDataContract());
        }

        // Values with no counterpart on the other side are refused, not passed through.
        [Fact]
        public void Enums_RefuseValuesWithoutCounterpart()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => PreDeclarationStatus.Committed.ToDataContract());
            // Each cast makes a value with no member of that name on the other side, and the
            // mapping must throw ArgumentOutOfRangeException instead of passing the number
            // through.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((Contract.PreDeclarationStatus)4).ToModel());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((Contract.TransactionType)0).ToModel());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((MeanOfTransport)0).ToDataContract());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((Contract.TransportMode)3).ToModel());
        }
    }
}
