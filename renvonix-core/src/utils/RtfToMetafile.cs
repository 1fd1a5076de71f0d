/*
 * Parses an RTF string one character at a time into a list of Line objects made of TextRun
 * objects, then draws those lines onto a Graphics surface. Each rtfToGraphics overload ends in the
 * seven-argument version, which resets the parser with initialize, sets the zoom and starting
 * Format from the target Graphics, runs parseLines and then drawLines; getLines runs only the
 * parsing step, against a screen Graphics. Keywords are looked up in symbolTable and dispatched to
 * SymbolProcessor handlers that change currentFormat, the font and colour tables or currentLine.
 * Braces push and pop Format copies on formatStack, so formatting set inside a group ends at its
 * closing brace. The nested panel, rich edit and form classes plus Main make a small viewer that
 * re-renders the RTF whenever the edit box changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Security;
using System.ComponentModel;
using System.Runtime.InteropServices;
using win32 = com.renvonix.utils.windows;
using com.renvonix.geometry;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	/// <summary> Parses RTF text and renders it onto a Graphics surface.
	/// </summary>
	public class RtfToMetafile
	{
		#region RtfToMetafilePanel

		/// <summary>
		/// Viewer panel that, on every paint, parses the shared text buffer with a fresh parser and
		/// draws it in millimetre page units, then restores pixel units and echoes the RTF to the
		/// console.
		/// </summary>
		private class RtfToMetafilePanel : System.Windows.Forms.Panel
		{
			public RtfToMetafilePanel(System.Text.StringBuilder textBuffer)
			{
				this.textBuffer = textBuffer;
			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);

				// rtfToGraphics reads the graphics text colour into originalFormat, so setting
				// black here makes black the default text colour of the drawing.
				SupportClass.GraphicsManager.manager.SetTextColor(e.Graphics, System.Drawing.Color.Black);

				RtfToMetafile rtfParser = new RtfToMetafile();
				// Millimetre page units select the scaled drawing path in TextRun.draw; the unit
				// is put back to pixels afterwards for the rest of the paint.
				e.Graphics.PageUnit = GraphicsUnit.Millimeter;
				rtfParser.rtfToGraphics(textBuffer.ToString(),e.Graphics);
				e.Graphics.PageUnit = GraphicsUnit.Pixel;

				Console.WriteLine(textBuffer.ToString());
				Console.WriteLine("===============================================================================");
			}

			private System.Text.StringBuilder textBuffer;
		} // class RtfToMetafilePanel

		#endregion RtfToMetafilePanel

		#region RtfToMetafilerichEdit

		/// <summary>
		/// Edit box that copies its own Rtf into the buffer shared with the panel on every text
		/// change and invalidates the panel, so the panel repaints from the new text.
		/// </summary>
		private class RtfToMetafileRichEdit : System.Windows.Forms.RichTextBox
		{
			public RtfToMetafileRichEdit(System.Text.StringBuilder textBuffer, System.Windows.Forms.Panel outputPanel)
			{
				this.textBuffer = textBuffer;
				this.outputPanel = outputPanel;
			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
			}

			protected override void OnTextChanged(EventArgs e)
			{
				// Clearing the builder before appending keeps only the latest Rtf; without it each
				// change would add another full document to the buffer.
				textBuffer.Length = 0;
				textBuffer.Append(Rtf);

				outputPanel.Invalidate();

				base.OnTextChanged(e);
			}

			private System.Text.StringBuilder textBuffer;
			private System.Windows.Forms.Panel outputPanel;
		} // class RtfToMetafileRichEdit

		#endregion RtfToMetafileRichEdit

		#region RtfToMetafileForm

		/// <summary>
		/// Form that splits its client area between the edit box on top and the output panel below
		/// it.
		/// </summary>
		private class RtfToMetafileForm : System.Windows.Forms.Form
		{
			public RtfToMetafileForm(System.Windows.Forms.RichTextBox richEdit, System.Windows.Forms.Panel outputPanel)
			{
				this.richEdit = richEdit;
				this.outputPanel = outputPanel;
			}

			protected override void OnResize(EventArgs e)
			{
				System.Drawing.Rectangle rectangle = this.ClientRectangle;
				// A minimised form reports an empty client rectangle; laying out then would give
				// negative sizes.
				if (rectangle.IsEmpty)
				{
					return ;
				}

				if (richEdit != null && outputPanel != null)
				{
					// Each control takes the full width less 16 and half the height less 12; for a
					// 300 x 280 client area both become 284 x 128 and the panel starts 8 below the
					// edit box.
					richEdit.Size = new Size(rectangle.Width - 16, rectangle.Height / 2 - 12);
					outputPanel.Size = richEdit.Size;
					outputPanel.Location = new Point(8, richEdit.Bottom + 8);
				}
			}

			System.Windows.Forms.RichTextBox richEdit;
			System.Windows.Forms.Panel outputPanel;
		} // class RtfToMetafileForm

		#endregion RtfToMetafileForm

		/// <summary>
		/// Values of Format.mode, which decide how parseLines treats an ordinary character:
		/// NORMAL_MODE prints it, DEFINE_FONT_MODE collects a font name, HEX_MODE counts hex digits
		/// and BIN_MODE passes text straight to printString; a mode belongs to the group that set
		/// it and ends when popState restores the outer Format.
		/// </summary>
		private const int NORMAL_MODE        = 0;
		private const int FONT_TABLE_MODE    = 1;
		private const int DEFINE_FONT_MODE   = 2;
		private const int COLOR_TABLE_MODE   = 3;
		private const int DEFINE_COLOR_MODE  = 4;
		private const int STYLE_TABLE_MODE   = 5;
		private const int DEFINE_STYLE_MODE  = 6;
		private const int HEX_MODE           = 7;
		private const int BIN_MODE           = 8;
		private const int DEFINE_UNTAGGED_FONT_NAME = 9;
		/// <summary>
		/// Hundredths of a millimetre per point (2540 / 72); multiplying a point value by it gives
		/// the units that text runs and lines are measured in.
		/// </summary>
		public const double POINTS_TO_HIMETRIC = 35.27777777777778;

		// GetDeviceCaps indices
		private const int HORZSIZE   = 4;
		private const int VERTSIZE   = 6;
		private const int HORZRES    = 8;
		private const int VERTRES    = 10;
		private const int LOGPIXELSX = 88;

		// GetLocaleInfo type
		private const uint LOCALE_IDEFAULTANSICODEPAGE = 0x1004;

		// SetTextAlign flags
		private const uint TA_NOUPDATECP = 0;
		private const uint TA_LEFT       = 0;
		private const uint TA_BASELINE   = 24;
		private const uint TA_RTLREADING = 256;

		public float internalScaleFactor = 1.0F;
		/// <summary>
		/// Recomputed by each TextRun.calculateWidth from the measuring device context.
		/// </summary>
		PointUV logicalToPhysicalDisplayFactor = new PointUV(1.0F,1.0F);

		/// <summary>
		/// Chosen by the caller; fontSize uses 0.5 instead of 0.45 when it is set.
		/// </summary>
		private bool useFontScaleFactor;
		/// <summary>
		/// When set, TextRun.draw rotates the millimetre drawing by 180 degrees and negates run
		/// positions.
		/// </summary>
		private bool flipTextRequired;
		/// <summary>
		/// Font number from \deff; popState selects it when the font table group closes.
		/// </summary>
		private int defaultFontIndex;
		/// <summary>
		/// Language from \deflang; \plain re-applies it so the code page returns to the document
		/// default.
		/// </summary>
		private long defLang;
		/// <summary>
		/// Index of the next unread character in buffer; every parse method and several keyword
		/// handlers advance this shared cursor.
		/// </summary>
		private int position;
		/// <summary>
		/// Current brace depth: pushState adds one and popState removes one; parseLines throws
		/// StackUnderflowException if it goes below zero.
		/// </summary>
		private int groupCount;
		/// <summary>
		/// Paragraph spacing from \sa and \sb, copied by par onto the line it ends and the line it
		/// starts, and added unscaled to Line.Height.
		/// </summary>
		private int spaceAfterField;
		private int spaceBeforeField;

		/// <summary>
		/// Drawing origin taken from the caller's offset; drawLines moves its Y down by each drawn
		/// line's height.
		/// </summary>
		private System.Drawing.Point location;
		/// <summary>
		/// Target surface; TextRun.calculateWidth builds its measuring device context from it, so
		/// it must be set before parsing creates any run.
		/// </summary>
		private System.Drawing.Graphics graphics;
		/// <summary>
		/// Maps a keyword without its backslash, or a single control symbol character, to the
		/// handler that processes it.
		/// </summary>
		private com.objectspace.jgl.HashMap symbolTable = new com.objectspace.jgl.HashMap();
		/// <summary>
		/// Font number (as long) to Font, filled while the font table is parsed and read by \f and
		/// \deff.
		/// </summary>
		private com.objectspace.jgl.HashMap fontTableInternal = new com.objectspace.jgl.HashMap();
		private com.objectspace.jgl.HashMap styleTable = new com.objectspace.jgl.HashMap();
		private com.objectspace.jgl.HashMap fileTable = new com.objectspace.jgl.HashMap();
		/// <summary>
		/// Colours in the order the colour table lists them; \cf and \cb index into it.
		/// </summary>
		private com.objectspace.jgl.Array colorTableInternal = new com.objectspace.jgl.Array();
		/// <summary>
		/// Saved Formats of the enclosing groups; pushState and popState both work at the front, so
		/// it behaves as a stack.
		/// </summary>
		private com.objectspace.jgl.DList formatStack = new com.objectspace.jgl.DList();

		private System.Drawing.Color currentColor = SystemColors.WindowText;
		/// <summary>
		/// Line receiving text runs; par replaces it with a new one, so runs after a paragraph
		/// break start a new line.
		/// </summary>
		private Line currentLine;
		/// <summary>
		/// Finished lines in document order; drawLines draws them and getLines returns this same
		/// collection.
		/// </summary>
		private com.objectspace.jgl.Array lines = new com.objectspace.jgl.Array();
		/// <summary>
		/// Y coordinate just below each drawn line, running from the starting offset, appended by
		/// drawLines and read by RowHeights.
		/// </summary>
		private com.objectspace.jgl.Array lineLocations = new com.objectspace.jgl.Array();
		/// <summary>
		/// originalFormat is built from the caller's font and colours; currentFormat is the active
		/// state and is replaced by a copy at each '{'.
		/// </summary>
		private Format originalFormat;
		private Format currentFormat;
		private System.Drawing.FontFamily currentMetrics;
		/// <summary>
		/// Font in force before \sub or \super shrank it, kept so \nosupersub and \plain can
		/// restore it; null when no sub- or superscript is active.
		/// </summary>
		private System.Drawing.Font previousFont;
		private long currentID;
		/// <summary>
		/// The RTF text being parsed; bufferLength caches its length.
		/// </summary>
		private string buffer;
		private long unicodeStepField = 1;
		private int bufferLength;
		private int fontOffset;
		/// <summary>
		/// Widest line width seen, against which drawLines right-aligns or centres every line.
		/// </summary>
		private int maxWidth = 0;
		/// <summary>
		/// Multiplier from points to output units: zoom times POINTS_TO_HIMETRIC in rtfToGraphics,
		/// and 1 or POINTS_TO_HIMETRIC in getLines.
		/// </summary>
		private float rtfToMetafileZoom = 1.0F;
		/// <summary>
		/// A single alignment for the whole document: \qc, \ql, \qr and \pard overwrite it, and
		/// drawLines reads it only after parsing, so the last one parsed applies to every line.
		/// </summary>
		private System.Drawing.StringFormat textAlignment = new System.Drawing.StringFormat();
		/// <summary>
		/// When not Empty, Format.setupGraphics draws every run in this colour instead of the run's
		/// own.
		/// </summary>
		private System.Drawing.Color overrideTextColor = System.Drawing.Color.Empty;
		private int maxLineHeight = 0;
		/// <summary>
		/// Code page from \fcpg or \lang, used by getHexCodes to decode \' bytes for fonts with
		/// character set 0.
		/// </summary>
		private int codepage = 0;
		/// <summary>
		/// Not null only while parseLines collects a font name; getHexCodes then appends decoded
		/// characters to the name instead of emitting a text run.
		/// </summary>
		private string tempFontName;
		/// <summary>
		/// Largest negative trailing and leading overhang met by drawLines, stored as positive
		/// amounts.
		/// </summary>
		private int negativeTrailing;
		private int negativeLeading;
		/// <summary>
		/// Pixels per hundredth of a millimetre; the initial value equals 96 / 2540 and
		/// getLogicalScalingFactor replaces it with the device's LOGPIXELSX / 2540.
		/// </summary>
		private double HIMETRIC_TO_PIXEL = 0.03779527559055118;

		/// <summary>
		/// The symbol table is built once per instance and kept across calls; everything else is
		/// reset by initialize at the start of each parse.
		/// </summary>
		public RtfToMetafile()
		{
			currentLine = new Line();

			buildSymbolTable();
		}

		public virtual void  rtfToGraphics(System.String buffer, System.Drawing.Graphics graphics)
		{
			rtfToGraphics(buffer, graphics, 1.0F, new System.Drawing.Point(), System.Drawing.Color.Empty, false);
		}

		/// <summary>
		/// Sets overrideTextColor here and passes Empty on; since the full overload keeps the field
		/// when given Empty, the forced colour still applies.
		/// </summary>
		public virtual void  rtfToGraphics(System.String buffer, System.Drawing.Graphics graphics, float zoom, System.Drawing.Color forceTextColor)
		{
			overrideTextColor = forceTextColor;
			rtfToGraphics(buffer, graphics, zoom, new System.Drawing.Point(), System.Drawing.Color.Empty, false);
		}

		public virtual void  rtfToGraphics(System.String buffer, System.Drawing.Graphics graphics, System.Drawing.Point offset, System.Drawing.Color forceTextColor)
		{
			overrideTextColor = forceTextColor;
			rtfToGraphics(buffer, graphics, 1.0F, offset, forceTextColor, false);
		}

		public virtual void  rtfToGraphics(System.String buffer, System.Drawing.Graphics graphics, float zoom, System.Drawing.Point offset, System.Drawing.Color forceTextColor)
		{
			overrideTextColor = forceTextColor;
			rtfToGraphics(buffer, graphics, zoom, offset, forceTextColor, false);
		}

		public virtual void  rtfToGraphics(System.String buffer, System.Drawing.Graphics graphics, System.Drawing.Point offset)
		{
			rtfToGraphics(buffer, graphics, 1.0F, offset, System.Drawing.Color.Empty, false);
		}

		public virtual void  rtfToGraphics(System.String buffer, System.Drawing.Graphics graphics, float zoom, System.Drawing.Point offset)
		{
			rtfToGraphics(buffer, graphics, zoom, offset, System.Drawing.Color.Empty, false);
		}

		public void rtfToGraphics(System.String buffer, System.Drawing.Graphics graphics, float zoom, System.Drawing.Point offset, System.Drawing.Color forceTextColor, bool flipTextRequired)
		{
			rtfToGraphics(buffer, graphics, zoom, offset, forceTextColor, flipTextRequired, false);
		}

		/// <summary>
		/// Renders buffer onto graphics; zoom scales font sizes and tab stops, offset is the
		/// top-left origin, forceTextColor (if not Empty) colours all text, and the two flags
		/// choose upside-down drawing and the larger font scale.
		/// </summary>
		public virtual void  rtfToGraphics(System.String buffer, System.Drawing.Graphics graphics, float zoom, System.Drawing.Point offset, System.Drawing.Color forceTextColor, bool flipTextRequired, bool useFontScaleFactor)
		{
			try
			{

				// An Empty colour leaves overrideTextColor as it was, and initialize does not
				// clear it, so a colour forced in an earlier call on the same instance stays in
				// effect.
				if (!forceTextColor.IsEmpty)
				{
					overrideTextColor = forceTextColor;
				}
				// initialize resets the zoom to 1, so it has to run before the zoom and the other
				// fields are set below.
				initialize();
				this.location = offset;
				this.flipTextRequired = flipTextRequired;
				this.useFontScaleFactor = useFontScaleFactor;

				this.buffer = buffer;
				bufferLength = buffer.Length;
				this.graphics = graphics;
				// At zoom 1 this is about 35.28, so \fs24 later becomes 24 x 0.45 x 35.28 / 100,
				// about 3.81 in the current font's unit.
				rtfToMetafileZoom = (float)(zoom * RtfToMetafile.POINTS_TO_HIMETRIC);

				System.Drawing.Color textColor = SupportClass.GraphicsManager.manager.GetTextColor(graphics);
				System.Drawing.Color backColor = SupportClass.GraphicsManager.manager.GetBackColor(graphics);

				// The caller's font and colours make the base Format, but parsing starts from a
				// copy with the default GUI font in millimetres.
				originalFormat = new Format(this, NORMAL_MODE, SupportClass.GraphicsManager.manager.GetFont(graphics), textColor, backColor, false);
				currentFormat = new Format(this, originalFormat);
				currentFormat.font = this.DefaultGuiFont;

				parseLines();
				drawLines(graphics);
			}
			catch(Exception exception)
			{
				// A parse or drawing error is logged and not rethrown; an error in parseLines
				// means drawLines never runs, so nothing is drawn.
				ApplicationContext.logException(exception);
			}
		}

		/// <summary>
		/// Heights of textRun after rendering
		/// </summary>
		internal virtual int[] RowHeights
		{
			// Each value is the cumulative bottom of a drawn line, including the starting offset,
			// divided by the zoom; bottoms of 500 and 1000 at zoom 35.28 give 14 and 28.
			get
			{
				int length = lineLocations.size();
				int[] rowHeights = new int[length];
				for (int i = 0; i < length; i++)
				{
					int rowHeight = (int) lineLocations.at(i);
					rowHeights[i] = (int) (rowHeight / rtfToMetafileZoom);
				}
				return rowHeights;
			}
		}

		/// <summary> Resets private variables for each rendering task
		/// 
		/// </summary>
		private void  initialize()
		{
			((com.objectspace.jgl.Map) fontTableInternal).clear();
			((com.objectspace.jgl.Map) styleTable).clear();
			((com.objectspace.jgl.Map) fileTable).clear();
			// overrideTextColor, the \sa and \sb spacing, defLang and previousFont are not reset
			// here and carry over to the next call on the same instance.
			colorTableInternal.clear();
			formatStack.clear();
			defaultFontIndex = 0;
			position = 0;
			groupCount = 0;
			currentLine = new Line();
			currentID = 0;
			currentColor = SystemColors.WindowText;
			fontOffset = 0;
			unicodeStepField = 1;
			maxWidth = 0;
			rtfToMetafileZoom = 1.0F;
			maxLineHeight = 0;
			this.textAlignment.Alignment = StringAlignment.Near;
			codepage = 0;
			negativeTrailing = 0;
			negativeLeading = 0;
			lines.clear();
			lineLocations.clear();
			this.maxWidth = 0;
		}

		public virtual System.Drawing.Point getSize(System.Drawing.Imaging.Metafile metafile, bool adjustForResolution)
		{
			// Returns the metafile size as a Point in the metafile's own units.
			System.Drawing.Point size = new System.Drawing.Point(metafile.Size);
			if (adjustForResolution)
			{
				return new System.Drawing.Point((int) (size.X + 0.5), (int) (size.Y + 0.5));
			}
			return size;
		}

		/// <summary>
		/// Converts the metafile size to points using the DPI of a Graphics on the metafile; 960
		/// units at 96 DPI give 720.
		/// </summary>
		public virtual System.Drawing.Point getSizeInPoints(System.Drawing.Imaging.Metafile metafile, bool adjustForResolution)
		{
			System.Drawing.Point size = new System.Drawing.Point(metafile.Size);
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(metafile);
			double display_x = (double) (72.0 / graphics.DpiX);
			double display_y = (double) (72.0 / graphics.DpiY);
			return new System.Drawing.Point((int) (size.X * display_x), (int) (size.Y * display_y));
		}

		/// <summary> Returns all the lines parsed from a String buffer. Sets the private member variable
		/// <tt>lines</tt> which is a collection of Line object and is used to dispay facilities.
		/// 
		/// </summary>
		/// <param name="buffer">the string to be parsed in rtf format.
		/// </param>
		/// <returns> The methods collection of <tt>Line</tt> 
		/// 
		/// </returns>
		public virtual com.objectspace.jgl.Sequence getLines(String buffer)
		{
			return getLines(buffer, false, false);
		}

		/// <summary>
		/// Parses without drawing and returns the lines; hiMetric chooses
		/// point-to-hundredth-millimetre scaling, otherwise sizes stay in points.
		/// </summary>
		public virtual com.objectspace.jgl.Sequence getLines(String buffer, bool useFontScaleFactor, bool hiMetric)
		{
			try
			{
				initialize();
				this.useFontScaleFactor = useFontScaleFactor;
				if (hiMetric)
				{
					rtfToMetafileZoom = (float)(RtfToMetafile.POINTS_TO_HIMETRIC);
				}
				else
				{
					rtfToMetafileZoom = 1.0F;
				}
				this.buffer = buffer;
				bufferLength = buffer.Length;
				// Graphics.FromHwnd(IntPtr.Zero) gives a screen Graphics, which every TextRun uses
				// to build its measuring device context.
				graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);
				System.Drawing.Color textColor = SystemColors.WindowText;
				System.Drawing.Color backColor = SystemColors.Window;

				originalFormat = new Format(this, NORMAL_MODE, this.DefaultGuiFont, textColor, backColor, false);
				currentFormat = new Format(this, originalFormat);
				currentFormat.font = this.DefaultGuiFont;

				parseLines();
			}
			catch (Exception exception)
			{
				ApplicationContext.logException(exception);
			}
			// Returns the lines collected up to any exception, so a failed parse yields a partial
			// list rather than nothing.
			return lines;
		}

		/// <summary>
		/// Sets HIMETRIC_TO_PIXEL and returns the ratio of logical DPI to physical pixels per inch
		/// on each axis; for 96 DPI, 1920 pixels and 508 mm: 1920 / 508 = 3.78 pixels per mm, and
		/// 96 / 3.78 / 25.4 = 1.0.
		/// </summary>
		private PointUV getLogicalScalingFactor(System.Drawing.Graphics graphics)
		{
			IntPtr hdc = graphics.GetHdc();
			this.HIMETRIC_TO_PIXEL = win32.Gdi32.GetDeviceCaps(hdc, LOGPIXELSX)/2540.0;
			double horizontal_resolution_ratio =(double)win32.Gdi32.GetDeviceCaps(hdc, HORZRES) /
				win32.Gdi32.GetDeviceCaps(hdc, HORZSIZE);
			double vertical_resolution_ratio =(double)win32.Gdi32.GetDeviceCaps(hdc, VERTRES) /
				win32.Gdi32.GetDeviceCaps(hdc, VERTSIZE);
			// The HDC is released before the Graphics is used again; GDI+ calls on it fail while
			// the handle is held.
			graphics.ReleaseHdc(hdc);
			return new PointUV(graphics.DpiX/horizontal_resolution_ratio/25.4,graphics.DpiY/vertical_resolution_ratio/25.4);
		}

		/// <summary>
		/// Main loop: reads until the buffer ends, sending braces to pushState and popState,
		/// backslashes to parseKeyword and other characters to the handling for the current mode;
		/// nibbleCount and value carry hex digits across iterations in HEX_MODE.
		/// </summary>
		private void  parseLines()
		{
			int nibbleCount = 2;
			int value = 0;

			while (position < bufferLength)
			{
				if (groupCount < 0)
				{
					throw new StackUnderflowException();
				}

				// In BIN_MODE text is sent straight to printString; a brace or backslash goes to the
				// switch below, so the closing brace ends the group.
				if (currentFormat.mode == BIN_MODE && "{}\\".IndexOf(buffer[position]) < 0)
				{
					// printString reads the character just before position, so the cursor is moved
					// past the character it has to start with.
					position++;
					printString();
					continue;
				}

				char ch = buffer[position++];

				switch (ch)
				{
					// Line breaks in the RTF source carry no meaning and are dropped.
					case '\n': 
						break; 	
					case '\r': 
						break; 
					case '{': 
						pushState(); 
						break; 
					case '}': 
						popState(); 
						break; 
					case '\\': 
						// In DEFINE_FONT_MODE a backslash goes to the font-name loop below, which
						// handles \' escapes and keywords inside the name.
						if (currentFormat.mode != DEFINE_FONT_MODE)
						{
							parseKeyword(); 
							break; 
						}
						// If in this mode \ can be in the name
						goto default;
					default: 
						switch (currentFormat.mode)
						{
							case NORMAL_MODE: 
								// printString starts its run with the character just consumed and
								// stops before the next brace or backslash.
								printString(); 
								break; 
							case DEFINE_FONT_MODE: 
								// Collects the name up to ';'; a keyword clears what was gathered,
								// so for "\fswiss Arial;" the keyword text is dropped and the name
								// is "Arial", while \' escapes are decoded into the name through
								// tempFontName.
								tempFontName = string.Empty;
								while (ch != ';')
								{
									switch (ch)
									{
										case '{': pushState(); break;
										case '}': popState(); break;
										case '\\':
											if (ch == '\\' && buffer[position] == '\'')
											{
												position++;
												getHexCodes();
											}
											else if (ch == '\\')
											{
												parseKeyword();
												tempFontName = string.Empty;
											}
											break;
										case '\n': break; 
										case '\r': break; 
										default:
											tempFontName += ch;
											break;
									}
									ch = buffer[position++];
								}
								if (ch == ';')
								{
									// Builds the font from the collected name with the current
									// size, style, unit and character set; when none is returned
									// the default GUI font set by \f is kept.
									Font f = SupportClass.Font(tempFontName,
										currentFormat.font.Size, currentFormat.font.Style, currentFormat.font.Unit, currentFormat.font.GdiCharSet);
									if (f != null)
									{
										currentFormat.font = f;
									}
									fontTableInternal.add(this.currentID, currentFormat.font);
								}
								// Resetting to null sends later \' characters to text runs again
								// instead of into a font name.
								tempFontName = null;
								break;
							case HEX_MODE: 
								// Each digit adds four bits; after two digits the mode goes back
								// to NORMAL_MODE and the counters reset, and a letter outside a-f
								// or A-F throws InvalidHexException.
								value <<= 4; 
								if (Char.IsDigit(ch))
								{
									value += ch - 0x30;
								}
								else if (Char.IsLower(ch))
								{
									if (ch < 'a' || ch > 'f')
									{
										throw new InvalidHexException();
									}
									value += ch - 'a';
								}
								else
								{
									if (ch < 'A' || ch > 'F')
									{
										throw new InvalidHexException();
									}
									value += ch - 'A';
								}
								nibbleCount--; 
								if (nibbleCount == 0)
								{
									nibbleCount = 2; 
									value = 0; 
									currentFormat.mode = NORMAL_MODE;
								}
								break; 
						}
						break; 
				}
			}
		}

		/// <summary>
		/// Draws each line with non-zero height at x chosen by textAlignment and y moved down line
		/// by line, recording each line's bottom in lineLocations.
		/// </summary>
		private void  drawLines(System.Drawing.Graphics graphics)
		{
			System.Collections.IEnumerator lineEnumerator = lines.elements();
			while (lineEnumerator.MoveNext())
			{
				Line line = (Line) lineEnumerator.Current;

				if (line != null)
				{
					int lineHeight = line.Height;
					// Draw the blank lines - otherwise size cannot be calculated
					if (lineHeight != 0)
					{
						int x = 0;
						int y = location.Y;
						int width = line.Width;
						if (textAlignment.Alignment == StringAlignment.Far)
						{
							x = maxWidth - width + location.X - line.Leading;
						}
						else if (textAlignment.Alignment == StringAlignment.Center)
						{
							x = (maxWidth - width)/2 + location.X - line.Leading;
						}
						else
						{
							x = location.X - line.Leading;
						}

						line.draw(graphics, x, y);
						// Overhangs are tracked as positive amounts only when a line's leading or
						// trailing is negative.
						negativeTrailing = System.Math.Max(-line.Trailing, negativeTrailing);
						negativeLeading = System.Math.Max(-line.Leading, negativeLeading);
						location.Y = location.Y + lineHeight;
						lineLocations.add(location.Y);
					}
				}
			}

			// Dummy code to ensure the Size of the generated image is retrieved
			int imgWidth, imgHeight;
			// location now holds the point just below the last line, so a 1 x 1 image is drawn
			// there.
			imgWidth = 1;
			imgHeight = 1;
			Bitmap img = new Bitmap(imgWidth, imgHeight);
			graphics.DrawImage(img, location);
			img.Dispose();
		}

		private void  drawLine(int x, int y, int x1, int y1, System.Drawing.Color color)
		{
			graphics.DrawLine(new Pen(color), x, y, x1, y1);
		}

		/// <summary>
		/// Saves the current state and continues with a copy, so formatting set inside the group
		/// disappears when its '}' restores the saved one.
		/// </summary>
		private void  pushState()
		{
			formatStack.pushFront(currentFormat);
			currentFormat = new Format(this, currentFormat);
			groupCount++;
		}

		private void  popState()
		{
			// The text collected so far is flushed into a line at every closing brace, so a
			// group's text is kept even when no \par follows it. The line stays current, so text
			// after the brace joins it; a line already flushed is not added again.
			if (!currentLine.Empty)
			{
				int width = currentLine.Width;
				maxWidth = System.Math.Max(maxWidth, width);
				if (!lines.contains(currentLine))
				{
					lines.add(currentLine);
				}
			}
			if (currentFormat == null)
			{
				throw new StackUnderflowException();
			}
			// Every mode pops the saved Format and lowers the depth; the font table additionally
			// applies the \deff font to the restored state, and a font definition first stores its
			// font under currentID.
			switch (currentFormat.mode)
			{
				case FONT_TABLE_MODE: 
					currentFormat = (Format) formatStack.popFront();
					groupCount--;
					// The Format just restored is normally outside the table, so font takes its
					// table-lookup branch and selects the default font from the table just built.
					font(defaultFontIndex, true); 
					break; 
				case DEFINE_FONT_MODE: 
					fontTableInternal.add(currentID, currentFormat.font); 
					currentFormat = (Format) formatStack.popFront(); 
					groupCount--; 
					break; 
				case COLOR_TABLE_MODE: 
					currentFormat = (Format) formatStack.popFront(); 
					groupCount--; 
					break; 
				case DEFINE_COLOR_MODE: 
					currentFormat = (Format) formatStack.popFront(); 
					groupCount--; 
					break; 
				case STYLE_TABLE_MODE: 
					currentFormat = (Format) formatStack.popFront(); 
					groupCount--; 
					break; 
				case DEFINE_STYLE_MODE: 
					currentFormat = (Format) formatStack.popFront(); 
					groupCount--; 
					break; 
				case HEX_MODE:
					currentFormat = (Format) formatStack.popFront(); 
					groupCount--; 
					break;
				case BIN_MODE:
					currentFormat = (Format) formatStack.popFront(); 
					groupCount--; 
					break;

				default: 
					// In all other modes formatStack is used as a normal stack
					currentFormat = (Format) formatStack.popFront(); 
					groupCount--; 
					break; 
			}
		}

		/// <summary>
		/// Gathers characters from the one just consumed until an unescaped brace or a backslash,
		/// saves them as one run and steps back so parseLines reads that character next; for
		/// "Hi\par" it saves "Hi" and leaves position on the backslash.
		/// </summary>
		private void  printString()
		{
			StringBuilder sb = new StringBuilder();
			char ch = buffer[position - 1];

			while (position-1 < bufferLength)
			{

				switch (ch)
				{
					case '\\':
						// A doubled backslash adds one backslash to the text and skips the second;
						// a single one ends the run like a brace.
						if (position < bufferLength && buffer[position] == '\\')
						{
							sb.Append(ch);
							position++;
						}
						else	goto case '{';
						break; 
					case '{':
					case '}':
						saveTextRun(sb.ToString());
						position--;
						return; 
					case '\n': break; 
					case '\r': break; 
					default: 
						sb.Append(ch); 
					break; 
				}

				// A run is saved only when a brace or backslash ends it; a well-formed document
				// closes with '}', which ends its last run.
				if (position < bufferLength)
				{
					ch = buffer[position];
				}
				position++;
			}
		}


		private void  saveTextRun(System.String output)
		{
			// The run gets a copy, so later keywords that change currentFormat do not alter text
			// already saved; the TextRun constructor also measures the text at once.
			Format format = (Format) currentFormat.Clone();

			TextRun textRun = new TextRun(this, output, format);
			currentLine.addTextRun(textRun);
		}

		private void  parseKeyword()
		{
			// a '\' has already been read when this method is called

			bool hasParam = false;
			bool negative = false;

			// number contained in keyword or $0 if no param exists
			long param = 0;
			string keyword = String.Empty;
			string tempKeyword = String.Empty;

			if (position >= bufferLength)
			{
				throw new EndOfStringException();
			}

			// Control symbols such as \{ or \' are one character long and take no number or
			// trailing space.
			char ch = (char) buffer[position++];
			if (!Char.IsLetter(ch))
			{
				// A control symbol consists of a single non-letter character
				keyword += ch;
			}
			else
			{
				while (Char.IsLetter(ch)) //  ch should be in [A-Za-z]
				{
					keyword += ch;
					ch = (char) buffer[position++];
				}

				// Steps back so ch, the first non-letter, is read again as a sign, digit or
				// delimiter.
				position--;

				if (ch == '-')
				{
					negative = true;
					position++;
					if (position == buffer.Length)
					{
						// Throw exception as further parsing is not possible
						throw new EndOfStringException();
					}
					ch = (char) buffer[position];
				}

				// The numeric can come after the - in the RTF, so negative still needs to be checked
				if (Char.IsDigit(ch))
				{
					hasParam = true;
					param = parseNumeric();

					if (negative)
					{
						param = - param;
					}
				}

				// Check to see param ends in a space,
				// if so then the next character must be printed,
				// so do not advance to next character in this case.
				if (buffer[position] == ' ')
				{
					position++;
				}
			}

			translateKeyword(keyword, param, hasParam);
		}

		private void  translateKeyword(System.String keyword, long param, bool useParam)
		{
			// Unknown keywords are ignored after their parameter has been consumed; text in their
			// group is still parsed and printed unless a \* destination skips it.
			if (symbolTable.get(keyword) == null)
			{
				return;
			}
			SymbolProcessor processor = (SymbolProcessor) symbolTable.get(keyword);
			processor(param, useParam);
		}

		/// <summary>
		/// Registered for keywords that are accepted and ignored; only the keyword is dropped, and
		/// text in its group is still printed.
		/// </summary>
		private void skip(long param, bool useParam)
		{
			; 
		}

		/// <summary>
		/// useParam is true whenever a number follows, so \b turns bold on and \b0, or any numeric
		/// form, sets Regular; italic, underline and strikeout follow the same rule.
		/// </summary>
		private void bold(long param, bool useParam)
		{
			if (currentFormat.font != null)
			{
				currentFormat.font = SupportClass.Font(
					(useParam ? FontStyle.Regular : FontStyle.Bold),
					currentFormat.font.Italic,
					currentFormat.font.Underline,
					currentFormat.font.Strikeout,
					currentFormat.font);
			}
		}

		private void italic(long param, bool useParam)
		{
			if (currentFormat.font != null)
			{
				currentFormat.font = SupportClass.Font(
					currentFormat.font.Style,
					!useParam,
					currentFormat.font.Underline,
					currentFormat.font.Strikeout,
					currentFormat.font);
			}
		}

		private void underline(long param, bool useParam)
		{
			if (currentFormat.font != null)
			{
				currentFormat.font = SupportClass.Font(
					currentFormat.font.Style,
					currentFormat.font.Italic,
					!useParam,
					currentFormat.font.Strikeout,
					currentFormat.font);
			}
		}

		private void underlineNone(long param, bool useParam)
		{
			if (currentFormat.font != null)
			{
				currentFormat.font = SupportClass.Font(
					currentFormat.font.Style,
					currentFormat.font.Italic,
					false,
					currentFormat.font.Strikeout,
					currentFormat.font);
			}
		}

		private void strikeout(long param, bool useParam)
		{
			if (currentFormat.font != null)
			{
				currentFormat.font = SupportClass.Font(
					currentFormat.font.Style,
					currentFormat.font.Italic,
					currentFormat.font.Underline,
					!useParam,
					currentFormat.font);
			}
		}

		/// <summary>
		/// Alignment is changed on the shared document-wide field, not on the group's Format.
		/// </summary>
		private void center(long param, bool useParam)
		{
			if (currentFormat != null)
			{
				textAlignment = SupportClass.TextFormat.HorizontalCenter();
			}
		}

		private void left(long param, bool useParam)
		{
			if (currentFormat != null)
			{
				textAlignment = SupportClass.TextFormat.Left();
			}
		}

		private void right(long param, bool useParam)
		{
			if (currentFormat != null)
			{
				textAlignment = SupportClass.TextFormat.Right();
			}
		}

		/// <summary>
		/// Direction is kept per group; Line.addTextRun uses it to order runs, and measuring and
		/// drawing use it to choose right-to-left string formatting.
		/// </summary>
		private void ltrch(long param, bool useParam)
		{
			if (currentFormat != null)
			{
				currentFormat.rightToLeft = false;
			}
		}

		private void rtlch(long param, bool useParam)
		{
			if (currentFormat != null)
			{
				currentFormat.rightToLeft = true;
			}
		}

		/// <summary>
		/// Kept until the next \par, which stores it on the line it ends.
		/// </summary>
		private void  spaceAfter(long param, bool useParam)
		{
			this.spaceAfterField = (int)param;
		}

		private void  spaceBefore(long param, bool useParam)
		{
			this.spaceBeforeField = (int)param;
		}

		private void plain(long param, bool useParam)
		{
			// \plain also cancels sub- and superscript; this goes through fontNoSuperSub.
			lang(defLang, false);
			fontNoSuperSub(0, false);

			if (currentFormat.font != null)
			{
				// Keeps family and size and drops bold, italic, underline and strikeout together.
				currentFormat.font = new Font(currentFormat.font, FontStyle.Regular);
			}
		}

		/// <summary>
		/// Inside the font table \fN starts or renumbers a definition and resets to the default GUI
		/// font; elsewhere it selects table entry N, taking its name and character set while
		/// keeping the current size and style, and an unknown N leaves the font unchanged.
		/// </summary>
		private void font(long param, bool useParam)
		{
			switch (currentFormat.mode)
			{
				case FONT_TABLE_MODE:
					currentID = param;
					currentFormat.font = this.DefaultGuiFont;
					currentFormat.mode = DEFINE_FONT_MODE;
					break;
				case DEFINE_FONT_MODE:
					currentID = param;
					currentFormat.font = this.DefaultGuiFont;
					break;
				default:
					object f = fontTableInternal.get(param);
					if (f != null)
					{
						// For fonts whose names start with "Renvonix", the character set is forced
						// to 0, so they are never remapped to the table's charset.
						bool renvonixFont = ((System.Drawing.Font) f).Name.StartsWith("Renvonix");
						currentFormat.font = SupportClass.Font(
							((System.Drawing.Font) f).Name,
							currentFormat.font.Size,
							currentFormat.font.Style,
							currentFormat.font.Unit,
							renvonixFont ? (byte)0 : ((System.Drawing.Font) f).GdiCharSet);
					}
					break;
			}
		}

		/// <summary>
		/// The parameter is scaled by 0.45, or 0.5 with useFontScaleFactor, then by the zoom and
		/// divided by 100; at zoom 1 in rtfToGraphics, \fs24 gives 3.81, or 4.23 with the larger
		/// factor, in the current font's unit.
		/// </summary>
		private void fontSize(long param, bool useParam)
		{
			if (currentFormat.font != null)
			{
				float scaleFactor;
				if (this.useFontScaleFactor)
				{
					scaleFactor = 0.500F;
				}
				else
				{
					scaleFactor = 0.450F;
				}
				currentFormat.font = new Font(new FontFamily(currentFormat.font.Name),
					(float)(param * scaleFactor * rtfToMetafileZoom / 100.0F),
					currentFormat.font.Style,
					currentFormat.font.Unit,
					currentFormat.font.GdiCharSet);
			}
		}

		private void fontSub(long param, bool useParam)
		{
			// An active sub- or superscript is cleared first, so previousFont keeps the unshifted
			// font rather than an already shrunk one.
			this.fontNoSuperSub(0,false);

			this.previousFont = currentFormat.font;
			// Plain style at 0.665 of the size; the offset set next is computed from this reduced
			// size.
			currentFormat.font = SupportClass.Font(FontStyle.Regular, false, false, false,
				currentFormat.font.Size * 0.665F, currentFormat.font.Unit, currentFormat.font.FontFamily.Name);

			this.fontOffsetDown(1,false);
		}

		private void fontSuper(long param, bool useParam)
		{
			this.fontNoSuperSub(0,false);

			this.previousFont = currentFormat.font;
			currentFormat.font = SupportClass.Font(FontStyle.Regular, false, false, false,
				currentFormat.font.Size * 0.665F, currentFormat.font.Unit, currentFormat.font.FontFamily.Name);

			this.fontOffsetUp(1,false);
		}

		/// <summary>
		/// Restores the font saved by \sub or \super, if any, and zeroes the vertical offset
		/// through fontOffsetUp with param 0.
		/// </summary>
		private void fontNoSuperSub(long param, bool useParam)
		{
			if (this.previousFont != null)
			{
				currentFormat.font = this.previousFont;
			}

			this.fontOffsetUp(0,true);

			this.previousFont = null;
		}

		private void fontOffsetUp(long param, bool useParam)
		{
			// The offset is set on the group's own format state, so the group's '}' ends it.
			if (param == 0 )
			{
				this.currentFormat.verticalOffset = 0;
				this.fontOffset = 0;
			}
			else 
			{
				this.fontOffset = (int)(useParam ? param * RtfToMetafile.POINTS_TO_HIMETRIC/2 : this.currentFormat.font.Size *0.8);
				this.currentFormat.verticalOffset = fontOffset;
			}
		}

		private void fontOffsetDown(long param, bool useParam)
		{
			// Same amounts as fontOffsetUp, 0.25 of the font size when called from \sub, stored
			// negative so the run moves down.
			this.fontOffset = (int)(useParam ? param * RtfToMetafile.POINTS_TO_HIMETRIC/2 : this.currentFormat.font.Size *0.25);
			this.currentFormat.verticalOffset = - fontOffset;
		}

		private void fontCharSet(long param, bool useParam)
		{
			int charset;
			// Most \fcharset numbers pass through unchanged; 3 becomes 1, 179 and 180 become 178,
			// 181 becomes 177 and any unlisted value becomes 0.
			switch((int)param)
			{
				case 0:
					charset = 0;
					break;
				case 1:
					charset = 1;
					break;
				case 2:
					charset = 2;
					break;
				case 3:
					charset = 1;
					break;
				case 77:
					charset = 77;
					break;
				case 128:
					charset = 128;
					break;
				case 129:
					charset = 129;
					break;
				case 130:
					charset = 130;
					break;
				case 134:
					charset = 134;
					break;
				case 161:
					charset = 161;
					break;
				case 162:
					charset = 162;
					break;
				case 163:
					charset = 163;
					break;
				case 177:
					charset = 177;
					break;
				case 178:
					charset = 178;
					break;
				case 179:
					charset = 178;
					break;
				case 180:
					charset = 178;
					break;
				case 181:
					charset = 177;
					break;
				case 186:
					charset = 186;
					break;
				case 204:
					charset = 204;
					break;
				case 222:
					charset = 222;
					break;
				case 238:
					charset = 238;
					break;
				case 255:
					charset = 255;
					break;
				default:
					charset = 0;
					break;
			} 
			// Rebuilds the font with the new character set, keeping family name, size, style and
			// unit.
			currentFormat.font = new Font(currentFormat.font.FontFamily.Name, currentFormat.font.Size,currentFormat.font.Style, currentFormat.font.Unit, (byte)charset);
		}

		/// <summary>
		/// Accepted and ignored, like fontPanose, fontFamilyDefault, fontFamilyRoman and pict; the
		/// group's contents are still parsed.
		/// </summary>
		private void  fontPitch(long param, bool useParam)
		{
			; 
		}

		private void  fontPanose(long param, bool useParam)
		{
			; 
		}

		/// <summary>
		/// Moves the cursor past the name up to and including the first ';', backslash or brace;
		/// parseLines has no case for this mode, so ordinary characters in the rest of the group
		/// are dropped until its '}' restores the outer Format.
		/// </summary>
		private void  fontName(long param, bool useParam)
		{
			currentFormat.mode = DEFINE_UNTAGGED_FONT_NAME;
			char ch = buffer[position];
			while (ch != ';' && ch != '\\' && ch != '{' && ch != '}')
			{
				ch = buffer[position++];
			}
		}

		/// <summary>
		/// Takes effect only for fonts with character set 0; other fonts take their code page from
		/// the character set.
		/// </summary>
		private void  fontCodepage(long param, bool useParam)
		{
			codepage = (int)param;
		}

		private void  fontFamilyDefault(long param, bool useParam)
		{
			; 
		}

		private void  fontFamilyRoman(long param, bool useParam)
		{
			; 
		}

		/// <summary>
		/// Marks the group as the font table; the first \f inside then switches it to
		/// DEFINE_FONT_MODE.
		/// </summary>
		private void  fontTable(long param, bool useParam)
		{
			currentFormat.mode = FONT_TABLE_MODE;
		}

		private void  star(long param, bool useParam)
		{
			splat(param, useParam);
		}

		/// <summary>
		/// Moves the cursor past everything up to the first unescaped '}', consuming that brace so
		/// parseLines never sees it; \} is passed over and \' bytes are decoded with output turned
		/// off.
		/// </summary>
		private void  leadingCharacters(long param, bool useParam)
		{
			char ch = buffer[position++];
			while (ch != '}')
			{
				if (ch == '\\')
				{
					if (ch == '\\' && buffer[position] == '}')
					{
						position++;
					}
					if (ch == '\\' && buffer[position] == '\'')
					{
						position++;
						getHexCodes(false);
					}
				}
				ch = buffer[position++];
			}
		}

		/// <summary>
		/// Same scan as leadingCharacters: the list is consumed up to and including its first
		/// unescaped '}', and nothing is printed.
		/// </summary>
		private void  charactersList(long param, bool useParam)
		{
			char ch = buffer[position++];
			while (ch != '}')
			{
				if (ch == '\\')
				{
					if (ch == '\\' && buffer[position] == '}')
					{
						position++;
					}
					if (ch == '\\' && buffer[position] == '\'')
					{
						position++;
						getHexCodes(false);
					}
				}
				ch = buffer[position++];
			}
		}

		/// <summary>
		/// \deff normally comes before the font table, when the table is still empty and this check
		/// fails; popState then applies the index when the table closes.
		/// </summary>
		private void  defaultFont(long param, bool useParam)
		{
			defaultFontIndex = (int) param;
			if (defaultFontIndex < ((com.objectspace.jgl.Map) fontTableInternal).size())
			{
				Font f = (Font) fontTableInternal.get((long) defaultFontIndex);

				if (f != null)
				{
					currentFormat.font = f;
				}
			}
		}

		private void  bin(long param, bool useParam)
		{
			// From here parseLines hands plain characters straight to printString until a brace or
			// backslash appears.
			currentFormat.mode = BIN_MODE;
		}

		/// <summary>
		/// A new Font on every call with the default control font's family and size number but
		/// measured in millimetres, regular style and character set 0.
		/// </summary>
		private Font DefaultGuiFont
		{
			get 
			{
				return new Font( Control.DefaultFont.FontFamily, Control.DefaultFont.Size, FontStyle.Regular, GraphicsUnit.Millimeter, 0 );
			}
		}

		private void  deflang(long param, bool useParam)
		{
			defLang = param;
			lang(param, false);
		}

		private void  lang(long param, bool useParam)
		{
			// The LCID (Local Code ID) is passed as the parameter for \lang;
			// its default ANSI code page becomes the current code page
			try
			{
				StringBuilder buffer = new StringBuilder(6);
				win32.Kernel32.GetLocaleInfo((uint) param, LOCALE_IDEFAULTANSICODEPAGE, buffer, buffer.Capacity);
				long codepage = (buffer.ToString().Length > 0 ? long.Parse(buffer.ToString()) : 0);
				if (codepage != 0)
				{
					fontCodepage(codepage, false);
				}
			}
			catch (System.Exception)
			{}
		}

		private void getHexCodes()
		{
			getHexCodes(true);
		}

		/// <summary>
		/// Reads the two hex digits after \', where getHexValue turns any non-hex character into 0,
		/// and decodes the byte using the code page for the current font's character set, falling
		/// back to the codepage field when that character set is 0.
		/// </summary>
		private void getHexCodes(bool canSaveToTextRun)
		{
			// Translate from hex to ASCII

			byte first = (byte) buffer[position++];
			byte second = (byte) buffer[position++];

			int firstVal = getHexValue((char) first);
			int secondVal = getHexValue((char) second);

			// the code page of the default font decides whether
			// to return to true ASCII $0- /0177 (value < 128)
			// or the appropriate ASCII code for the font (value > 127)

			byte by = (byte) (firstVal << 4 | secondVal);
			byte[] bytes = new byte[1];
			bytes[0] = (byte) (by & 0xff);
			int characterSet = currentFormat.font.GdiCharSet;
			uint cp;
			if (characterSet == 0)
			{
				cp = (uint) codepage;
			}
			else
			{
				cp = (uint) RichTextHelper.getCodepageForCharset(characterSet);
			}

			// A lead byte for the chosen code page makes a double-byte character only when the
			// next four characters are another \' pair, as in \'82\'a0, and both bytes are then
			// converted together; otherwise the cursor steps back and the lead byte is emitted
			// alone as a character.
			if (position + 4 < buffer.Length
				&& win32.Kernel32.IsDBCSLeadByteEx(cp, (byte) by))
			{
				first = (byte) buffer[position++];
				second = (byte) buffer[position++];
				firstVal = getHexValue((char) first);
				secondVal = getHexValue((char) second);
				by = (byte) (firstVal << 4 | secondVal);
				if (first == '\\' && second == '\'') // Second Part of a double Byte encoding
				{
					first = (byte) buffer[position++];
					second = (byte) buffer[position++];
					firstVal = getHexValue((char) first);
					secondVal = getHexValue((char) second);
					by = (byte) (firstVal << 4 | secondVal);
					bytes = new byte[] { bytes[0], (byte) (by & 0xff) };
				}
				else // Not a valid double byte encoding
				{
					position-=2;
					this.saveTextRun(((char) (bytes[0] & 0xff)).ToString());
					return;
				}
            }

			// lchars and fchars pass false, so their bytes are consumed without producing text.
			if (canSaveToTextRun)
			{
				try
				{
					// Converts the one or two bytes from the code page to UTF-16; if the code page
					// is unknown or conversion fails, each byte becomes the character with the
					// same number.
					Encoding codepage = Encoding.GetEncoding((int) cp);
					Encoding unicodePage = Encoding.Unicode;
					byte[] unicodeBytes = Encoding.Convert(codepage, unicodePage, bytes);
					String result = unicodePage.GetString(unicodeBytes);
					// Font Table Processing
					if (tempFontName != null)
					{
						tempFontName += result;
					}
					else
					{
						saveTextRun(result);
					}
				}
				catch (System.Exception)
				{
					for (int i = 0; i < bytes.Length; i++)
					{
						// Font Table Processing
						if (tempFontName != null)
						{
							tempFontName += ((char) bytes[i]).ToString();
						}
						else
						{
							this.saveTextRun(((char) bytes[i]).ToString());
						}
					}
				}
			}
		}

		private void  hex(long param, bool useParam)
		{
			getHexCodes();
		}

		/// <summary>
		/// \rquote is emitted as a plain apostrophe; \ldblquote and \rdblquote both give a plain
		/// double quote.
		/// </summary>
		private void  rquote(long param, bool useParam)
		{
			saveTextRun("'");
		}

		private void  par(long param, bool useParam)
		{
			int lineWidth = 0;
			// A blank paragraph gets a one-space run so it has a height and is drawn; its width
			// still counts as 0 for maxWidth.
			if (currentLine.Empty)
			{
				saveTextRun(" ");
			}
			else
			{
				lineWidth = currentLine.Width;
			}
			maxWidth = System.Math.Max(maxWidth, lineWidth);
			currentLine.spaceAfter = this.spaceAfterField;
			// popState may already have added this line at a closing brace, so it is added only
			// once.
			if (!lines.contains(currentLine))
			{
				lines.add(currentLine);
			}
			currentLine = new Line();
			currentLine.spaceBefore = this.spaceBeforeField;
		}

		private void  pard(long param, bool useParam)
		{
			// Resets the document-wide alignment only; other paragraph properties such as \sa and
			// \sb keep their values.
			textAlignment = SupportClass.TextFormat.Left(); 
		}

		/// <summary>
		/// Reads the whole colour table here: each ';' appends the colour built from the \red,
		/// \green and \blue values seen since the previous ';', then resets them to 0, so
		/// "{\colortbl ;\red255\green0\blue0;}" gives black at index 0 and red at index 1.
		/// </summary>
		private void  colorTable(long param, bool useParam)
		{
			currentFormat.mode = DEFINE_COLOR_MODE;
			char ch = buffer[position++];

			int red = 0;
			int green = 0;
			int blue = 0;

			while (ch != '}' && position < buffer.Length)
			{
				switch (ch)
				{
					case ';':
						colorTableInternal.add(System.Drawing.Color.FromArgb(red, green, blue));
						red = 0;
						green = 0;
						blue = 0;
						break;
					case '\\':
						// Names are compared without regard to case, and each name's digits are
						// read right after it.
						if (buffer.Substring(position, position+3-position).ToUpper().Equals("red".ToUpper()))
						{
							position += 3;
							red = (int) parseNumeric();
						}
						else if (buffer.Substring(position, position+5-position).ToUpper().Equals("green".ToUpper()))
						{
							position += 5;
							green = (int) parseNumeric();
						}
						else if (buffer.Substring(position, position+4-position).ToUpper().Equals("blue".ToUpper()))
						{
							position += 4;
							blue = (int) parseNumeric();
						}
						break;
				} 
				ch = buffer[position++];
			}
			// Steps back onto the closing brace so parseLines reads it and popState ends the table
			// group.
			position--;
		}

		/// <summary>
		/// Reads the digits at the cursor and leaves it on the first non-digit, so "24 " returns 24
		/// with the cursor on the space; with no digit it returns 0 and does not move.
		/// </summary>
		private long parseNumeric()
		{
			string numberStr = String.Empty;
			char ch  = buffer[position];
			if (!Char.IsDigit(ch))
			{
				return 0;
			}
			position++;
			while (Char.IsDigit((System.Char) ch))
			{
				numberStr += ch;
				ch  = buffer[position++];
			}
			position--;
			return long.Parse(numberStr);
		}

		private void  foregroundColor(long param, bool useParam)
		{
			// \cfN and \cbN index the colour table by N; an Empty entry leaves the colour
			// unchanged.
			System.Drawing.Color color = (System.Drawing.Color) colorTableInternal.at((int)param);
			if (!color.IsEmpty)
			{
				currentFormat.foregroundColor = color;
			}
		}

		private void  backgroundColor(long param, bool useParam)
		{
			System.Drawing.Color color = (System.Drawing.Color) colorTableInternal.at((int)param);

			if (!color.IsEmpty)
			{
				currentFormat.backgroundColor = color;
			}
		}

		private void  pict(long param, bool useParam)
		{
			; 
		}

		/// <summary>
		/// After \* (an ignorable destination such as {\*\generator ...}): when the destination's
		/// keyword has no processor, the rest of the group is skipped up to its closing brace, which
		/// is left to end the group as usual. Readers that do not know a starred destination must not
		/// show its text.
		/// </summary>
		private void splat(long param, bool useParam)
		{
			position = RtfToHTML.skipUnknownDestination(buffer, bufferLength, position, symbolTable);
		}

		private void  tab(long param, bool useParam)
		{
			// Moves the current line on to the next half-inch stop. Half an inch is 36 points, and
			// a point is rtfToMetafileZoom in the units of the line widths (1270 at zoom 1).
			currentLine.tab((int) (36 * rtfToMetafileZoom));
		}

		private void  backWhack(long param, bool useParam)
		{
			saveTextRun("\\");
		}

		private void  leftBrace(long param, bool useParam)
		{
			saveTextRun("{");
		}

		private void  rightBrace(long param, bool useParam)
		{
			saveTextRun("}");
		}

		private void  unicode(long param, bool useParam)
		{
			saveTextRun(((char) param).ToString());
			for (long i = 0; i < unicodeStepField && position < bufferLength; i++)
				position += (buffer[position] == '\\' && position + 1 < bufferLength && buffer[position + 1] == '\'') ? 4 : 1;
		}

		/// <summary>
		/// Any character that is not a hex digit gives 0 rather than an error.
		/// </summary>
		private int getHexValue(char ch)
		{
			switch (ch)
			{
				case '0': 
					return 0; 
				case '1': 
					return 1; 
				case '2': 
					return 2; 
				case '3': 
					return 3; 
				case '4': 
					return 4; 
				case '5': 
					return 5; 
				case '6': 
					return 6; 
				case '7': 
					return 7; 
				case '8': 
					return 8; 
				case '9': 
					return 9; 
				case 'a': 
				case 'A': 
					return 10; 
				case 'b': 
				case 'B': 
					return 11; 
				case 'c': 
				case 'C': 
					return 12; 
				case 'd': 
				case 'D': 
					return 13; 
				case 'e': 
				case 'E': 
					return 14; 
				case 'f': 
				case 'F': 
					return 15; 
				default: 
					return 0; 

			}
		}

		private void  unicodeStep(long param, bool useParam)
		{
			unicodeStepField = param;
		}

		private void  doubleQuote(long param, bool useParam)
		{
			saveTextRun("\"");
		}

		/// <summary>
		/// Keys are keyword names without the backslash, and single characters for control symbols;
		/// keywords not listed are ignored by translateKeyword.
		/// </summary>
		private void  buildSymbolTable()
		{
			// Registered twice, under "*" here and as splat below; HashMap.add keeps the first
			// entry, so star handles it (and hands over to splat).
			symbolTable.add("*", new SymbolProcessor(star));
			symbolTable.add("fchars", new SymbolProcessor(charactersList));
			symbolTable.add("lchars", new SymbolProcessor(leadingCharacters));
			symbolTable.add("deflang", new SymbolProcessor(deflang));
			symbolTable.add("panose", new SymbolProcessor(fontPanose));
			symbolTable.add("fcpg", new SymbolProcessor(fontCodepage));
			symbolTable.add("fnil", new SymbolProcessor(fontFamilyDefault));
			symbolTable.add("froman", new SymbolProcessor(fontFamilyRoman));
			symbolTable.add("sub", new SymbolProcessor(fontSub));
			symbolTable.add("super", new SymbolProcessor(fontSuper));
			symbolTable.add("nosupersub", new SymbolProcessor(fontNoSuperSub));
			symbolTable.add("f", new SymbolProcessor(font));
			symbolTable.add("fs", new SymbolProcessor(fontSize));
			symbolTable.add("deff", new SymbolProcessor(defaultFont));
			symbolTable.add("fname", new SymbolProcessor(fontName));
			symbolTable.add("fcharset", new SymbolProcessor(fontCharSet));
			symbolTable.add("fprq", new SymbolProcessor(fontPitch));
			symbolTable.add("fonttbl", new SymbolProcessor(fontTable));
			symbolTable.add("colortbl", new SymbolProcessor(colorTable));
			symbolTable.add("cf", new SymbolProcessor(foregroundColor));
			symbolTable.add("cb", new SymbolProcessor(backgroundColor));
			symbolTable.add("par", new SymbolProcessor(par));
			symbolTable.add("pard", new SymbolProcessor(pard));
			symbolTable.add("b", new SymbolProcessor(bold));
			symbolTable.add("ul", new SymbolProcessor(underline));
			symbolTable.add("ulnone", new SymbolProcessor(underlineNone));
			symbolTable.add("i", new SymbolProcessor(italic));
			symbolTable.add("qc", new SymbolProcessor(center));
			symbolTable.add("ql", new SymbolProcessor(left));
			symbolTable.add("qr", new SymbolProcessor(right));
			symbolTable.add("tab", new SymbolProcessor(tab));
			symbolTable.add("ldblquote", new SymbolProcessor(doubleQuote));
			symbolTable.add("rdblquote", new SymbolProcessor(doubleQuote));
			symbolTable.add("bin", new SymbolProcessor(bin));
			symbolTable.add("*", new SymbolProcessor(splat));
			symbolTable.add("'", new SymbolProcessor(hex));
			symbolTable.add("rquote", new SymbolProcessor(rquote));
			symbolTable.add("up", new SymbolProcessor(fontOffsetUp));
			symbolTable.add("dn", new SymbolProcessor(fontOffsetDown));
			symbolTable.add("strike", new SymbolProcessor(strikeout));
			symbolTable.add("plain", new SymbolProcessor(plain));
			symbolTable.add("uc", new SymbolProcessor(unicodeStep));
			symbolTable.add("u", new SymbolProcessor(unicode));
			symbolTable.add("{", new SymbolProcessor(leftBrace));
			symbolTable.add("}", new SymbolProcessor(rightBrace));
			symbolTable.add("\\", new SymbolProcessor(backWhack));
			symbolTable.add("lang", new SymbolProcessor(lang));
			symbolTable.add("rtlch", new SymbolProcessor(rtlch));
			symbolTable.add("ltrch", new SymbolProcessor(ltrch));
			
			symbolTable.add("sa", new SymbolProcessor(spaceAfter));
			symbolTable.add("sb", new SymbolProcessor(spaceBefore));
			
			symbolTable.add("li", new SymbolProcessor(skip));
			symbolTable.add("ri", new SymbolProcessor(skip));
			symbolTable.add("fi", new SymbolProcessor(skip));
			symbolTable.add("cols", new SymbolProcessor(skip));
			symbolTable.add("sbknone", new SymbolProcessor(skip));
			symbolTable.add("sbkcol", new SymbolProcessor(skip));
			symbolTable.add("sbkeven", new SymbolProcessor(skip));
			symbolTable.add("sbkodd", new SymbolProcessor(skip));
			symbolTable.add("sbkpage", new SymbolProcessor(skip));
			symbolTable.add("pgnx", new SymbolProcessor(skip));
			symbolTable.add("pgny", new SymbolProcessor(skip));
			symbolTable.add("pgndec", new SymbolProcessor(skip));
			symbolTable.add("pgnucrm", new SymbolProcessor(skip));
			symbolTable.add("pgnlcrm", new SymbolProcessor(skip));
			symbolTable.add("pgnucltr", new SymbolProcessor(skip));
			symbolTable.add("pgnlcltr", new SymbolProcessor(skip));
			symbolTable.add("qj", new SymbolProcessor(skip));
			symbolTable.add("paperw", new SymbolProcessor(skip));
			symbolTable.add("paperh", new SymbolProcessor(skip));
			symbolTable.add("margl", new SymbolProcessor(skip));
			symbolTable.add("margr", new SymbolProcessor(skip));
			symbolTable.add("margt", new SymbolProcessor(skip));
			symbolTable.add("margb", new SymbolProcessor(skip));
			symbolTable.add("pgnstart", new SymbolProcessor(skip));
			symbolTable.add("facingp", new SymbolProcessor(skip));
			symbolTable.add("landscape", new SymbolProcessor(skip));
			symbolTable.add("\0x0a", new SymbolProcessor(skip));
			symbolTable.add("\0x0d", new SymbolProcessor(skip));
			symbolTable.add("author", new SymbolProcessor(skip));
			symbolTable.add("buptim", new SymbolProcessor(skip));
			symbolTable.add("comment", new SymbolProcessor(skip));
			symbolTable.add("creatim", new SymbolProcessor(skip));
			symbolTable.add("doccomm", new SymbolProcessor(skip));
			symbolTable.add("footer", new SymbolProcessor(skip));
			symbolTable.add("footerf", new SymbolProcessor(skip));
			symbolTable.add("footerl", new SymbolProcessor(skip));
			symbolTable.add("footerr", new SymbolProcessor(skip));
			symbolTable.add("footnote", new SymbolProcessor(skip));
			symbolTable.add("ftncn", new SymbolProcessor(skip));
			symbolTable.add("ftnsep", new SymbolProcessor(skip));
			symbolTable.add("ftnsepc", new SymbolProcessor(skip));
			symbolTable.add("header", new SymbolProcessor(skip));
			symbolTable.add("headerf", new SymbolProcessor(skip));
			symbolTable.add("headerl", new SymbolProcessor(skip));
			symbolTable.add("headerr", new SymbolProcessor(skip));
			symbolTable.add("info", new SymbolProcessor(skip));
			symbolTable.add("keywords", new SymbolProcessor(skip));
			symbolTable.add("operator", new SymbolProcessor(skip));
			symbolTable.add("pict", new SymbolProcessor(pict));
			symbolTable.add("printim", new SymbolProcessor(skip));
			symbolTable.add("private1", new SymbolProcessor(skip));
			symbolTable.add("revtim", new SymbolProcessor(skip));
			symbolTable.add("rxe", new SymbolProcessor(skip));
			symbolTable.add("stylesheet", new SymbolProcessor(skip));
			symbolTable.add("subject", new SymbolProcessor(skip));
			symbolTable.add("tc", new SymbolProcessor(skip));
			symbolTable.add("title", new SymbolProcessor(skip));
			symbolTable.add("txe", new SymbolProcessor(skip));
			symbolTable.add("xe", new SymbolProcessor(skip));
		}

		/// <summary>
		/// Encodes the image into a memory stream and writes its bytes to a file named from
		/// fileName with a .wmf extension; the bytes pass through a signed array and back before
		/// writing.
		/// </summary>
		public static void saveToFile(System.Drawing.Imaging.Metafile decalImage, String fileName)
		{
			SupportClass.File decalImageFile = new SupportClass.File("C:\\"+fileName + ".wmf", (int) System.IO.FileMode.OpenOrCreate, (int) System.IO.FileAccess.ReadWrite, (int) System.IO.FileShare.ReadWrite);
			RenvonixMemoryStream s = new RenvonixMemoryStream();
			decalImage.Save(s, new System.Drawing.Imaging.ImageFormat(System.Guid.Empty));
			decalImageFile.WriteBytes(SupportClass.ToByteArray(SupportClass.ToSByteArray(s.ToArray())));
			s.Close();
			decalImageFile.Close();
		}

		/// <summary>
		/// Same as saveToFile, with a .bmp extension.
		/// </summary>
		public static void saveBitMap(System.Drawing.Image image, String fileName)
		{
			SupportClass.File decalImageFile = new SupportClass.File("C:\\"+fileName + ".bmp", (int) System.IO.FileMode.OpenOrCreate, (int) System.IO.FileAccess.ReadWrite, (int) System.IO.FileShare.ReadWrite);
			RenvonixMemoryStream s = new RenvonixMemoryStream();
			image.Save(s, new System.Drawing.Imaging.ImageFormat(System.Guid.Empty));
			decalImageFile.WriteBytes(SupportClass.ToByteArray(SupportClass.ToSByteArray(s.ToArray())));
			s.Close();
			decalImageFile.Close();
		}

		/// <summary>
		/// Viewer entry point: an optional first argument names an RTF file, whose lines are joined
		/// without line breaks up to the first empty line or the end; the panel and edit box share
		/// one buffer, so every edit re-renders.
		/// </summary>
		[STAThread]
		public static void  Main(System.String[] args)
		{
			// Pass the .rtf file containing the RTF text 
			// as the command line argument
			try
			{
				StringBuilder textBuffer = new StringBuilder();
				StringBuilder sb = new StringBuilder();

				if (args.Length != 0)
				{
					System.IO.FileInfo rtfFile = new System.IO.FileInfo(args[0]);
					System.IO.StreamReader rtfReader = rtfFile.OpenText();
					while (true)
					{
						String line =  rtfReader.ReadLine();
						if (line == null || line.Length <= 0)
						{
							break;
						}
						sb.Append(line.ToString());
					}
					rtfReader.Close();

					System.Console.WriteLine("contents of " + args[0] + ":" + "\n" + sb + "\n");
				}

				System.Windows.Forms.Panel outputPanel = new RtfToMetafilePanel(textBuffer);
				outputPanel.BackColor = Color.White;
				outputPanel.Location = new Point(8, 158);
				outputPanel.Size = new Size(278, 138);

				System.Windows.Forms.RichTextBox richEdit = new RtfToMetafileRichEdit(textBuffer, outputPanel);
				richEdit.Location = new Point(8, 8);
				richEdit.Size = new Size(278, 138);
				richEdit.Font = new Font(new FontFamily("Arial"), 18.0F);

				// Setting Rtf raises the edit box's text change, which copies the RTF into the
				// shared buffer and invalidates the panel.
				richEdit.Rtf = sb.ToString();
				// Mono's RichTextBox raises no TextChanged when Rtf is set; an empty append raises it
				// there, and does nothing where setting Rtf already raised it.
				richEdit.AppendText("");

				System.Windows.Forms.Form form = new RtfToMetafileForm(richEdit, outputPanel);
				form.Size = new Size(300, 300);
				form.Text = "Rtf to Metafile Parser";
				form.Controls.AddRange(new System.Windows.Forms.Control[]{outputPanel, richEdit});
				form.CreateControl();
				// Changing the size again after the controls are created raises OnResize, which
				// lays both controls out for the final client area.
				form.Size = new Size(300, 320);
				form.ShowDialog();
			}
			catch (System.Exception exception)
			{
				SupportClass.WriteStackTrace(exception, Console.Error);
			}
		}

		#region Line

		/// <summary>
		/// One output line: runs in display order plus the largest height, ascent, descent and line
		/// spacing among them, and a width summed from its runs.
		/// </summary>
		public class Line
		{
			public virtual int Height
			{
				get
				{   
					// Paragraph spacing is added around the tallest run: spaceBefore 0, height 423
					// and spaceAfter 120 give 543.
					return spaceBefore + height + spaceAfter;
				}
			}
			
			public virtual int MaxLineSpacing
			{
                get
                {
                    return maxLineSpacing;
                }
			}
  
            public virtual int MaxAscent
            {
                get
                {
                    return maxAscent;
                }
            }

            public virtual int MaxDescent
            {
                get
                {
                    return maxDescent;
                }
            }
  
            public virtual int Width
            {
                get
                {
                    // Overhangs are taken off the summed run widths, so the width alignment uses
                    // covers the visible extent.
                    return width - leading - trailing;
                }
            }
  
            public virtual int Leading
            {
                get
                {
                    return leading;
                }
            }
  
            public virtual int Trailing
            {
                get
                {
                    return trailing;
                }
            }
  
			public virtual bool Empty
			{
				get
				{
					return textRuns.isEmpty();
				}
			}
			public virtual com.objectspace.jgl.Sequence TextRuns
			{
				get
				{
					return textRuns;
				}
			}

            private int width;
            private int height;
            private int maxAscent;
            private int maxDescent;
            private int alignment;
            private int leading;
            private int trailing;
            private int maxLineSpacing;

			internal int spaceAfter;
			internal int spaceBefore;

			private com.objectspace.jgl.DList textRuns = new com.objectspace.jgl.DList();
			/// <summary>
			/// Gap left by tabs since the last run was added; addTextRun hands it to the next run
			/// and clears it.
			/// </summary>
			private int tabGap;

			/// <summary>
			/// Moves the end of the line on to the next multiple of tabDistance; the gap goes before
			/// the next run.
			/// </summary>
			internal virtual void tab(int tabDistance)
			{
				// Moves the line end to the next multiple of tabDistance, always at least one stop
				// on, and adds the distance moved to tabGap.
				int stop = (width / tabDistance + 1) * tabDistance;
				tabGap += stop - width;
				width = stop;
			}
  
			internal virtual void  draw(System.Drawing.Graphics graphics, int x, int y)
			{
				System.Collections.IEnumerator textRunEnumerator = textRuns.elements();
                			
       
				int currentLocation = x;
				int currentYLocation = y;

				bool firstTextRun = true;
                
            while (textRunEnumerator.MoveNext())
            {
                TextRun textRun = (TextRun) textRunEnumerator.Current;
                if (textRun != null)
                {
                	// Runs are lowered by the difference from the tallest ascent so their
                	// baselines line up: with maxAscent 300, a run of ascent 200 starts 100 lower.
                	currentYLocation = y + (maxAscent - textRun.ascent);
 
                    // Attempt to adjust the starting draw location point for negative components only for the first text run in the line
                    if (textRun.leading < 0 && !firstTextRun)
                    {
                        // A negative leading on any run after the first moves that run to the
                        // right, so it does not overlap the run before.
                        currentLocation -= textRun.leading;
                    }

                    currentLocation += textRun.tabGap;
                    textRun.draw(graphics, currentLocation, currentYLocation);

                    // Attempt to adjust the end draw location point for negative components
                    if (textRun.trailing < 0)
                    {
                        // A negative trailing adds its size to the advance, so the next run starts
                        // clear of the overhang.
                        currentLocation -= textRun.trailing;
                    }
 
                    currentLocation +=  textRun.width;
                    firstTextRun = false;
                }
            }
			}
  
            internal virtual void  addTextRun(TextRun textRun)
			{
				// A right-to-left run is compared with the first run in the line, other runs with
				// the last one.
				TextRun last = textRuns.isEmpty()?null:textRun.format.rightToLeft?(TextRun)textRuns.front():(TextRun) textRuns.back();
				// Text in the same format with no tab gap in between joins the earlier run, which
				// is then measured again, instead of becoming a new run.
				if (last != null && tabGap == 0 && textRun.format.Equals(last.format))
				{
					last.text = (last.text + textRun.text);
					last.calculateWidth();
				}
				else
				{
					textRun.tabGap = tabGap;
					tabGap = 0;
					// A right-to-left run is inserted before the block of right-to-left runs at
					// the end of the line, so successive ones end in reverse order: adding R1 then
					// R2 after L1 gives L1, R2, R1.
					if (textRun.format.rightToLeft)
					{
						com.objectspace.jgl.DListIterator it = textRuns.end();
						if (!it.atBegin())
						{
							it.retreat();
							TextRun tr = (TextRun)it.get();
							for (; !it.atBegin() && tr.format.rightToLeft; tr = (TextRun)it.get())
								it.retreat();
							if (!tr.format.rightToLeft)
								it.advance();
						}
						textRuns.insert(it, textRun);
					}
					else
					{
						textRuns.add(textRun);
					}
				}
  
				height = System.Math.Max(height,textRun.height);
				maxAscent = System.Math.Max(maxAscent,textRun.ascent);
				maxLineSpacing = System.Math.Max(maxLineSpacing,textRun.lineSpacing);
				maxDescent = System.Math.Max(maxDescent,textRun.descent);

				// Leading comes from the first run with a non-zero value and trailing from the run
				// added last.
				leading = leading == 0?textRun.leading:leading;
				trailing = textRun.trailing;
				width+=textRun.width;
			}
  
		} // class Line

		#endregion Line

		#region TextRun

		/// <summary>
		/// A piece of text in one Format; its height, ascent, descent and width are worked out once
		/// in the constructor, and calculateWidth runs again when text is merged into it.
		/// </summary>
		public class TextRun
		{
			internal string text;
			internal Format format;

			internal int height;
			internal int ascent;
			internal int descent;
			internal int width;
			internal int leading;
			internal int trailing;
			internal int[] characterWidths;
			internal int lineSpacing;
			internal int tabGap;	// space a tab leaves before the run
            internal float CONVERSION_FACTOR;

			internal TextRun(RtfToMetafile enclosingInstance, String text, Format format)
			{
				this.enclosingInstance = enclosingInstance;
				this.text = text;
				this.format = format;
                // Text is measured and drawn with a font at one tenth of the size and the results
                // scaled back up by ten.
                this.CONVERSION_FACTOR = 0.1f;


				// Determine the heights etc
                FontFamily fontMetrics = format.FontMetrics;
                Font currentFont = format.font;
                FontStyle originalFontStyle = currentFont.Style;
                FontStyle supportedStyle = originalFontStyle;
                if (!SupportClass.supportsFontStyle(fontMetrics, currentFont.Bold, currentFont.Italic))
                {
                    // When the family lacks the bold or italic combination asked for, metrics are
                    // read for a style it supports.
                    supportedStyle = SupportClass.getSupportedFontStyle(fontMetrics);
                }
                int EmHeight = fontMetrics.GetEmHeight(supportedStyle);
                // Design units are scaled to the font size times 100; for a family with em height
                // 2048, ascent 1854 and descent 434 at size 3.81, the factor is 0.186, giving
                // ascent 344, descent 80 and height 425 before the vertical offset is added.
                float Factor = (float) ((format.font.Size * 100.0F) / EmHeight);
				height = (int) ((fontMetrics.GetCellAscent(supportedStyle) + fontMetrics.GetCellDescent(supportedStyle)) * Factor +  format.verticalOffset);
				ascent = (int) (fontMetrics.GetCellAscent(supportedStyle) * Factor + format.verticalOffset);
				descent = (int) (fontMetrics.GetCellDescent(supportedStyle) * Factor + format.verticalOffset);
				// Line spacing is kept in the family's design units, without the scaling applied
				// to the other metrics.
				lineSpacing = fontMetrics.GetLineSpacing(supportedStyle);
				
				calculateWidth();
			}

			public virtual Font Font
			{
				get
				{
					return format.font;
				}
				
			}
			public virtual Color ForegroundColor
			{
				get
				{
					return format.foregroundColor;
				}
				
			}
			public virtual System.String Text
			{
				get
				{
					return text;
				}
				
			}
			public virtual int Width
			{
				get
				{
					return width;
				}
				
			}
			public virtual int Height
			{
				get
				{
					return height;
				}
				
			}
			public virtual int Ascent
			{
				get
				{
					return ascent;
				}
			}
			public virtual int VerticalOffset
			{
				get
				{
					return format.verticalOffset;
				}
			}
			public virtual System.Drawing.StringFormat TextAlignment
			{
				get
				{
					return Enclosing_Instance.textAlignment;
				}
				
			}
			
			/// <summary>
			/// Measures the text in a memory device context made compatible with the parser's
			/// target, set to millimetres scaled by 1/100 so a unit is 0.01 mm, the same units as
			/// the heights.
			/// </summary>
			internal virtual void calculateWidth()
			{
				width = 0;
				
				IntPtr MDC = (IntPtr)0;

				System.Drawing.Graphics mDCGraphics = null;
				try
				{
					System.IntPtr scrHDC = Enclosing_Instance.graphics.GetHdc();
					MDC = win32.Gdi32.CreateCompatibleDC(scrHDC);
					// The target's HDC is released straight after the compatible DC is made, so
					// GDI+ can use the target Graphics again.
					Enclosing_Instance.graphics.ReleaseHdc(scrHDC);
    
					if (MDC == System.IntPtr.Zero)
					{
						throw new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
					}
       
            
					mDCGraphics = System.Drawing.Graphics.FromHdc(MDC);
    
					mDCGraphics.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
					mDCGraphics.PageScale = (1.0F/100);
			
					Font beforeFont = SupportClass.GraphicsManager.manager.GetFont(mDCGraphics);
					
					format.setupGraphics(mDCGraphics);
                    
                    Font afterFont = SupportClass.GraphicsManager.manager.GetFont(mDCGraphics);
                    
                    Enclosing_Instance.logicalToPhysicalDisplayFactor = Enclosing_Instance.getLogicalScalingFactor(mDCGraphics);

                    Font newFont = new Font(new FontFamily(afterFont.Name),(float) (afterFont.Size * CONVERSION_FACTOR), afterFont.Style, afterFont.Unit, afterFont.GdiCharSet);

					StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);

					if (format.rightToLeft)
					{
						stringFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
						stringFormat.Alignment = StringAlignment.Far;
					}
					// Typographic measuring leaves out trailing spaces, so text that starts or
					// ends with white space is measured between two dots and the width of ".."
					// subtracted: " a" is measured as ". a.".
					if (Char.IsWhiteSpace(this.text[0]) || Char.IsWhiteSpace(this.text[this.text.Length- 1]))
					{
                        int messageLength = (int) ((mDCGraphics.MeasureString("..", newFont,  new PointF(0, 0), stringFormat).Width * 1.0)/CONVERSION_FACTOR);
                        this.width = (int) ((mDCGraphics.MeasureString("." + text + ".", newFont,  new PointF(0, 0), stringFormat).Width*1.0)/CONVERSION_FACTOR);
                        this.width -= messageLength;
					}
					else
					{
                        width = (int) ( (mDCGraphics.MeasureString(text, newFont, new System.Drawing.PointF(0f, 0f), stringFormat).Width * 1.0) / CONVERSION_FACTOR);
					}
				}
				finally
				{
					if (mDCGraphics != null)
					{
						mDCGraphics.Dispose();
					}
					if (MDC != System.IntPtr.Zero)
					{
						win32.Gdi32.DeleteDC(MDC);
					}
				}
			}
  
			/// <summary>
			/// In millimetre page units the world is scaled up by ten and the text drawn with a
			/// tenth-size font at coordinates divided by ten; other units draw directly at y plus
			/// the vertical offset with the graphics font.
			/// </summary>
			internal virtual void  draw(System.Drawing.Graphics graphics, int x, int y)
			{
				format.setupGraphics(graphics);
  
				Font currentFont = SupportClass.GraphicsManager.manager.GetFont(graphics);
				StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic); 

				// setupGraphics has just set the text colour to the forced colour or the run's
				// own, and the brush takes it from there.
				Brush brush = new SolidBrush(SupportClass.GraphicsManager.manager.GetTextColor(graphics));
      
				graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

				if (graphics.PageUnit == GraphicsUnit.Millimeter)
				{
					graphics.ScaleTransform(1/CONVERSION_FACTOR,1/CONVERSION_FACTOR);
					
					Font newFont = null;
					int stringX = 0;
					int stringY = 0;

                    newFont = new Font(new FontFamily(currentFont.Name), (float) (currentFont.Size * CONVERSION_FACTOR), currentFont.Style, currentFont.Unit, currentFont.GdiCharSet);
                    if (Enclosing_Instance.flipTextRequired)
					{
						// Flipped text is rotated 180 degrees about the origin, so its coordinates
						// are negated below and the text is far-aligned.
						graphics.RotateTransform(180);
						stringFormat.Alignment = StringAlignment.Far;
					}
					else
					{
						stringX = x;
						stringY = y;
					}
								
					if (format.rightToLeft)
					{
						stringFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
						stringFormat.Alignment = StringAlignment.Far;
					}

					if (Enclosing_Instance.flipTextRequired)
					{
						stringX = -(int)(x*CONVERSION_FACTOR + 5.5) ;
						stringY = -(int)((y + this.height - this.format.verticalOffset)*CONVERSION_FACTOR - 5.5);
					} 
					else	
					{
						// For x 1000, y 2000 and no offset this gives 105 and 194, which the
						// tenfold scale maps back to 1050 and 1940; the offset is subtracted here,
						// so a positive offset moves text up.
						stringX = (int)(x*CONVERSION_FACTOR + 5.5);
						stringY = (int)((y - this.format.verticalOffset)*CONVERSION_FACTOR - 5.5 );
					}
					graphics.DrawString(text, newFont, brush, stringX, stringY, stringFormat);
				}
				else
				{
					graphics.DrawString(text,currentFont, brush,new PointF((float) x,(float) (y + format.verticalOffset)));
				}

				// Reverses the rotation and scale set above, only on the millimetre path that set
				// them.
				if (graphics.PageUnit == GraphicsUnit.Millimeter)
				{
					// Reverses the rotation before the scale, the opposite order to how they were
					// applied.
					if (Enclosing_Instance.flipTextRequired)
					{
						graphics.RotateTransform(180);
					}
					graphics.ScaleTransform(CONVERSION_FACTOR,CONVERSION_FACTOR);
				}
			}
			/// <summary>
			/// Takes the A width of the first character as leading and the C width of the last as
			/// trailing, each divided by 0.1 and rounded.
			/// </summary>
			internal virtual void  calculateABCValues(System.Drawing.Graphics graphics, System.String text)
			{
				win32.ABC[] abc = new win32.ABC[1];
                		
				IntPtr hdc = graphics.GetHdc();
				bool result = win32.Gdi32.GetCharABCWidths(hdc, (System.UInt32) text[0], (System.UInt32) text[0], abc);
				if (result == false)
				{
					return ;
				}
				graphics.ReleaseHdc(hdc);
				this.leading = (int) (abc[0].abcA * 1.0/CONVERSION_FACTOR + 0.5);
				int textLen = text.Length-1;
				hdc = graphics.GetHdc();
				result = win32.Gdi32.GetCharABCWidths(hdc, (System.UInt32) text[textLen], (System.UInt32) text[textLen], abc);
				if (result == false)
				{
					return ;
				}
				graphics.ReleaseHdc(hdc);
				this.trailing = (int) (abc[0].abcC * 1.0/CONVERSION_FACTOR + 0.5);
			}
		
			private RtfToMetafile enclosingInstance;
  
			public RtfToMetafile Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}

			/// <summary>
			/// Console output of widths and of the graphics state and font, for inspecting a
			/// rendering.
			/// </summary>
			internal virtual void print(int[] array)
			{
				System.Console.Write(" Widths  : { ");
				for (int i = 0; i < array.Length; i++)
				{
					System.Console.Write(" , " + array[i]);
				}
				System.Console.WriteLine("}");
			}
            
			internal virtual void print(System.Drawing.Graphics graphics)
			{
				System.Console.WriteLine(" ******** Start of Block ********* ");
				System.Console.WriteLine(" Page Scale  : " + graphics.PageScale);
				System.Console.WriteLine(" Logical X :" + graphics.DpiX);
				System.Console.WriteLine(" Logical Y :" + graphics.DpiY);
				System.Drawing.Point[] point = new System.Drawing.Point[]{new System.Drawing.Point(0,0)};
				graphics.TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.Page, System.Drawing.Drawing2D.CoordinateSpace.World, point);
				System.Console.WriteLine(" Physical X :" + point[0].X);
				System.Console.WriteLine(" Physical Y :" + point[0].Y);
				System.Console.Out.WriteLine(" Page Unit: " + graphics.PageUnit);
				System.Console.WriteLine(" Font Selected   : " + SupportClass.GraphicsManager.manager.GetFont(graphics)?.ToString());
				System.Console.WriteLine(" Font metrics  : " + SupportClass.GraphicsManager.manager.GetFont(graphics).FontFamily?.ToString());
				System.Console.WriteLine(" ******** End of Block ********* ");
			}
		} // class TextRun

		#endregion TextRun

		#region Format

		/// <summary>
		/// Formatting state of one group: parse mode, font, colours, vertical offset and direction;
		/// Equals compares these field by field, and that decides whether Line.addTextRun merges
		/// two runs.
		/// </summary>
		internal class Format : System.ICloneable
		{
			public RtfToMetafile Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}

			internal virtual FontFamily FontMetrics
			{
				get
				{
					return font.FontFamily;
				}
				
			}
			
			internal int mode;
			internal System.Drawing.Font font;

			internal System.Drawing.Color foregroundColor;
			internal System.Drawing.Color backgroundColor;
            
			internal int fontHeight;
			internal int fontAscent;
			internal int verticalOffset;

			internal bool rightToLeft;

			 internal Format(RtfToMetafile enclosingInstance, int mode, System.Drawing.Font font, System.Drawing.Color foregroundColor, System.Drawing.Color backgroundColor, bool rightToLeft)
			{
				InitBlock(enclosingInstance);
				this.mode = mode;
				this.font = font;
				this.foregroundColor = foregroundColor;
				this.backgroundColor = backgroundColor;
				this.rightToLeft = rightToLeft;
			}
			void  InitBlock(RtfToMetafile enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private RtfToMetafile enclosingInstance;
			/// <summary>
			/// Copies the state of another Format; the Font object is shared, and keyword handlers
			/// put a new Font in place rather than changing the shared one.
			/// </summary>
			internal Format(RtfToMetafile enclosingInstance, Format format)
			{
				InitBlock(enclosingInstance);
				mode = format.mode;
				font = format.font;
				foregroundColor = format.foregroundColor;
				backgroundColor = format.backgroundColor;
				verticalOffset = format.verticalOffset;
				rightToLeft = format.rightToLeft;
			}
            
			/// <summary>
			/// Used by saveTextRun so each run keeps its own copy of the state it was created with.
			/// </summary>
			public virtual System.Object Clone()
			{
				return new RtfToMetafile.Format(enclosingInstance, this);
			}
            
			public  override bool Equals(Object that)
			{
				if (that is Format)
				{
					Format thatFormat = (Format) (that);
					return mode == thatFormat.mode && fontHeight == thatFormat.fontHeight && fontAscent == thatFormat.fontAscent && verticalOffset == thatFormat.verticalOffset && rightToLeft == thatFormat.rightToLeft && font.Equals(thatFormat.font) && foregroundColor.Equals(thatFormat.foregroundColor) && backgroundColor.Equals(thatFormat.backgroundColor);
				}
				else
				{
					return false;
				}
			}

			/// <summary>
			/// Puts the font, text colour (the forced colour if set), back colour and GDI text
			/// alignment on the Graphics before a run is measured or drawn.
			/// </summary>
			internal virtual void  setupGraphics(System.Drawing.Graphics graphics)
			{
				// make sure we propogate font modifications
				// affecting G
				SupportClass.GraphicsManager.manager.SetFont(graphics,font);
				SupportClass.GraphicsManager.GetTextSize(graphics,SupportClass.GraphicsManager.manager.GetFont(graphics), " ");

				if (enclosingInstance.overrideTextColor.IsEmpty)
				{
					SupportClass.GraphicsManager.manager.SetTextColor(graphics,foregroundColor);
				}
				else
				{
					SupportClass.GraphicsManager.manager.SetTextColor(graphics,enclosingInstance.overrideTextColor);
				}
				SupportClass.GraphicsManager.manager.SetBackColor(graphics,backgroundColor);

                uint flags = TA_LEFT | TA_BASELINE | TA_NOUPDATECP;
				if (rightToLeft)
				{
					flags = flags | TA_RTLREADING;
				}
				// SetTextAlign works on the device context, so the HDC is taken and released
				// around the call.
				IntPtr hDC = graphics.GetHdc();
				win32.Gdi32.SetTextAlign(hDC,flags);
				graphics.ReleaseHdc(hDC);
			}
  
            public override int GetHashCode()
            {
                   return base.GetHashCode();
            }
		}

		#endregion Format

		#region RtfParserExceptions

		/// <summary>
		/// Errors the parser can raise; the rtfToGraphics and getLines entry points catch and log
		/// them instead of passing them on.
		/// </summary>
		internal abstract class RtfParserException : LRuntimeException
		{
			internal RtfParserException(string message) : base(message, false)
			{
			}
		}

		internal class StackUnderflowException:RtfParserException
		{
			internal StackUnderflowException() : base("Stack underflow")
			{
			}
		}
		internal class StackOverflowException : RtfParserException
		{
			internal StackOverflowException() : base("Stack overflow")
			{
			}
		}
		internal class InvalidHexException : RtfParserException
		{
			internal InvalidHexException() : base("Invalid hex")
			{
			}
		}
		internal class AssertionException : RtfParserException
		{
			internal AssertionException() : base("Assertion")
			{
			}
		}
		internal class EndOfStringException : RtfParserException
		{
			internal EndOfStringException() : base("End of string")
			{
			}
		}

		#endregion RtfParserExceptions

		/// <summary>
		/// Signature of every keyword handler: param is the keyword's number, or 0 if none, and
		/// useParam is true when a number was present.
		/// </summary>
		private delegate void SymbolProcessor(long param, bool useParam);
	} // RtfToMetafile
} // com.renvonix.utils
