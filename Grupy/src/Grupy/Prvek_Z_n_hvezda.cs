using System;
namespace Grupy
{
    /// <summary>
    /// Prvek multiplikativní grupy modulo N.
    /// </summary>
    public class Prvek_Z_n_hvezda : Prvek_grupy<Prvek_Z_n_hvezda>, IComparable<Prvek_Z_n_hvezda>
    {
        /// <summary>
        /// Ciferný rozvoj tohoto prvku.
        /// </summary>
        public Emil.GMP.BigInt x
        {
            get;
            protected set;
        }
        /// <summary>
        /// Grupa, ve které tento prvek leží.
        /// </summary>
        public Z_n_hvezda g;

        /// <summary>
        /// Text form is the value followed by the group, as "x v grupe (Z_n)*".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} v grupe {1}", x, g.ToString());
        }

        /// <summary>
        /// Konstruktor prvku multiplikativní grupy modulo N.
        /// </summary>
        /// <param name="g">Grupa, v které tento prvek má ležet.</param>
        /// <param name="x">Ciferný rozvoj.</param>
        public Prvek_Z_n_hvezda(Z_n_hvezda g, Emil.GMP.BigInt x)
        {
            this.g = g;
            this.x = x;
        }
        public override bool Equals(object obj)
        {
            return (obj is Prvek_Z_n_hvezda) && (CompareTo(obj as Prvek_Z_n_hvezda) == 0);
        }
        public override int GetHashCode()
        {
            // The hash uses only x and is consistent with equality, which also compares only x.
            return (int) x;
        }
        public bool Equals(Prvek_Z_n_hvezda a)
        {
            return CompareTo(a) == 0;
        }
        /// <summary>
        /// Porovnává tento prvek multiplikativní grupy s jiným prvkem multiplikativní grupy.
        /// </summary>
        /// <param name="a">Druhý prvek multiplikativní grupy.</param>
        public override int CompareTo(Prvek_Z_n_hvezda a)
        {
            // Equality and ordering ignore the owning group, so equal numbers from different
            // moduli compare as equal.
            return x.CompareTo(a.x);
        }
        public static bool operator == (Prvek_Z_n_hvezda x, Prvek_Z_n_hvezda y)
        {
            bool xn;
            bool yn;

            // Two null references are equal; a null and a non-null reference are not.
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
        public static bool operator != (Prvek_Z_n_hvezda x, Prvek_Z_n_hvezda y)
        {
            bool xn;
            bool yn;

            xn = ReferenceEquals(x, null);
            yn = ReferenceEquals(y, null);
            if (xn || yn)
            {
                // The result is true unless both operands are null.
                return !xn || !yn;
            }
            return x.CompareTo(y) != 0;
        }
    }
}
