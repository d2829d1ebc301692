/*
 * Models points on a curve y² = x³ + ax + b over the integers modulo a prime as a group, with the
 * point at infinity (the jenula flag) as the identity. DejPrvek reduces coordinates modulo G.
 * Hvezdicka adds two points, and both PowerMod overloads build scalar multiples from repeated
 * Hvezdicka calls, so every group operation increments the inherited operaci counter. The static
 * helpers generate a random non-singular curve and a random point on it, and they compute the
 * order of a point from a search bound and a factorisation.
 */
using System;
using System.Collections.Generic;

namespace Grupy
{
    /// <summary>
    /// Eliptická křivka, která tvoří multiplikativní grupu.
    /// </summary>
    public class Elipticka_krivka : Grupa<Prvek_elipticke_krivky>
    {
        /// <summary>
        /// Prime modulus of the field; every coordinate handed out by DejPrvek is reduced by it.
        /// </summary>
        private Emil.GMP.BigInt G;
        public Emil.GMP.BigInt modulus => G;
        /// <summary>
        /// a z určovací rovnice: y^2 = x^3 + ax + b mod G
        /// </summary>
        public Emil.GMP.BigInt a
        {
            get;
            protected set;
        }
        /// <summary>
        /// b z určovací rovnice: y^2 = x^3 + ax + b mod G
        /// </summary>
        public Emil.GMP.BigInt b
        {
            get;
            protected set;
        }
        public override string ToString()
        {
            return String.Format("y^2 = x^3 + {0} x + {1} mod {2}", a, b, G);
        }
        /// <summary>
        /// Vrací <b>True</b> právě tehdy, když se daný bod nachází na křivce.
        /// </summary>
        public bool nalezi(Prvek_elipticke_krivky bod)
        {
            Emil.GMP.BigInt yyleft;
            Emil.GMP.BigInt yyright;

            // The point at infinity satisfies the curve by definition, so its stored coordinates
            // are not checked.
            if (bod.jenula)
                return true;
            yyleft = (bod.y * bod.y) % G;    
            yyright = (((bod.x * bod.x * bod.x) % G) + bod.x * a + b) % G;
            return yyright.Equals(yyleft);
        }
        public Prvek_elipticke_krivky DejPrvek(Emil.GMP.BigInt x, Emil.GMP.BigInt y, bool jenula)
        {
            return new Prvek_elipticke_krivky(this, x % G, y % G, jenula);
        }
        /// <summary>
        /// Konstruktor eliptické křivky.
        /// </summary>
        /// <param name="modulus">Modulus tělesa.</param>
        /// <param name="group_order">Řád grupy.</param>
        /// <param name="a">Parametr a z určovací rovnice.</param>
        /// <param name="b">Parametr b z určovací rovnice.</param>
        public Elipticka_krivka (Emil.GMP.BigInt modulus, Emil.GMP.BigInt group_order, Emil.GMP.BigInt a, Emil.GMP.BigInt b)
        {	
            this.G = modulus;
            this.order = group_order;
            this.a = a;
            this.b = b;
            // Starts the operation counter that Hvezdicka and PowerMod increment and that callers
            // read as a difference.
            operaci = 0;
        }
        public override Prvek_elipticke_krivky One()
        {
            // The identity is flagged by jenula = true, and its coordinates 0, 0 carry no meaning.
            return DejPrvek(0, 0, true);
        }
        public override Prvek_elipticke_krivky Hvezdicka(Prvek_elipticke_krivky P, Prvek_elipticke_krivky Q)
        {
            Emil.GMP.BigInt x;
            Emil.GMP.BigInt y;

            // Counted before the identity shortcuts, so adding the point at infinity still costs
            // one operation.
            ++ operaci;
            if (P.jenula)
            {
                return Q;
            }
            if (Q.jenula)
            {
                return P;
            }
            // Different x coordinates mean a chord through two distinct points, whose slope is
            // (P.y − Q.y) / (P.x − Q.x) using a modular inverse.
            if ((P.x - Q.x) % G != 0)
            {
                var jmenovatel = (P.x - Q.x) % G;
                var lambda = ((P.y - Q.y) * jmenovatel.InvertMod(G)) % G;
                x = ((-P.x - Q.x + lambda * lambda) % G);
                y = (P.y + lambda * (x - P.x)) % G;
            }
            else
            {
                // With equal x the points are either opposite, giving the identity, or equal;
                // ruling out P.y + Q.y ≡ 0 also keeps the doubling denominator 2·P.y invertible.
                if ((P.y + Q.y) % G == 0)
                {
                    return One();
                }
                var jmenovatel = 2 * P.y % G;
                // Tangent slope (3x² + a) / (2y) for doubling a point.
                var lambda = ((3 * P.x*P.x + a) * jmenovatel.InvertMod(G)) % G;
                x = ((-P.x - Q.x + lambda * lambda) % G);
                y = (P.y + lambda * (x - P.x)) % G;
            }
            // y holds P.y + λ(x − P.x), so its negation is λ(P.x − x) − P.y, the y coordinate of
            // the sum.
            return DejPrvek(x, -y, false);
        }
        public override Prvek_elipticke_krivky PowerMod(Prvek_elipticke_krivky r, int m)
        {
            if (m == 0)
            {
                return One();
            }
            if (m == 1)
            {
                return r;
            }
            // A negative multiple is the positive multiple of the negated point (x, −y); the
            // negation is counted as one extra operation.
            if (m < 0)
            {
                ++ operaci;
                return PowerMod(DejPrvek(r.x, -r.y % G, r.jenula), -m);
            }
            Prvek_elipticke_krivky res = One();
            // Scans m from its lowest bit, doubling r at each step and adding it into res when the
            // bit is set. For m = 5 (binary 101): res = r, then r doubles twice to 4r, and the
            // last bit gives res = r + 4r = 5r.
            while (m > 0)
            {
                if ((m & 1) == 1)
                {
                    res = Hvezdicka(res, r);
                }
                r = Hvezdicka(r, r);
                m = m >> 1;
            }
            return res;
        }
        public override Prvek_elipticke_krivky PowerMod(Prvek_elipticke_krivky r, Emil.GMP.BigInt m)
        {
            if (m == 0)
            {
                return One();
            }
            if (m == 1)
            {
                return r;
            }
            // Same negation as the int overload, applied to a big-integer exponent.
            if (m < 0)
            {
                ++ operaci;
                return PowerMod(DejPrvek(r.x, -r.y % G, r.jenula), -m);
            }
            Prvek_elipticke_krivky res = One();
            while (m > 0)
            {
                if (m.IsOdd)
                {
                    res = Hvezdicka(res, r);
                }
                r = Hvezdicka(r, r);
                m = m >> 1;
            }
            return res;
        }
        /// <summary>
        /// Adds r to itself m times, so it costs m operations instead of about log₂ m; it returns
        /// the identity when m ≤ 0.
        /// </summary>
        public Prvek_elipticke_krivky PowerModLinear(Prvek_elipticke_krivky r, int m)
        {
            Prvek_elipticke_krivky res = One();
            for (int i = 1; i <= m; ++i)
            {
                res = Hvezdicka(res, r);
            }
            return res;
        }
        /// <summary>
        /// Splits points into three classes by x mod 3, and places the point at infinity in class
        /// 1. The residue can be negative, so it is first shifted into 0..2; for example x = −2
        /// gives −2, then 1, and so class 1.
        /// </summary>
        public override int Skupina(Prvek_elipticke_krivky a)
        {
            int rem;
            
            if (a.jenula)
            {
                rem = 1;
            }
            else
            {
                rem = (int) (a.x % 3);
            }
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
        /// <summary>
        /// The search range is modulus ± 2√modulus + 1, because √(4·modulus) = 2√modulus.
        /// </summary>
        public static Emil.GMP.BigInt dej_rad_prvku(Elipticka_krivka grupa0, Prvek_elipticke_krivky alfa0)
        {
            var n = Algoritmy.DLP.babystep_giantstep_constrained(
                    alfa0,
                    grupa0.One(),
                    grupa0,
                    grupa0.modulus - (4 * grupa0.modulus).Sqrt() + 1,
                    grupa0.modulus + (4 * grupa0.modulus).Sqrt() + 1
                );
            var delitele = new List<Algoritmy.DLP.delitel>(10);
            Algoritmy.DLP.faktorizuj(n, delitele);
            // Shrinks n by removing prime factors for as long as alfa0 raised to the reduced
            // exponent is still the identity, up to the multiplicity of each prime. Example: n =
            // 12 for a point of order 6. For p = 2, 12/2 = 6 gives the identity, so n = 6; then
            // 6/2 = 3 does not, so n stays 6. For p = 3, 6/3 = 2 does not, so the result is 6.
            foreach (var delitel in delitele)
            {
                for (int i = 0; i < delitel.exponent; ++i)
                {
                    var odelitel = n / delitel.prvocislo;
                    if (grupa0.PowerMod(alfa0, odelitel).jenula)
                    {
                        n = odelitel;
                    }
                }
            }
            return n;
        }
        public static void nova_krivka_a_prvek_krivky(Emil.GMP.BigInt max, out Elipticka_krivka krivka, out Prvek_elipticke_krivky prvek)
        {
            nova_krivka(max, out krivka);
            prvek = novy_prvek_krivky(krivka);
        }
        public static Prvek_elipticke_krivky novy_prvek_krivky(Elipticka_krivka grupa)
        {
            Emil.GMP.BigInt x;
            Emil.GMP.BigInt y;
            int odmocnina_existuje = 0;

            do 
            {
                // Draws random x until x³+ax+b has a square root mod p; odmocnina_existuje stays 0
                // while no root has been found.
                x = Emil.GMP.BigInt.Random2(0, grupa.modulus);
                var yy = ((x * x * x) % grupa.modulus + x * grupa.a + grupa.b) % grupa.modulus;
                y = Emil.GMP.BigInt.Sqrtm(yy, grupa.modulus, ref odmocnina_existuje);
            }
            while (odmocnina_existuje == 0);
            return grupa.DejPrvek(x, y, false);
        }
        public static void nova_krivka (Emil.GMP.BigInt max, out Elipticka_krivka grupa)
        {
            Emil.GMP.BigInt a;
            Emil.GMP.BigInt b;

            // The field modulus is the first prime found by NextPrimeGMP from a random value
            // between 2 and max.
            var modulus = Emil.GMP.BigInt.Random2(2, max).NextPrimeGMP();
            do
            {
                a = Emil.GMP.BigInt.Random2(0, modulus - 1);
                b = Emil.GMP.BigInt.Random2(0, modulus - 1);
            }
            while ((4 * a * a * a + 27 * b * b) % modulus == 0);
            grupa = new Elipticka_krivka(modulus, modulus, a, b);
        }
    }
}
