/*
 * Reads one menu choice from the console and hands a new PohligHellman_PollardRho instance to
 * either the Z_n* or the elliptic-curve input routine; any other choice, or any exception thrown
 * along the way, ends with the exception's message printed.
 */
using static Algoritmy.DLP;
using System;

namespace Program_Pohlig_Hellman_PollardRho
{
	class Program
	{
		static void Main(string[] args)
		{
			try
			{
				Console.WriteLine("Diskrétní logaritmus bety o základu alfa se "
					+ "spočítá pomocí algoritmu Pohlig-Hellman.");

				Console.WriteLine("Pro počítání nad Z_n_hvězda stiskněte 1");
				Console.WriteLine("Pro počítání nad eliptickou křivkou stiskněte 2");
				String odpoved_na_algoritmus = Console.ReadLine();
				// The comparison is exact, so input such as " 1" or "1 " falls through to the
				// exception.
				if (odpoved_na_algoritmus == "1")
				{
					vstupy.console.Zn_hvezda_od_uzivatele(new PohligHellman_PollardRho());
				}
				else if (odpoved_na_algoritmus == "2")
				{
					vstupy.console.Ellipticke_krivky_od_uzivatele(new PohligHellman_PollardRho());
				}
				else
				{
					// Thrown without a message, so the catch prints the framework's default
					// ArgumentException text.
					throw new ArgumentException();
				}
			}
			catch (Exception e)
			{
				// Only the message is shown, with no stack trace, and the program then exits
				// normally.
				Console.WriteLine(e.Message);
			}
			
		}
	}
}
