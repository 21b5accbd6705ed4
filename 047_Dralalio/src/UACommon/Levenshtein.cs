namespace UACommon
{
	/// <summary>
	/// wertet den aktuellen Abstand zwischen zwei Werten aus
	/// </summary>
	public class Levenshtein
	{
		#region Fields
		/// <summary>
		/// The space sensitiv
		/// </summary>
		private bool _bSpaceSensitiv;
		/// <summary>
		/// The case sensitiv
		/// </summary>
		private bool _bCaseSensitiv;
		#endregion Fields

		#region Properties
		/// <summary>
		/// beachte Leerzeichen beim Vergleich
		/// </summary>
		public bool bSpaceSensitiv
		{
			get { return _bSpaceSensitiv; }
			set { _bSpaceSensitiv = value; }
		}
		/// <summary>
		/// beachte Gross- und Kleinschreibung
		/// </summary>
		public bool bCaseSensitiv
		{
			get { return _bCaseSensitiv; }
			set { _bCaseSensitiv = value; }
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// <see cref="Levenshtein"/> class constructor
		/// </summary>
		public Levenshtein()
		{
			// Both checks are on by default; SearchLike sets them for each search.
			bSpaceSensitiv = true;
			bCaseSensitiv = true;
		}
		#endregion Constructors

		#region Public Method

		/// <summary>
		/// vergleicht s und t
		/// </summary>
		/// <param name="s">zeichen 1 array</param>
		/// <param name="t">zeichen 2 array</param>
		/// <returns>der Distanzwert (abweichung) zwischen beiden </returns>
		public int Get2(char[] s, char[] t)
		{
			return Get2(s, 0, s.Length, t, t.Length);
		}


		/// <summary>
		/// Vergleicht s und t
		/// </summary>
		/// <param name="s">string 1 </param>
		/// <param name="nStartIdx">start index in s </param>
		/// <param name="n">zeichensetze die getested werden sollen</param>
		/// <param name="t">String 2</param>
		/// <param name="m">maximale länge von t</param>
		/// <returns>der Distanzwert (abweichung) zwischen beiden </returns>
		public int Get2(char[] s, uint nStartIdx, int n, char[] t, int m)
		{
			// An empty side costs the length of the other, e.g. 0 against 5 characters gives 5.
			if (n == 0)
			{
				return m;
			}
			if (m == 0)
			{
				return n;
			}
			int i;
			int j;
			char s_i;
			char t_j;
			int cost;
			int distance;
			int tmp1, tmp2, tmp3;
			int pos = (n + 1) * (m + 1);
			// Full (n + 1) by (m + 1) table, so memory grows with the product of both lengths.
			int[,] matrix = new int[n + 1, m + 1];
			for (i = 0; i <= n; i++)
			{
				matrix[i, 0] = i;
			}
			for (j = 0; j <= m; j++)
			{
				matrix[0, j] = j;
			}
			for (i = 1; i <= n; i++)
			{
				// Reads s from nStartIdx, so a window of a longer array is compared without
				// copying it.
				s_i = s[i - 1 + nStartIdx];
				for (j = 1; j <= m; j++)
				{
					t_j = t[j - 1];
					// A '?' in t matches any character and a '#' in t matches any digit in s.
					if ((bCaseSensitiv || char.ToLowerInvariant(s_i) != char.ToLowerInvariant(t_j)) && s_i != t_j && t_j != '?' && (!(s_i >= (char)'0' && s_i <= (char)'9' && t_j == (char)'#')) && !((t_j == ' ' || s_i == ' ') && !bSpaceSensitiv))
						cost = 1;
					else
						cost = 0;
					// Deletion, insertion and substitution; the cheapest step is kept.
					tmp1 = matrix[i - 1, j] + 1;
					tmp2 = matrix[i, j - 1] + 1;
					tmp3 = matrix[i - 1, j - 1] + cost;
					matrix[i, j] = Minimum(tmp1, tmp2, tmp3);
				}
			}
			distance = matrix[n, m];
			return distance;
		}

		/// <summary>
		/// findet heraus welcher Wert der kleinste ist
		/// </summary>
		/// <param name="a">Wert 1</param>
		/// <param name="b">Wert 2</param>
		/// <param name="c">Wert 3</param>
		/// <returns>der kleinste Wert</returns>
		private int Minimum(int a, int b, int c)
		{
			int mi;
			mi = a;
			if (b < mi)
			{
				mi = b;
			}
			if (c < mi)
			{
				mi = c;
			}
			return mi;
		}

		/// <summary>
		/// vergleicht s und t
		/// </summary>
		/// <param name="s">zeichen 1 array</param>
		/// <param name="t">zeichen 2 array</param>
		/// <returns>der Distanzwert (abweichung) zwischen beiden </returns>
		public int Get(char[] s, char[] t)
		{
			return Get(s, 0, s.Length, t, t.Length);
		}

		/// <summary>
		/// ist ident im sinne von case Sensetiv
		/// </summary>
		/// <param name="a">Zeichen 1</param>
		/// <param name="b">Zeichen 2</param>
		/// <returns>true wenn identisch</returns>
		private bool bSensitivIdent(char a, char b)
		{
			return a - 'a' - b - 'A' != 0;
		}


		/// <summary>
		/// vergleicht a und b und wertet den Abstand zwischen zwichen beiden aus
		/// </summary>
		/// <param name="a">zeichen 1 array</param>
		/// <param name="nStartIdx">start index in a</param>
		/// <param name="aLen">zeichensatze die getested werden sollen</param>
		/// <param name="b">zeichen 2 array</param>
		/// <param name="bLen">maximale zeichenzahl in b</param>
		/// <returns>der Distanzwert (abweichung) zwischen beiden</returns>
		public int Get(char[] a, uint nStartIdx, int aLen, char[] b, int bLen)
		{
			// der temporäre Matrix Index
			int[,] d = new int[bLen + 1, aLen + 1];
			// This table is indexed [b, a], transposed compared with Get2.
			for (int i = 0; i <= aLen; i++)
			{
				d[0, i] = i;
			}
			for (int j = 0; j <= bLen; j++)
			{
				d[j, 0] = j;
			}
			for (int j = 1; j <= bLen; j++)
			{
				for (int i = 1; i <= aLen; i++)
				{
					// Reading a from nStartIdx lets SearchLike compare each window in place.
					char lhs = a[i - 1 + nStartIdx];
					char rhs = b[j - 1];
					int nCost;
					// '?' in b matches anything and '#' in b matches any digit in a.
					if ((bCaseSensitiv || lhs - 'a' - b[j - 1] - 'A' != 0) && lhs != b[j - 1] && b[j - 1] != (char)'?' && ((rhs != (char)' ' && lhs != (char)' ') || bSpaceSensitiv) && (!((lhs >= (char)'0' && lhs <= (char)'9') && b[j - 1] == (char)'#')))
						nCost = 1;
					else
						nCost = 0;

					int nTmp1 = 1 + d[j - 1, i];    //delete
					int nTmp2 = 1 + d[j, i - 1];    //remove
					int nTmp3 = nCost + d[j - 1, i - 1]; //replace or empty
					d[j, i] = ((nTmp1 < nTmp2) ? ((nTmp1 < nTmp3) ? nTmp1 : nTmp3) : ((nTmp2 < nTmp3) ? nTmp2 : nTmp3));
				}
			}
			// Edit distance of the window against b, e.g. "AB1D" against "AB#D" gives 0 and "ABXD"
			// against "ABCD" gives 1.
			return d[bLen, aLen];
		}
		#endregion Public Method
	}
}
