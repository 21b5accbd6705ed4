/*
 * Computes the edit distance between two strings, meaning the fewest single-character insertions,
 * deletions and substitutions that turn s into t. It fills an (n+1)×(m+1) table row by row.
 */
using System;

namespace common_cs.Classification
{
	internal static class LevenshteinDistance
	{
		public static int Compute(string s, string t)
		{
			// Null arguments throw on Length. Example: "kitten" to "sitting" gives 3.
			int n = s.Length;
			int m = t.Length;
			int[,] d = new int[n + 1, m + 1];

			// Step 1
			if (n == 0)
			{
				return m;
			}

			if (m == 0)
			{
				return n;
			}

			// Step 2
			for (var i = 0; i <= n; d[i, 0] = i++)
			{
			}

			for (var j = 0; j <= m; d[0, j] = j++)
			{
			}

			// Step 3
			for (var i = 1; i <= n; i++)
			{
				//Step 4
				for (var j = 1; j <= m; j++)
				{
					// Step 5
					int cost = (t[j - 1] == s[i - 1]) ? 0 : 1;

					// Step 6
					d[i, j] = Math.Min(
							Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), // deletion and insert
							d[i - 1, j - 1] + cost // subsititution
					);
				}
			}
			// Step 7
			return d[n, m];
		}
	}
}
