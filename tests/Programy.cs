/*
 * Runs the two console programs end to end: each fact loads a program's assembly by name, feeds
 * its Main a scripted stdin and inspects the captured stdout. The generator check rebuilds every
 * printed curve and verifies the point, its order and the printed multiple. The solver checks look
 * for the printed equation or, on bad input, for only an error message.
 */
using System;
using System.IO;
using System.Reflection;
using Emil.GMP;
using Grupy;
using Xunit;

namespace Testy
{
    /// <summary>
    /// Oba programy spuštěné přes Main s přesměrovanou konzolí; konzole je jedna, proto jedna
    /// kolekce bez souběhu.
    /// </summary>
    [Collection("konzole")]
    public class Programy
    {
        /// <summary>
        /// Swaps Console.In and Console.Out for string-backed ones and restores both in finally. An
        /// exception from Main, which Invoke wraps in TargetInvocationException, therefore still
        /// leaves the console usable for later tests.
        /// </summary>
        private static string spust(string sestaveni, string vstup)
        {
            TextReader puvodni_vstup;
            TextWriter puvodni_vystup;
            StringWriter vystup;

            puvodni_vstup = Console.In;
            puvodni_vystup = Console.Out;
            vystup = new StringWriter();
            Console.SetIn(new StringReader(vstup));
            Console.SetOut(vystup);
            try
            {
                // Main gets an empty argument array; the program reads everything from the
                // redirected input.
                Assembly.Load(sestaveni).EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetIn(puvodni_vstup);
                Console.SetOut(puvodni_vystup);
            }
            return vystup.ToString();
        }

        [Fact]
        public void generator_dava_bod_na_krivce_jeho_rad_a_nasobek()
        {
            string[] radky;
            Elipticka_krivka krivka;
            Prvek_elipticke_krivky bod;
            int i;

            radky = spust("generuj_testy_pro_elipticke_krivky", "24\n2\n").Split(Environment.NewLine);
            Assert.Equal("2", radky[1]);
            // Three header lines, two blocks of nine and one empty string after the final newline
            // give 22 entries.
            Assert.Equal(3 + 2 * 9 + 1, radky.Length);
            // Per block: a, b, modulus, order, the point, its stated multiple and the multiplier.
            for (i = 3; i < radky.Length - 1; i += 9)
            {
                krivka = new Elipticka_krivka(radky[i + 2], radky[i + 3], radky[i], radky[i + 1]);
                bod = krivka.DejPrvek(radky[i + 4], radky[i + 5], false);
                Assert.True(krivka.nalezi(bod));
                // Multiplying by the printed order must give zero, so that order is a multiple of
                // the point's order.
                Assert.True(krivka.PowerMod(bod, (BigInt) radky[i + 3]).jenula);
                Assert.Equal(krivka.DejPrvek(radky[i + 6], radky[i + 7], false), krivka.PowerMod(bod, (BigInt) radky[i + 8]));
            }
        }

        [Fact]
        public void resitel_nad_Z_n_hvezda()
        {
            // Menu 1 takes modulus 1019, order 1018, alpha 2 and beta 550; 777 matches the window
            // test in Pravidla.
            Assert.Contains("(2 v grupe (Z_1019)*) ^ (777) == (550 v grupe (Z_1019)*)",
                spust("Program_Pohlig_Hellman_PollardRho", "1\n1019\n1018\n2\n550\n"));
        }

        [Fact]
        public void resitel_nad_eliptickou_krivkou()
        {
            // Input: menu 2, coefficients 2 and 3, modulus 1009, order 534, alpha (1, 174) and
            // beta (9, 619); 534 is the order of (1, 174) pinned in Pravidla.
            Assert.Contains("^ (300) == (bod (9, 619) na krivce y^2 = x^3 + 2 x + 3 mod 1009)",
                spust("Program_Pohlig_Hellman_PollardRho", "2\n2\n3\n1009\n534\n1\n174\n9\n619\n"));
        }

        [Theory]
        [InlineData("1\n1019\n1017\n2\n550\n", "Chybný řád alfy!")]
        [InlineData("1\n1019\n509\n4\n2\n", "Chybný řád bety!")]
        [InlineData("3\n", "Value does not fall within the expected range.")]
        [InlineData("1\nabc\n", "The value could not be parsed.")]
        public void resitel_vypise_jen_zpravu_chyby(string vstup, string zprava)
        {
            string vystup;
            string[] radky;

            vystup = spust("Program_Pohlig_Hellman_PollardRho", vstup);
            radky = vystup.Split(Environment.NewLine);
            // Output ends with a newline, so the message sits in the second-to-last piece; taking
            // the text after the last ": " drops any prefix before it.
            Assert.Equal(zprava, radky[^2].Split(": ")[^1]);
            Assert.Equal("", radky[^1]);
            // No equation may be printed once an error is reported.
            Assert.DoesNotContain("==", vystup);
        }
    }
}
