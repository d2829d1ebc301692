/*
 * Generates elliptic-curve test cases from console input: a bit exponent that bounds curve
 * generation and a curve count. For each curve it prints, one value per line, its a, b and
 * modulus, a point's order, the point, the result of PowerMod on that point with a random
 * exponent, and then that exponent.
 */
using System;
using Emil.GMP;
using Grupy;

namespace generuj_testy_pro_elipticke_krivky
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("maximumalni rozsah 2^x ?");
            // int.Parse throws on non-numeric input, so a mistyped value ends the program before
            // any curve is generated.
            int max_rozsah = int.Parse(Console.ReadLine());
            // Prints 2 before any curve: the solver's answer for an elliptic curve, so that one
            // curve's lines can be fed to it.
            Console.WriteLine(2);
            // The bound is passed to curve generation; for example, input 10 gives 1 << 10 = 1024.
            BigInt b = BigInt.One << max_rozsah;

            Console.WriteLine("požadovaný počet křivek ?");
            int nmax = int.Parse(Console.ReadLine());
            // The post-decrement runs the loop exactly nmax times, so zero or negative input
            // prints no curves.
            while (nmax-- > 0)
            {
                Elipticka_krivka kr;
                Prvek_elipticke_krivky pr;
                Elipticka_krivka.nova_krivka_a_prvek_krivky(b, out kr, out pr);
                BigInt rad_k_z_pr = Elipticka_krivka.dej_rad_prvku(kr, pr);
                Console.WriteLine(kr.a);
                Console.WriteLine(kr.b);
                Console.WriteLine(kr.modulus);
                Console.WriteLine(rad_k_z_pr);
                // The exponent's upper limit comes from the point's order, which is printed before
                // the point and the result.
                BigInt exponent = BigInt.Random2(2, rad_k_z_pr - 1);
                Prvek_elipticke_krivky vysledek = kr.PowerMod(pr, exponent);
                Console.WriteLine(pr.x);
                Console.WriteLine(pr.y);
                Console.WriteLine(vysledek.x);
                Console.WriteLine(vysledek.y);
                Console.WriteLine(exponent);
            }
        }
    }
}
