/*
 * Static helpers for per-thread random numbers, in-place list shuffling, culture-tolerant decimal
 * parsing and string reversal. Each random helper draws from one Random per thread, created
 * lazily.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace taltalia.tools
{
	public static class BeardUtil
	{
		// Each thread should have a random value seed
		[ThreadStatic] private static Random random;

		/// <summary>
		/// A [ThreadStatic] field initializer would run only for the first thread, so each thread
		/// creates its instance on first use. Adding the thread ID to the seed gives different
		/// sequences to threads that start in the same tick.
		/// </summary>
		private static Random SafeRandom
		{
			get { return random ?? (random = new Random(Environment.TickCount * 31 + Thread.CurrentThread.ManagedThreadId)); }
		}

		/// <summary>
		/// max is exclusive, so GetRandomNumber(1, 7) yields 1 through 6.
		/// </summary>
		public static int      GetRandomNumber(int min,    int max)    { return SafeRandom.Next(min, max); }
		/// <summary>
		/// The result lies in [min, max); with min 2 and max 4, a draw of 0.25 gives 2.5.
		/// </summary>
		public static double   GetRandomDouble(double min, double max) { return SafeRandom.NextDouble() * (max - min) + min; }

		public static T GetRandomEntryFromList<T>(List<T> list)
		{
			// On an empty list the index is 0, and the lookup throws ArgumentOutOfRangeException.
			int index = GetRandomNumber(list.Count);
			return list[index];
		}

		public static int    GetRandomNumber(int val)                   { return SafeRandom.Next(val); }

		/// <summary>
		/// A Fisher–Yates shuffle in place. For 3 items, position 2 first swaps with a random index
		/// from 0 to 2, then position 1 swaps with 0 or 1.
		/// </summary>
		public static void Shuffle<T>(this IList<T> list)
		{
			int n = list.Count;
			while (n > 1)
			{
				n--;
				int k = GetRandomNumber(n + 1);
				T value = list[k];
				list[k] = list[n];
				list[n] = value;
			}
		}

		public static double ParseInvariantDouble(string value, double defaultValue)
		{
			string first = string.Empty;
			string second = string.Empty;
			bool wasDot = false;
			// Digits before the first character that is neither a digit nor a minus form the
			// integer part, and every later digit joins the fraction. So "1,5" gives 1.5 and
			// "1.2.3" gives 1.23.
			foreach (char c in value.ToCharArray())
			{
				if (char.IsNumber(c))
				{
					if (wasDot) second += c;
					else first += c;
				}
				else if (c != '-')
				{
					wasDot = true;
				}
			}

			// Input with no digits at all, including an empty string, returns the caller's
			// default.
			if (first.Length == 0 && second.Length == 0) return defaultValue;

			double res = 0;
			if (second.Length > 0) res = Convert.ToDouble(first + Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator + second);
			else res = Convert.ToDouble(first);
			// Only a leading minus negates the result: "-2.5" parses as 2.5 and then returns -2.5.
			return value.StartsWith("-") ? -res : res;
		}

		public static string Reverse(string s)
		{
			char[] charArray = s.ToCharArray();
			Array.Reverse(charArray);
			return new string(charArray);
		}
	}
}
