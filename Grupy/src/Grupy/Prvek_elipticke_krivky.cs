using System;
namespace Grupy
{
    /// <summary>
    /// Grupa body (adici eliptické křivky)
    /// </summary>
    public class Prvek_elipticke_krivky : Prvek_grupy<Prvek_elipticke_krivky>, System.IComparable<Prvek_elipticke_krivky>
    {
        /// <summary>
        /// x-ové souřadnice tohoto prvku.
        /// </summary>
        public Emil.GMP.BigInt x { get; protected set; }

        /// <summary>
        /// y-ové souřadnice tohoto prvku.
        /// </summary>
        public Emil.GMP.BigInt y { get; protected set; }

        /// <summary>
        /// <b>True</b> připouštíme-li bod v nekonečnu.
        /// </summary>
        public bool jenula { get; protected set; }

        /// <summary>
        /// Eliptická křivka, na které tento bod leží.
        /// </summary>
        private Elipticka_krivka g;

        public override string ToString()
        {
            if (jenula)
                return String.Format("bod (nula) na krivce {0}", g);
            return String.Format("bod ({0}, {1}) na krivce {2}", x, y, g.ToString());
        }
        /// <summary>
        /// Konstruktor prvku grupy body eliptické křivky.
        /// </summary>
        /// <param name="g">Eliptická křivka.</param>
        /// <param name="x">x-ové souřadnice bodu.</param>
        /// <param name="y">y-ové souřadnice bodu.</param>
        /// <param name="jenula">True pokud je třeba připouštět nulový bod.</param>
        public Prvek_elipticke_krivky(Elipticka_krivka g, Emil.GMP.BigInt x, Emil.GMP.BigInt y, bool jenula)
        {
            this.g = g;
            this.x = x;
            this.y = y;
            this.jenula = jenula;
        }
        public override int GetHashCode()
        {
            // All points at infinity are equal whatever their coordinates, so they share one hash.
            return jenula ? 0 : (int) x ^ (int) y;
        }
        public override bool Equals(object obj)
        {
            return (obj is Prvek_elipticke_krivky) && (CompareTo(obj as Prvek_elipticke_krivky) == 0);
        }
        public bool Equals(Prvek_elipticke_krivky a)
        {
            return CompareTo(a) == 0;
        }
        public override int CompareTo(Prvek_elipticke_krivky a)
        {
            // Every point at infinity is equal to every other one, whatever its stored
            // coordinates, and sorts before all finite points.
            if (jenula && a.jenula)
                return 0;
            if (jenula && !a.jenula)
                return -1;
            if (!jenula && a.jenula)
                return 1;
            // Finite points are ordered by x first, then by y.
            if (x.CompareTo(a.x) == 0)
                return y.CompareTo(a.y);
            return x.CompareTo(a.x);
        }
        public static bool operator == (Prvek_elipticke_krivky x, Prvek_elipticke_krivky y)
        {
            bool xn;
            bool yn;

            xn = ReferenceEquals(x, null);
            yn = ReferenceEquals(y, null);
            if (xn || yn)
            {
                if (xn)
                    return yn;
                return false;
            }
            return x.CompareTo(y) == 0;
        }
        public static bool operator != (Prvek_elipticke_krivky x, Prvek_elipticke_krivky y)
        {
            bool xn;
            bool yn;

            xn = ReferenceEquals(x, null);
            yn = ReferenceEquals(y, null);
            if (xn || yn)
            {
                return !xn || !yn;
            }
            return x.CompareTo(y) != 0;
        }
    }
}
