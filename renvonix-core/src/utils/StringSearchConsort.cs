/*
 * Tests whether a target string matches a pattern in which '*' stands for any run of characters,
 * including none, and '?' for exactly one. decodePatternString splits the pattern into cards for
 * literal runs, wildcards and question marks, in pattern order, with locator as a cursor shared by
 * the helper properties. isPatternMatched then walks the cards while normIndex counts the target
 * characters consumed. Cards and the last pattern stay in fields between calls, so the same
 * pattern again reuses them.
 */
using com.objectspace.jgl;
namespace com.renvonix.utils
{
	
    /// <summary>
	/// Java port of the renvonix utils module StringSearchConsort.
	/// </summary>
	public sealed class StringSearchConsort
	{
		/// <summary>
		/// PATTERN_NORM is left at 0; these values record the kind of the previous card, with -1
		/// before any card.
		/// </summary>
		private readonly int PATTERN_WILD = 1;
		private readonly int PATTERN_NORM;
		private readonly int PATTERN_QUES = 2;
		private class Card
		{
			/// <summary>
			/// For wildcard and question cards, the pattern position just after the symbol; for a
			/// literal, where it starts, which isPatternMatched uses to measure the rest of the
			/// pattern.
			/// </summary>
			private int index;
			public Card(int index)
			{
				this.index = index;
			}
			public int Index
			{
				get
				{
					return index;
				}
				
			}
		}
		
		private class WildCard:Card
		{
			public WildCard(int index):base(index)
			{
			}
		}
		
		private class QuestionCard:Card
		{
			public QuestionCard(int index):base(index)
			{
			}
		}
		
		private class NormalCard:Card
		{
			private readonly string pattern;
			public int Length
			{
				get
				{
					return pattern.Length;
				}
				
			}
			public string Pattern
			{
				get
				{
					return pattern;
				}
				
			}
			public NormalCard(int index, string pattern):base(index)
			{
				this.pattern = pattern;
			}
		}
		
		private string source;
		private int locator;
		private Sequence searchCards = new Array();
		public StringSearchConsort()
		{
		}
		
		private int NextCharIndex
		{
			get
			{
				char currentChar;
				while (locator < source.Length && ((currentChar = source[locator]) == '?' || (currentChar == '*')))
				{
					locator++;
				}
				
				if (locator >= source.Length)
					return - 1;
				else
					return locator;
			}
			
		}
		
		private NormalCard NextNormalCard
		{
			get
			{
				int begin = locator;
				int start = NextCharIndex;
				// If symbols were skipped, no literal starts at the cursor, so the cursor is
				// rewound and null returned, leaving the symbol for the main loop; at the pattern
				// end start is -1 and takes this path too.
				if (start != begin)
				{
					locator = begin;
					return null;
				}
				int end = NextNonCharIndex;
				if (start < 0)
					return null;
				if (end < 0)
					end = source.Length;
				if ((end - start) > 0)
				{
					string pattern = source.Substring(start, (end) - (start));
					return new NormalCard(start, pattern);
				}
				else
					return null;
			}
			
		}
		
		private int NextNonCharIndex
		{
			get
			{
				char currentChar;
				while (locator < source.Length && ((currentChar = source[locator]) != '?' && (currentChar != '*')))
				{
					locator++;
				}
				
				if (locator >= source.Length)
					return - 1;
				else
					return locator;
			}
			
		}
		
		public bool isPatternMatched(string target, string source)
		{
			decodePatternString(source);
			
			bool normMatch = true;
			int normIndex = 0;
			int previousType = - 1;
			
			ForwardIterator iteration = searchCards.start();
			while (!iteration.atEnd())
			{
				Card card = (Card) iteration.get();
				if (card is QuestionCard)
				{
					normIndex++;
					previousType = PATTERN_QUES;
				}
				else if (card is WildCard)
				{
					previousType = PATTERN_WILD;
					// A wildcard counts one character in advance; the following literal is
					// searched from normIndex - 1, so the wildcard can also match nothing.
					normIndex++;
				}
				else if ((target.Length + (1) - normIndex) > 0)
				{
					if (previousType == PATTERN_WILD)
					{
						int index;
						// Every later ? and literal character needs one target character, so the
						// search stops that many characters short of the end.
						int needed = source.Substring(card.Index + ((NormalCard) card).Length).Replace("*", "").Length;
						string targetSubString = target.Substring(normIndex - 1, System.Math.Max(0, (target.Length) - (normIndex - 1) - needed));
						// The last occurrence is used so a * takes as much of the target as it
						// can while leaving room for the later cards; for "*b" against "abab",
						// normIndex ends at 4, and for "*b?" against "abb" at 2.
						if ((index = targetSubString.LastIndexOf(((NormalCard) card).Pattern)) != - 1)
						{
							normIndex += index + ((NormalCard) card).Length - 1;
							normMatch = true;
						}
						else
							return false;
					}
					else
					{
						// Check to see if the next normal card is within the targetString bound.
						int start = normIndex;
						// Without a wildcard before it, the literal must sit exactly at normIndex;
						// the slice is clipped at the target end, so "abc" against "ab" fails
						// StartsWith.
						normIndex += ((NormalCard) card).Length;
						if (normIndex > target.Length)
							normIndex = target.Length;
						
						if (target.Substring(start, (normIndex) - (start)).StartsWith(((NormalCard) card).Pattern))
							normMatch = true;
						else
							return false;
					}
					previousType = PATTERN_NORM;
				}
				else
					return false;
				iteration.advance();
			}
			
			// Check if the last card is a wild card.
			if (previousType != PATTERN_WILD)
			{
				// Without a trailing wildcard every target character must be consumed, so an empty
				// pattern matches only an empty target.
				if (normIndex != target.Length)
					normMatch = false;
			}

			return normMatch;
		}
		
		private void  decodePatternString(string pattern)
		{
			WildCard wildCard = null;
			QuestionCard questionCard = null;
			NormalCard normalCard = null;
			locator = 0;
			// The same pattern as last time keeps its cards; only the cursor is reset.
			if (source != null && source.Equals(pattern))
			{
				return ;
			}
			
			this.source = pattern;
			searchCards.clear();
			
			// For "a*b?" this builds a literal "a" at 0, a wildcard at 2, a literal "b" at 2 and a
			// question card at 4.
			while (locator < source.Length)
			{
				char cardChar = source[locator];
				if (cardChar == '*')
				{
					locator++;
					wildCard = new WildCard(locator);
					searchCards.add(wildCard);
					normalCard = NextNormalCard;
					if (normalCard != null)
						searchCards.add(normalCard);
				}
				else if (cardChar == '?')
				{
					locator++;
					questionCard = new QuestionCard(locator);
					searchCards.add(questionCard);
					normalCard = NextNormalCard;
					if (normalCard != null)
						searchCards.add(normalCard);
				}
				else
				{
					normalCard = NextNormalCard;
					if (normalCard != null)
						searchCards.add(normalCard);
				}
			}
		}
	}
}
