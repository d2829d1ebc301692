using System;
using System.Collections.Generic;
using Emil.GMP;
using Grupy;

namespace Algoritmy
{
    /// <summary>
    /// Algoritmy pro problém diskrétního logaritmu: najít x, pro které alfa^x = beta.
    /// </summary>
    public static class DLP
    {
        /// <summary>
        /// Algoritmus, který řeší alfa^x = beta v grupě.
        /// </summary>
        public interface algo
        {
            /// <summary>
            /// Vrací exponent x, 0 &lt;= x &lt; order, pro který alfa^x = beta.
            /// </summary>
            /// <param name="order">Řád alfy.</param>
            BigInt vyres<T>(T alfa, T beta, Grupa<T> grupa, BigInt order) where T : Prvek_grupy<T>;
        }

        /// <summary>
        /// Prvočíselný dělitel a jeho exponent.
        /// </summary>
        public class delitel
        {
            public BigInt prvocislo;
            public int exponent;
        }

        /// <summary>
        /// Přidá do seznamu prvočíselné dělitele čísla n s jejich exponenty (zkusmé dělení).
        /// </summary>
        public static void faktorizuj(BigInt n, List<delitel> delitele)
        {
            BigInt p;
            int exponent;

            for (p = 2; p * p <= n; ++ p)
            {
                exponent = 0;
                while (n % p == 0)
                {
                    n = n / p;
                    ++ exponent;
                }
                if (exponent > 0)
                {
                    delitele.Add(new delitel { prvocislo = p, exponent = exponent });
                }
            }
            if (n > 1)
            {
                delitele.Add(new delitel { prvocislo = n, exponent = 1 });
            }
        }

        /// <summary>
        /// Baby-step giant-step omezený na okno: vrací nejmenší n, dolni &lt;= n &lt;= horni,
        /// pro které alfa^n = beta; když v okně žádné není, vyhodí výjimku.
        /// </summary>
        public static BigInt babystep_giantstep_constrained<T>(T alfa, T beta, Grupa<T> grupa, BigInt dolni, BigInt horni)
            where T : Prvek_grupy<T>
        {
            var mocniny = new Dictionary<T, BigInt>();
            BigInt m;
            BigInt i;
            BigInt j;
            T prvek;
            T krok;

            m = (horni - dolni).Sqrt() + 1;
            prvek = grupa.One();
            for (j = 0; j < m; ++ j)
            {
                mocniny.TryAdd(prvek, j);
                prvek = grupa.Hvezdicka(prvek, alfa);
            }
            krok = grupa.PowerMod(alfa, -m);
            prvek = grupa.Hvezdicka(beta, grupa.PowerMod(alfa, -dolni));
            for (i = 0; dolni + i * m <= horni; ++ i)
            {
                if (mocniny.TryGetValue(prvek, out j) && dolni + i * m + j <= horni)
                {
                    return dolni + i * m + j;
                }
                prvek = grupa.Hvezdicka(prvek, krok);
            }
            throw new Exception(String.Format("Exponent v intervalu [{0}, {1}] neexistuje.", dolni, horni));
        }

        /// <summary>
        /// Pohlig-Hellman; číslice x modulo q jednotlivých prvočísel řádu hledá Pollardova rho.
        /// </summary>
        public class PohligHellman_PollardRho : algo
        {
            public BigInt vyres<T>(T alfa, T beta, Grupa<T> grupa, BigInt order) where T : Prvek_grupy<T>
            {
                var delitele = new List<delitel>();
                BigInt x;
                BigInt modul;
                BigInt x_q;
                BigInt q_k;
                T gama;
                T h;
                int k;

                faktorizuj(order, delitele);
                x = 0;
                modul = 1;
                foreach (var d in delitele)
                {
                    // x modulo q^e po číslicích: x_q = d_0 + d_1 q + ... + d_(e-1) q^(e-1).
                    gama = grupa.PowerMod(alfa, order / d.prvocislo);
                    x_q = 0;
                    q_k = 1;
                    for (k = 0; k < d.exponent; ++ k)
                    {
                        h = grupa.PowerMod(grupa.Hvezdicka(beta, grupa.PowerMod(alfa, -x_q)), order / (q_k * d.prvocislo));
                        x_q = x_q + q_k * pollard_rho(gama, h, grupa, d.prvocislo);
                        q_k = q_k * d.prvocislo;
                    }
                    // Čínská věta o zbytcích: x ≡ dosavadní x (mod modul), x ≡ x_q (mod q^e).
                    x = x + modul * ((x_q - x) * modul.InvertMod(q_k) % q_k);
                    modul = modul * q_k;
                }
                return x;
            }

            /// <summary>
            /// Pollardova rho v podgrupě prvočíselného řádu q generované prvkem gama: vrací d,
            /// gama^d = h. Když kolize nedá odpověď, řeší ji baby-step giant-step.
            /// </summary>
            private static BigInt pollard_rho<T>(T gama, T h, Grupa<T> grupa, BigInt q) where T : Prvek_grupy<T>
            {
                T x_i;
                T x_2i;
                BigInt a_i;
                BigInt b_i;
                BigInt a_2i;
                BigInt b_2i;
                BigInt r;

                x_i = grupa.One();
                x_2i = x_i;
                a_i = a_2i = 0;
                b_i = b_2i = 0;
                do
                {
                    krok(ref x_i, ref a_i, ref b_i, gama, h, grupa, q);
                    krok(ref x_2i, ref a_2i, ref b_2i, gama, h, grupa, q);
                    krok(ref x_2i, ref a_2i, ref b_2i, gama, h, grupa, q);
                }
                while (!x_i.Equals(x_2i));
                // gama^a_i h^b_i = gama^a_2i h^b_2i, tedy h^(b_i - b_2i) = gama^(a_2i - a_i).
                r = (b_i - b_2i) % q;
                if (r == 0)
                {
                    return babystep_giantstep_constrained(gama, h, grupa, 0, q - 1);
                }
                return (a_2i - a_i) * r.InvertMod(q) % q;
            }

            /// <summary>
            /// Jeden krok posloupnosti x = gama^a h^b podle skupiny prvku x.
            /// </summary>
            private static void krok<T>(ref T x, ref BigInt a, ref BigInt b, T gama, T h, Grupa<T> grupa, BigInt q)
                where T : Prvek_grupy<T>
            {
                switch (grupa.Skupina(x))
                {
                    case 1:
                        x = grupa.Hvezdicka(x, h);
                        b = (b + 1) % q;
                        break;
                    case 2:
                        x = grupa.Hvezdicka(x, x);
                        a = 2 * a % q;
                        b = 2 * b % q;
                        break;
                    default:
                        x = grupa.Hvezdicka(x, gama);
                        a = (a + 1) % q;
                        break;
                }
            }
        }
    }
}
