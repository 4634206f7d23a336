namespace Beldevia.Mercury.Common
{
    /// <summary>
    /// Namespace of the service data contracts.
    /// </summary>
    public static class Consts
    {
        public const string Ns = "http://www.beldevia.ch/ns/EATA/1.0";
    }

    /// <summary>
    /// Schema versions of the service data contracts.
    /// </summary>
    public static class Constants
    {
        public const string SchemaVersion10 = Consts.Ns;
    }
}
