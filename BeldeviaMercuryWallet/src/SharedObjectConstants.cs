/*
 * Names and numeric codes shared by both sides of the shared-object bridge: the object name and
 * the reply name, positive status codes, and negative ids reserved for special callbacks.
 */
namespace Beldevia.Mercury.Wallet
{
    public static class SharedObjectConstants
    {
        public const string ObjectName = "sharedObject";
        public const string Reply = "nativeReply";

        /// <summary>
        /// Status values run from 1 to 5, apart from the negative special-callback ids.
        /// </summary>
        public const int StatusNeedRegister = 1;
        public const int StatusNeedLogin = 2;
        public const int StatusMain = 3;
        public const int StatusLoading = 4;
        public const int StatusNeedValidateSms = 5;

        /// <summary>
		/// Retour en arrière sur la liste des carnets
		/// </summary>
		public const int SpecialCallbackGoToCarnetList = -1;

		/// <summary>
		/// Lancer l'application d'installation du nouvel APK
		/// </summary>
		public const int SpecialCallbackNewApk = -2;

		/// <summary>
		/// Revenir sur la liste des carnets depuis n'importe où
		/// </summary>
		public const int SpecialCallbackGoToMain = -3;

    }
}
