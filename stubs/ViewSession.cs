// Stand-in for the outside view library Awesome.Iiko.ViewSession: opens and closes no views.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
