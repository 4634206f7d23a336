/*
 * Abstracts file storage as a root folder plus a relative name, so callers choose durable or cache
 * storage without handling paths. TryRead reports a missing file through its return value, while
 * Read and Write open the file directly. Every stream that is returned belongs to the caller, who
 * must dispose it.
 */
using System.IO;

namespace Beldevia.Mercury.Wallet.Api
{
    public interface IFileAccess
    {
        bool TryRead(RootFolderType root, string name, out Stream stream);

        /// <summary>
        /// Créer et ouvrir un fichier en mode écriture
        /// </summary>
        /// <param name="root"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        Stream Write(RootFolderType root, string name);

        /// <summary>
        /// Ouvre un fichier en mode lecture
        /// </summary>
        /// <param name="root"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        Stream Read(RootFolderType root, string name);

        void Delete(RootFolderType root, string name);

        /// <summary>
        /// Vérifie l'existance du fichier.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="name"></param>
        /// <returns>True: si le fichier existe. False: dans le cas contraire.</returns>
        bool Exists(RootFolderType root, string name);
    }
}
