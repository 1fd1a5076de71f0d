/*
 * Turns a text string into 2D figure geometry. Each line of text is a TextLine whose glyph
 * outlines are parsed from the data returned by GdiPlusContext.getGlyphInformation into line and
 * B-spline segments. Those outlines are shared between lines through glyphFiguresMap, keyed by
 * character and carrying a use count. TextFigureUV holds the text settings and builds per-line
 * transforms that scale em units to the requested character height, align and stack lines, mirror
 * for orientation 2, and rotate by the text angle and figureTransform. Setters route changes
 * through onFontChanged, onTextChanged or onSizePositionChanged, which rebuild lines or drop
 * caches; getDisplayFigure, processPrimitives and generateMeshData rebuild them lazily. When a
 * path is set, only the first line is laid out, with each character placed at a distance along the
 * path and turned to its tangent.
 */
using com.renvonix.utils;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
	/// <summary>
	/// Owns the text settings and three caches derived from them: textLines, glyphFiguresMap and
	/// displayFigure. Every setter compares against the current value first and does nothing on an
	/// unchanged value, so caches are only dropped on a real change.
	/// </summary>
	public class TextFigureUV : ComplexFigureUV
	{
		#region fields
			/// <summary>
			/// Ratio of the screen's vertical DPI to 96. At 144 DPI it is 1.5, and advances and
			/// outlines are divided by it when bCompensateForWindowsScaling is set.
			/// </summary>
			public static readonly double LOGICAL_SIZE_Y = Graphics.FromHwnd(System.IntPtr.Zero).DpiY / 96.0;
			/// <summary>
			/// Primitive type codes read from the glyph data in updateCharOffsets; any other code
			/// is neither parsed nor skipped over.
			/// </summary>
			private static int TT_PRIM_LINE = 1;
			private static int TT_PRIM_QSPLINE = 2;

			/// <summary>
			/// Values for controlingDimension, as tested in getEmToCharHeightScale.
			/// </summary>
			public static int NOMINAL_CHARACTER_HEIGHT = 0;
			public static int MAXIMUM_CHARACTER_HEIGHT = 1;
			/// <summary>
			/// Decides whether charHeight is matched to the font's em height or to the tallest
			/// glyph in the text.
			/// </summary>
			private int controlingDimension = TextFigureUV.NOMINAL_CHARACTER_HEIGHT;
			private string figureText;
			private TransformUV figureTransform = TransformUV.IDENTITY_TRANSFORM;
			private FontFamily fontFamily = FontFamily.GenericSansSerif;
			private TextBundle textBundle;
			private double charHeight;
			/// <summary>
			/// Clamped to these ranges only when used in TextLine.getTransformAtIndex; the stored
			/// value itself is not limited.
			/// </summary>
			private double characterSpacing = 1.0; //  [0.1 .. 5.0]
			private double characterPathOffset = 0.0; //  [-5.0  ..  5.0]
			private double lineSpacing;
			/// <summary>
			/// Em height used by getEmHeight when fontFamily is null, which is the case when the
			/// bundle's font name matches no installed family.
			/// </summary>
			private int uninstalledFontEmHeight;
			private Array textLines; //  of TEXTLINE's
			/// <summary>
			/// Maps a char to a Pair of (use count, CompositeFigureUV outline in unscaled glyph
			/// units). The count is raised once per occurrence in a line by updateCharOffsets and
			/// lowered by removeTextLineFromGlyphFiguresMap.
			/// </summary>
			private HashMap glyphFiguresMap;
			/// <summary>
			/// Cached combined figure built by getDisplayFigure(bool); null means it must be
			/// rebuilt.
			/// </summary>
			private CompositeFigureUV displayFigure;

			private CompositeFigureUV pathCompositeFigure; // form of the text line
			/// <summary>
			/// When set, resetCachedDataImp drops pathCompositeFigure and getPathFigure asks the
			/// producer for a new one.
			/// </summary>
			private IPathProducerUV pathProducer;
			/// <summary>
			/// Percentage of the path length, clamped to 0..100 in getPathStartAtDistance.
			/// </summary>
			private double pathStartAtPercent = 0.0;
			private bool bReflectTextOverPath;
			private bool bReversePath;
			/// <summary>
			/// Selects the division of advances and outlines by LOGICAL_SIZE_Y in
			/// TextLine.updateCharOffsets.
			/// </summary>
			private bool bCompensateForWindowsScaling;

			/// <summary>
			/// Evaluated once when the class is initialised; the private constructor uses it to
			/// resolve a font name to a family.
			/// </summary>
			public static readonly FontFamily[] installedFontFamilies = new System.Drawing.Text.InstalledFontCollection().Families;
		#endregion

		#region Public
		#region construction
			/// <summary>
			/// Builds a figure with empty text, em height 0 and orientation 1. Because no lines are
			/// passed and copyCache is true, the private constructor builds one empty TextLine from
			/// the empty string.
			/// </summary>
			public TextFigureUV() :
				this(AngleUV.ZERO, "", new TextBundle(), 0, 1, 2.54, 3.81, TextFigureUV.NOMINAL_CHARACTER_HEIGHT,
						FontFamily.GenericSansSerif, null, null, TransformUV.IDENTITY_TRANSFORM, true, true, null)
			{}

			/// <summary>
			/// Gives the copy its own TextBundle so later setters do not change the source's font.
			/// copyCache true makes new TextLine wrappers and new Pair entries for the glyph map.
			/// </summary>
			public TextFigureUV(TextFigureUV that) :
				this(that.getTextAngle(), that.figureText, new TextBundle(that.textBundle),
						that.getEmHeight(), that.getTextOrientation(), that.charHeight, that.lineSpacing,
						that.controlingDimension, that.fontFamily, that.textLines, that.glyphFiguresMap,
						that.figureTransform, true, that.getCompensateForWindowsScaling(), (that.getPathInfo()))
			{ }

			/// <summary>
			/// Builds lines from precomputed data: lineStrings holds one string per line, and
			/// allCharOffsets holds, for each line, a count followed by that many offsets. For "ab"
			/// and "c" the sequence is 2, 0, 600, 1, 0.
			/// </summary>
			public TextFigureUV(string targetText, TextBundle targetTextBundle, int targetUninstalledFontEmHeight,
				double targetCharHeight, double targetLineSpacing, int targetControlingDimension,
				TransformUV targetFigureTransform, Sequence lineStrings, Sequence allCharOffsets,
				HashMap targetGlyphFiguresMap, bool bCompensateForWindowsScaling, PathInfo targetPathInfo = null) :
				this(targetTextBundle.getAngle(), targetText, targetTextBundle, targetUninstalledFontEmHeight,
					targetTextBundle.Font.Orientation, targetCharHeight, targetLineSpacing, targetControlingDimension,
					null, null, null, targetFigureTransform, false, bCompensateForWindowsScaling, targetPathInfo)
			{
				// The private constructor was passed copyCache false and no lines, so textLines is
				// still unset here and is filled below.
				Array lines = new Array();

				System.Collections.IEnumerator lineElements = lineStrings.elements();
				System.Collections.IEnumerator charOffsetElements = allCharOffsets.elements();

				// Stops as soon as either sequence runs out, so surplus strings or counts are
				// ignored.
				while(lineElements.MoveNext() && charOffsetElements.MoveNext())
				{
					String lineString = (String) lineElements.Current;
					// The current element is the count for this line; it sizes the offset array.
					int[] lineCharOffsets = new int[((int)charOffsetElements.Current)];

					for (int j = 0; j < lineCharOffsets.Length; j++)
					{
						// If the sequence ends early, the remaining offsets of this line stay 0.
						if (charOffsetElements.MoveNext())
						lineCharOffsets[j] = ((int)charOffsetElements.Current);
					}

					// Offsets are passed in ready-made, so this line will not call
					// updateCharOffsets while its length matches the string's length.
					TextLine targetTextLine = new TextLine(lineString, lineCharOffsets, this);
					lines.pushBack(targetTextLine);
				}

				textLines = lines;

				glyphFiguresMap = targetGlyphFiguresMap;   //   the form of each character in the font
				// Drops any display figure built during construction so the new lines and map are
				// used.
				resetCachedData();
			}

			/// <summary>
			/// Shared by all constructors. copyCache decides whether passed lines and glyph map are
			/// shared (false) or duplicated (true). When no lines are passed, copyCache true builds
			/// them from the text, while false leaves textLines for the caller to set.
			/// </summary>
			private TextFigureUV(AngleUV targetAngle, string targetText, TextBundle targetTextBundle, int targetUninstalledFontEmHeight,
							int textOrientation, double targetCharHeight, double targetLineSpacing, int targetControlingDimension,
							FontFamily targetFontFamily, Array targetTextLines, HashMap targetGlyphFiguresMap, TransformUV targetFigureTransform,
							bool copyCache, bool targetCompensateForWindowsScaling, PathInfo pathInfo = null)
			{
				figureText = targetText;
				charHeight = targetCharHeight;
				lineSpacing = targetLineSpacing;
				controlingDimension = targetControlingDimension;
				textBundle = targetTextBundle;
				uninstalledFontEmHeight = targetUninstalledFontEmHeight;
				fontFamily = targetFontFamily;
				// Orientation and angle are written into the bundle, overriding whatever it held.
				textBundle.Font.Orientation = textOrientation;
				textBundle.setAngle(targetAngle);
				figureTransform = targetFigureTransform;
				bCompensateForWindowsScaling = targetCompensateForWindowsScaling;

				// Must come before onTextChanged below, because that call ends in
				// resetCachedDataImp, which reads HasPath.
				setPathInfo(pathInfo);

				// Resolves the bundle's font name to an installed family, ignoring case. If
				// nothing matches, fontFamily stays null, isValid returns false, and getEmHeight
				// falls back to uninstalledFontEmHeight.
				if (fontFamily == null)
				{
					string fontName = textBundle.Font.FontName;
					foreach(FontFamily ff in installedFontFamilies)
					{
						if (ff.Name.Equals(fontName, StringComparison.OrdinalIgnoreCase))
						{
							fontFamily = ff;
							break;
						}
					}
				}

				if (targetTextLines == null)
				{
					if (copyCache)
					{
						textLines = new Array();   // of LINETEXT
						glyphFiguresMap = new HashMap();
						// Splits figureText into TextLine objects; their glyph data is fetched
						// later, when a display figure is first requested.
						onTextChanged();
					}
				}
				else
				{
					if (!copyCache)
					{
						// The passed Array and HashMap instances are used directly, so both
						// figures see the same lines and glyph entries.
						textLines = targetTextLines;   // of LINETEXT
						glyphFiguresMap = targetGlyphFiguresMap;
					}
					else
					{
						textLines = new Array();   // of LINETEXT
						System.Collections.IEnumerator en = targetTextLines.elements();
						while (en.MoveNext())
						{
							// A new TextLine pointing at this figure, but it keeps references to
							// the source line's offset array and cached figures.
							TextLine lineText = new TextLine((TextLine)(en.Current), this);
							textLines.pushBack(lineText);
						}

						glyphFiguresMap = new HashMap();
						if (!targetGlyphFiguresMap.isEmpty())
						{
							HashMapIterator p = targetGlyphFiguresMap.begin();
							while(!p.atEnd())
							{
								Pair pair = (Pair) p.get();
								// Each iterator element is a (char, bundle) pair; the bundle is
								// copied with new Pair before being stored under the same key.
								glyphFiguresMap.add(pair.first, new Pair((Pair) pair.second));

								p.advance();
							}
						}
					}

					// With a path set, this also clears each TextLine's cached figures, since
					// those depend on the new owner's path.
					resetCachedData();
				}
			}
		#endregion

		#region DataExchangeableUV
			/// <summary>
			/// Builds the display figure into the cache without copying it, then lets it produce
			/// and clone its mesh data into this figure.
			/// </summary>
			public override void generateMeshData()
			{
				getDisplayFigure(false);
				displayFigure.checkMeshData();
				displayFigure.cloneMeshData(this);
			}
		#endregion

		#region ControlFigureUV
			/// <summary>
			/// Composes the incoming transform with figureTransform instead of moving glyph
			/// geometry. Null or identity transforms change nothing and leave caches intact.
			/// </summary>
			public override void applyTransform(TransformUV transform)
			{
				if (transform != null && !transform.Equals(TransformUV.IDENTITY_TRANSFORM))
				{
					figureTransform = transform.multiply(figureTransform);
					onSizePositionChanged();
				}
			}

			/// <summary>
			/// Replaces figureTransform outright, unlike applyTransform. Null is ignored.
			/// </summary>
			public virtual void setFigureTransform(TransformUV transform)
			{
				if (transform != null && !transform.Equals(figureTransform))
				{
					figureTransform = transform;
					onSizePositionChanged();
				}
			}

			/// <summary>
			/// These four members return fixed values that do not depend on the text.
			/// </summary>
			public override double getLength()
			{
				return 0.0;
			}

			public override PointUV Centroid
			{
				get {return PointUV.ORIGIN_UV;}
			}

			public override bool Degenerate
			{
				get {return false;}
			}

			public override bool isClosed()
			{
				return true;
			}
		#endregion

		#region get/set text form parameters
			public virtual int getTextOrientation()
			{
				return textBundle.Font.Orientation;
			}

			public virtual double getCharacterHeight()
			{
				return charHeight;
			}

			public bool getCompensateForWindowsScaling()
			{
				return bCompensateForWindowsScaling;
			}

			/// <summary>
			/// Differences of 0.0001 or less are ignored. Going from 2.54 to 2.54005 keeps the
			/// caches.
			/// </summary>
			public virtual void setCharacterHeight(double targetHeight)
			{
				if (Math.Abs(charHeight - targetHeight) > 0.0001)
				{
					charHeight = targetHeight;
					onSizePositionChanged();
				}
			}

			public virtual double getLineSpacing()
			{
				return lineSpacing;
			}

			public virtual void setLineSpacing(double targetSpacing)
			{
				// Same 0.0001 tolerance as setCharacterHeight.
				if (Math.Abs(lineSpacing - targetSpacing) > 0.0001)
				{
					lineSpacing = targetSpacing;
					onSizePositionChanged();
				}
			}

			public virtual int getControlingDimension()
			{
				return controlingDimension;
			}

			public virtual void setControlingDimension(int targetVal)
			{
				if (controlingDimension != targetVal)
				{
					controlingDimension = targetVal;
					onSizePositionChanged();
				}
			}

			public virtual FontFamily getFontFamily()
			{
				return fontFamily;
			}

			public virtual string getFontName()
			{
				return textBundle.Font.FontName;
			}

			public virtual int getHorizontalAlignment()
			{
				return textBundle.getHorizontalAlignment();
			}

			/// <summary>
			/// targetUnits is cast directly to GraphicsUnit. Bold and italic come from the bundle,
			/// and a null family falls back to the generic sans serif name.
			/// </summary>
			public virtual Font getWFCFont(float targetSize, int targetUnits)
			{
				FontStyle fs = System.Drawing.FontStyle.Regular;
				if (getIsBold())
					fs |= System.Drawing.FontStyle.Bold;
				if (getIsItalic())
					fs |= System.Drawing.FontStyle.Italic;

				if (fontFamily != null)
				{
					return new Font(fontFamily.Name, targetSize, fs, (GraphicsUnit) targetUnits);
				}
				else
				{
					return new Font(FontFamily.GenericSansSerif.Name, targetSize, fs, (GraphicsUnit) targetUnits);
				}
			}

			/// <summary>
			/// Text made only of spaces is invalid, because trailing spaces are trimmed and nothing
			/// is left. Leading spaces count, so "  a" is valid.
			/// </summary>
			public virtual bool isValid()
			{
				if (fontFamily == null)
					return false;

				// A null figureText would throw here; the constructors receive it from their
				// callers.
				return figureText.TrimEnd(' ').Length > 0;
			}

			public bool canExplode()
			{
				// Same text test as isValid, but it does not require an installed font family.
				return figureText.TrimEnd(' ').Length > 0;
			}

			/// <summary>
			/// Maps the bundle's bold and italic flags onto the four FontStyle combinations.
			/// </summary>
			private FontStyle getFontStyle()
			{
				FontStyle fs;

				if (getIsItalic() && getIsBold())
					fs = FontStyle.Bold | FontStyle.Italic;
				else if (getIsItalic() && !getIsBold())
					fs = FontStyle.Italic;
				else if (!getIsItalic() && getIsBold())
					fs = FontStyle.Bold;
				else
					fs = FontStyle.Regular;
				return fs;
			}

			/// <summary>
			/// Called only when fontFamily is set, from TextLine.updateCharOffsets. The font's size
			/// is the family's em height for the current style, in the Font constructor's default
			/// unit.
			/// </summary>
			private Font getFont()
			{
				FontStyle fs = getFontStyle();
				int emHeight = fontFamily.GetEmHeight(fs);

				return new Font(fontFamily, (float) emHeight , fs);
			}
		#endregion

		#region get/set functions
			public virtual string getFigureText()
			{
				return figureText;
			}

			public virtual TransformUV getFigureTransform()
			{
				return figureTransform;
			}

			/// <summary>
			/// Forces each displayed line to build its figure, which fills the map through
			/// updateCharOffsets, before returning the map. With a path, only the first line is
			/// built.
			/// </summary>
			public virtual HashMap getGlyphFiguresMap()
			{
				int numberOfLines = HasPath ? ( textLines.isEmpty() ? 0 : 1 ) : textLines.size();

				for (int i=0; i < numberOfLines; i++)
				{
					TextLine lineText = (TextLine) textLines.at(i);
					lineText.getDisplayFigure();
				}

				return glyphFiguresMap;
			}

			public virtual TextLine getTextLine(int targetLineIndex)
			{
				// An index at or past the end gives null; negative indexes are passed on to at().
				if (targetLineIndex >= textLines.size())
					return null;

				return (TextLine) textLines.at(targetLineIndex);
			}

			public Array getTextLines()
			{
				return textLines;
			}

			/// <summary>
			/// Returns the line strings as stored, with trailing spaces already trimmed by
			/// updateTextLines.
			/// </summary>
			public virtual Array getTextStrings()
			{
				Array strings = new Array();
				System.Collections.IEnumerator en = textLines.elements();
				while (en.MoveNext())
				{
					TextLine lineText = (TextLine) en.Current;
					strings.pushBack(lineText.getLineString());
				}
				return(strings);
			}
		#endregion

		#region path related functions
			// The value returned is a percentage (0.0  to  100.0  ... not 0.0  to  1.0)
			public double getPathStartAtDistance()
			{
				// Returns an absolute distance along the path: the clamped percentage of
				// TotalLength. For a 200-unit path, 25 gives 50 and 150 is clamped to 100, giving
				// 200.
				if (getPathFigure() == null)
					return 0.0;

				double pathLength = getPathFigure().TotalLength;

				double relativeStart = pathStartAtPercent;

				if (relativeStart < 0.0)
					relativeStart = 0.0;
				else if (relativeStart > 100.0)
					relativeStart = 100.0;

				double startPosAbsolute = pathLength * relativeStart / 100.0;

				return startPosAbsolute;
			}

			/// <summary>
			/// Only the first line is used, matching the rule that just the first line is shown on
			/// a path. Null when there is no path or no line.
			/// </summary>
			public PointUV getStartPositionOnPath()
			{
				if (getPathFigure() == null)
					return null;

				TextLine lineText;
				if (textLines.isEmpty())
					lineText = null;
				else
					lineText = (TextLine) textLines.front();

				if (lineText == null)
					return null;

				return lineText.getStartPositionOnPath();
			}

			public PointUV getTextLocationPoint()
			{
				if (getPathFigure() == null)
					return null;

				// A path made of a single circle has no meaningful start, so its centre is used as
				// the reference point instead.
				if (pathCompositeFigure.OpenFigures.isEmpty())
				{
					CircleUV c = pathCompositeFigure.ClosedFigures.front() as CircleUV;
					if (c != null)
						return c.Center;
				}

				// Used as relativeToPoint in TextLine placement, which subtracts it from each path
				// position.
				return pathCompositeFigure.Start;
			}

			public double PathStartAtPercent
			{
				get { return pathStartAtPercent; }
				set
				{
					// Exact comparison; any change drops the caches.
					if (pathStartAtPercent != value)
					{
						pathStartAtPercent = value;
						onSizePositionChanged();
					}
				}
			}

			public double CharacterSpacing
			{
				get { return characterSpacing; }
				set
				{
					if (characterSpacing != value)
					{
						characterSpacing = value;
						onSizePositionChanged();
					}
				}
			}

			public double CharacterPathOffset
			{
				get { return characterPathOffset; }
				set
				{
					if (characterPathOffset != value)
					{
						characterPathOffset = value;
						onSizePositionChanged();
					}
				}
			}

			public bool ReflectTextOverPath
			{
				get { return bReflectTextOverPath; }
				set
				{
					if (bReflectTextOverPath != value)
					{
						bReflectTextOverPath = value;
						onSizePositionChanged();
					}
				}
			}

			/// <summary>
			/// Only stores the flag. It is read when setPathFigure copies a path, so an already
			/// stored path keeps its direction until a path is set again.
			/// </summary>
			public bool ReversePath
			{
				get { return bReversePath; }
				set
				{
					if (bReversePath != value)
					{
						bReversePath = value;
					}
				}
			}

			/// <summary>
			/// Calling this can build the path through getPathFigure when a producer is set.
			/// </summary>
			public bool HasPath
			{
				get { return getPathFigure() != null; }
			}

			/** Returns a possibly dynamically generated path figure for the text line.
			 */
			public CompositeFigureUV getPathFigure()
			{
				// Regenerates from the producer only when no path is cached. bNoteChanges false
				// keeps setPathFigure from resetting caches during a lookup.
				if (pathCompositeFigure == null && pathProducer != null)
					setPathFigure(pathProducer.getPath(), false);
				return pathCompositeFigure;
			}

			/// <summary>
			/// Snapshot of all path settings, passed between figures by the copy constructor and
			/// applied with setPathInfo.
			/// </summary>
			public class PathInfo
			{
				public IPathProducerUV pathProducer;
				public CompositeFigureUV pathCompositeFigure;
				public double pathStartAtPercent;
				public double characterSpacing;
				public double characterPathOffset;
				public bool bReflectTextOverPath;
				public bool bReversePath;

				public PathInfo(IPathProducerUV targetPathProducer, CompositeFigureUV targetPath, double startAtPercent,
								double spacing, double offset, bool bReflect, bool bReverse)
				{
					pathProducer = targetPathProducer;
					pathCompositeFigure = targetPath;
					pathStartAtPercent = startAtPercent;
					characterSpacing = spacing;
					characterPathOffset = offset;
					bReflectTextOverPath = bReflect;
					bReversePath = bReverse;
				}
			}

			public PathInfo getPathInfo()
			{
				// Null without a path, so a copy made from a path-less figure gets no path
				// settings.
				if (!HasPath)
					return null;

				return new PathInfo(pathProducer, getPathFigure(), pathStartAtPercent,
					characterSpacing, characterPathOffset, bReflectTextOverPath,
					bReversePath);
			}

			private void setPathInfo(PathInfo targetPathInfo)
			{
				// A null snapshot clears the path and producer but leaves spacing, offset, start
				// percentage and flags at their current values.
				if (targetPathInfo == null)
				{
					pathCompositeFigure = null;
					pathProducer = null;
				}
				else
				{
					pathProducer = targetPathInfo.pathProducer;
					pathCompositeFigure = targetPathInfo.pathCompositeFigure;

					pathStartAtPercent = targetPathInfo.pathStartAtPercent;
					characterSpacing = targetPathInfo.characterSpacing;
					characterPathOffset = targetPathInfo.characterPathOffset;
					bReflectTextOverPath = targetPathInfo.bReflectTextOverPath;
					bReversePath = targetPathInfo.bReversePath;
				}
			}
		#endregion

		#region FigureUV Implementation
			/// <summary>
			/// Returns one transform per line, in the same order and combination as
			/// getDisplayFigure uses. Each contains the em-to-height scale and the reflection;
			/// lines after the first also get an alignment shift and a downward step. Every line is
			/// included, even when a path is set.
			/// </summary>
			public virtual Array getTextLineTransforms()
			{
				Array transforms = new Array();

				double emToCharHeight = getEmToCharHeightScale();
				TransformUV scaleTransform = TransformUV.newScale(emToCharHeight);

				TransformUV reflectionTransfrom = TransformUV.IDENTITY_TRANSFORM;
				// Orientation 2 without a path mirrors the text across the axis through the origin
				// along V. With a path, the path decides the direction instead.
				if (getTextOrientation() == 2 && getPathFigure() == null)
				{
					PointUV origin = new PointUV(0.0, 0.0);
					VectorUV v = new VectorUV(0.0, 1.0);
					AxisUV a = new AxisUV(origin, v);
					reflectionTransfrom = TransformUV.newReflection(a);
				}

				double lineLength = 1.0;
				for (int i=0; i < textLines.size(); i++)
				{
					TextLine lineText = (TextLine) textLines.at(i);
					// Asking for extents builds the line's display figure if needed, which
					// computes its offsets and glyphs.
					ExtentUV extent = lineText.getExtents();   // This is a side effect ... force lineText to establish values

					if (i == 0)
					{
						TransformUV transform = TransformUV.newConcatenation(new TransformUV[]
						{scaleTransform, reflectionTransfrom});
						transforms.pushBack(transform);

						// Later lines are aligned against the first line's scaled width, not the
						// widest line.
						lineLength = extent.Width * emToCharHeight;
					}
					else
					{
						TransformUV intraCellAlignment = null;
						if (textBundle.getHorizontalAlignment() == 0)
						{
							intraCellAlignment = TransformUV.IDENTITY_TRANSFORM;
						}
						else
						{
							if (textBundle.getHorizontalAlignment() == 1)
							{
								double proportionalWidth = extent.Width * emToCharHeight;
								intraCellAlignment = TransformUV.newTranslation(lineLength - proportionalWidth, 0.0);
							}
							else
							{
								double proportionalWidth = extent.Width * emToCharHeight;
								intraCellAlignment = TransformUV.newTranslation((lineLength - proportionalWidth)/2.0, 0.0);
							}
						}

						// Line i is moved down by lineSpacing times i. With spacing 3.81, the
						// third line (i = 2) drops 7.62.
						TransformUV translationDown = TransformUV.newTranslation(0, -lineSpacing * i);
						TransformUV transform = TransformUV.newConcatenation(
							new TransformUV[] { scaleTransform, intraCellAlignment, translationDown, reflectionTransfrom});
						transforms.pushBack(transform);
					}
				}
				return transforms;
			}

			/// <summary>
			/// Returns true when the family has the style the bundle requests. Otherwise it
			/// rewrites the bundle to the first available of regular, bold or italic, or to bold
			/// italic if none of those exist, and returns false. Callers here ignore the result.
			/// </summary>
			private bool checkFontStyle()
			{
				FontDescription requestedFontDesc = textBundle.Font;
				// Any weight other than BOLD counts as normal in this first test, but the
				// italic-only branch below requires weight NORMAL exactly.
				if (requestedFontDesc.Weight != FontDescription.BOLD && requestedFontDesc.Italic == false)
				{
					if (fontFamily.IsStyleAvailable(FontStyle.Regular))
						return true;
				}
				else if (requestedFontDesc.Weight == FontDescription.BOLD && requestedFontDesc.Italic == true)
				{
					if (fontFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
						return true;
				}
				else if (requestedFontDesc.Weight == FontDescription.BOLD && requestedFontDesc.Italic == false)
				{
					if (fontFamily.IsStyleAvailable(FontStyle.Bold))
						return true;
				}
				else if (requestedFontDesc.Weight == FontDescription.NORMAL && requestedFontDesc.Italic == true)
				{
					if (fontFamily.IsStyleAvailable(FontStyle.Italic))
						return true;
				}

				if (fontFamily.IsStyleAvailable(FontStyle.Regular))
				{
					requestedFontDesc.Weight = FontDescription.NORMAL;
					requestedFontDesc.Italic = false;
				}
				else if (fontFamily.IsStyleAvailable(FontStyle.Bold))
				{
					requestedFontDesc.Weight = FontDescription.BOLD;
					requestedFontDesc.Italic = false;
				}
				else if (fontFamily.IsStyleAvailable(FontStyle.Italic))
				{
					requestedFontDesc.Weight = FontDescription.NORMAL;
					requestedFontDesc.Italic = true;
				}
				else
				{
					requestedFontDesc.Weight = FontDescription.BOLD;
					requestedFontDesc.Italic = true;
				}

				return false;
			}
		#endregion

		#region copy implementation
			/// <summary>
			/// Clone and copy both go through the copy constructor, so the clone shares no
			/// TextBundle with the source.
			/// </summary>
			public override FigureUV copy()
			{
				return new TextFigureUV(this);
			}

			public override object Clone()
			{
				return this.copy();
			}
		#endregion

		#region get/set text attributes
			public virtual bool getIsBold()
			{
				return textBundle.Font.Weight == FontDescription.BOLD;
			}

			/// <summary>
			/// Setting bold can be undone by checkFontStyle when the family lacks the style. The
			/// font change then clears all glyphs and lines so outlines are fetched again.
			/// </summary>
			public virtual void setIsBold(bool isBold)
			{
				int oldVal = textBundle.Font.Weight;
				int newVal = isBold ? FontDescription.BOLD : FontDescription.NORMAL;
				if (newVal != oldVal)
				{
					textBundle.Font.Weight = newVal;

					checkFontStyle();
					onFontChanged();   // need to force recreation
				}
			}

			public virtual bool getIsItalic()
			{
				return textBundle.Font.Italic;
			}

			/// <summary>
			/// Same flow as setIsBold, for the italic flag.
			/// </summary>
			public virtual void setIsItalic(bool isItalic)
			{
				if (textBundle.Font.Italic != isItalic)
				{
					textBundle.Font.Italic = isItalic;

					checkFontStyle();
					onFontChanged();   // need to force recreation
				}
			}

			/// <summary>
			/// Orientation only changes the reflection, so glyph outlines are kept and just the
			/// caches are dropped.
			/// </summary>
			public virtual void setOrientation(int targetOrientation)
			{
				if (textBundle.Font.Orientation != targetOrientation)
				{
					textBundle.Font.Orientation = targetOrientation;

					onSizePositionChanged();  // lite case
				}
			}

			/// <summary>
			/// Alignment only changes line transforms, so glyphs are kept.
			/// </summary>
			public virtual void setHorizontalAlignment(int targetAlignment)
			{
				if (textBundle.getHorizontalAlignment() != targetAlignment)
				{
					textBundle.setHorizontalAlignment(targetAlignment);

					onSizePositionChanged();   // lite case
				}
			}

			/// <summary>
			/// Also triggers when the bundle's stored name differs from the family's name, keeping
			/// the two in step. A null target would throw on its Name.
			/// </summary>
			public virtual void setFontFamily(FontFamily targetFontFamily)
			{
				if (fontFamily == null || fontFamily.Name.CompareTo(targetFontFamily.Name) != 0 || textBundle.Font.FontName.CompareTo(targetFontFamily.Name) != 0)
				{
					fontFamily = targetFontFamily;
					textBundle.Font.FontName = targetFontFamily.Name;

					checkFontStyle();
					onFontChanged();
				}
			}

			public virtual AngleUV getTextAngle()
			{
				return textBundle.getAngle();
			}

			public virtual TextBundle getTextBundle()
			{
				return textBundle;
			}

			public virtual void setTextAngle(AngleUV targetAngle)
			{
				// Angle only affects the final rotation, so glyphs are kept.
				if (!targetAngle.Equals(getTextAngle()))
				{
					textBundle.setAngle(targetAngle);

					onSizePositionChanged();   // lite case
				}
			}
			/// <summary>
			/// Goes through onTextChanged, which keeps TextLine objects whose strings did not
			/// change and their glyphs.
			/// </summary>
			public virtual void setFigureText(string targetText)
			{
				if (targetText.CompareTo(figureText) != 0)
				{
					figureText = targetText;

					onTextChanged();
				}
			}
		#endregion

		#region set fundamental complex figure
			/// <summary>
			/// When the path's first child is itself a composite, the stored path becomes that
			/// child, reversed. Otherwise the stored copy of the whole path is reversed in place.
			/// </summary>
			private void reversePathCompositeFigure()
			{
				FigureUV firstFigure = null;
				Sequence openFigures = pathCompositeFigure.OpenFigures;
				Sequence closedFigures = pathCompositeFigure.ClosedFigures;

				if (openFigures.size() > 0)
				{
					firstFigure = (FigureUV) openFigures.front();
				}
				else if (closedFigures.size() > 0)
				{
					firstFigure = (FigureUV) closedFigures.front();
				}
				if (firstFigure != null && firstFigure is CompositeFigureUV)
				{
					CompositeFigureUV child = (CompositeFigureUV)firstFigure;
					child.copy();
					child.reverse();

					pathCompositeFigure = child;
				}
				else
					pathCompositeFigure.reverse();    // do the reverse on the original
			}

			/// <summary>
			/// Stores a copy, so reversal never alters the caller's figure. Clearing the path
			/// forces every TextLine to reset, since their cached figures were laid out along it.
			/// </summary>
			public void setPathFigure(CompositeFigureUV targetPathFigure, bool bNoteChanges = true)
			{
				if (targetPathFigure == null)
				{
					pathCompositeFigure = null;
					if (bNoteChanges)
						onSizePositionChanged(true);
				}
				else
				{
					pathCompositeFigure = (CompositeFigureUV)targetPathFigure.copy();
					if (bReversePath)
					{
						reversePathCompositeFigure();
					}
					if (bNoteChanges)
						onSizePositionChanged();
				}
			}

			/// <summary>
			/// Changing the producer does not drop the cached path; a new one is fetched only after
			/// a cache reset sets pathCompositeFigure to null.
			/// </summary>
			public void setPathProducer(IPathProducerUV targetPathProducer)
			{
				pathProducer = targetPathProducer;

				// Do not regenerate the path figure here.  Wait until the actual rendering time.
			}
		#endregion

		#region TEXTLINE implementation tools
			/// <summary>
			/// Splits figureText into line strings at "\n", trims trailing spaces and updates
			/// textLines in place. A TextLine is reused when its string is unchanged, so its
			/// offsets and glyph counts survive.
			/// </summary>
			private void updateTextLines()
			{
				// Caches are dropped first, because any change of lines changes the combined
				// figure.
				onSizePositionChanged();

				Array lineStrings = new Array();
				string targetString = figureText;
				int newLineIndex = targetString.IndexOf("\n");
				if (newLineIndex == -1)
					lineStrings.add(targetString);
				else
				{
					while (newLineIndex > 0)
					{
						string cleanString = targetString.Substring(0, newLineIndex - 1);
						lineStrings.add(cleanString);
						if (newLineIndex < targetString.Length - 1)
						{
							targetString = targetString.Substring(newLineIndex + 1);
							newLineIndex = targetString.IndexOf("\n");
							if (newLineIndex == -1)
								newLineIndex = targetString.Length + 1;
						}
						else
							newLineIndex = -1;
					}
				}

				// replace texts of changed lines
				for (int i = 0; i < lineStrings.size(); i++)
				{
					// Trimming here makes the comparison with the stored string ignore trailing
					// spaces.
					targetString = ((string) lineStrings.at(i)).TrimEnd(' ');
					TextLine lineText = null;
					if (textLines.size() > i)
						lineText = (TextLine) textLines.at(i);
					// A changed string goes through setLineString, which invalidates the line and
					// releases its glyph counts before storing the new text.
					if (lineText == null || targetString.CompareTo(lineText.getLineString()) != 0)
					{
						if (lineText == null)
							lineText = new TextLine(this);
						lineText.setLineString(targetString);
						if (textLines.size() <= i)
							textLines.pushBack(lineText);
					}
				}

				// remove surplus lines
				while (textLines.size() > lineStrings.size())
				{
					TextLine lineText = (TextLine) textLines.back();
					lineText.invalidate();
					textLines.popBack();
				}
			}

			/// <summary>
			/// Lowers the use count of each character in the line by one and removes entries that
			/// reach zero. A character appearing twice is lowered twice, matching the two
			/// increments made by updateCharOffsets.
			/// </summary>
			private void removeTextLineFromGlyphFiguresMap(TextLine targetTextLine)
			{
				if (targetTextLine != null)
				{
					// If this is the only line left, the whole map is cleared instead of counting
					// down.
					if (textLines.size() == 1)   // we are deleting them all
					{
						glyphFiguresMap.clear();
						return;
					}

					char[] charArray = targetTextLine.getLineString().ToCharArray();
					foreach(char ch in charArray)
					{
						HashMapIterator it = glyphFiguresMap.find(ch);
						if (it.hasMoreElements())
						{
							Pair p = (Pair) it.get();
							Pair j = (Pair) p.second;  // glyph and use count
							// The bundle holds (use count, outline); only the count is changed
							// here.
							int useCount = (int) j.first - 1;
							if (useCount > 0)
							{
								j.first = useCount;
							}
							else
							{
								glyphFiguresMap.remove(it);
							}
						}
					}
				}
			}
		#endregion

		#region textline dependant functions

			/// <summary>
			/// Returns the combined extent of all text lines after scaling, alignment and reflection.
			/// </summary>
			public virtual ExtentUV getDisplayFigureExtent()
			{
				// Starts as null and stays null when there are no lines. Unlike getDisplayFigure,
				// it includes every line even with a path, and applies neither the text angle nor
				// figureTransform.
				ExtentUV result = null;

				double emToCharHeight = getEmToCharHeightScale();
				TransformUV scaleTransform = TransformUV.newScale(emToCharHeight);

				TransformUV reflectionTransfrom = TransformUV.IDENTITY_TRANSFORM;
				if (getTextOrientation() == 2 &&
					getPathFigure() == null)
				{
					PointUV origin = new PointUV(0.0, 0.0);
					VectorUV vu = new VectorUV(0.0, 1.0);
					AxisUV reflectionAxis = new AxisUV(origin, vu);
					reflectionTransfrom = TransformUV.newReflection(reflectionAxis);
				}

				double lineLength = 1.0;
				for (int i=0; i < textLines.size(); i++)
				{
					TextLine lineText = (TextLine) textLines.at(i);
					ExtentUV aTextLineExtent = lineText.getExtents();

					if (i == 0)
					{
						// The first line's transformed width becomes the reference for aligning
						// later lines.
						aTextLineExtent = (TransformUV.newConcatenation(new TransformUV[]
						{scaleTransform, reflectionTransfrom})).transform(aTextLineExtent);
						lineLength = aTextLineExtent.Width;
						result = aTextLineExtent;    //   yes  =  assignment
					}
					else
					{
						TransformUV intraCellAlignment = null;
						if (textBundle.getHorizontalAlignment() == 0)
						{
							intraCellAlignment = TransformUV.IDENTITY_TRANSFORM;
						}
						else if (textBundle.getHorizontalAlignment() == 1)
						{
							// The line extent is still unscaled here, so it is multiplied by the
							// scale to compare with the scaled first-line width.
							double proportionalWidth = aTextLineExtent.Width * emToCharHeight;
							intraCellAlignment = TransformUV.newTranslation(lineLength - proportionalWidth, 0.0);
						}
						else
						{
							double proportionalWidth = aTextLineExtent.Width * emToCharHeight;
							intraCellAlignment = TransformUV.newTranslation((lineLength - proportionalWidth)/2.0, 0.0);
						}

						TransformUV translationDown = TransformUV.newTranslation(0, -lineSpacing * i);
						aTextLineExtent = (TransformUV.newConcatenation(new TransformUV[] { scaleTransform, intraCellAlignment, translationDown,
																						  reflectionTransfrom})).transform(aTextLineExtent);

						result = result.add(aTextLineExtent);
					}
				}

				return result;
			}

			/*
				With MAXIMUM_CHARACTER_HEIGHT the scale maps the tallest character of all
				non-empty lines to the user-specified character height.  When no line has
				text, the font's em height is used instead.

				With NOMINAL_CHARACTER_HEIGHT the scale maps the font's em height to the
				user-specified character height.
			*/

			/// <summary>
			/// Computes the proportional scaling to get user specified character height.
			/// </summary>
			private double getEmToCharHeightScale()
			{
				// Returns the factor from glyph units to the requested height. NOMINAL with
				// charHeight 2.54 and an em height of 2048 gives about 0.00124. MAXIMUM with a
				// tallest glyph of 1400 gives 2.54 / 1400.
				double emToCharHeightScale = 1.0;

				if (controlingDimension == TextFigureUV.MAXIMUM_CHARACTER_HEIGHT)
				{
					// Find the height of the character that is tallest
					double maxCharHeight = -1.0;
					// Empty lines are skipped because their getMaxCharHeight is 0.
					ForwardIterator fIt = textLines.start();
					while (fIt.hasMoreElements())
					{
						TextLine textLine = (TextLine) fIt.get();
						if (!String.IsNullOrEmpty(textLine.getLineString()))
						{
							double lineHeight = textLine.getMaxCharHeight();
							if (lineHeight > maxCharHeight)
								maxCharHeight = lineHeight;
						}
						fIt.advance();
					}

					// With no text at all, the em height stands in so the division still has a
					// positive divisor.
					if (maxCharHeight <= 0.0)
						maxCharHeight = fontFamily.GetEmHeight(getFontStyle());

					emToCharHeightScale = charHeight / maxCharHeight;
				}
				else
				{
					int emHeight = getEmHeight();
					emToCharHeightScale = charHeight / emHeight;
				}

				return emToCharHeightScale;
			}

			/// <summary>
			/// A family reports its em height per style, so toggling bold or italic can change the
			/// scale.
			/// </summary>
			public int getEmHeight()
			{
				if (fontFamily != null)
					return fontFamily.GetEmHeight(getFontStyle());
				else
					return uninstalledFontEmHeight;
			}

			/// <summary>
			/// Appends a positioned copy of every glyph outline to positionedFigures and returns
			/// it. The lines use the same transforms as the display figure, followed by rotation
			/// and figureTransform. loopIdSeed is handed to each line in turn, and each line
			/// returns the next id to use.
			/// </summary>
			public virtual Sequence getPositionedGlyphFigures(Array positionedFigures, string baseSigniture, int loopIdSeed)
			{
				Array transforms = getTextLineTransforms();

				// With a path, the text angle is ignored; the path tangent sets the direction
				// instead.
				AngleUV textAngle = AngleUV.fromDegrees(0);
				if (!HasPath)
					textAngle = getTextAngle();
				TransformUV angleTransform = TransformUV.newConcatenation(new TransformUV[]
					{ TransformUV.newRotation(textAngle), figureTransform });

				int numberOfLines = HasPath ? (textLines.isEmpty() ? 0 : 1) : textLines.size();   // Only the first line is shown if the text is plotted on a path
				int loopIds = loopIdSeed;
				for (int i=0; i < numberOfLines; i++)
				{
					TextLine lineText = (TextLine) textLines.at(i);
					TransformUV lineTextScale = (TransformUV) transforms.at(i);
					TransformUV transform = TransformUV.newConcatenation(new TransformUV[]
					{lineTextScale, angleTransform });

					// With base "f", the third character of the second line gets the signature
					// "f.1.2".
					String glyphSigniture = baseSigniture + "." + i;

					loopIds = lineText.getPositionedGlyphFigures(positionedFigures, transform, glyphSigniture, loopIds);
				}

				return positionedFigures;
			}

			/// <summary>
			/// Gives the real outlines, unlike getDisplayFigure. The seed -1 makes each line push
			/// plain figures without loop id maps.
			/// </summary>
			public CompositeFigureUV getActualFigure()
			{
				Array posFigureList = new Array();
				getPositionedGlyphFigures(posFigureList, " ", -1);
				return new CompositeFigureUV(posFigureList);
			}

			public virtual FigureUV getDisplayFigure()
			{
				return getDisplayFigure(true);
			}

			/// <summary>
			/// Caches the result; with makeIndependentCopy true, callers get a copy and cannot
			/// alter the cache. The figure is made of each glyph's extent rectangle, placed by
			/// per-character transforms, rather than its outline.
			/// </summary>
			public virtual FigureUV getDisplayFigure(bool makeIndependentCopy)
			{
				if (displayFigure != null)
				{
					if (makeIndependentCopy)
						return displayFigure.copy();
					else
						return displayFigure;
				}

				// Create a composite figure so that the functions UV->XYZ can
				// be called on everything in one place.
				CompositeFigureUV result = new CompositeFigureUV();

				double emToCharHeight = getEmToCharHeightScale();
				TransformUV scaleTransform = TransformUV.newScale(emToCharHeight);

				TransformUV reflectionTransfrom = TransformUV.IDENTITY_TRANSFORM;
				if (getTextOrientation() == 2 && getPathFigure() == null)
				{
					PointUV origin = new PointUV(0.0, 0.0);
					VectorUV vu = new VectorUV(0.0, 1.0);
					AxisUV reflectionAxis = new AxisUV(origin, vu);
					reflectionTransfrom = TransformUV.newReflection(reflectionAxis);
				}

				int numberOfLines = HasPath ? ( textLines.isEmpty() ? 0 : 1 ) : textLines.size();   // Only the first line is shown if the text is plotted on a path
				double lineLength = 1.0;
				for (int i=0; i < numberOfLines; i++)
				{
					// Copied because applyTransform below changes the figure, and the line's own
					// cached figure must stay unscaled.
					FigureUV textLine = ((TextLine)textLines.at(i)).getDisplayFigure().copy();

					if (i == 0)
					{
						textLine.applyTransform(TransformUV.newConcatenation(new TransformUV[]
						{scaleTransform, reflectionTransfrom}));
						// Read after transforming, so it is the scaled width used to align the
						// later lines.
						lineLength = textLine.Extents.Width;
						result.addFigure(textLine);
					}
					else
					{
						TransformUV intraCellAlignment = null;
						if (textBundle.getHorizontalAlignment() == 0)
						{
							intraCellAlignment = TransformUV.IDENTITY_TRANSFORM;
						}
						else if (textBundle.getHorizontalAlignment() == 1)
						{
							double proportionalWidth = textLine.Extents.Width * emToCharHeight;
							intraCellAlignment = TransformUV.newTranslation(lineLength - proportionalWidth, 0.0);
						}
						else
						{
							double proportionalWidth = textLine.Extents.Width * emToCharHeight;
							intraCellAlignment = TransformUV.newTranslation((lineLength - proportionalWidth)/2.0, 0.0);
						}

						TransformUV translationDown = TransformUV.newTranslation(0, -lineSpacing * i);
						textLine.applyTransform(TransformUV.newConcatenation(new TransformUV[]
							{scaleTransform, intraCellAlignment, translationDown, reflectionTransfrom}));
						result.addFigure(textLine);
					}
				}

				AngleUV textAngle = HasPath ? AngleUV.fromDegrees(0) : getTextAngle();
				// The rotation is skipped when both the angle and figureTransform are neutral.
				if (!textAngle.Equals(AngleUV.ZERO) || !figureTransform.Equals(TransformUV.IDENTITY_TRANSFORM))
				{
					TransformUV angleTransform = TransformUV.newConcatenation(new TransformUV[]
							{ TransformUV.newRotation(textAngle), figureTransform });

					result.applyTransform(angleTransform);
				}

				displayFigure = result;

				if (makeIndependentCopy)
					return displayFigure.copy();
				else
					return displayFigure;
			}
		#endregion

		#region private helper functions
			/// <summary>
			/// Should be called when the font face changes and every line needs to be regenerataed.
			/// </summary>
			private void onFontChanged()
			{
				// delete all references from the Glyph figures map
				glyphFiguresMap.clear();

				// regenerate all textlines
				textLines.clear();
				// Lines were cleared without invalidate, so the map was emptied first;
				// updateTextLines now creates fresh lines that fetch all glyphs again.
				updateTextLines();
			}

			/// <summary>
			/// Should be called when the actual strings in the TextLines change.
			/// </summary>
			private void onTextChanged()
			{
				updateTextLines();
			}

			/// <summary>
			/// Should be called when the positions or the scaling of the characters change, but
			/// the strings themselves have not changed.
			/// </summary>
			/// <param name="bForceResetTextLines"></param>
			private void onSizePositionChanged(bool bForceResetTextLines = false)
			{
				// bForceResetTextLines asks for the TextLine caches to be cleared even without a
				// path.
				resetCachedDataImp(bForceResetTextLines);
			}
		#endregion

		#region resetCached data
			/** Recursively resets all cached data.
			*/
			public override void resetCachedData()
			{
				resetCachedDataImp(false);
			}

			/// <summary>
			/// Drops the path made by a producer and the combined figure. Off a path, a TextLine's
			/// figure only depends on its char offsets, so it survives size, spacing and angle
			/// changes. On a path, its placement depends on those settings, so it is reset too.
			/// </summary>
			private void resetCachedDataImp(bool bForceResetTextLines)
			{
				if (pathProducer != null)
				{
					// don't actually regenerate the path figure here --
					// wait until you figure out that it needs to be produced
					// for the processPrimitives call (which is called during rendering).
					// Until them, leave his pointing at a zombie in case anything else
					// refreshes.
					pathCompositeFigure = null;
				}

				displayFigure = null;    // not the original object, each use will clone it
				// HasPath goes through getPathFigure, so with a producer the path is requested
				// again here.
				if (HasPath || bForceResetTextLines)
				{
				 	// Reset all TextLine instances
					ForwardIterator fIt = textLines.start();
					while (fIt.hasMoreElements())
					{
						TextLine textLine = (TextLine) fIt.get();
						textLine.resetCachedData();

						fIt.advance();
					}
				}

				base.resetCachedData();
			}
		#endregion
		#endregion

		/// <summary>
		/// Builds the display figure into the cache without copying it, then passes the primitives
		/// of the glyph rectangles to the function.
		/// </summary>
		public override void processPrimitives(IFigureFunctionUV function)
		{
			getDisplayFigure(false);
			displayFigure.processPrimitives(function);
		}

		/// <summary>
		/// Prints the glyph data in the layout updateCharOffsets reads. The layout is: character
		/// count; then per character its x advance and contour count; per contour its curve count;
		/// per curve its type and point count, followed by that many x, y pairs.
		/// </summary>
		private static void debugGlyphDescription(int[] glyphDesciptionArray)
		{
			int index = 0;
			int numberOfChars = glyphDesciptionArray[index];
			index++;
			for (int i=0; i< numberOfChars; i++)
			{
				// First do the character metrics ...

				int xAdvance = glyphDesciptionArray[index];
				index++;
				int numberOfContours = glyphDesciptionArray[index];
				index++;

				System.Console.WriteLine(" Character[" + i.ToString() + "],  x advance = " + xAdvance.ToString() + ",  Number of contours = " + numberOfContours.ToString());

				// Then do the character contours ...

				for (int j=0; j< numberOfContours; j++)
				{
					int numberOfCurves = glyphDesciptionArray[index];
					index++;

					System.Console.WriteLine("   contour[" + j.ToString() + "] ... (" + numberOfCurves.ToString() + ") curves");

					// Then do each curve for this contour ...

					for (int k=0; k<numberOfCurves; k++)
					{
						int curveType = glyphDesciptionArray[index];
						index++;
						int numberOfPoints = glyphDesciptionArray[index];
						index++;

						System.Console.WriteLine("      curve[" + k.ToString() + "] ... type = " + curveType.ToString() + " ... # of points = " + numberOfPoints.ToString());

						// Then do each point for this curve ...

						for (int l=0; l< numberOfPoints; l++)
						{
							int x = glyphDesciptionArray[index];
							index++;
							int y = glyphDesciptionArray[index];
							index++;

							System.Console.WriteLine("         point[" + l.ToString() + "] = (" + x.ToString() + ", " + y.ToString() + ")");
						}
					}
				}
			}
		}

		#region DebugDumpable

			/// <summary>
			/// Lists each line and the use count of every glyph in the map.
			/// </summary>
			public override void debugDump(string prefix)
			{
				if (prefix == null)
					prefix = "";
				System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));

				prefix = prefix + "   ";
				System.Console.WriteLine(prefix + "Num TextLine's = " + textLines.size().ToString());
				for (int i = 0; i < textLines.size(); i++)
				{
					TextLine textLine = (TextLine) textLines.at(i);
					System.Console.WriteLine(prefix + "TextLine[" + i.ToString() + "] = \"" + textLine.getLineString() + "\"");
				}

				System.Console.WriteLine(prefix + "glyphFiguresMap.size() = " + glyphFiguresMap.size().ToString());

				if (glyphFiguresMap.size() > 0)
				{
					System.Console.WriteLine(prefix + "   Char useCount");
					System.Console.WriteLine(prefix + "   ---- --------");
				}

				System.Collections.IEnumerator en = glyphFiguresMap.keys();
				while(en.MoveNext())
				{
					char ch = (char) en.Current;
					Pair bundle = (Pair) glyphFiguresMap.get(ch);
					int count = (int) bundle.first;
					System.Console.WriteLine(prefix + "   "+ ch.ToString() + " " + count.ToString());
				}
			}
		#endregion

		#region class TextLine
			/// <summary>
			/// One line of text. It holds the line string, per-character start offsets, and caches
			/// for its figure, extents and tallest glyph height. Glyph outlines themselves live in
			/// the owner's glyphFiguresMap.
			/// </summary>
			public class TextLine
			{
				private string lineString = "";
				/// <summary>
				/// Running x offset where each character starts, in glyph units. An empty array
				/// together with a non-empty string means the offsets and glyph counts are not yet
				/// taken.
				/// </summary>
				private int[] charOffsets = new int[0];
					// This doesn't change as the scalings change, so instances
					// of LineText are valid until getLineString() != the
					// return value of the last getLineString() call.

				private CompositeFigureUV textLineDisplayFigure;

				/// <summary>
				/// Union of the placed glyph rectangles, filled while getDisplayFigure builds the
				/// figure.
				/// </summary>
				private ExtentUV extents;

				/// <summary>
				/// Height of the tallest unplaced glyph; null until computed.
				/// </summary>
				private double? maxCharHeight;

				private TextFigureUV enclosingTextFigureUV;

				public TextLine(TextFigureUV enclosingInstance)
				{
					enclosingTextFigureUV = enclosingInstance;
				}

				/// <summary>
				/// Shares the source's offset array and cached figure references instead of
				/// rebuilding them.
				/// </summary>
				public TextLine(TextLine that, TextFigureUV enclosingInstance)
				{
					lineString = that.lineString;
					charOffsets = that.charOffsets;
					textLineDisplayFigure = that.textLineDisplayFigure;
					extents = that.extents;
					maxCharHeight = that.maxCharHeight;
					enclosingTextFigureUV = enclosingInstance;
				}

				/// <summary>
				/// The offsets are trusted as given and the glyph map is not touched, so these
				/// characters have no counts from this line.
				/// </summary>
				public TextLine(String targetLineString, int[] targetCharOffsets, TextFigureUV enclosingInstance)
				{
					lineString = targetLineString;
					charOffsets = targetCharOffsets;
					enclosingTextFigureUV = enclosingInstance;
				}

				#region get/set functions
					public string getLineString()
					{
						return lineString;
					}

					/// <summary>
					/// Invalidates while the old string is still stored, so the glyph counts are
					/// released for the old characters.
					/// </summary>
					public void setLineString(string targetString)
					{
						if (targetString.CompareTo(lineString) != 0)
						{
							invalidate();
							lineString = targetString;
						}
					}

					/// <summary>
					/// Clears every cache and the offsets, so the next display request refetches
					/// glyph data.
					/// </summary>
					public void invalidate()
					{
						if (charOffsets.Length != 0)   // element removed from glyphMap only if it has not been encountered by updateCharOffsets()
							enclosingTextFigureUV.removeTextLineFromGlyphFiguresMap(this);
						textLineDisplayFigure = null;
						extents = null;
						maxCharHeight = null;
						charOffsets = new int[0];
					}

					/// <summary>
					/// Keeps charOffsets and glyph counts, so only the placement is redone on the
					/// next request.
					/// </summary>
					public void resetCachedData()
					{
						textLineDisplayFigure = null;
						extents = null;
						maxCharHeight = null;
					}

					public int[] getCharOffsets()
					{
						return charOffsets;
					}

					/// <summary>
					/// An empty line gives a zero extent and caches nothing. Otherwise building the
					/// display figure fills extents as a side effect.
					/// </summary>
					internal ExtentUV getExtents()
					{
						if (extents == null)
						{
							if (String.IsNullOrEmpty(lineString))
								return new ExtentUV(new PointUV(0.0, 0.0), new PointUV(0.0, 0.0));
							else
								getDisplayFigure();
						}

						return extents;
					}

					/// <summary>
					/// Returns 0 for an empty line so getEmToCharHeightScale can skip it.
					/// </summary>
					internal double getMaxCharHeight()
					{
						if (maxCharHeight == null)
						{
							if (String.IsNullOrEmpty(lineString))
								return 0.0;
							computeMaxCharHeight();
						}

						return (double) maxCharHeight;
					}
				#endregion

				/// <summary>
				/// Placement of one character in unscaled glyph units. Without a path it is just a
				/// shift by the character's offset. On a path, the character's centre is placed at
				/// a distance along the path, turned to the tangent, optionally mirrored over the U
				/// axis, and lifted by CharacterPathOffset em heights.
				/// </summary>
				public TransformUV getTransformAtIndex(int index, double startOffsetDistance, PointUV relativeToPoint, char targetChar)
				{
					CompositeFigureUV pathFigure = enclosingTextFigureUV.getPathFigure();

					if (pathFigure == null)
						return TransformUV.newTranslation(charOffsets[index], 0.0);

					bool bReflected = enclosingTextFigureUV.ReflectTextOverPath;
					TransformUV reflectFigure = TransformUV.IDENTITY_TRANSFORM;
					if (bReflected)
						reflectFigure = TransformUV.newReflection(AxisUV.AXIS_U);

					TransformUV offsetFigure = TransformUV.IDENTITY_TRANSFORM;
					double charOffsetV = enclosingTextFigureUV.CharacterPathOffset;
					if (charOffsetV < -5.0)
						charOffsetV = -5.0;
					else if (charOffsetV > 5.0)
						charOffsetV = 5.0;
					if (charOffsetV != 0.0)
					{
						int emHeight = enclosingTextFigureUV.getEmHeight();
						// The offset is in em heights: 0.5 with an em height of 2048 moves the
						// glyph 1024 units in V.
						offsetFigure = TransformUV.newTranslation(0, emHeight * charOffsetV);
					}

					double emToCharHeight = enclosingTextFigureUV.getEmToCharHeightScale();

					Pair targetGlyphBundle = (Pair) enclosingTextFigureUV.glyphFiguresMap.get(targetChar);
					double targetCharacterWidth = 0.0;
					// A character missing from the map gets zero width and this fallback extent.
					ExtentUV targetGlyphExtents = new ExtentUV(0.0, 0.0, 1.0, 1.0);
					if (targetGlyphBundle != null)
					{
						targetGlyphExtents =((CompositeFigureUV)targetGlyphBundle.second).Extents;
						targetCharacterWidth = targetGlyphExtents.Width;
					}

					// Distance from the glyph origin to its horizontal centre, so the centre
					// rather than the left edge sits on the path point.
					double characterKernOffset = targetCharacterWidth / 2.0 +  targetGlyphExtents.lower.u;

					double charpacingScale = enclosingTextFigureUV.CharacterSpacing;
					if (charpacingScale < 0.1)
						charpacingScale = 0.1;
					else if (charpacingScale > 5.0)
						charpacingScale = 5.0;

					int baseCharOffset = 0;
					if (charOffsets.Length > index)
						baseCharOffset = charOffsets[index];
					// With offset 1000, spacing 1, scale 0.001, width 500 and lower u of 20, the
					// kern offset is 270 and the distance is 1.0 + 0.27 plus the start distance.
					double charPositionDistance = baseCharOffset * charpacingScale * emToCharHeight + characterKernOffset * emToCharHeight;
					charPositionDistance += startOffsetDistance;

					PointUV valueOnPath;
					VectorUV tanOnPath;
					double distanceAlongPath;
					bool? parameterOnFigure;
					bool? parameterOnSegment;
					// Finds the point and tangent at that distance; only those two outputs are
					// used.
					pathFigure.evaluateAtDistanceAlong(charPositionDistance, out distanceAlongPath, out valueOnPath,
						out tanOnPath, out parameterOnFigure, out parameterOnSegment);

					TransformUV px1 = TransformUV.newRotation(tanOnPath.asAngle());

					VectorUV tempV01 = relativeToPoint.asVector().scale(-1.0);
					VectorUV tempV02 = valueOnPath.asVector().add(tempV01);
					// Divided by the scale because the line transform scales by emToCharHeight
					// afterwards; this keeps the path point exact in final coordinates.
					VectorUV tempV03 = tempV02.scale(1.0/emToCharHeight);
					TransformUV tf4 = TransformUV.newTranslation(tempV03.u, tempV03.v);
					VectorUV tempV04 = tanOnPath.scale(characterKernOffset);
					VectorUV tempV05 = tempV04.reverse();
					// Moves back by the kern offset along the tangent, so the glyph's centre lands
					// on the path point.
					TransformUV tf3 =  TransformUV.newTranslation(tempV05.u, tempV05.v);

					return TransformUV.newConcatenation(new TransformUV[]{offsetFigure, reflectFigure, px1, tf4, tf3});
				}

				/// <summary>
				/// Appends placed copies of this line's glyph outlines and returns the next loop
				/// id. Copies are taken so the shared outlines in the map stay unplaced.
				/// </summary>
				public int getPositionedGlyphFigures(Array positionedFigures, TransformUV positioningTransform, string baseSigniture, int nextLoopId)
				{
					// Builds the figure first, so the offsets and every glyph of the line are in
					// the map before they are looked up below.
					getDisplayFigure();   // update the charOffsets

					int[] aTemporaryRef = new int[1];
					aTemporaryRef[0] = nextLoopId;

					double pathPosBase = enclosingTextFigureUV.getPathStartAtDistance();
					PointUV relativeToPoint = enclosingTextFigureUV.getTextLocationPoint();

					char[] charArray = lineString.ToCharArray();
					for (int i = 0; i < charArray.Length; i++)
					{
						char ch = charArray[i];
						CompositeFigureUV glyphFigure = (CompositeFigureUV) ((CompositeFigureUV)
						((Pair) enclosingTextFigureUV.glyphFiguresMap.get(ch)).second).copy();
						String glyphSigniture = baseSigniture + "." + i;
						glyphFigure.Signature = glyphSigniture;

						TransformUV positioning = TransformUV.newConcatenation(new TransformUV[]
						{ getTransformAtIndex(i, pathPosBase, relativeToPoint, ch), positioningTransform });
						glyphFigure.applyTransform(positioning);
						// The test uses the seed passed in, so a non-positive seed makes the whole
						// line push plain figures.
						if (nextLoopId > 0)
						{
							HashMap loopIdMap = glyphFigure.getLoopIdMap(aTemporaryRef);
							Pair positionedFigureAndLoopIdMap = new Pair(glyphFigure, loopIdMap);
							positionedFigures.pushBack(positionedFigureAndLoopIdMap);
						}
						else
						{
							positionedFigures.pushBack(glyphFigure);
						}
					}

					// Whatever value getLoopIdMap left in the holder after the last glyph.
					return aTemporaryRef[0];
				}

				/// <summary>
				/// Places glyph-space point (0,0) for the first character, then scales it and adds
				/// the path start back. This undoes the relativeToPoint subtraction and gives a
				/// point in path coordinates. An empty line looks up a space for its kern offset.
				/// </summary>
				public PointUV getStartPositionOnPath()
				{
					if (lineString.Length != charOffsets.Length)
						updateCharOffsets();

					double pathPosBase = enclosingTextFigureUV.getPathStartAtDistance();

					char[] charArray = lineString.ToCharArray();
					char firstTextChar = ' ';
					if (charArray.Length > 0)
						firstTextChar = charArray[0];

					CompositeFigureUV pathFigure = enclosingTextFigureUV.getPathFigure();
					PointUV relativeToPoint = pathFigure.Start;
					TransformUV positioning = getTransformAtIndex(0, pathPosBase, relativeToPoint, firstTextChar);
					PointUV result = new PointUV(0.0, 0.0);
					result = positioning.transform(result);
					double emToCharHeight = enclosingTextFigureUV.getEmToCharHeightScale();
					result = result.scale(emToCharHeight);
					result = result.add(pathFigure.Start);

					return result;
				}

				/// <summary>
				/// Builds a figure from the placed extent of each glyph and fills extents and
				/// maxCharHeight along the way. It fetches glyph data first when the offset count
				/// does not match the string length.
				/// </summary>
				internal FigureUV getDisplayFigure()
				{
					if (textLineDisplayFigure == null)
					{
						textLineDisplayFigure = new CompositeFigureUV();
						extents = null;
						maxCharHeight = null;

						if (lineString.Length != charOffsets.Length)
							updateCharOffsets();

						double pathPosBase = enclosingTextFigureUV.getPathStartAtDistance();
						PointUV relativeToPoint = enclosingTextFigureUV.getTextLocationPoint();

						char[] charArray = lineString.ToCharArray();
						for (int i = 0; i < charArray.Length; i++)
						{
							char ch = charArray[i];
							FigureUV fig = ((Pair) enclosingTextFigureUV.glyphFiguresMap.get(ch)).second as FigureUV;
							ExtentUV extent = fig.Extents;
							double charHeight = extent.Height;

							// Off a path, the extent rectangle is shifted whole. On a path, each
							// side is transformed as a separate line, because rotation can turn
							// it.
							if (!enclosingTextFigureUV.HasPath)
							{
								extent = getTransformAtIndex(i, pathPosBase, relativeToPoint, ch).transform(extent);
								textLineDisplayFigure.addFigures(extent);
							}
							else
							{
								TransformUV tran = getTransformAtIndex(i, pathPosBase, relativeToPoint, ch);
								foreach(LineUV l in extent.Sides)
								{
									FigureUV flat = tran.transform((FigureUV) l);
									textLineDisplayFigure.addFigure(flat);
								}
								extent = tran.transform(extent);
							}

							// Empty extents after the first are left out of the union.
							if (extents == null)
								extents = extent;
							else if (extent != null && !extent.Empty)
								extents = extents.add(extent);

							// Heights come from the unplaced glyph, so rotation on a path does not
							// inflate them.
							if (maxCharHeight == null)
								maxCharHeight = charHeight;
							else if (extent != null && !extent.Empty)
								maxCharHeight = Math.Max(charHeight, (double)maxCharHeight);
						}
					}
					return textLineDisplayFigure;
				}

				/// <summary>
				/// Off a path, the figure build already gives the height. On a path, heights are
				/// read from the glyph outlines directly, without evaluating the path.
				/// </summary>
				internal void computeMaxCharHeight()
				{
					if (!enclosingTextFigureUV.HasPath)
					{
						getDisplayFigure();
						return;
					}

					maxCharHeight = null;

					if (lineString.Length != charOffsets.Length)
						updateCharOffsets();

					char[] charArray = lineString.ToCharArray();
					for (int i = 0; i < charArray.Length; i++)
					{
						char ch = charArray[i];
						CompositeFigureUV fig = (CompositeFigureUV)
							((Pair) enclosingTextFigureUV.glyphFiguresMap.get(ch)).second;
						ExtentUV extent = fig.Extents;
						double charHeight = extent.Height;

						if (maxCharHeight == null)
							maxCharHeight = charHeight;
						else if (!extent.Empty)
							maxCharHeight = Math.Max(charHeight, (double)maxCharHeight);
					}
				}

				/// <summary>
				/// Releases the GDI font handle made by ToHfont.
				/// </summary>
				[DllImport("gdi32.dll")]
				private static extern bool DeleteObject(System.IntPtr hObject);

				/// <summary>
				/// Fetches glyph data for the whole line at once and turns it into running start
				/// offsets. Each character occurrence adds one to its use count in the owner's map;
				/// outlines are parsed only for characters not yet in the map. The layout read here
				/// is the one printed by debugGlyphDescription.
				/// </summary>
				private void updateCharOffsets()
				{
					charOffsets = new int[lineString.Length];
					Font font = this.enclosingTextFigureUV.getFont();
					System.IntPtr tempValue = font.ToHfont();
					System.Array glyphData = new int[0];
					try
					{
						// The native handle is passed as a 64-bit integer.
						GdiPlusContext.Singleton.getGlyphInformation(this.lineString, tempValue.ToInt64(), ref glyphData);
					}
					finally
					{
						// Only Windows hands out a separate GDI font handle; elsewhere the handle is the
						// font itself and goes with it.
						if (Environment.OSVersion.Platform == PlatformID.Win32NT)
							DeleteObject(tempValue);
						// Disposed in the finally block so the font is released even if fetching
						// throws.
						font.Dispose();
					}
					int[] glyphDescription = (int[]) glyphData;
					int index = 0;

					int numChars = glyphDescription[index];
					index++;
					// On a count mismatch, the array keeps the string's length with all offsets at
					// 0, so later length checks do not fetch again, and no glyphs are added.
					if (numChars != charOffsets.Length)
					{
						System.Console.WriteLine("!!!!!! TextFigureUV.TextLine.updateCharOffsets() ... UNEXPECTED DATA FROM IGPContext.getGlyphInformation() !!!!!!!!!!!");
						return;
					}

					int distanceOffset = 0;

					char[] charArray = lineString.ToCharArray();
					for (int i = 0; i < numChars; i++)
					{
						// With advances of 600 and 550, the offsets become 0 and 600.
						charOffsets[i] = distanceOffset;

						char ch = charArray[i];
						bool isNewGlyph = true;   // we don't have a copy

						// A repeated character only raises its count; its data is still read below
						// so the read position stays in step.
						if (!enclosingTextFigureUV.glyphFiguresMap.isEmpty())
						{
							Object elem = enclosingTextFigureUV.glyphFiguresMap.get(ch);
							if (elem != null)
							{
								isNewGlyph = false;   // we DO have a copy
								Pair elemData = (Pair) elem;
								int useCount = (int)elemData.first + 1;
								elemData.first = useCount;
							}
						}

						CompositeFigureUV charPath = isNewGlyph ? new CompositeFigureUV() : null;

						// With compensation at a ratio of 1.5, an advance of 600 becomes 400.
						int charX = glyphDescription[index];
						if (enclosingTextFigureUV.bCompensateForWindowsScaling)
						{
							double dd = charX * (1.0 / TextFigureUV.LOGICAL_SIZE_Y);
							charX = (int)Math.Round(dd);
						}
						index++;
						int numContours = glyphDescription[index];
						index++;
						for (int contourIdx = 0; contourIdx < numContours; contourIdx++)
						{
							int primitiveCount = glyphDescription[index];
							index++;

							PointUV firstPoint = null;
							PointUV lastPoint = null;

							for (int primitiveIdx = 0; primitiveIdx < primitiveCount; primitiveIdx++)
							{
								int primitiveType = glyphDescription[index];
								index++;
								int pointCount = glyphDescription[index];
								index++;
								if (primitiveType == TT_PRIM_LINE)
								{
									if (isNewGlyph)
									{
										for (int ptIdx = 0; ptIdx < pointCount; ptIdx++)
										{
											int x = glyphDescription[index];
											index++;
											int y = glyphDescription[index];
											index++;

											// The first point of a contour's first primitive
											// starts the contour. Every later point, including the
											// first point of later line primitives, adds a segment
											// from the previous point.
											if (primitiveIdx == 0 && ptIdx == 0)
											{
												firstPoint = new PointUV(x, y);
												lastPoint = firstPoint;
											}
											else
											{
												PointUV nextPoint = new PointUV(x, y);

												FigureUV nextSegment = new LineUV(lastPoint, nextPoint);
												charPath.addFigure(nextSegment);
												lastPoint = nextPoint;
											}
										}
									}
									else
									{
										// Skips the x, y pairs of a glyph already in the map.
										index += pointCount * 2;
									}
								}
								else if (primitiveType == TT_PRIM_QSPLINE)
								{
									if (isNewGlyph)
									{
										// These are the many points that will be used to make up the
										// list of SplineSegment's to make the BSpline curve.  They
										// correspond word for word with the points array below.
										PointUV[] points = new PointUV[pointCount];

										for (int ptIdx = 0; ptIdx < pointCount; ptIdx++)
										{
											int x = glyphDescription[index];
											index++;
											int y = glyphDescription[index];
											index++;
											points[ptIdx] = new PointUV(x, y);
										}

										/*
										 * From the docs ...
										 *
										 * For a qspline, the vertices of the triangles of the polygon are computed as follows,
										 * using the points in the polyline as control points. Suppose we have n+2 points in the
										 * polyline, indexed from 0 to n+1, and let B(0), B(1), ..., B(n) denote the n triangles
										 * being computed; P(0), P(1), ..., P(n+1) denote the n+2 points.
										 * B(0) has vertices P(0), P(1), (P(1) + P(2))/2
										 * B(n) has vertices (P(n) + P(n+1))/2, P(n), P(n+1)
										 * B(i) has vertices (P(i) + P(i+1))/2, P(i+1), (P(i+1) + P(i+2))/2
										 * Smaller qsplines are computed if some of the points in the polyline are the same.
										 * If P(i) = P(i+1) or P(i+1) = P(i+2), then the i-th triangle of the polygon is degenerated to a line segment.
										 */

										PointUV pointA = null;   // initial point
										PointUV pointB = null;   // 'control' point
										PointUV pointC = null;   // 'end' point
										PointUV pointD = null;
										int idx;

										// The first primitive takes its start and control point
										// from its own points. Later primitives continue from the
										// previous end point and take their first point as the
										// control.
										if (primitiveIdx == 0)
										{
											firstPoint = points[0];
											pointA = points[0];
											pointB = points[1];
											idx = 2;
										}
										else
										{
											pointA = lastPoint;
											pointB = points[0];
											idx = 1;
										}

										// For a first primitive with points P0..P3, the pass at
										// idx 2 makes a curve P0, P1, mid(P1,P2). The pass at idx
										// 3 is the last, so it ends the curve at P3 with control
										// P2.
										for (; idx < pointCount; idx++)
										{
											if (idx == (pointCount - 1))
											{
												pointC = points[idx];
												lastPoint = pointC;
											}
											else
											{
												pointD = points[idx];
												pointC = PointUV.midPoint(pointB, pointD);
											}

											// control points for the BSpline
											double[] controlPointsForBSpline = new double[6];
											controlPointsForBSpline[0] = pointA.u;
											controlPointsForBSpline[1] = pointA.v;
											controlPointsForBSpline[2] = pointB.u;
											controlPointsForBSpline[3] = pointB.v;
											controlPointsForBSpline[4] = pointC.u;
											controlPointsForBSpline[5] = pointC.v;

											// Coincident points make the curve a straight segment,
											// handled without a spline.
											if (pointA.equals(pointB, Double.Epsilon) || pointB.equals(pointC, Double.Epsilon) || pointA.equals(pointC, Double.Epsilon))
											{
												if (pointA.equals(pointB, Double.Epsilon))
												{
													FigureUV nextSegment = new LineUV(pointA, pointC);

													charPath.addFigure(nextSegment);
													pointA = pointC;
													lastPoint = nextSegment.End;

													pointB = pointD;
												}
												else if (pointA.equals(pointC, Double.Epsilon))
												{
													FigureUV nextSegment = new LineUV(pointA, pointB);

													charPath.addFigure(nextSegment);
													pointA = pointB;
													lastPoint = nextSegment.End;

													pointB = pointD;
												}
												else
												{
													FigureUV nextSegment = new LineUV(pointB, pointC);

													charPath.addFigure(nextSegment);
													pointA = pointC;
													lastPoint = nextSegment.End;

													pointB = pointD;
												}
											}
											else if (doCurvePointsFallOnLine(pointA, pointB, pointC))
											{
												// Collinear points give the segment spanning the
												// other two, so no part of the curve is lost.
												LineUV l = getLineForPoints(pointA, pointB, pointC);
												charPath.addFigure(l);
												pointA = l.End;
												lastPoint = l.End;
												pointB = pointD;
											}
											else
											{
												// A proper quadratic piece, using A, B and C as its
												// three control points.
												BSplineCurveUV nextSegment = new BSplineCurveUV(
													2, false, 3, controlPointsForBSpline, null);
												nextSegment.setSegmentCount(24);
												charPath.addFigure(nextSegment);
												pointA = pointC;
												pointB = pointD;
											}
										}
									}
									else
									{
										index += pointCount * 2;
									}
								}
							}

							// Contours that end more than 0.25 units from their start are closed
							// with a straight edge.
							if (isNewGlyph && (!lastPoint.equals(firstPoint, 0.25)))
							{
								double dx = lastPoint.u - firstPoint.u;
								double dy = lastPoint.v - firstPoint.v;

								if ((dx != 0.0) || (dy != 0.0))
								{
									// close last edge on glyph
									FigureUV nextSegment = new LineUV(lastPoint, firstPoint);
									charPath.addFigure(nextSegment);
								}
							}
						}

						// The advance is added after storing, so each offset is where its own
						// character starts.
						distanceOffset = distanceOffset + charX;

						if ( isNewGlyph )  // we didn't copy it from the glyphFiguresMap
						{
							// The outline is scaled by the same factor as the advances, so shapes
							// and spacing agree.
							if (enclosingTextFigureUV.bCompensateForWindowsScaling)
								charPath.applyTransform(TransformUV.newScale(1.0 / TextFigureUV.LOGICAL_SIZE_Y));
							// New glyphs start with a use count of 1 for this occurrence.
							enclosingTextFigureUV.glyphFiguresMap.add(ch, new Pair(1, charPath));
						}
					}
				}

				#region DebugDumpable
					/// <summary>
					/// Prints the string, the offsets and the cached extents, if any.
					/// </summary>
					public void debugDump(string prefix)
					{
						if (prefix == null)
							prefix = "";
						System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));

						prefix = prefix + "   ";
						System.Console.WriteLine(prefix + "lineString = (" + lineString + ")");
						System.Console.WriteLine(prefix + "charOffsets.length = " + charOffsets.Length.ToString());
						if (charOffsets.Length != 0)
						{
							System.Console.Write (prefix + "   [");
							for (int i = 0; i < charOffsets.Length; i++)
							{
								if (i != 0)
									System.Console.Write(",");
								System.Console.Write(charOffsets[i]);
							}
							System.Console.WriteLine ("]");
						}
						System.Console.WriteLine(prefix + "displayFigure = " + ApplicationContext.getShortClassNameAndHash(textLineDisplayFigure));
						if (extents != null)
							extents.debugDump(prefix);
						else
							System.Console.WriteLine(prefix + "extents = null");
					}
				#endregion

				#region static methods
					/// <summary>
					/// True when any of the three points lies on the segment joining the other two.
					/// </summary>
					public static bool doCurvePointsFallOnLine(PointUV controlPointA, PointUV controlPointB, PointUV controlPointC)
					{
							LineUV l1 = new LineUV(controlPointA, controlPointB);
						LineUV l2 = new LineUV(controlPointB, controlPointC);
						LineUV l3 = new LineUV(controlPointA, controlPointC);

						// these are the side effect calls to order the points
						if (controlPointA.isOnLine(l2))
						return true;

						if (controlPointB.isOnLine(l3))
						return true;

						if (controlPointC.isOnLine(l1))
						return true;

						return false;
					}

					/// <summary>
					/// Returns the segment that contains the third point, in the same order of
					/// tests as doCurvePointsFallOnLine, so it is not null when that method
					/// returned true.
					/// </summary>
					public static LineUV getLineForPoints(PointUV controlPointA, PointUV controlPointB, PointUV controlPointC)
					{
						LineUV l1 = new LineUV(controlPointA, controlPointB);
						LineUV l2 = new LineUV(controlPointB, controlPointC);
						LineUV l3 = new LineUV(controlPointA, controlPointC);

						// these are the side effect calls to order the points
						if (controlPointA.isOnLine(l2))
						return l2;

						if (controlPointB.isOnLine(l3))
						return l3;

						if (controlPointC.isOnLine(l1))
						return l1;

						return null;
					}
				#endregion
			}
		#endregion
	}
}
