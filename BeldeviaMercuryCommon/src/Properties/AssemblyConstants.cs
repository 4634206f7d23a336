namespace Beldevia.Mercury.Common.Properties
{
    public static class AssemblyConstants
    {
        /// <summary>
        /// Assembly metadata constants; Version is in four-part assembly version form.
        /// </summary>
        public const string Version = "1.24.1.6406";
        public const string Company = "TELVOTOR SA";
        public const string Product = "ATA Carnet system";
        public const string Copyright = "Copyright © TELVOTOR SA 2017-2024";
    }
}
