/*
 * Reads group parameters and two elements, alfa and beta, from the console, either for
 * multiplication modulo N or for an elliptic curve. It checks that both elements raised to the
 * given order yield the identity, then runs the chosen discrete-logarithm algorithm through
 * do_measurement. That method prints the exponent found, the elapsed time and the number of group
 * operations the algorithm performed.
 */
using System;
using System.Diagnostics;
using Algoritmy;
using Emil.GMP;
using Grupy;

namespace vstupy
{
    public class console
    {
        public static void Zn_hvezda_od_uzivatele(DLP.algo algoritmus)
        {
            Console.WriteLine("modulus je velikost příslušného okruhu, z kterého odvozujeme multiplikativní grupu.");
            Console.WriteLine("řád alfy je počet prvků podgrupy generované prvkem alfa.");
            Console.WriteLine("alfa je prvek grupy definované zadanými parametry.");
            Console.WriteLine("beta je prvek podgrupy generované prvkem alfa.");
            Console.Write("modulus: ");
            Emil.GMP.BigInt alfa2;
            Emil.GMP.BigInt beta2;
            Emil.GMP.BigInt modulus;
            Emil.GMP.BigInt order;
            string vstup1 = Console.ReadLine();
            // A null first line (end of input) quietly ends the prompt; the later ReadLine results
            // are not checked in this way.
            if (ReferenceEquals(vstup1, null))
                return;
            // Each string is turned into a BigInt by an implicit conversion from the typed text.
            modulus = vstup1;
            Console.Write("řád alfy: ");
            order = Console.ReadLine();
            Console.Write("alfa: ");
            alfa2 = Console.ReadLine();
            Console.Write("beta: ");
            beta2 = Console.ReadLine();
            var grupa = new Grupy.Z_n_hvezda(modulus, order);

            var alfa = grupa.DejPrvek(alfa2);
            var beta = grupa.DejPrvek(beta2);
            // Raising alfa and beta to the stated order must give the identity. Otherwise the
            // order is not a multiple of the true order, and the run stops with an exception.
            if (!grupa.PowerMod(alfa, order).Equals(grupa.One()))
            {
                throw new Exception("Chybný řád alfy!");
            }
            if (!grupa.PowerMod(beta, order).Equals(grupa.One()))
            {
                throw new Exception("Chybný řád bety!");
            }
            do_measurement(algoritmus, order, grupa, alfa, beta);
        }

        /// <summary>
        /// Works for any group and element type through the generic constraints. The operation
        /// counter is read before and after vyres, so the group operations done by the earlier
        /// order checks are excluded from the printed count.
        /// </summary>
        private static Emil.GMP.BigInt do_measurement<T, U>(DLP.algo algoritmus, Emil.GMP.BigInt order, U grupa, T alfa, T beta)
            where T : Prvek_grupy<T> where U : Grupa<T>
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            var operaci = grupa.operaci;
            var hodnota = algoritmus.vyres(alfa, beta, grupa, order);
            operaci = grupa.operaci - operaci;
            stopwatch.Stop();
            // Prints the exponent returned by the algorithm between alfa and beta, as alfa ^
            // result == beta.
            Console.WriteLine("({1}) ^ ({0}) == ({2})", hodnota, alfa, beta);
            Console.WriteLine("čas: {0} ms, operací: {1}", stopwatch.ElapsedMilliseconds, operaci);
            return hodnota;
        }

        public static void Ellipticke_krivky_od_uzivatele (DLP.algo algoritmus)
        {
            Console.WriteLine("a, b jsou parametry ze vzorce eliptické křivky y^2 = x^3 + a*x + b.");
            Console.WriteLine("modulus je velikost příslušného tělesa.");
            Console.WriteLine("řád alfy je počet prvků podgrupy generované prvkem alfa1.");
            Console.WriteLine("alfa je prvek grupy definované zadanými parametry.");
            Console.WriteLine("beta je prvek podgrupy generované prvkem alfa1.");
            Console.Write("a: ");
            Emil.GMP.BigInt x0;
            Emil.GMP.BigInt y0;
            Emil.GMP.BigInt x1;
            Emil.GMP.BigInt y1;
            Emil.GMP.BigInt modulus;
            Emil.GMP.BigInt order;
            Emil.GMP.BigInt a;
            Emil.GMP.BigInt b;
            string vstup1 = Console.ReadLine();
            if (ReferenceEquals(vstup1, null))
                return;
            a = vstup1;
            Console.Write("b: ");
            b = Console.ReadLine();
            Console.Write("modulus: ");
            modulus = Console.ReadLine();
            Console.Write("řád alfy: ");
            order = Console.ReadLine();
            Console.Write("alfa.x: ");
            x0 = Console.ReadLine();
            Console.Write("alfa.y: ");
            y0 = Console.ReadLine();
            Console.Write("beta.x: ");
            x1 = Console.ReadLine();
            Console.Write("beta.y: ");
            y1 = Console.ReadLine();
            // The typed order is stored as the curve's group order, and the points are built
            // without checking that they lie on the curve.
            var grupa = new Grupy.Elipticka_krivka(modulus, order, a, b);

            // Both points are created as ordinary (finite) points, so the point at infinity cannot
            // be entered here.
            var alfa = grupa.DejPrvek(x0, y0, false);
            var beta = grupa.DejPrvek(x1, y1, false);
            if (!grupa.PowerMod(alfa, order).Equals(grupa.One()))
            {
                throw new Exception("Chybný řád alfy!");
            }
            if (!grupa.PowerMod(beta, order).Equals(grupa.One()))
            {
                throw new Exception("Chybný řád bety!");
            }
            do_measurement(algoritmus, order, grupa, alfa, beta);
        }
    }
}
