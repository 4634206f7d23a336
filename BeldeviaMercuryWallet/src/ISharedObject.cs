/*
 * Receives calls made up of an id, a method name and string data, and is told whether back
 * navigation is possible.
 */
namespace Beldevia.Mercury.Wallet
{
    public interface ISharedObject
    {
        void Call(int id, string method, string data);

        void CanGoBack(bool value);
    }
}
