/*
 * Holds an integer fraction, reduced by its greatest common divisor when built from two numbers,
 * and renders it as text or as a double rounded to two decimals.
 */
using System.Globalization;
using com.mivenia.gfx.xmp.exif;

namespace com.mivenia.gfx.xmp.exif
{
    internal class Rational
    {
        private readonly int _n;
        private readonly int _d;

        /// <summary>
        /// Constructor:  Initialize a Rational number (typically from
        /// a numerator and denominator read from Exif metadata).
        /// </summary>
        /// <param name="n">numerator</param>
        /// <param name="d">denominator</param>
        public Rational(int n, int d)
        {
            _n = n;
            _d = d;
            // Reduces in place: for 4/6, Euclid(4,6) steps through (6,4), (4,2) and (2,0) to give
            // 2, so the stored value is 2/3.
            Simplify(ref _n, ref _d);
        }

        public Rational(uint n, uint d)
        {
            // Convert.ToInt32 throws OverflowException for inputs above int.MaxValue instead of
            // wrapping them to negatives.
            _n = System.Convert.ToInt32(n);
            _d = System.Convert.ToInt32(d);
            Simplify(ref _n, ref _d);
        }

        public Rational()
        {
            _n = _d = 0;
        }

        public string ToString(string sp)
        {
            if (sp == null) sp = "/";
            int n = _n;
            return n.ToString(CultureInfo.InvariantCulture) + sp + _d.ToString(CultureInfo.InvariantCulture);
        }

        public double ToDouble()
        {
            // A zero denominator, including the 0/0 of the parameterless constructor, gives 0.0;
            // 2/3 gives 0.67.
            if (_d != 0) return System.Math.Round(System.Convert.ToDouble(_n) / System.Convert.ToDouble(_d), 2);
            return 0.0;
        }

        // Simplify
        private static void Simplify(ref int a, ref int b)
        {
            // Returning early keeps 0/5 and 5/0 as given instead of turning them into 0/1 and 1/0.
            if (a == 0 || b == 0) return;
            int euc = Euclid(a, b);
            a = a / euc;
            b = b / euc;
        }

        // Euclid -- recursive Euclidean algorithm
        private static int Euclid(int a, int b)
        {
            if (b != 0) return Euclid(b, a % b);
            return a;
        }
    }
}
