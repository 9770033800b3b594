// Stand-in for Xamarin.Essentials: the platform hook-up the app calls at start.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Android.App.Application AppContext { get; private set; }

        public static void Init(Android.App.Application application) { AppContext = application; }
    }
}
