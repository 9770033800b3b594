/*
 * Registers the Android defaults with the composition batch: an IAppKeyValueStore kept in shared
 * preferences, and the view binders that FrameBinder chooses from. NetworkModule registers nothing
 * and does nothing at start.
 */
using System;
using Android.Content;
using EnCore.Presentation.Bindings;

namespace EnCore.Legacy
{
    /// <summary> The default view binders, and the app's key-value settings kept in shared preferences. </summary>
    public class AndroidBindingsModule : Module
    {
        public override void RegisterServices(ICompositionBatch batch)
        {
            // The factory runs on the first request for the store and uses the application
            // context, not an activity.
            batch.Register<IAppKeyValueStore>(() => new SharedPreferencesKeyValueStore(global::Android.App.Application.Context));

            // FrameBinder calls each factory for every binding whose view and frame fit, so each
            // binding gets its own binder instance. Among binders of equal priority, this
            // registration order is the order in which they bind.
            batch.RegisterController(() => new ViewWithFrameBinder());
            batch.RegisterController(() => new TextViewWithTextFrameBinder());
            batch.RegisterController(() => new TextViewWithValueFrameBinder());
            batch.RegisterController(() => new ButtonWithButtonFrameBinder());
            batch.RegisterController(() => new ViewWithCommandFrameBinder());
            batch.RegisterController(() => new EditTextWithTextEditorFrameBinder());
            batch.RegisterController(() => new ListViewWithListFrameBinder());
            batch.RegisterController(() => new RecyclerViewWithListFrameBinder());
            batch.RegisterController(() => new ListFrameWithLinearLayoutViewBinder());
        }

        class SharedPreferencesKeyValueStore : IAppKeyValueStore
        {
            readonly ISharedPreferences _preferences;

            public SharedPreferencesKeyValueStore(Context context)
            {
                // All keys share one private preferences file with this fixed name.
                _preferences = context.GetSharedPreferences("EnCore.AppKeyValueStore", FileCreationMode.Private);
            }

            public string this[string key]
            {
                get => _preferences.GetString(key, null);
                set
                {
                    // Writing the current value is a no-op and raises no ValueChanged. A missing
                    // key reads as null, so setting null on it also does nothing.
                    if (_preferences.GetString(key, null) == value)
                        return;
                    // Apply updates the in-memory preferences at once and writes to disk in the
                    // background, so the getter sees the new value immediately.
                    _preferences.Edit().PutString(key, value).Apply();
                    ValueChanged?.Invoke(key);
                }
            }

            public event Action<string> ValueChanged;
        }
    }
}

namespace EnCore.Network.Android
{
    /// <summary> The network part of the framework; the app's own modules register its network services. </summary>
    public class NetworkModule : Module
    {
    }
}
