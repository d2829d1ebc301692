/*
 * Pins down exact results of the discrete-log routines and of elliptic-curve arithmetic on groups
 * small enough to check by hand. Each fact builds its group, calls the code once and compares with
 * fixed numbers. The static curve serves the point-order, addition and class tests alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Algoritmy;
using Emil.GMP;
using Grupy;
using Xunit;

namespace Testy
{
    /// <summary>
    /// Pravidla, na kterých úlohy stojí: Pohlig-Hellman, baby-step giant-step, rozklad, řád bodu
    /// a grupa bodů křivky y^2 = x^3 + 2x + 3 mod 1009 (1068 bodů).
    /// </summary>
    public class Pravidla
    {
        /// <summary>
        /// Static, so every fact reuses one curve; the arguments run modulus, point count, then the
        /// coefficients 2 and 3.
        /// </summary>
        private static readonly Elipticka_krivka krivka = new Elipticka_krivka(1009, 1068, 2, 3);

        [Fact]
        public void pohlig_hellman_s_opakovanym_delitelem_a_dvojkou()
        {
            Z_n_hvezda grupa;
            BigInt x;

            // 1008 = 2^4 * 3^2 * 7; liché x dává číslici pro q = 2, kterou rho nevyřeší.
            grupa = new Z_n_hvezda(1009, 1008);
            // Pohlig-Hellman must find x ≡ 9 (mod 16), x ≡ 2 (mod 9) and x ≡ 0 (mod 7), which the
            // Chinese remainder steps combine into 1001; the q = 2 digits go through the baby-step
            // giant-step fallback in pollard_rho.
            x = new DLP.PohligHellman_PollardRho().vyres(grupa.DejPrvek(11), grupa.DejPrvek(476), grupa, 1008);
            Assert.Equal(new BigInt(1001), x);
            // Checks the answer by exponentiating back, independently of the expected number.
            Assert.Equal(grupa.DejPrvek(476), grupa.PowerMod(grupa.DejPrvek(11), x));
        }

        [Fact]
        public void babystep_giantstep_hleda_jen_v_okne()
        {
            Z_n_hvezda grupa;

            grupa = new Z_n_hvezda(1019, 1018);
            // The window width 100 gives m = 11, and 777 = 700 + 7 * 11 + 0, so the match comes at
            // giant step i = 7 with baby step j = 0.
            Assert.Equal(new BigInt(777), DLP.babystep_giantstep_constrained(grupa.DejPrvek(2), grupa.DejPrvek(550), grupa, 700, 800));
            // The window stops one short of 777, so the search must throw rather than return a
            // value outside it.
            Assert.ThrowsAny<Exception>(() => DLP.babystep_giantstep_constrained(grupa.DejPrvek(2), grupa.DejPrvek(550), grupa, 0, 776));
        }

        [Fact]
        public void faktorizuj_s_opakovanymi_deliteli()
        {
            var delitele = new List<DLP.delitel>();

            DLP.faktorizuj(1008, delitele);
            // Trial division strips 2 four times and 3 twice, leaving 7; the loop ends at p = 4
            // since 16 > 7, so 7 comes from the final n > 1 branch with exponent 1.
            Assert.Equal(new[] { "2^4", "3^2", "7^1" }, delitele.Select(d => $"{d.prvocislo}^{d.exponent}"));
        }

        [Fact]
        public void rad_bodu_je_presny()
        {
            Elipticka_krivka krivka_43;

            // Okno Hasseho odhadu obsahuje násobek 1068, z něj zbyde přesný řád.
            Assert.Equal(new BigInt(534), Elipticka_krivka.dej_rad_prvku(krivka, krivka.DejPrvek(1, 174, false)));
            // Both orders divide 1068 = 2^2 * 3 * 89: 534 is half of it and 6 a small divisor.
            Assert.Equal(new BigInt(6), Elipticka_krivka.dej_rad_prvku(krivka, krivka.DejPrvek(724, 472, false)));
            // y^2 = x^3 + 7 mod 43 má 31 bodů, 31 = 44 - 13 leží na kraji okna p + 1 ± 2√p.
            krivka_43 = new Elipticka_krivka(43, 31, 0, 7);
            Assert.Equal(new BigInt(31), Elipticka_krivka.dej_rad_prvku(krivka_43, krivka_43.DejPrvek(2, 12, false)));
        }

        [Fact]
        public void scitani_bodu_krivky()
        {
            Prvek_elipticke_krivky bod;
            Prvek_elipticke_krivky opacny;

            bod = krivka.DejPrvek(1, 174, false);
            // -174 must be read as 835 mod 1009, the y of the negated point, so the sum is the
            // zero point.
            opacny = krivka.DejPrvek(1, -174, false);
            Assert.True(krivka.Hvezdicka(bod, opacny).jenula);
            // (1008, 0) lies on the curve since (-1)^3 + 2(-1) + 3 = 0; with y = 0 the point is
            // its own inverse, so doubling it gives zero.
            Assert.True(krivka.Hvezdicka(krivka.DejPrvek(1008, 0, false), krivka.DejPrvek(1008, 0, false)).jenula);
            Assert.Equal(krivka.DejPrvek(378, -870, false), krivka.PowerMod(bod, new BigInt(-5)));
            // The int overload must agree with the BigInt one, negative exponent included.
            Assert.Equal(krivka.DejPrvek(378, -870, false), krivka.PowerMod(bod, -5));
            // Contains goes through GetHashCode and Equals, so a point built with true must match
            // One() there, whatever coordinates it was given.
            Assert.Contains(krivka.DejPrvek(1, 174, true), new HashSet<Prvek_elipticke_krivky> { krivka.One() });
        }

        [Fact]
        public void skupiny_bodu_krivky()
        {
            // These fixed classes steer the walk in pollard_rho's krok; changing Skupina changes
            // every rho path.
            Assert.Equal(1, krivka.Skupina(krivka.One()));
            Assert.Equal(1, krivka.Skupina(krivka.DejPrvek(1, 174, false)));
            Assert.Equal(2, krivka.Skupina(krivka.DejPrvek(9, 619, false)));
            Assert.Equal(3, krivka.Skupina(krivka.DejPrvek(2, 32, false)));
        }
    }
}
