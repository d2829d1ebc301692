// Stand-in for the Emil.GMP library (a GMP big-integer wrapper), which no registry here serves.
// Only the members that the project calls, written over System.Numerics.BigInteger.
using System;
using System.Globalization;
using System.Numerics;

namespace Emil.GMP
{
    /// <summary>
    /// Celé číslo libovolné velikosti.
    /// </summary>
    public class BigInt
    {
        private readonly BigInteger hodnota;

        public static BigInt One => new BigInt(BigInteger.One);

        public BigInt(int hodnota)
        {
            this.hodnota = hodnota;
        }

        private BigInt(BigInteger hodnota)
        {
            this.hodnota = hodnota;
        }

        public static implicit operator BigInt(int hodnota) => new BigInt(hodnota);

        /// <summary>
        /// Desítkový zápis; chybný text vyhodí FormatException.
        /// </summary>
        public static implicit operator BigInt(string text) => new BigInt(BigInteger.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture));

        /// <summary>
        /// Dolních 32 bitů, bez výjimky při přetečení.
        /// </summary>
        public static explicit operator int(BigInt a) => unchecked((int) (uint) (a.hodnota & uint.MaxValue));

        public static BigInt operator +(BigInt a, BigInt b) => new BigInt(a.hodnota + b.hodnota);
        public static BigInt operator -(BigInt a, BigInt b) => new BigInt(a.hodnota - b.hodnota);
        public static BigInt operator *(BigInt a, BigInt b) => new BigInt(a.hodnota * b.hodnota);
        public static BigInt operator /(BigInt a, BigInt b) => new BigInt(a.hodnota / b.hodnota);
        public static BigInt operator -(BigInt a) => new BigInt(-a.hodnota);
        public static BigInt operator ++(BigInt a) => new BigInt(a.hodnota + 1);
        public static BigInt operator <<(BigInt a, int posun) => new BigInt(a.hodnota << posun);
        public static BigInt operator >>(BigInt a, int posun) => new BigInt(a.hodnota >> posun);

        /// <summary>
        /// Nejmenší nezáporný zbytek, jako mod v GMP.
        /// </summary>
        public static BigInt operator %(BigInt a, BigInt b) => new BigInt(zbytek(a.hodnota, b.hodnota));

        public static bool operator ==(BigInt a, BigInt b) => a.CompareTo(b) == 0;
        public static bool operator !=(BigInt a, BigInt b) => a.CompareTo(b) != 0;
        public static bool operator <(BigInt a, BigInt b) => a.CompareTo(b) < 0;
        public static bool operator >(BigInt a, BigInt b) => a.CompareTo(b) > 0;
        public static bool operator <=(BigInt a, BigInt b) => a.CompareTo(b) <= 0;
        public static bool operator >=(BigInt a, BigInt b) => a.CompareTo(b) >= 0;

        public int CompareTo(BigInt a) => hodnota.CompareTo(a.hodnota);
        public override bool Equals(object obj) => obj is BigInt a && hodnota == a.hodnota;
        public override int GetHashCode() => hodnota.GetHashCode();
        public override string ToString() => hodnota.ToString(CultureInfo.InvariantCulture);

        public int BitLength => (int) BigInteger.Abs(hodnota).GetBitLength();
        public bool IsOdd => !hodnota.IsEven;

        public BigInt PowerMod(int exponent, BigInt modulus) => PowerMod(new BigInt(exponent), modulus);

        /// <summary>
        /// Mocnina v 0..modulus-1; záporný exponent umocňuje inverzi.
        /// </summary>
        public BigInt PowerMod(BigInt exponent, BigInt modulus)
        {
            BigInteger zaklad;

            zaklad = exponent.hodnota < 0 ? InvertMod(modulus).hodnota : hodnota;
            return new BigInt(BigInteger.ModPow(zbytek(zaklad, modulus.hodnota), BigInteger.Abs(exponent.hodnota), modulus.hodnota));
        }

        /// <summary>
        /// Inverze v 0..modulus-1 rozšířeným Eukleidovým algoritmem.
        /// </summary>
        public BigInt InvertMod(BigInt modulus)
        {
            BigInteger r0;
            BigInteger r1;
            BigInteger s0;
            BigInteger s1;
            BigInteger podil;

            r0 = zbytek(hodnota, modulus.hodnota);
            r1 = BigInteger.Abs(modulus.hodnota);
            s0 = BigInteger.One;
            s1 = BigInteger.Zero;
            while (r1 != 0)
            {
                podil = r0 / r1;
                (r0, r1) = (r1, r0 - podil * r1);
                (s0, s1) = (s1, s0 - podil * s1);
            }
            if (r0 != 1)
            {
                throw new ArithmeticException(String.Format("{0} nemá inverzi modulo {1}.", this, modulus));
            }
            return new BigInt(zbytek(s0, modulus.hodnota));
        }

