/*
 * Reads one symbol from a tokenizer shared with SymbolLibrary and SymbolManager. retrieveSymbol
 * takes the ID and name from a word starting with '*' and then hands off to retrieveGeometry.
 * retrieveGeometry reads action entries, each an 'A' word followed by an entity keyword, and sends
 * them to addLine, addCircle, addArc, addPoly or addText, which parse numeric arguments and append
 * shapes to symbolFigure. A word starting with '@' sets the Guid, and one starting with '*' or '#'
 * is pushed back so the next symbol or library can start from it. Exceptions are handed to the
 * application's problem reporter instead of being thrown.
 */
using System;
using com.objectspace.jgl; 
using static SupportClass; 
using com.renvonix.geometry; 
using com.renvonix.utils; 
using Array = com.objectspace.jgl.Array;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.engineering
{	
	public class Symbol
	{
		virtual public Guid Guid
		{
			get
			{
				return guid;
			}
		}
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
				this.name = value;
			}
		}
		virtual public CompositeFigureUV SymbolFigure
		{
			get
			{
				return symbolFigure;
			}
			
			set
			{
				this.symbolFigure = value;
			}
		}
		/// <summary>
		/// Kept so isTokenInvalid can print the offending token's text; the add methods get the
		/// same tokenizer as a parameter.
		/// </summary>
		private StreamTokenizerSupport symbolStreamTokenizer;
		private System.String id;
		private System.String name;
		private CompositeFigureUV symbolFigure = new CompositeFigureUV();
		/// <summary>
		/// Stays null unless an '@' word is read in the geometry section.
		/// </summary>
		private Guid guid;
		
		/// <summary>
		/// All parsing happens here: the tokenizer is left past this symbol, or on a pushed-back
		/// '#' word, and ID stays null when no '*' word came before a '#' or end of stream.
		/// </summary>
		public Symbol(StreamTokenizerSupport symbolStreamTokenizer)
		{
			this.symbolStreamTokenizer = symbolStreamTokenizer;
			retrieveSymbol(symbolStreamTokenizer);
		}
		
		private void  addArc(StreamTokenizerSupport symbolStreamTokenizer)
		{
			// Five numbers in order: center coordinates, radius, then start and end angles in
			// degrees.
			int dataEndToken = 5;
			double[] arcArgs = new double[dataEndToken];
			bool invalidTokenReturned = false;
			
			try
			{
				int currentToken = symbolStreamTokenizer.NextToken();
				// Each pass checks the token already read, stores its numeric value and reads the
				// next; the first non-number stops the loop and, through isTokenInvalid, skips the
				// rest of the entry.
				for (int i = 0; i < dataEndToken; i++)
				{
					if ((invalidTokenReturned = isTokenInvalid("ARC", currentToken)))
					{
						break;
					}
					
					arcArgs[i] = symbolStreamTokenizer.nval;
					currentToken = symbolStreamTokenizer.NextToken();
				}
				
				if (!invalidTokenReturned)
				{
					PointUV centerPoint = new PointUV(arcArgs[0], arcArgs[1]);
					double radius = arcArgs[2];
					AngleUV startAngle = AngleUV.fromDegrees(arcArgs[3]);
					AngleUV endAngle = AngleUV.fromDegrees(arcArgs[4]);
					// The arc's end points are not read from the file but derived as points at the
					// given radius from the center, along the start and end angles.
					CircularArcUV tempArc = new CircularArcUV(centerPoint, centerPoint.getRadialPoint(startAngle, radius), centerPoint.getRadialPoint(endAngle, radius), true);
					symbolFigure.addFigure(tempArc);
					// Echoes the parsed entity to the console as constructor-call text; the other
					// add methods do the same for their shapes.
					System.Console.WriteLine("\tnew CircularArcUV " + "(new PointUV (" + arcArgs[0] + ", " + arcArgs[1] + ")" + "," + "new PointUV (" + arcArgs[0] + ", " + arcArgs[1] + ")" + ".getRadialPoint " + "(AngleUV.fromDegrees (" + arcArgs[3] + ")" + "," + arcArgs[2] + ")" + "," + "new PointUV (" + arcArgs[0] + ", " + arcArgs[1] + ")" + ".getRadialPoint " + "(AngleUV.fromDegrees (" + arcArgs[4] + ")" + "," + arcArgs[2] + ")" + "," + "true);");
				}
			}
			catch (System.Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}
		
		private void  addCircle(StreamTokenizerSupport symbolStreamTokenizer)
		{
			
			int dataEndToken = 3;
			double[] circleArgs = new double[dataEndToken];

			bool invalidTokenReturned = false;
			
			try
			{
				int currentToken = symbolStreamTokenizer.NextToken();
				for (int i = 0; i < dataEndToken; i++)
				{
					if ((invalidTokenReturned = isTokenInvalid("CIRCLE", currentToken)))
					{
						break;
					}
					
					circleArgs[i] = symbolStreamTokenizer.nval;
					currentToken = symbolStreamTokenizer.NextToken();
				}
				
				if (!invalidTokenReturned)
				{
					PointUV centerPoint = new PointUV(circleArgs[0], circleArgs[(1)]);
					double radius = circleArgs[2];
					CircleUV c = new CircleUV(centerPoint, radius);
					symbolFigure.addFigure(c);
					System.Console.WriteLine("\tnew new CircleUV (new PointUV (" + circleArgs[0] + ", " + circleArgs[1] + "), " + circleArgs[2] + ");");
				}
			}
			catch (System.Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}
		
		private void  addLine(StreamTokenizerSupport symbolStreamTokenizer)
		{
			
			int dataEndToken = 4;
			double[] lineArgs = new double[dataEndToken];

			bool invalidTokenReturned = false;
			
			try
			{
				int currentToken = symbolStreamTokenizer.NextToken();
				for (int i = 0; i < dataEndToken; i++)
				{
					if ((invalidTokenReturned = isTokenInvalid("LINE", currentToken)))
					{
						break;
					}
					
					lineArgs[i] = symbolStreamTokenizer.nval;
					currentToken = symbolStreamTokenizer.NextToken();
				}
				
				if (!invalidTokenReturned)
				{
					PointUV startPoint = new PointUV(lineArgs[0], lineArgs[1]);
					PointUV endPoint = new PointUV(lineArgs[2], lineArgs[3]);
					LineUV l = new LineUV(startPoint, endPoint);
					symbolFigure.addFigure(l);
					System.Console.WriteLine("\tnew LineUV (new PointUV (" + lineArgs[0] + ", " + lineArgs[1] + "), new PointUV (" + lineArgs[2] + ", " + lineArgs[3] + "));");
				}
			}
			catch (System.Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}

		private void  addPoly(StreamTokenizerSupport symbolStreamTokenizer)
		{
			
			// Six numbers give three vertices; integer division makes dataEndToken / 2 + 1 equal 6
			// / 2 + 1 = 4 slots: three read points plus a closing one.
			int dataEndToken = 6;
			double[] polyArgs = new double[dataEndToken];

			bool invalidTokenReturned = false;
			
			try
			{
				int currentToken = symbolStreamTokenizer.NextToken();
				for (int i = 0; i < dataEndToken; i++)
				{
					if ((invalidTokenReturned = isTokenInvalid("POLY", currentToken)))
					{
						break;
					}
					
					polyArgs[i] = symbolStreamTokenizer.nval;
					currentToken = symbolStreamTokenizer.NextToken();
				}
				
				if (!invalidTokenReturned)
				{
					PointUV[] polyPoints = new PointUV[dataEndToken / 2 + 1];
					polyPoints[0] = new PointUV(polyArgs[0], polyArgs[(1)]);
					polyPoints[1] = new PointUV(polyArgs[(2)], polyArgs[(3)]);
					polyPoints[2] = new PointUV(polyArgs[(4)], polyArgs[(5)]);
					// A separate copy of the first vertex closes the outline, so the polyline ends
					// where it starts.
					polyPoints[3] = new PointUV(polyPoints[0]); //back to 1st Point
					OwnedPointHolderUV[] opHolders = new OwnedPointHolderUV[dataEndToken / 2 + 1];
					Sequence s = new Array();
					// Each vertex is wrapped in its own OwnedPointHolderUV, the element type
					// PolyLineUV is built from here.
					for (int i = 0; i < dataEndToken / 2 + 1; i++)
					{
						opHolders[i] = new OwnedPointHolderUV();
						opHolders[i].setPoint(polyPoints[i]);
						s.add(opHolders[i]);
					}
					PolyLineUV p = new PolyLineUV(s);
					symbolFigure.addFigure(p);					
					System.Console.Write("\tnew PolyLineUV (new PointUV[] " + "{new PointUV (" + polyArgs[0] + ", " + polyArgs[(1)] + ")," + "new PointUV (" + polyArgs[(2)] + ", " + polyArgs[(3)] + ")," + "new PointUV (" + polyArgs[(4)] + ", " + polyArgs[(5)] + ")," + "new PointUV (" + polyArgs[(0)] + ", " + polyArgs[(1)] + ")});");
				}
			}
			catch (System.Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}
		
		/// <summary>
		/// Text entries are consumed up to end of line or stream and add nothing to the figure.
		/// </summary>
		private void  addText(StreamTokenizerSupport symbolStreamTokenizer)
		{
			try
			{
				int currentToken = symbolStreamTokenizer.NextToken();
				while (currentToken != StreamTokenizerSupport.TT_EOL && currentToken != StreamTokenizerSupport.TT_EOF)
				{
					currentToken = symbolStreamTokenizer.NextToken();
				}
			}
			catch (System.Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}
		
		/// <summary>
		/// Returns true for any token that is not a number, after printing it and skipping tokens,
		/// so the caller abandons the whole entry.
		/// </summary>
		private bool isTokenInvalid(System.String tokenType, int tokenReturn)
		{
			if (tokenReturn != StreamTokenizerSupport.TT_NUMBER)
			{
				System.Console.Error.WriteLine("Invalid token for " + tokenType + ":" + this.symbolStreamTokenizer.sval);
				// This stops at end-of-line only if those tokens are reported, and the manager turns
				// them off, so it may run to the end of the stream.
				while (tokenReturn != StreamTokenizerSupport.TT_EOL && tokenReturn != StreamTokenizerSupport.TT_EOF)
				{
					tokenReturn = symbolStreamTokenizer.NextToken();
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Skips the rest of an entry whose keyword was not recognized, with the same end condition
		/// as isTokenInvalid.
		/// </summary>
		private void  processErrorToken(StreamTokenizerSupport symbolStreamTokenizer)
		{
			try
			{
				int tokenReturnType = symbolStreamTokenizer.NextToken();
				while (tokenReturnType != StreamTokenizerSupport.TT_EOL && tokenReturnType != StreamTokenizerSupport.TT_EOF)
				{
					tokenReturnType = symbolStreamTokenizer.NextToken();
				}
			}
			catch (System.Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}
		
		private void  retrieveGeometry(StreamTokenizerSupport symbolStreamTokenizer)
		{
			// Starting from TT_EOL lets the loop run at least once; only end of stream or a '*' or
			// '#' word ends it.
			int tokenReturnType = StreamTokenizerSupport.TT_EOL;
			try
			{
				while (tokenReturnType != StreamTokenizerSupport.TT_EOF)
				{
					tokenReturnType = symbolStreamTokenizer.NextToken();
					
					if (tokenReturnType == StreamTokenizerSupport.TT_WORD || tokenReturnType == StreamTokenizerSupport.TT_NUMBER)
					{
						System.String currentToken = symbolStreamTokenizer.sval;
						
						if (currentToken[0] == 'A')
						{
							//'A'-Action taggeness
							symbolStreamTokenizer.WhitespaceChars(32, 32);
							// The call above makes space whitespace, so this reads the entity
							// keyword as a separate word and the numbers after it split on spaces
							// as well as on commas.
							symbolStreamTokenizer.NextToken();
							if (symbolStreamTokenizer.sval.Equals("LINE"))
							{
								//we have a line
								addLine(symbolStreamTokenizer);
							}
							else if (symbolStreamTokenizer.sval.Equals("CIRCLE"))
							{
								//we have a circle
								addCircle(symbolStreamTokenizer);
							}
							else if (symbolStreamTokenizer.sval.Equals("ARC"))
							{
								//we have an arc
								addArc(symbolStreamTokenizer);
							}
							else if (symbolStreamTokenizer.sval.Equals("TEXT"))
							{
								//we have text
								addText(symbolStreamTokenizer);
							}
							else if (symbolStreamTokenizer.sval.Equals("POLY"))
							{
								//we have a polyline
								addPoly(symbolStreamTokenizer);
							}
							else
							{
								/*likely a spot omission in symbol file: singular entity action tags
								on line with more than one entity - fix by inserting new line between
								action tags for OIL symbol files */
								System.Console.Error.WriteLine("Error: Unknown token:" + symbolStreamTokenizer.sval);
								processErrorToken(symbolStreamTokenizer);
							}
						}
						else if (currentToken[0] == '@')
						{
							// Substring(1, Length - 1) drops only the leading '@' and passes the
							// rest of the word to Guid.
							guid = new Guid(currentToken.Substring(1, currentToken.Length - 1));
						}
						else if (currentToken[0] == '*' || currentToken[0] == '#')
						{
							//New Symbol or new library, push back so caller re-reads
							tokenReturnType = StreamTokenizerSupport.TT_EOF;
							// PushBack makes the next NextToken return this same word, so the next
							// Symbol or SymbolLibrary sees its '*' or '#' marker.
							symbolStreamTokenizer.PushBack();
							break;
						}
						else
						{
							System.Console.Error.WriteLine("Invalid token: " + currentToken);
							System.Console.Error.WriteLine("Leading # or * or A in token expected");
						}
					}
				}
				// Makes space a word character again, as SymbolManager set it, so names containing
				// spaces read as one word; an exception thrown earlier skips this step.
				symbolStreamTokenizer.WordChars(32, 32);
			}
			catch (System.Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}
		
		/// <summary>
		/// This method gets the symbol, including its name, ordinal, group code, and geometry
		/// </summary>
		/// <param name="symbolStreamTokenizer"></param>
		private void  retrieveSymbol(StreamTokenizerSupport symbolStreamTokenizer)
		{
			try
			{
				int tokenReturnType;
				while ((tokenReturnType = symbolStreamTokenizer.NextToken()) != StreamTokenizerSupport.TT_EOF)
				{
					if (tokenReturnType == StreamTokenizerSupport.TT_WORD)
					{
						System.String currentToken = symbolStreamTokenizer.sval;
						
						// Words before the first '*' or '#' are reported and skipped, and number
						// tokens are ignored.
						if (currentToken[0] == '*')
						{
							// The ID is the word minus its leading '*', and the next token
							// supplies the name.
							System.String symbolID = currentToken.Substring(1, currentToken.Length - 1);
							this.ID = symbolID;
							symbolStreamTokenizer.NextToken();
							this.Name = symbolStreamTokenizer.sval;
							System.Console.WriteLine(symbolStreamTokenizer.sval);
							retrieveGeometry(symbolStreamTokenizer);
							System.Console.WriteLine();
							break;
						}
						else if (currentToken[0] == '#')
						{
							// A '#' begins another library, so it goes back to the stream and ID
							// stays null, which SymbolLibrary.loadSymbolCollection takes as the
							// end of its symbols.
							symbolStreamTokenizer.PushBack();
							break;
						}
						else
						{
							System.Console.Error.WriteLine("Invalid token: " + currentToken);
							System.Console.Error.WriteLine("Expected leading # or * in the token");
						}
					}
				}
			}
			catch (System.Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
		}
	}
}
