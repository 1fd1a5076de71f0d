/*
 * Reads one symbol library from the shared tokenizer. The constructor finds a word starting with
 * '#', takes the rest as the ID and the next token as the name, then builds Symbol objects until
 * one comes back without an ID. Each Symbol consumes its own part of the stream, so the tokenizer
 * ends at end of stream or on the pushed-back '#' of the next library, where SymbolManager picks
 * up.
 */
using System;
using com.objectspace.jgl; 
using static SupportClass; 
using com.renvonix.utils; 
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
	public class SymbolLibrary
	{
		virtual public System.String ID
		{
			get
			{
				return id;
			}
			
			set
			{
				this.id = value;
			}
		}
		virtual public System.String Name
		{
			get
			{
				return name;
			}
			
			set
			{
				System.String temp = value;
				// A leading lowercase 'n' is removed, so "nValves" is stored as "Valves"; an empty
				// string is stored unchanged.
				if (value.Length > 0 && value[0] == 'n')
				{
					/* V5-140, V5-2553 */
					temp = temp.Substring(1);
				}
				this.name = temp;
			}
		}
		virtual public Sequence Symbols
		{
			get
			{
				// Returns a clone, so callers adding or removing items leave the library's own
				// list unchanged.
				return (Sequence) ((System.ICloneable) symbols).Clone();
			}
		}
		
		private StreamTokenizerSupport symbolStreamTokenizer;
		private System.String id;
		private System.String name;
		private Sequence symbols = new Array();
		
		public SymbolLibrary(StreamTokenizerSupport symbolStreamTokenizer)
		{
			this.symbolStreamTokenizer = symbolStreamTokenizer;
			retreiveLibrary(symbolStreamTokenizer);
		}
		
		/// <summary>
		/// Returns the first symbol with an equal ID, or null after printing an error.
		/// </summary>
		public virtual Symbol getSymbol(System.String id)
		{
			System.Collections.IEnumerator iter = symbols.elements();
			while (iter.MoveNext())
			{
				Symbol s = (Symbol) iter.Current;
				if (s.ID.Equals(id))
				{
					return s;
				}
			}
			System.Console.Error.WriteLine("No symbol matched for symbol id: " + id);
			return null;
		}
		
		private void  loadSymbolCollection(StreamTokenizerSupport symbolStreamTokenizer)
		{
			while (symbolStreamTokenizer.ttype != StreamTokenizerSupport.TT_EOF)
			{
				Symbol s = new Symbol(symbolStreamTokenizer);
				// A null ID means the Symbol met a '#' or end of stream before any '*' word, so it
				// is dropped and loading stops.
				if (s.ID == null)
				{
					break;
				}
				symbols.add(s);
			}
		}
		
		private void  retreiveLibrary(StreamTokenizerSupport symbolStreamTokenizer)
		{
			
			int tokenReturnType = StreamTokenizerSupport.TT_EOL;
			try
			{
				while (tokenReturnType != StreamTokenizerSupport.TT_EOF)
				{
					tokenReturnType = symbolStreamTokenizer.NextToken();
					if (tokenReturnType == StreamTokenizerSupport.TT_WORD)
					{
						System.String currentToken = symbolStreamTokenizer.sval;
						if (currentToken[0] == '#')
						{
							System.String libraryID = currentToken.Substring(1, currentToken.Length - 1);
							this.ID = libraryID;
							symbolStreamTokenizer.NextToken();
							this.Name = symbolStreamTokenizer.sval;
							System.Console.WriteLine("==============================================================================");
							System.Console.WriteLine(symbolStreamTokenizer.sval);
							loadSymbolCollection(symbolStreamTokenizer);
							System.Console.WriteLine("==============================================================================\n\n");
							break;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				System.Console.Error.WriteLine("Error in retrieveLibrary(): " + e.ToString());
				SupportClass.WriteStackTrace(e, Console.Error);
			}
		}
	}
}