        /// <summary>
        /// Dolní celá část odmocniny (Newtonova metoda).
        /// </summary>
        public BigInt Sqrt()
        {
            BigInteger x;
            BigInteger y;

            if (hodnota < 2)
            {
                return this;
            }
            x = BigInteger.One << (int) ((hodnota.GetBitLength() + 1) / 2);
            y = (x + hodnota / x) / 2;
            while (y < x)
            {
                x = y;
                y = (x + hodnota / x) / 2;
            }
            return new BigInt(x);
        }

        /// <summary>
        /// Nejmenší prvočíslo větší než toto číslo.
        /// </summary>
        public BigInt NextPrimeGMP()
        {
            BigInteger n;

            n = BigInteger.Max(hodnota + 1, 2);
            while (!je_prvocislo(n))
            {
                ++ n;
            }
            return new BigInt(n);
        }

        /// <summary>
        /// Rovnoměrně náhodné číslo z [min, max], oba konce včetně.
        /// </summary>
        public static BigInt Random2(BigInt min, BigInt max)
        {
            BigInteger rozsah;
            BigInteger nahodne;
            byte[] bajty;
            int bitu;

            rozsah = max.hodnota - min.hodnota;
            if (rozsah < 0)
            {
                throw new ArgumentException(String.Format("Prázdný interval [{0}, {1}].", min, max));
            }
            bitu = (int) rozsah.GetBitLength();
            bajty = new byte[bitu / 8 + 1];
            do
            {
                Random.Shared.NextBytes(bajty);
                nahodne = new BigInteger(bajty, true) & ((BigInteger.One << bitu) - 1);
            }
            while (nahodne > rozsah);
            return new BigInt(min.hodnota + nahodne);
        }

        /// <summary>
        /// Odmocnina z a modulo liché prvočíslo p (Tonelli-Shanks). odmocnina_existuje je 1, když
        /// odmocnina existuje, jinak 0.
        /// </summary>
        public static BigInt Sqrtm(BigInt a, BigInt p, ref int odmocnina_existuje)
        {
            BigInteger n;
            BigInteger q;
            BigInteger z;
            BigInteger c;
            BigInteger t;
            BigInteger r;
            BigInteger b;
            int s;
            int m;
            int i;

            n = zbytek(a.hodnota, p.hodnota);
            odmocnina_existuje = 1;
            if (n == 0)
            {
                return new BigInt(0);
            }
            if (BigInteger.ModPow(n, (p.hodnota - 1) / 2, p.hodnota) != 1)
            {
                odmocnina_existuje = 0;
                return new BigInt(0);
            }
            q = p.hodnota - 1;
            s = 0;
            while (q.IsEven)
            {
                q /= 2;
                ++ s;
            }
            z = 2;
            while (BigInteger.ModPow(z, (p.hodnota - 1) / 2, p.hodnota) == 1)
            {
                ++ z;
            }
            m = s;
            c = BigInteger.ModPow(z, q, p.hodnota);
            t = BigInteger.ModPow(n, q, p.hodnota);
            r = BigInteger.ModPow(n, (q + 1) / 2, p.hodnota);
            while (t != 1)
            {
                i = 0;
                for (b = t; b != 1; b = b * b % p.hodnota)
                {
                    ++ i;
                }
                b = BigInteger.ModPow(c, BigInteger.One << (m - i - 1), p.hodnota);
                m = i;
                c = b * b % p.hodnota;
                t = t * c % p.hodnota;
                r = r * b % p.hodnota;
            }
            return new BigInt(r);
        }

        private static BigInteger zbytek(BigInteger a, BigInteger b)
        {
            BigInteger r;

            r = BigInteger.Remainder(a, b);
            return r < 0 ? r + BigInteger.Abs(b) : r;
        }

        /// <summary>
        /// Miller-Rabin se základy z prvních dvanácti prvočísel (přesný pod 3.3 * 10^24).
        /// </summary>
        private static bool je_prvocislo(BigInteger n)
        {
            BigInteger d;
            BigInteger x;
            int s;
            int i;

            if (n < 2)
            {
                return false;
            }
            d = n - 1;
            s = 0;
            while (d.IsEven)
            {
                d /= 2;
                ++ s;
            }
            foreach (int zaklad in new[] { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37 })
            {
                if (n == zaklad)
                {
                    return true;
                }
                if (n % zaklad == 0)
                {
                    return false;
                }
                x = BigInteger.ModPow(zaklad, d, n);
                for (i = 1; i < s && x != 1 && x != n - 1; ++i)
                {
                    x = x * x % n;
                }
                if (x != n - 1 && (x != 1 || i > 1))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
