/*
 * Holds the free-text transaction fields plus a model-side mean of transport. Because it
 * implements ITransactionInfos, ModelsExtensions.CopyTo can copy it to and from data-contract
 * counterparts, converting the transport enum by member name.
 */
namespace Beldevia.Mercury.Common.Models
{
    public class QrCodeTransactionPreparationInfos : ITransactionInfos<MeanOfTransport>
    {
        public string DeclaredGoods { get; set; }

        public string DefinitiveImportationGoods { get; set; }

        public string UndergoneProcesAbroadGoods { get; set; }

        public string IntendedUsedAt { get; set; }

        public string PackagingDetails { get; set; }

        public string DocumentsPresented { get; set; }

        public string Remarks { get; set; }

        public MeanOfTransport MeanOfTransport { get; set; }
    }
}
