/*
 * Reads, writes, checks and deletes one stored object of type T.
 */
namespace Beldevia.Mercury.Wallet.Files
{
	public interface IFile<T>
	{
		bool Exists();

		T Read();

		void Write(T obj);

		void Delete();
	}
}
