/*
 * Holds a static flag field and an Initialize method with an empty body.
 */
namespace Bootstrap
{
    class Bootstrap2
    {
        static bool initialized;

        internal static void Initialize()
        {
            
        }
    }
}
