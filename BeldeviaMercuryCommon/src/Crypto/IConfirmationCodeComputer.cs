using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Common.Crypto
{
    public interface IConfirmationCodeComputer
    {
        /// <summary>
        /// text receives the text the code is computed from. index is a byte, so it is limited to 0
        /// through 255.
        /// </summary>
        byte[] Compute(byte[] masterKey, long carnetId, TransactionType type, byte index, System.DateTime date, string declaredGoods, string definitiveImportationGoods, out string text);
    }
}
