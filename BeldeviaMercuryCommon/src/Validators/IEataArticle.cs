/*
 * Read-only article with a position and a quantity, both integers.
 */
namespace Beldevia.Mercury.Common.Validators
{
    public interface IEataArticle
    {
        int Position { get; }
        
        int Quantity { get; }
    }
}
