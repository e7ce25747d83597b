/*
 * Builds an IEqualityComparer from one int-returning function, which serves both as the hash code
 * and as the only test of equality.
 */
using System.Collections.Generic;

namespace BaseExtensions
{
    public delegate bool EqualityComparison<in T>(T i_X, T i_Y);

    public delegate int HashResolution<in T>(T i_X);

    public class GenericEqualityComparer<T> : IEqualityComparer<T>
    {
        public static IEqualityComparer<T> Create(HashResolution<T> i_HashResolutionFunc)
        {
            return new GenericEqualityComparer<T>(i_HashResolutionFunc);
        }

        public HashResolution<T> HashResolutionFunc { get; set; }

        public GenericEqualityComparer(HashResolution<T> i_HashResolutionFunc)
        {
            HashResolutionFunc = i_HashResolutionFunc;
        }
        public bool Equals(T i_X, T i_Y)
        {
            // The function runs once per argument on every comparison, and two different values
            // that map to the same int count as equal.
            return HashResolutionFunc(i_X) == HashResolutionFunc(i_Y);
        }

        public int GetHashCode(T i_Obj)
        {
            return HashResolutionFunc(i_Obj);
        }
    }
}
