// Stand-in for Android.App of Mono.Android: the Activity the host drives through its lifecycle
// (Instrumentation), with SetContentView/FindViewById inflating the app's own layout files, and the
// Application and Service bases. The app folder (next to the app's assembly) holds what an APK would:
// AndroidManifest.xml, Resources/layout/<name>.xml and Assets/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) => Actions = actions;

        public string[] Actions { get; }

        public string DataScheme { get; set; }

        public string[] Categories { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    public class Application : Context
    {
    }

    public class Service : Context
    {
    }

    public class Activity : Context
    {
        private static readonly Application TheApplication = new Application();
        private Dictionary<int, View> _views;

        public Intent Intent { get; set; }

        public Application Application => TheApplication;

        public bool IsFinishing { get; private set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        [Obsolete("deprecated in API 33")]
        public virtual void OnBackPressed() => Finish();

        public void Finish() => IsFinishing = true;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>
        /// Inflates Resources/layout/NAME.xml, NAME being the Resource.Layout field of that value; every
        /// view's android:id "@+id/x" must be a Resource.Id field, as aapt would have made it.
        /// </summary>
        public void SetContentView(int layoutResID)
        {
            var resource = GetType().Assembly.GetTypes().First(t => t.Name == "Resource" && !t.IsNested);
            var name = FieldName(resource, "Layout", layoutResID)
                       ?? throw new Java.Lang.Exception($"Resources$NotFoundException: Resource ID #0x{layoutResID:x}");
            var path = Path.Combine(AppFolder, "Resources", "layout", name + ".xml");
            if (!File.Exists(path))
            {
                throw new Java.Lang.Exception($"Resources$NotFoundException: File res/layout/{name}.xml from resource ID #0x{layoutResID:x}");
            }

            XNamespace android = "http://schemas.android.com/apk/res/android";
            var views = new Dictionary<int, View>();
            foreach (var element in XDocument.Load(path).Root!.DescendantsAndSelf())
            {
                var tag = element.Name.LocalName;
                var type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == tag.Split('.').Last() && typeof(View).IsAssignableFrom(t))
                           ?? throw new Java.Lang.Exception($"InflateException: Binary XML file res/layout/{name}.xml: Error inflating class {tag}");
                var view = (View)Activator.CreateInstance(type, (Context)this);
                var id = (string)element.Attribute(android + "id");
                if (id != null)
                {
                    var idName = id.Substring(id.IndexOf('/') + 1);
                    var value = resource.GetNestedType("Id")?.GetField(idName, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                                ?? throw new Java.Lang.Exception($"InflateException: res/layout/{name}.xml: no resource id {id}");
                    view.Id = (int)value;
                    views[view.Id] = view;
                }
            }

            _views = views;
        }

        /// <summary>The view of that id in the current layout, null when there is none (or no layout yet).</summary>
        public T FindViewById<T>(int id) where T : View =>
            _views != null && _views.TryGetValue(id, out var view) ? (T)view : null;

        /// <summary>Runs the action now on the UI thread, otherwise posts it to the main looper.</summary>
        public void RunOnUiThread(Action action)
        {
            var looper = Looper.MainLooper;
            if (looper == null || looper.IsCurrentThread)
            {
                action();
            }
            else
            {
                looper.Enqueue(action, 0);
            }
        }

        private static string FieldName(Type resource, string kind, int value) =>
            resource.GetNestedType(kind)?.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => f.IsLiteral && (int)f.GetValue(null)! == value)?.Name;
    }

    /// <summary>What the system calls to move an activity through its lifecycle (here: the host).</summary>
    public class Instrumentation
    {
        public virtual void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.OnCreate(icicle);

        public virtual void CallActivityOnResume(Activity activity) => activity.OnResume();
    }
}
