// Stand-in for the Tapjoy offers library: the game names its namespace and calls nothing in it.
namespace com.tapjoy
{
    public static class Tapjoy
    {
    }
}
