/*
 * Gives counted, index-based access to comparable items for diffing.
 */
using System;

namespace Almevan.Shared
{
    public interface IDiffList
    {
        int Count();

        IComparable GetByIndex(int index);
    }
}
