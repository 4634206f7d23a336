/*
 * Generic query result pairing an array of results with a total count.
 */
namespace Beldevia.Mercury.Common.Services.DataContracts
{
    public interface IGenericQueryResult<T>
    {
        T[] Results { get; set; }

        int TotalCount { get; set; }
    }
}
