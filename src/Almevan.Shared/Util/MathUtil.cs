using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Almevan.Shared.Util
{
    public class MathUtil
    {
        /// <summary>
        /// This function returns all the possible permutations of the lists <paramref name="data"/>
        /// http://stackoverflow.com/questions/7802822/all-possible-combinations-of-a-list-of-lists
        /// </summary>
        /// <param name="data">List of lists containing all the lists that one wants the permutation of.
        /// For instance for the values 1,2,3 and 1,4,5 you would supply a list containing two lists - 
        /// one containing the elements 1, 2, and 3 and one containing 1, 4 and 5.</param>
        public static List<List<T>> Permute<T>(List<List<T>> data)
        {
            var sourceObjects = new T[data.Count];
            var resultSet = new List<List<T>>();
            Permute(sourceObjects, 0, data, ref resultSet);
            return resultSet;
        }

        private static void Permute<T>(T[] current, int index, List<List<T>> data, ref List<List<T>> result)
        {
            foreach (var obj in data[index])
            {
                current[index] = obj;
                if (index >= data.Count - 1)
                {
                    result.Add(current.ToList());
                    continue;
                }
                Permute(current, index + 1, data, ref result);
            }
        }

        public static long ConvertMegabytesToBytes(long megabyte)
        {
            return megabyte*1024L*1024L;
        }

        public static int GetDecimalScale(Decimal value)
        {
            return BitConverter.GetBytes(decimal.GetBits(value)[3])[2];
        }

        public static int GetDistanceBetweenPoints(Point p1, Point p2)
        {
            var widthLine = Math.Pow(p2.X - p1.X, 2);
            var heightLine = Math.Pow(p2.Y - p1.Y, 2);
            return Convert.ToInt32(Math.Sqrt(widthLine + heightLine));
        }

        /// <summary>
        /// Percent value of 100 and rounded out to an integer
        /// ex: 1/3 = 33%
        /// </summary>
        public static int GetPercent(int numerator, int denominator)
        {
            return (int)(100 * ((float)numerator / (float)denominator));
        }
        public static int GetValueBetween(int value, int min, int max)
        {
            if (value <= min)
            {
                return min;
            }
            else if (value >= max)
            {
                return max;
            }
            return value;
        }
    }
}
