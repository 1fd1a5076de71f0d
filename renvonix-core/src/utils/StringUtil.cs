/*
 * Static helpers for character tests and counts, removing and replacing text, random pronounceable
 * names, and culture-aware number handling. The number helpers work as a pair: trySplitString
 * splits a list on a separator that cannot clash with the current culture's decimal mark, and
 * tryParseDouble then reads each piece, falling back across cultures.
 */
using System;
using System.Globalization;
using System.Text;

namespace com.renvonix.utils
{
	/// <summary>
	/// Utility Class for String Work
	/// </summary>
	public class StringUtil
	{
		/// <summary>Turns the first letter of the string into upper case</summary>
		public static String capitalize(String s)
		{
			if (s == null || s.Length == 0)
				return s;
			return new StringBuilder(char.ToUpper(s[0]) + s.Substring(1)).ToString();
		}

		public static bool charIn(char a, String b)
		{
			return b.IndexOf(a) != -1;
		}

		public static bool charIn(char a, StringBuilder b)
		{
			for (int i = b.Length - 1;i >= 0;i--)
			{
				if (a == b[i])
					return true;
			}
			return false;
		}

		public static int charCount(char a, String b)
		{
			int n = 0;
			int p = 0;
			while (true)
			{
				// The search restarts one past each hit, and p becomes 0 only when IndexOf returns
				// -1; for 'a' in "banana" the hits at 1, 3 and 5 give 3.
				p = (b.IndexOf(a, p) + 1);
				if (p == 0)
					return n;
				n++;
			}
		}

		/// <summary>
		/// The five vowels and 21 consonants match the multipliers 5 and 21 used in randomName.
		/// </summary>
		public static readonly char[] vowel = new char[]{'a', 'e', 'i', 'o', 'u'};

		public static readonly char[] consonant = new char[]{'b', 'c', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'm', 'n', 'p', 'q', 'r', 's', 't', 'v', 'w', 'x', 'y', 'z'};

		public static int compare(String first, String second)
		{
			return String.Compare(first, second, CultureInfo.CurrentCulture, CompareOptions.None);
		}

		/// <summary>Not quite the inverse of capitalize - only decapitalizes the first letter, other upper case letters remain the same</summary>
		public static String decapitalize(String s)
		{
			if (s == null || s.Length == 0)
				return s;
			return new StringBuilder(char.ToLower(s[0]) + s.Substring(1)).ToString();
		}

		public static bool isEmpty(String s)
		{
			return s == null || s.Trim().Length == 0;
		}

		/// <summary>
		/// Letters alternate between the two arrays, starting with a vowel when vowelStart is true;
		/// length 4 gives vowel, consonant, vowel, consonant.
		/// </summary>
		public static String randomName(int length, bool vowelStart)
		{
			String result = "";
			for (int i = 0; i < length; i++)
			{
				if (vowelStart)
					result += (vowel[(int)(SupportClass.Random.NextDouble() * 5)]);
				else
					result += (consonant[(int)(SupportClass.Random.NextDouble() * 21)]);
				vowelStart = !vowelStart;
			}
			return result;
		}

		/// <summary>Removes all instances of every character in removeString from body</summary>
		public static StringBuilder remove(String body, String removeString)
		{
			StringBuilder s = new StringBuilder(body.Length);
			bool keep;
			for (int i = 0; i < body.Length; i++)
			{
				keep = false;
				for (int j = 0; j < removeString.Length; j++)
				{
					// The flag marks a character found in removeString; only characters that never
					// match are appended, so removing "-" from "a-b" gives "ab".
					if (body[i] == removeString[j])
						keep = true;
				}
				if (!keep)
					s.Append(body[i]);
			}
			return s;
		}

		public static void remove(StringBuilder s, char removeChar)
		{
			// this is fast, it operates in place
			int shift = 0;
			// Compacts in place: each kept character moves left by the number of removed ones seen
			// so far, and the tail is cut off afterwards; "a-b-c" minus '-' ends with shift 2 and
			// "abc".
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != removeChar)
					s[i - shift] = s[i];
				else
					shift++;
			}
			s.Length -= shift;
		}

		public static String remove(String s, int startPos, int endPos)
		{
			// Keeps the characters before startPos and those from endPos on; "abcdef" with 2 and 4
			// gives "abef".
			char[] c = new char[s.Length - (endPos - startPos)];
			SupportClass.GetCharsFromString(s, 0, startPos, c, 0);
			SupportClass.GetCharsFromString(s, endPos, s.Length, c, startPos);
			return new String(c);
		}

		public static String replace(String body, String findString, String replaceString)
		{
			StringBuilder o = new StringBuilder(findString.Length * 2);
			char[] bodyChar = body.ToCharArray();
			int p = 0;
			while (true)
			{
				int n = body.IndexOf(findString, p);
				if (n == -1)
					break;

				o.Append(bodyChar, p, n - p);
				o.Append(replaceString);
				// Searching resumes after the replaced text, so matches never overlap: replacing
				// "aa" in "aaa" with "b" gives "ba".
				p = n + findString.Length;
			}

			o.Append(bodyChar, p, bodyChar.Length - p);

			return o.ToString();
		}

		public static int substringCount(String substring, String searchString)
		{
			if (substring == null || searchString == null)
				return 0;
			int n = 0;
			int p = 0;
			while (true)
			{
				// Unlike replace, the next search starts one past the previous hit, so overlapping
				// matches count: "aa" in "aaaa" gives 3.
				p = searchString.IndexOf(substring, p) + 1;
				if (p == 0)
					return n;
				n++;
			}
		}

        public static CultureInfo invariantCultureInfo = new CultureInfo("");

        public static char getNumberDecimalSeparator()
		{
            // Convert.ToChar needs the culture's separator string to be exactly one character.
            return Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
		}

		public static char getSuitableSeparatorChar()
		{
			char retVal = ',';
			if( getNumberDecimalSeparator() == ',' )
				retVal = ';';
			return retVal;
		}

		public static bool tryParseDouble( string value, out double result )
		{
			// NumberStyles.Float allows no group separators, so under a culture with a ',' decimal
			// mark "1.5" fails here and is then read by en-US as 1.5.
			if( Double.TryParse( value, NumberStyles.Float, CultureInfo.CurrentCulture, out result ) )
				return true;
			else if( Double.TryParse( value, NumberStyles.Float, CultureInfo.GetCultureInfo( "en-US" ), out result ) )
				return true;
			else if( Double.TryParse( value, NumberStyles.Float, CultureInfo.InvariantCulture, out result ) )
				return true;
			return false;
		}

		public static string[] trySplitString( string input )
		{
			string trimmedInput = input.Trim();
			string[] values = new string[]{ trimmedInput };
			char sep = getNumberDecimalSeparator();
			// Pieces are not trimmed one by one; with a '.' decimal mark "1, 2" yields "1" and "
			// 2", which tryParseDouble still accepts because leading white space is allowed.
			if( sep == ',' )
				values = trimmedInput.Split( ';' );
			else if( sep == '.' )
				values = trimmedInput.Split( new char[]{ ',', ';' } );
			return values;
		}
	}
}
