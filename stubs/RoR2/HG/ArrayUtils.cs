// Stand-in for HG's array helpers.

namespace HG
{
    public static class ArrayUtils
    {
    }
}
