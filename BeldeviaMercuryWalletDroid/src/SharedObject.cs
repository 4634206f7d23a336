using Android.Webkit;
using Java.Interop;
using Java.Lang;

namespace Beldevia.Mercury.Wallet.Droid
{
    public class SharedObject : Object, ISharedObject
    {
        /// <summary>
        /// Export name "Call" is the name page script uses; arguments arrive as Java strings and
        /// may be null.
        /// </summary>
        [JavascriptInterface]
        [Export("Call")]
        public void CallImpl(int id, Java.Lang.String method, Java.Lang.String data)
        {
            Call(id, method?.ToString(), data?.ToString());
        }

        /// <summary>
        /// Forwards to the app-wide handler through App.Instance, so App must exist before page
        /// script calls in.
        /// </summary>
        public void Call(int id, string method, string data)
        {
            App.Instance.Call(id, method, data);
        }

        /// <summary>
        /// Return True or False based on Getter CanGoBackValue
        /// </summary>
        public bool CanGoBackValue { get; private set; }

        /// <summary>
        /// Set a value to CanGoBackValue based on Bools True or False
        /// </summary>
        public void CanGoBack(bool value)
        {
            CanGoBackValue = value;
        }

        [JavascriptInterface]
        [Export("CanGoBack")]
        public void CanGoBackImpl(Java.Lang.String value)
        {
            // bool.TryParse accepts only "True"/"False" in any case, with surrounding whitespace
            // allowed; null, empty or anything else leaves the flag false.
            if (!bool.TryParse(value?.ToString(), out var boolParseResult))
                boolParseResult = false;

            CanGoBack(boolParseResult);
        }
    }
}
