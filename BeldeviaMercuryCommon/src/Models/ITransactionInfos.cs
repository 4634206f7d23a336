/*
 * Holds the free-text goods, usage, packaging, document and remark fields of a transaction, plus a
 * mean of transport of value type T.
 */
namespace Beldevia.Mercury.Common.Models
{
    public interface ITransactionInfos<T> where T : struct
    {
        string DeclaredGoods { get; set; }
        string DefinitiveImportationGoods { get; set; }
        string UndergoneProcesAbroadGoods { get; set; }
        string IntendedUsedAt { get; set; }
        string PackagingDetails { get; set; }
        string DocumentsPresented { get; set; }
        string Remarks { get; set; }
        T MeanOfTransport { get; set; }
    }
}
