/*
 * Enumerates two lifetime options, Container and PerResolve, with no other logic.
 */
namespace Beldevia.Mercury.Common
{
    public enum CommonLifeTime
    {
        Container,
        PerResolve,
    }
}
