// Stand-in for HG's array helpers.
using System;

namespace HG
{
    public static class ArrayUtils
    {
        public static void ArrayAppend<T>(ref T[] array, in T value) { array = array ?? new T[0]; Array.Resize(ref array, array.Length + 1); array[array.Length - 1] = value; }
        public static T GetSafe<T>(T[] array, int index) => array != null && index >= 0 && index < array.Length ? array[index] : default;
    }
}
