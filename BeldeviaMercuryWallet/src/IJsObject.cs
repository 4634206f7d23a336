using System.Threading.Tasks;

namespace Beldevia.Mercury.Wallet
{
    /// <summary>
    /// Receives a page call named after an IJsApp member; the reply goes back with the same id.
    /// </summary>
    internal interface IJsObject
    {
        Task Receive(int id, string method, string data);
    }
}
