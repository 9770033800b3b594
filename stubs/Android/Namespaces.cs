// Stand-in for Android and AndroidX namespaces the app imports without using a type of them (a namespace needs a type to exist).
namespace Android.Hardware { internal static class Namespace { } }
namespace Android.Webkit { internal static class Namespace { } }
namespace AndroidX.Core.Content.Resources { internal static class Namespace { } }
namespace AndroidX.CoordinatorLayout.Widget { internal static class Namespace { } }
