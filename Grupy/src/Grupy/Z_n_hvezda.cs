/*
 * Models the integers modulo G under multiplication as a group, where each element wraps a value
 * reduced by DejPrvek. Hvezdicka multiplies elements and adds one to operaci. PowerMod delegates
 * to modular exponentiation on the big integer and charges an estimated cost instead of counting
 * individual multiplications. Skupina splits elements into three classes by value mod 3.
 */
using System;
namespace Grupy
{
    /// <summary>
    /// Multiplikativní grupa modulo N.
    /// </summary>
    public class Z_n_hvezda : Grupa<Prvek_Z_n_hvezda>
    {
        private Emil.GMP.BigInt	G;
        public override string ToString()
        {
            return String.Format("(Z_{0})*", G.ToString());
        }
        public Prvek_Z_n_hvezda DejPrvek(Emil.GMP.BigInt a)
        {
            return new Prvek_Z_n_hvezda(this, a % G);
        }
        /// <summary>
        /// Konstruktor grupy.
        /// </summary>
        /// <param name="G">Modulus</param>
        public Z_n_hvezda(Emil.GMP.BigInt G, Emil.GMP.BigInt order)
        {
            this.G = G;
            this.order = order;
            operaci = 0;
        }
        /// <summary>
        /// This constructor leaves order at its default value.
        /// </summary>
        public Z_n_hvezda(Emil.GMP.BigInt G)
        {
            this.G = G;
            operaci = 0;
        }
        public override Prvek_Z_n_hvezda One()
        {
            return DejPrvek(Emil.GMP.BigInt.One);
        }
        public override Prvek_Z_n_hvezda Hvezdicka(Prvek_Z_n_hvezda a, Prvek_Z_n_hvezda b)
        {
            Prvek_Z_n_hvezda prvek;

            prvek = DejPrvek((a.x * b.x) % G);
            ++ operaci;
            return prvek;
        }
        /// <summary>
        /// Umocnění na prvek grupy.
        /// </summary>
        /// <param name="r">Prvek grupy.</param>
        /// <param name="m">Exponent.</param>
        public override Prvek_Z_n_hvezda PowerMod(Prvek_Z_n_hvezda r, int m)
        {
            switch (m)
            {
                case 0:
                    break;
                case -1:
                    ++ operaci;
                    break;
                case 1:
                    ++ operaci;
                    break;
                default:
                    // The cost is estimated as ⌊log₂|m|⌋, for example 3 for m = 8 or m = −10.
                    // Exponents 1 and −1 are charged one operation, and 0 is charged nothing.
                    operaci += (int) Math.Log(Math.Abs(m), 2);
                    break;
            }
            return DejPrvek(r.x.PowerMod(m, G));
        }
        public override Prvek_Z_n_hvezda PowerMod(Prvek_Z_n_hvezda r, Emil.GMP.BigInt m)
        {
            // A big exponent is charged its bit length, for example 4 for m = 13 (binary 1101).
            operaci += m.BitLength;
            return DejPrvek(r.x.PowerMod(m, G));
        }
        public override int Skupina(Prvek_Z_n_hvezda a)
        {
            int rem;

            // A negative residue is shifted into 0..2, and the residues 1, 0 and 2 then map to
            // classes 1, 2 and 3.
            rem = (int) (a.x % 3);
            if (rem < 0)
            {
                rem = 3 + rem;
            }
            switch (rem)
            {
                case 1:
                    return 1;
                case 0:
                    return 2;
                case 2:
                    return 3;
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
