/*
 * Loads every symbol library from Symbols.sym in the application home directory when constructed,
 * and answers lookups by library ID and symbol ID. setupStreamTokenizer sets the tokenizer syntax
 * that Symbol and SymbolLibrary depend on, then builds SymbolLibrary objects from the one shared
 * tokenizer. If the file cannot be opened, the error is reported and the library list stays empty.
 */
using System;
using System.IO; 
using com.objectspace.jgl; 
using static SupportClass; 
using com.renvonix.utils; 
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
	public class SymbolManager
	{
		virtual public Sequence Libraries
		{
			get
			{
				return (Sequence) ((System.ICloneable) libraries).Clone();
			}
		}
		/*
		* filename
		* 
		* The name of the file containing the symbols
		* library information.
		*/
		private System.String symbolFileName = "Symbols.sym";
		
		private StreamTokenizerSupport symbolStreamTokenizer;
		private Sequence libraries = new Array();
		
		public SymbolManager()
		{
			setupStreamTokenizer();
		}
		
		public virtual SymbolLibrary getLibrary(System.String libraryID)
		{
			System.Collections.IEnumerator iter = libraries.elements();
			while (iter.MoveNext())
			{
				SymbolLibrary s = (SymbolLibrary) iter.Current;
				this.symbolStreamTokenizer.WhitespaceChars(32, 32);
				if (s.ID.Equals(libraryID))
				{
					return s;
				}
			}
			System.Console.Error.WriteLine("No symbol library found with library id: " + libraryID);
			return null;
		}
		
		public virtual Symbol getSymbol(System.String libraryID, System.String symbolID)
		{
			System.Collections.IEnumerator iter = libraries.elements();
			while (iter.MoveNext())
			{
				SymbolLibrary s = (SymbolLibrary) iter.Current;
				if (s.ID.Equals(libraryID))
				{
					// A matching library that lacks the symbol ends the search, so a later library
					// with the same ID is never checked.
					if (s.getSymbol(symbolID) == null)
					{
						break;
					}
					return s.getSymbol(symbolID);
				}
			}
			System.Console.Error.WriteLine("No symbol found in library " + libraryID + " with symbol id " + symbolID);
			return null;
		}
		
		public virtual void  setupStreamTokenizer()
		{
			BufferedStream fr = null;
			try
			{
				System.String homeDirectory = com.renvonix.utils.ApplicationContext.HomeDirectoryPath;
				char c = Path.DirectorySeparatorChar;
				fr = new BufferedStream(new FileStream(homeDirectory + c + symbolFileName, FileMode.Open, FileAccess.Read));
				symbolStreamTokenizer = new StreamTokenizerSupport(fr);
				// Clearing the syntax first makes every character ordinary; then commas separate
				// values, ';' starts a comment to end of line, and character codes 22 to 255,
				// space included, form words, so names with spaces read whole.
				symbolStreamTokenizer.ResetSyntax();
				symbolStreamTokenizer.EOLIsSignificant(false);
				symbolStreamTokenizer.LowerCaseMode(false);
				symbolStreamTokenizer.ParseNumbers();
				symbolStreamTokenizer.WordChars(22, 255);
				symbolStreamTokenizer.CommentChar(';');
				symbolStreamTokenizer.WhitespaceChars(',', ',');
				// Each SymbolLibrary advances the shared tokenizer, and the loop stops once one
				// leaves it at end of stream.
				while (symbolStreamTokenizer.ttype != StreamTokenizerSupport.TT_EOF)
				{
					SymbolLibrary s = new SymbolLibrary(symbolStreamTokenizer);
					libraries.add(s);
				}
			}
			catch (System.Exception e)
			{
				com.renvonix.utils.ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}
	}
}
