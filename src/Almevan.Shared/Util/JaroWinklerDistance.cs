using System;
using System.Linq;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Implementation of Jaro-Winkler similarity algorithm.
    /// This algorithm tries to calculate the differences between the source string and the target string 
    /// based on three factors: the number of short textual distances or matching characters between both 
    /// strings (Jaro distance), the number of prefix characters that are equal in both strings, and 
    /// a scaling factor that is applied when the Jaro distance reaches the Threshold.
    /// 
    /// For more information about the algorithm, refer to:
    /// http://en.wikipedia.org/wiki/Jaro%E2%80%93Winkler_distance
    /// 
    /// </summary>
    public class JaroWinklerDistance
    {
        private static readonly object _padLock = new object();
        private static JaroWinklerDistance _instance;
        private float _threshold = 0.7f;

        private JaroWinklerDistance()
        {
        }

        /// <summary>
        /// A static property that will give you an instance of the JaroWinklerDistance class
        /// </summary>
        public static JaroWinklerDistance Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_padLock)
                    {
                        if (_instance == null)
                            _instance = new JaroWinklerDistance();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Threshold used to adjust the margin for similar character searching.
        /// This is the threshold allowable for considering an word to be similar
        /// </summary>
        public float Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        /// <summary>
        /// Function used to get the Jaro distance value between 
        /// two given strings
        /// </summary>
        /// <param name="s1">First string to be used</param>
        /// <param name="s2">Second string to be used</param>
        /// <returns>Result number in float value type</returns>
        public float GetDistance(string s1, string s2)
        {
            var mtp = Matches(s1, s2);
            float m = mtp[0];
            if (m == 0)
                return 0.0f;
            var j = ((m / s1.Length + m / s2.Length + (m - mtp[1]) / m)) / 3;
            var jw = j < Threshold ? j : j + Math.Min(0.1f, 1f / mtp[3]) * mtp[2] * (1 - j);
            return jw;
        }

        private int[] Matches(string firstWord, string secondWord)
        {
            string maxWord, minWord;
            if (firstWord.Length > secondWord.Length)
            {
                maxWord = firstWord;
                minWord = secondWord;
            }
            else
            {
                maxWord = secondWord;
                minWord = firstWord;
            }
            var range = Math.Max(maxWord.Length / 2 - 1, 0);
            var matchIndexes = new int[minWord.Length];
            for (var i = 0; i < matchIndexes.Length; i++)
                matchIndexes[i] = -1;
            var matchFlags = new bool[maxWord.Length];
            var matches = 0;
            for (var mi = 0; mi < minWord.Length; mi++)
            {
                var c1 = minWord[mi];
                for (int xi = Math.Max(mi - range, 0), xn = Math.Min(mi + range + 1, maxWord.Length); xi < xn; xi++)
                {
                    if (matchFlags[xi] || !CharUtil.EqualsIgnoreCase(c1, maxWord[xi]))
                        continue;
                    matchIndexes[mi] = xi;
                    matchFlags[xi] = true;
                    matches++;
                    break;
                }
            }
            var ms1 = new char[matches];
            var ms2 = new char[matches];
            for (int i = 0, si = 0; i < minWord.Length; i++)
            {
                if (matchIndexes[i] != -1)
                {
                    ms1[si] = minWord[i];
                    si++;
                }
            }
            for (int i = 0, si = 0; i < maxWord.Length; i++)
            {
                if (matchFlags[i])
                {
                    ms2[si] = maxWord[i];
                    si++;
                }
            }
            var transpositions = 0;
            for (var mi = 0; mi < ms1.Length; mi++)
            {
                if (!CharUtil.EqualsIgnoreCase(ms1[mi], ms2[mi]))
                    transpositions++;
            }
            var prefix = 0;
            for (var mi = 0; mi < minWord.Length; mi++)
            {
                if (CharUtil.EqualsIgnoreCase(firstWord[mi], secondWord[mi]))
                    prefix++;
                else
                    break;
            }
            return new[]{matches, transpositions / 2, prefix, maxWord.Length};
        }
    }
}
