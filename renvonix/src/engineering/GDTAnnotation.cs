using System;
using System.Drawing;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.renvonix.executive.locale;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;
namespace com.renvonix.engineering
{
	/// <summary>A Form and Position annotation</summary>
	public class GDTAnnotation:Annotation
	{
		/// <summary>Character to represent a per unit length</summary>
		public static readonly System.String fCharacter = System.Convert.ToString('{');
		/// <summary>Character to represent Least Material Condition</summary>
		public static readonly System.String lCharacter = System.Convert.ToString('l');
		/// <summary>Character to represent Maximum Material Condition</summary>
		public static readonly System.String mCharacter = System.Convert.ToString('m');
		/// <summary>Character to represent a projected tolerance zone</summary>
		public static readonly System.String pCharacter = System.Convert.ToString('p');
		/// <summary>Character to represent Regardless of Feature Size</summary>
		public static readonly System.String sCharacter = System.Convert.ToString('s');
		/// <summary>The serial constant for the ANSI 1982 standard</summary>
		public const int ANSY1982 = 0;
		/// <summary>The serial constant for the ANSI 1994 standard</summary>
		public const int ANSY1994 = 1;
		/// <summary>Symbols to be used to create GD and T Annotations</summary>
		public static readonly System.String[] GDT_SYMBOLS = new System.String[]{"a", "e", "r", "g", "c", "f", "b", "j", "k", "d", "h", "u", "i", "t"};
        /// <summary>Description of the GD and T Symbols</summary>     
		public static readonly System.String[] GDT_SYMBOLS_DESCRIPTION = new System.String[]{LString.getLocalizedString("DOM_ANGULARITY"), LString.getLocalizedString("DOM_CIRCULARIT"), LString.getLocalizedString("DOM_CONCENTRIC"), LString.getLocalizedString("DOM_CYLINDRICI"), LString.getLocalizedString("DOM_FLATNESS"), LString.getLocalizedString("DOM_PARALLELIS"), LString.getLocalizedString("DOM_PERPENDICU"), LString.getLocalizedString("DOM_POSITION"), LString.getLocalizedString("DOM_PROFILE_OF_LINE"), LString.getLocalizedString("DOM_PROFILE_OF_SURFACE"), LString.getLocalizedString("DOM_SIMPLE_RUNOUT"), LString.getLocalizedString("DOM_STRAIGHTNE"), LString.getLocalizedString("DOM_SYMMETRY"), LString.getLocalizedString("DOM_TOTAL_RUNOUT")};
		/// <summary>Symbols to be used to draw GDTAnnotations</summary>
		private const System.String RENVONIX_SYMBOLS = "Renvonix Symbols";
		/// <summary>The spacing between various parts of the GDTAnnotation</summary>
		private const double SPACE = 0.1;
		/// <summary>The length of the arrows between the lower left, center and lower right <em>Renvonix Symbols</em> characters</summary>
		private const double BETWEEN_ARROW_LENGTH = 5.0;
		/// <summary>The relative position to control box annotation attachment</summary>
		public const int RELATIVE_PRIMARY = 0;
		/// <summary>The relative position to control box annotation attachment</summary>
		public const int RELATIVE_SECONDARY = 1;
		/// <summary>The relative position to control box annotation attachment</summary>
		public const int RELATIVE_TERTIARY = 2;
		/// <summary>The relative position to symbol box annotation attachment</summary>
		public const int PATTERN_PRIMARY = 3;
		/// <summary>The relative position to symbol box annotation attachment</summary>
		public const int PATTERN_SECONDARY = 4;
		/// <summary>The relative position to symbol box annotation attachment</summary>
		public const int PATTERN_TERTIARY = 5;
		/// <summary>The IGNORE profile tolerance</summary>
		public const int PROFILE_TOL_NONE = 0;
		/// <summary>The ALL_AROUND profiletolerance</summary>
		public const int PROFILE_TOL_ALL_AROUND = 1;
		/// <summary>The ALL_OVER profile tolerance</summary>
		public const int PROFILE_TOL_ALL_OVER = 2;
		/// <summary>The width factors</summary>
		private const double WIDTH_FACTOR_FOR_RENVONIX_SYMBOLS = 2.0;
		private const double WIDTH_FACTOR_FOR_NON_RENVONIX_SYMBOLS = 0.6;
		/// <summary>The attachment options for GDT annotations to the left of the control box</summary>
		private static readonly System.String[] attachmentOptions = new System.String[]{LString.getLocalizedString("DOM_LEFTBOTTO"), LString.getLocalizedString("DOM_LEFTMIDDL"), LString.getLocalizedString("DOM_LEFTTOP"), LString.getLocalizedString("DOM_RIGHTBOTT"), LString.getLocalizedString("DOM_RIGHTMIDD"), LString.getLocalizedString("DOM_RIGHTTOP")};

		private bool composite;
		private bool diametrical1Relative;

        private bool diametrical1Pattern = true;

        private bool diametrical2Relative;

        private bool diametrical2Pattern = true;

        private bool projected;

        private bool betweenPoints;

        private int standard;

        private int symbolRelativeIndex;

        private int symbolPatternIndex;

        private int tolMCIndex1Relative;

        private int tolMCIndex1Pattern;

        private int tolMCIndex2Relative;

        private int tolMCIndex2Pattern;

        private int profileTolerance;

        private String projectionHeight = "";

        private String tolerance1Relative = "";

        private String tolerance1Pattern = "";

        private String tolerance2Relative = "";

        private String tolerance2Pattern = "";

        private String betweenPoint1 = "";

        private String betweenPoint2 = "";

        private String tolerance1PatternRTF = "";

        private String tolerance2PatternRTF = "";

        private String tolerance1RelativeRTF = "";

        private String tolerance2RelativeRTF = "";
        
		private TextBundle symbolBundle;
        [System.NonSerialized]
        private PointUV[] attachmentPoints;
        [System.NonSerialized]
        private PointUV[] corners;
        [System.NonSerialized]
        private PointUV shoulderPoint;
		[System.NonSerialized]
		private Sequence annotationTexts;
        [System.NonSerialized]
		private TextBundle leftFormatBundle;
        [System.NonSerialized]
		private TextBundle centerFormatBundle;
        [System.NonSerialized]
        private UnitOptions unitOptions;
        private Sequence datumFrames = new Array();


		/// <summary>Constructs the new GD and T annotation</summary>
		/// <param name="annotationOptions">The annotation options</param>
		/// <param name="unitOptions">The unit options</param>
		/// <param name="headerProperties">The Entity Header properties</param>
		public GDTAnnotation(AnnotationOptions annotationOptions, UnitOptions unitOptions, EntityHeaderProperties headerProperties):base(annotationOptions, headerProperties)
		{
			initializeGDTAnnotation(unitOptions);
		}
		
		/// <summary>Constructs the new GDT annotation</summary>
		/// <param name="annotationOptions">The annotation options</param>
		/// <param name="unitOptions">The unit options</param>
		/// <param name="headerProperties">The Entity Header properties</param>
		/// <param name="anchorPoint">Leader destination</param>
		/// <param name="leaders">The leaders</param>
		public GDTAnnotation(AnnotationOptions annotationOptions, UnitOptions unitOptions, EntityHeaderProperties headerProperties, IPointProducerXYZ anchorPoint, Sequence leaders):base(annotationOptions, anchorPoint, leaders, headerProperties)
		{
			initializeGDTAnnotation(unitOptions);
		}
		
		/// <summary>Gets the point where the control box is attached</summary>
		public override PointUV AttachmentPoint
		{
			get
			{
				int attachmentPointIndex = getAttachmentPointIndex();
				// Only indices 0 to 5 are valid attachment slots. Any other index, or having no
				// leader, yields no attachment point.
				if (hasLeader() && attachmentPointIndex > - 1 && attachmentPointIndex < 6)
				{
					PointUV[] attachmentPoints = AttachmentPointsArray;
					if (attachmentPoints == null)
					{
						return null;
					}
					// The shoulder point is refreshed here because the attachment index may have
					// changed since the figure was last built.
					setShoulderPoint(); // Sets shoulder point if changed
					return attachmentPoints[attachmentPointIndex];
				}
				else
				{
					return null;
				}
			}
		}

        /// <summary>Gets the first point</summary>
        public virtual System.String BetweenPoint1
        {
            get
            {
                return betweenPoint1;
            }
            set { 
                this.betweenPoint1 = value;
                resetCachedData();
            }
        }

        /// <summary>Gets the second point</summary>
        public virtual System.String BetweenPoint2
        {
            get
            {
                return betweenPoint2;
            }
            set { 
                this.betweenPoint2 = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the DatumFrames Sequence containing 6 DatumFrames</summary>
		public virtual Sequence DatumFrames
		{
			get
			{
				return datumFrames;
			}
            set
            {
                this.datumFrames = value;
                resetCachedData();
            }
		}
		
		/// <summary>Gets the possible attachment points</summary>
		public override System.String[] PossibleAttachmentPoints
		{
			get
			{
				return attachmentOptions;
			}
		}

        /// <summary>Gets the primary datum for the MC Pattern Symbol</summary>
        public virtual Sequence PrimaryDatumForPattern
		{
			get
			{
                // These accessors assume datumFrames holds at least six DatumFrame entries,
                // indexed by the RELATIVE_ and PATTERN_ constants. A sequence set through
                // DatumFrames must keep that layout.
                return ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_PRIMARY)).Datums;
			}
		}

        /// <summary>Gets the primary datum for the lower frame (relative frame) </summary>
        public virtual Sequence PrimaryDatumForRelative
		{
			get
			{
                return ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_PRIMARY)).Datums;
			}
		}

        /// <summary>Gets the primary datum reference RTF for the MC Pattern Symbol</summary>
        public virtual System.String PrimaryDatumRefPatternRTF
		{
			get
			{
                return ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_PRIMARY)).ReferenceRTF;
			}

            set
            {
                ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_PRIMARY)).ReferenceRTF = value;
                resetCachedData();
            }
		}

        /// <summary>Gets the primary datum reference RTF for the lower frame (relative frame) </summary>
        public virtual System.String PrimaryDatumRefRelativeRTF
        {
            get
            {
                return ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_PRIMARY)).ReferenceRTF;
            }

            set
            {
                ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_PRIMARY)).ReferenceRTF = value;
                resetCachedData();
            }
        }
		
		/// <summary>Gets the projection height</summary>
		public virtual System.String ProjectionHeight
		{
			get
			{
				return projectionHeight;
			}
			set
			{
				// Trim throws on null, so these setters require a non-null string. The same
				// applies to the tolerance setters.
				projectionHeight = value.Trim();
				resetCachedData();
			}
		}

        /// <summary>Gets the secondary datum for the MC Pattern Symbol</summary>
        public virtual Sequence SecondaryDatumForPattern
		{
			get
			{
                return ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_SECONDARY)).Datums;
			}
		}

        /// <summary>Gets the secondary datum for the lower frame (relative frame) </summary>
        public virtual Sequence SecondaryDatumForRelative
		{
			get
			{
                return ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_SECONDARY)).Datums;
			}
		}

        /// <summary>Gets the secondary datum reference RTF for the MC Pattern Symbol</summary>
        public virtual System.String SecondaryDatumRefPatternRTF
		{
			get
			{
                return ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_SECONDARY)).ReferenceRTF;
			}

            set
            {
                ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_SECONDARY)).ReferenceRTF = value;
                resetCachedData();
            }
		}

        /// <summary>Gets the secondary datum reference RTF for the lower frame (relative frame) </summary>
        public virtual System.String SecondaryDatumRefRelativeRTF
        {
            get
            {
                return ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_SECONDARY)).ReferenceRTF;
            }

            set
            {
                ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_SECONDARY)).ReferenceRTF = value;
                resetCachedData();
            }
        }
		
		/// <summary>Gets the standard used to create this Annotation</summary>
		public virtual int Standard
		{
			get
			{
				return standard;
			}
			set
			{
				standard = value;
				resetCachedData();
			}
		}
		
		/// <summary>Gets the relative symbol index</summary>
		public virtual int SymbolRelativeIndex
		{
			get
			{
				return symbolRelativeIndex;
			}
			set
			{
				symbolRelativeIndex = value;
				resetCachedData();
			}
		}

		/// <summary>Gets the pattern symbol index</summary>
		public virtual int SymbolPatternIndex
		{
			get
			{
				return symbolPatternIndex;
			}
			set
			{
				symbolPatternIndex = value;
				resetCachedData();
			}
		}

        /// <summary>Gets the tertiary datum for the MC Pattern Symbol</summary>
        public virtual Sequence TertiaryDatumForPattern
		{
			get
			{
                return ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_TERTIARY)).Datums;
			}
		}

        /// <summary>Gets the tertiary datum for the lower frame (relative frame) </summary>
        public virtual Sequence TertiaryDatumForRelative
		{
			get
			{
                return ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_TERTIARY)).Datums;
			}
		}

        /// <summary>Gets the tertiary datum reference RTF for the MC Pattern Symbol</summary>
        public virtual System.String TertiaryDatumRefPatternRTF
		{
			get
			{
                return ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_TERTIARY)).ReferenceRTF;
			}

            set
            {
                ((DatumFrame)datumFrames.at(GDTAnnotation.PATTERN_TERTIARY)).ReferenceRTF = value;
                resetCachedData();
            }
		}

        /// <summary>Gets the tertiary datum reference RTF for the lower frame (relative frame) </summary>
        public virtual System.String TertiaryDatumRefRelativeRTF
        {
            get
            {
                return ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_TERTIARY)).ReferenceRTF;
            }

            set
            {
                ((DatumFrame)datumFrames.at(GDTAnnotation.RELATIVE_TERTIARY)).ReferenceRTF = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the first relative tolerance value</summary>
        public virtual System.String Tolerance1Relative
		{
            get
            {
                return tolerance1Relative;
            }
			set
			{
				tolerance1Relative = value.Trim();
                resetCachedData();
			}
		}

        /// <summary>Gets and Sets the first pattern tolerance value</summary>
        public virtual System.String Tolerance1Pattern
        {
            get
            {
                return tolerance1Pattern;
            }
            set
            {
                tolerance1Pattern = value.Trim();
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the second relative tolerance value</summary>
        public virtual System.String Tolerance2Relative
        {
            get
            {
                return tolerance2Relative;
            }
            set
            {
                tolerance2Relative = value.Trim();
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the second pattern tolerance value</summary>
        public virtual System.String Tolerance2Pattern
        {
            get
            {
                return tolerance2Pattern;
            }
            set
            {
                tolerance2Pattern = value.Trim();
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the first relative tolerance Material Condition.
        /// This integer corresponds to items on the Material Condition combobox.</summary>
        public virtual int TolMCIndex1Relative
        {
            get
            {
                return tolMCIndex1Relative;
            }
            set
            {
                tolMCIndex1Relative = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the first pattern tolerance Material Condition.
        /// This integer corresponds to items on the Material Condition combobox.</summary>
        public virtual int TolMCIndex1Pattern
        {
            get
            {
                return tolMCIndex1Pattern;
            }
            set
            {
                tolMCIndex1Pattern = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the second pattern tolerance Material Condition.
        /// This integer corresponds to items on the Material Condition combobox.</summary>
        public virtual int TolMCIndex2Pattern
        {
            get
            {
                return tolMCIndex2Pattern;
            }
            set
            {
                tolMCIndex2Pattern = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the second relative tolerance Material Condition.
        /// This integer corresponds to items on the Material Condition combobox.</summary>
        public virtual int TolMCIndex2Relative
        {
            get
            {
                return tolMCIndex2Relative;
            }
            set
            {
                tolMCIndex2Relative = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the first pattern tolerance value RTF</summary>
        public virtual System.String Tolerance1PatternRTF
        {
            get
            {
                return tolerance1PatternRTF;
            }
            set
            {
                tolerance1PatternRTF = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the second pattern tolerance value RTF</summary>
        public virtual System.String Tolerance2PatternRTF
        {
            get
            {
                return tolerance2PatternRTF;
            }
            set
            {
                tolerance2PatternRTF = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the first relative tolerance value RTF</summary>
        public virtual System.String Tolerance1RelativeRTF
        {
            get
            {
                return tolerance1RelativeRTF;
            }
            set
            {
                tolerance1RelativeRTF = value;
                resetCachedData();
            }
        }

        /// <summary>Gets and Sets the second relative tolerance value RTF</summary>
        public virtual System.String Tolerance2RelativeRTF
        {
            get
            {
                return tolerance2RelativeRTF;
            }
            set
            {
                tolerance2RelativeRTF = value;
                resetCachedData();
            }
        }
		
		/// <summary>Gets whether to use points to form the text instead of the symbol</summary>
		public virtual bool BetweenPoints
		{
			get
			{
				return betweenPoints;
			}
			set
			{
				betweenPoints = value;
				resetCachedData();
			}
		}

		/// <summary>Gets whether the first tolerance value is composite</summary>
		public virtual bool Composite
		{
			get
			{
				return composite;
			}
			set
			{
				composite = value;
				resetCachedData();
			}
		}
		
		/// <summary>Gets whether the relative tolerance includes a diametral symbol</summary>
		public virtual bool Diametrical
		{
			get
			{
				return diametrical1Relative;
			}
            set
            {
                diametrical1Relative = value;
                resetCachedData();
            }
		}
		
		/// <summary>Gets whether the annotation is on the left side of the model geometry (the leader goes to the right)</summary>
		public override bool LeaderToTheRight
		{
			get
			{
                // Indices 3 to 5 are the right-side slots.
                return getAttachmentPointIndex() > 2;
			}
        }

		/// <summary>Gets whether the pattern tolerance includes a diametral symbol</summary>
		public virtual bool PatternDiametrical
		{
			get
			{
				return diametrical1Pattern;
			}
            set
            {
                diametrical1Pattern = value;
                resetCachedData();
            }
		}

        /// <summary>Gets whether the first pattern tolerance is projected</summary>
		public virtual bool Projected
		{
			get
			{
				return projected;
			}
			set
			{
				projected = value;
				resetCachedData();
			}
		}

		/// <summary>Gets whether the second pattern tolerance includes a diametral symbol</summary>
		public virtual bool Pattern2Diametrical
		{
			get
			{
				return diametrical2Pattern;
			}
			set
			{
				diametrical2Pattern = value;
				resetCachedData();
			}
		}

		/// <summary>Gets whether the second value of the relative tolerance includes a diametral symbol</summary>
		public virtual bool Relative2Diametrical
		{
			get
			{
				return diametrical2Relative;
			}
            set
            {
                diametrical2Relative = value;
                resetCachedData();
            }
		}
		
		/// <summary>Gets information regarding the profile tolerance</summary>
		public virtual int ProfileTolerance
		{
			get
			{
				return profileTolerance;
			}
            set
            {
                profileTolerance = value;
                resetCachedData();
            }
		}

		public virtual UnitOptions UnitOptions
		{
			set
			{
				// The value is compared by reference, so only a different instance clears the
				// cached layout.
				if ((object)unitOptions != (object)value)
				{
					unitOptions = value;
					resetCachedData();
				}
			}
        }

		protected internal override FigureUV AnnotationFigure
		{
			get
			{
                CompositeFigureUV allFigures = new CompositeFigureUV();
                annotationTexts = new Array();
                FontDescription annotationFontOption = getAnnotationOptions().annotationFont;
                leftFormatBundle = new TextBundle(annotationFontOption, 32);
                centerFormatBundle = new TextBundle(annotationFontOption, 34);
				// The symbol bundle copies the annotation font, so the name and size changes below
				// do not alter the shared annotation font.
				symbolBundle = new TextBundle(new FontDescription(annotationFontOption), 34);
                symbolBundle.Font.FontName = GDTAnnotation.RENVONIX_SYMBOLS;
				// Symbol glyphs are drawn at 80% of the annotation font size.
				symbolBundle.Font.Size = (float)annotationFontOption.Size * 0.8f;

				Text[] symbolTexts = new Text[2];
                allFigures.addFigure(createControlFrame(symbolTexts));
				if (symbolTexts[0] != null) annotationTexts.add(symbolTexts[0]);
				if (symbolTexts[1] != null) annotationTexts.add(symbolTexts[1]);
                // X starts at 2 because the symbol control box takes the first 2 units of width.
                double currentX = 2; 
                double currentY = 0;
                
                CompositeFigureUV toleranceFigures = new CompositeFigureUV();
                Sequence toleranceTexts = new Array();
                currentX = createToleranceFrame(toleranceTexts, toleranceFigures, currentX, currentY, tolerance1Relative, tolerance1RelativeRTF, diametrical1Relative, tolMCIndex1Relative, false);
                currentX = createToleranceFrame(toleranceTexts, toleranceFigures, currentX, currentY, tolerance2Relative, tolerance2RelativeRTF, diametrical2Relative, tolMCIndex2Relative, false);
                allFigures.addFigure(toleranceFigures);
                foreach (Text t in toleranceTexts) annotationTexts.add(t);

                // Datum reference frames for a row are drawn only when that row's first tolerance
                // is non-empty.
                if (tolerance1Relative != null && tolerance1Relative.Length > 0)
                {
                    // The three relative datum frames occupy indices 0 to 2 of datumFrames. The
                    // pattern frames occupy indices 3 to 5.
                    for (int i = RELATIVE_PRIMARY; i < PATTERN_PRIMARY; i++)
                    {
                        CompositeFigureUV referenceFigures = new CompositeFigureUV();
                        Sequence referenceTexts = new Array();
                        currentX = createReferenceFrame(referenceTexts, referenceFigures, currentX, currentY, (DatumFrame)datumFrames.at(i));
                        allFigures.addFigure(referenceFigures);
                        foreach (Text t in referenceTexts) annotationTexts.add(t);
                    }
                }

                if (tolerance1Pattern != null && tolerance1Pattern.Length > 0)
                {
                    // The pattern row sits 2 units above the relative row, but only when a
                    // relative tolerance text was actually placed. Otherwise it takes row 0.
                    currentX = 2; currentY = toleranceTexts.size() > 0 ? 2 : 0;
                    CompositeFigureUV toleranceFiguresPattern = new CompositeFigureUV();
                    Sequence toleranceTextsPattern = new Array();
                    currentX = createToleranceFrame(toleranceTextsPattern, toleranceFiguresPattern, currentX, currentY,
                                                    tolerance1Pattern, tolerance1PatternRTF, diametrical1Pattern, 
                                                    tolMCIndex1Pattern, standard == GDTAnnotation.ANSY1994 && projected);
                    currentX = createToleranceFrame(toleranceTextsPattern, toleranceFiguresPattern, currentX, currentY, 
                                                    tolerance2Pattern, tolerance2PatternRTF, diametrical2Pattern, 
                                                    tolMCIndex2Pattern, standard == GDTAnnotation.ANSY1994 && projected);
                    allFigures.addFigure(toleranceFiguresPattern);
                    for (ForwardIterator tI = toleranceTextsPattern.start(); !tI.atEnd(); tI.advance())
                        annotationTexts.add(tI.get());
                    for (int i = PATTERN_PRIMARY; i < PATTERN_TERTIARY + 1; i++)
                    {
                        CompositeFigureUV referenceFigures = new CompositeFigureUV();
                        Sequence referenceTexts = new Array();
                        currentX = createReferenceFrame(referenceTexts, referenceFigures, currentX, currentY, (DatumFrame)datumFrames.at(i));
                        allFigures.addFigure(referenceFigures);
                        foreach (Text t in referenceTexts) annotationTexts.add(t);
                    }
                }

                // The projection box and the between-points row go below the frame. A projection
                // box takes row -2 and pushes the between row down to -4.
                currentY = -2;
                // ANSY1982 draws the projection as its own box below the frame. ANSY1994 instead
                // puts the projected symbol inline inside the pattern tolerance frame.
                if (projected && standard == ANSY1982)
                {
                    Sequence projTexts = new Array();
                    CompositeFigureUV projectionFigure = projection(projectionHeight, projTexts);
                    allFigures.addFigure(projectionFigure);
                    foreach (Text t in projTexts) annotationTexts.add(t);
                    currentY -= 2;
                }

                if ((allFigures == null) || (allFigures.countFigures() == 0))
                {
                    corners = null;
                }
                else
                {
                    // Corners are measured on a copy scaled into millimetres, because allFigures
                    // itself is scaled by getScale alone further down.
                    TransformUV t = TransformUV.newScale(GDTAnnotation.MILLIMETER_PER_POINTS * getScale());
                    FigureUV copy = allFigures.copy();
                    copy.applyTransform(t);
                    corners = copy.Extents.Corners;
                }
                // The between-points texts and arrow are added after the corners are taken, so
                // they do not widen the attachment box.
                if (betweenPoints)
                {
                    currentX = 0.5;
                    prepareFrameText(ref currentX, currentY, leftFormatBundle, betweenPoint1, annotationTexts);
                    CompositeFigureUV arrowFigure = betweenArrowFigure(ref currentX, currentY);
                    allFigures.addFigure(arrowFigure);
                    prepareFrameText(ref currentX, currentY, leftFormatBundle, betweenPoint2, annotationTexts);
                }
                // All layout above is in frame units of 2 per box height. This one scale turns it
                // into drawing size. Texts were already scaled when they were created.
                allFigures.applyTransform(TransformUV.newScale(getScale()));
                setShoulderPoint();
                if (bentLeader() && isShowingProfileTolerance() && shoulderPoint != null)
                {
                    allFigures.addFigure(new CircleUV(shoulderPoint, 0.5 * getScale()));
                    if (profileTolerance == PROFILE_TOL_ALL_OVER)
                    {
                        allFigures.addFigure(new CircleUV(shoulderPoint, 0.75 * getScale()));
                    }
                }
                // Figures were rebuilt, so attachment points must be derived again from the new
                // corners.
                attachmentPoints = null; // Resets the Attachment Points Array
                updateConstituentFiguresMap(allFigures);
                return allFigures;
			}
		}

		/// <summary>Fetches the attachment point for this GD and T annotation</summary>
		/// <param name="left">Whether to get the left or right attachment point</param>
		/// <returns>The attachment point</returns>
		protected override PointUV getAttachmentPoint(bool left)
		{
            PointUV[] points = AttachmentPointsArray;
            return points == null ? null : points[left ? 1 : 4];
		}
		
		/// <summary>Creates the text objects</summary>
		/// <returns>The text objects constituting this annotation</returns>
		protected internal override Sequence createTextObjects()
		{
			// Building the visible figure fills annotationTexts as a side effect, so that call
			// must come before the return.
			getVisibleAnnotationFigure();
			return annotationTexts;
		}

		private PointUV[] AttachmentPointsArray
		{
			get
			{
				// The array built below is never stored, so this cached branch only returns a
				// value if attachmentPoints is set somewhere else. Each call otherwise rebuilds
				// the array from corners.
				if (attachmentPoints != null)
				{
					return attachmentPoints;
				}
				// Corners are filled only by AnnotationFigure, so this stays null until the figure
				// has been built at least once and is not empty.
				if (corners == null)
				{
					return null;
				}
				// Slot order is left bottom, left middle, left top, right bottom, right middle,
				// right top, matching attachmentOptions. The indices 1 and 4 used elsewhere are
				// the two middles.
				PointUV[] newAttachmentPoints = new PointUV[6];
				newAttachmentPoints[0] = corners[0];
				newAttachmentPoints[1] = PointUV.midPoint(corners[0], corners[1]);
				newAttachmentPoints[2] = corners[1];
				newAttachmentPoints[3] = corners[2];
				newAttachmentPoints[4] = PointUV.midPoint(corners[2], corners[3]);
                // For a composite frame, the right middle attachment is moved halfway again toward
                // corner 3. With corners 2 and 3 at v = 0 and v = 4, the midpoint is at 2, and
                // this moves it to 3.
                if (composite)
                    newAttachmentPoints[4] = PointUV.midPoint(corners[3], newAttachmentPoints[4]);
				newAttachmentPoints[5] = corners[3];
				return newAttachmentPoints;
			}
		}
		
		/// <summary>Fetches the symbol index based on the symbol string that is passed in</summary>
		/// <param name="s">The symbol string</param>
		/// <returns>The index, a non-negative integer if the string is found, otherwise -1</returns>
		public static int getSymbolIndexForString(System.String s)
		{
			for (int i = 0; i < GDT_SYMBOLS.Length; i++)
			{
				// The input must not be null, because Equals is called on it.
				if (s.Equals(GDT_SYMBOLS[i]))
				{
					return i;
				}
			}
			return - 1;
		}

        /// <summary>Clears the datums for the pattern symbol</summary>
		public virtual void clearDatumsForPattern()
		{
			PrimaryDatumForPattern.clear();
			SecondaryDatumForPattern.clear();
			TertiaryDatumForPattern.clear();
		}

        /// <summary>Clears the primary, secondary and tertiary datums</summary>
		public virtual void clearDatumsForRelative()
		{
            PrimaryDatumForRelative.clear();
            SecondaryDatumForRelative.clear();
			TertiaryDatumForRelative.clear();
		}
		
		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
			// The copy's constructor creates six fresh datum frames. These are replaced below with
			// copies of this annotation's frames.
			GDTAnnotation copy = new GDTAnnotation(getAnnotationOptions(), unitOptions, HeaderProperties.copy(), new PointHolderXYZ(shoulder), leadersCopyTransform(roots, shoulder, false));

			// Set the Annotation (super-class) data
			superCopy(copy);

			// Deep-ish Copy ....
			copy.standard = standard;
			copy.symbolPatternIndex = symbolPatternIndex;
			copy.symbolRelativeIndex = symbolRelativeIndex;
			copy.tolMCIndex1Relative = tolMCIndex1Relative;
			copy.tolMCIndex2Relative = tolMCIndex2Relative;
			copy.tolMCIndex1Pattern = tolMCIndex1Pattern;
			copy.tolMCIndex2Pattern = tolMCIndex2Pattern;
			copy.composite = composite;
			copy.diametrical1Relative = diametrical1Relative;
			copy.diametrical1Pattern = diametrical1Pattern;
			copy.diametrical2Relative = diametrical2Relative;
			copy.diametrical2Pattern = diametrical2Pattern;
			copy.projected = projected;
			copy.tolerance1Relative = tolerance1Relative;
			copy.tolerance2Pattern = tolerance2Pattern;
			copy.tolerance2Relative = tolerance2Relative;
			copy.tolerance1Pattern = tolerance1Pattern;
			copy.projectionHeight = projectionHeight;
			copy.profileTolerance = profileTolerance;
			copy.projectionHeight = projectionHeight;
			copy.betweenPoints = betweenPoints;
			copy.betweenPoint1 = betweenPoint1;
			copy.betweenPoint2 = betweenPoint2;
            copy.tolerance1PatternRTF = tolerance1PatternRTF;
            copy.tolerance1RelativeRTF = tolerance1RelativeRTF;
            copy.tolerance2PatternRTF = tolerance2PatternRTF;
            copy.tolerance2RelativeRTF = tolerance2RelativeRTF;
			copy.setAttachmentPointIndex(getAttachmentPointIndex());
            
            //Copy the DatumFrames. 
			copy.datumFrames.clear();
            ForwardIterator arrows = datumFrames.start();
			while (!arrows.atEnd())
			{
                copy.datumFrames.add(((DatumFrame)arrows.get()).copy());
				arrows.advance();
			}
			return copy;
		}
		
		public override PointXYZ getSmartPoint(PlaneXYZ annotationPlane, bool attachToRight)
		{
			if (annotationPlane == null)
			{
				return null;
			}
			if (AttachmentPointsArray == null)
			{
				return null;
			}
            
            //Which point should the leader be attached to?
            setAttachmentPointIndex(attachToRight ? 4 : 1);
			PointUV leaderOffset = AttachmentPointsArray[getAttachmentPointIndex()];
			setShoulderPoint();
			PointUV anchorUV = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());
			// The leader offset is added in plane UV space to the anchor, then mapped back to
			// model space.
			return annotationPlane.mapUVtoXYZ(anchorUV.add(leaderOffset));
		}

		public override System.String ToString()
		{
			return LString.getLocalizedString("DOM_FEATURE_CONTROL_FRAME");
		}

        /// <summary>Updates the primary datums for the Pattern Symbol</summary>
		public virtual void updatePrimaryDatumForPattern(System.Object[] datums)
		{
			Sequence primDatums = PrimaryDatumForPattern;
			primDatums.clear();
			// Duplicate datums are dropped while input order is kept. The same pattern applies to
			// the five update methods below.
			for (int i = 0; i < datums.Length; i++)
			{
				if (!primDatums.contains(datums[i]))
					primDatums.add(datums[i]);
			}
            resetCachedData();
		}
		
        /// <summary>Updates the primary datum for the lower frame (relative frame).  
        /// Usually only 1 datum is passed but a string of length 3 is possible. </summary>
        public virtual void updatePrimaryDatumForRelative(System.Object[] datums)
        {
            Sequence primDatums = PrimaryDatumForRelative;
            primDatums.clear();
            for (int i = 0; i < datums.Length; i++)
            {
                if (!primDatums.contains(datums[i]))
                    primDatums.add(datums[i]);
            }
            resetCachedData();
        }

		/// <summary>Updates the secondary datums for the Pattern Symbol</summary>
		public virtual void updateSecondaryDatumForPattern(System.Object[] datums)
		{
			Sequence secDatums = SecondaryDatumForPattern;
			secDatums.clear();
			for (int i = 0; i < datums.Length; i++)
			{
				if (!secDatums.contains(datums[i]))
					secDatums.add(datums[i]);
			}
            resetCachedData();
		}

        /// <summary>Updates the secondary datum for the lower frame (relative frame). 
        /// Usually only 1 datum is passed but a string of length 3 is possible. </summary>
        public virtual void updateSecondaryDatumForRelative(System.Object[] datums)
        {
            Sequence secDatums = SecondaryDatumForRelative;
            secDatums.clear();
            for (int i = 0; i < datums.Length; i++)
            {
                if (!secDatums.contains(datums[i]))
                    secDatums.add(datums[i]);
            }
            resetCachedData();
        }

		/// <summary>Updates the tertiary datums for the Pattern Symbol</summary>
		public virtual void updateTertiaryDatumForPattern(System.Object[] datums)
		{
			Sequence terDatums = TertiaryDatumForPattern;
			terDatums.clear();
			for (int i = 0; i < datums.Length; i++)
			{
				if (!terDatums.contains(datums[i]))
					terDatums.add(datums[i]);
			}
            resetCachedData();
		}

        /// <summary>Updates the tertiary datums for the lower frame (relative frame). 
        /// Usually only 1 datum is passed but a string of length 3 is possible. </summary>
        public virtual void updateTertiaryDatumForRelative(System.Object[] datums)
        {
            Sequence terDatums =TertiaryDatumForRelative;
            terDatums.clear();
            for (int i = 0; i < datums.Length; i++)
            {
                if (!terDatums.contains(datums[i]))
                    terDatums.add(datums[i]);
            }
            resetCachedData();
        }

		/// <summary>Creates the "between arrow" figure</summary>
		/// <param name="currentX">The current left x-coordinate</param>
		/// <param name="currentY">The current lower y-coordinate</param>
		/// <returns>The between arrow figure</returns>
		private CompositeFigureUV betweenArrowFigure(ref double currentX, double currentY)
		{
            CompositeFigureUV arrowFigure = new CompositeFigureUV();
            PointUV leftPoint = new PointUV(currentX, currentY);
            PointUV rightPoint = leftPoint.offset(BETWEEN_ARROW_LENGTH, 0);
            arrowFigure.addFigure(new LineUV(leftPoint, rightPoint));
            // Two arrowheads point outward from each end, making a double-headed arrow. The x
            // cursor then moves past the arrow plus a 0.5 gap.
            ArrowHead arrowHead2Right = new ArrowHead(1.6, 0.8, 1);
            arrowFigure.addFigure(arrowHead2Right.getFigure(leftPoint, rightPoint, 1));
            ArrowHead arrowHead2Left = new ArrowHead(1.6, 0.8, 1);
            arrowFigure.addFigure(arrowHead2Left.getFigure(rightPoint, leftPoint, 1));
            currentX += BETWEEN_ARROW_LENGTH + 0.5;
			return arrowFigure;
		}
		
		/// <summary>Creates the control box figure</summary>
		/// <param name="length">The length of the box in millimeters</param>
		/// <returns>The control box figure</returns>
		private CompositeFigureUV box(double length)
		{
            CompositeFigureUV boxFigure = new CompositeFigureUV();
			// The box is centred on v = 0 and spans -1 to 1, so each row is 2 units tall.
			boxFigure.addFigure(new RectangleUV(new PointUV(0, - 1), length, 2, AngleUV.ZERO));
			return boxFigure;
		}
		
		private CompositeFigureUV createControlFrame(Text[] symbolTexts)
		{
            CompositeFigureUV controlBoxFigure = new CompositeFigureUV();
			int currentY = 0;
			// A composite frame draws one symbol box stretched to double height, covering both
			// rows. It needs both first tolerances and a valid pattern symbol.
			if (composite && tolerance1Relative != null && tolerance1Relative.Length > 0 && tolerance1Pattern != null && tolerance1Pattern.Length > 0 && symbolPatternIndex > - 1)
			{
                // symbolTexts slot 0 always holds the pattern symbol and slot 1 the relative
                // symbol. Either may stay null.
                symbolTexts[0] = new Text(new PointUV(1, 1).scale(getScale()), symbolBundle, GDT_SYMBOLS[symbolPatternIndex]);
                FigureUV figure = controlBox();
				// Scaling the box from v -1..1 to -2..2 and shifting it up by 1 gives -1..3. That
				// spans row 0 and row 2.
				figure.applyTransform(TransformUV.newScale(1, 2));
				figure.applyTransform(TransformUV.newTranslation(0, 1));
                controlBoxFigure.addFigure(figure);
			}
			else
			{
				if (tolerance1Relative != null && tolerance1Relative.Length > 0 && symbolRelativeIndex > - 1)
				{
                    symbolTexts[1] = new Text(new PointUV(1, currentY).scale(getScale()), symbolBundle, GDT_SYMBOLS[symbolRelativeIndex]);
                    FigureUV figure = controlBox();
                    controlBoxFigure.addFigure(figure);
					// When a relative row exists, the pattern symbol box is stacked one box height
					// above it. Otherwise the pattern box takes row 0.
					currentY += 2;
				}
				if (tolerance1Pattern != null && tolerance1Pattern.Length > 0 && symbolPatternIndex > - 1)
				{
                    symbolTexts[0] = new Text(new PointUV(1, currentY).scale(getScale()), symbolBundle, GDT_SYMBOLS[symbolPatternIndex]);
                    FigureUV figure = controlBox();
                    figure.applyTransform(TransformUV.newTranslation(0, currentY));
                    controlBoxFigure.addFigure(figure);
				}
			}
			return controlBoxFigure;
		}
		
		/// <summary>Creates the figure of size '2' representing the control box</summary>
		private FigureUV controlBox()
		{
			return box(2);
		}
		
		private System.String getMCCharacterFromIndex(int mcIndex)
		{
			switch (mcIndex)
			{

				case 1:  return GDTAnnotation.mCharacter;

				case 2:  return GDTAnnotation.lCharacter;

				case 3:  return GDTAnnotation.sCharacter;

				case 4:  return GDTAnnotation.fCharacter;

				// Index 0 is treated as no modifier by the callers. Any other unknown index falls
				// back to the maximum material character.
				default: return GDTAnnotation.mCharacter;
			}
		}

        private void initDatumFrames()
        {
            // There are exactly six frames: relative primary, secondary and tertiary, then pattern
            // primary, secondary and tertiary.
            for (int i = 0; i < 6; i++) datumFrames.add(new DatumFrame());
            resetCachedData();
        }

		private void initializeGDTAnnotation(UnitOptions unitOptions)
		{
			// The property setter is used, so the cached layout is reset as well.
			UnitOptions = unitOptions;
            initDatumFrames();
			// New annotations attach at the left middle point by default.
			setAttachmentPointIndex(1);
			return ;
		}
		
		/// <summary>Gets whether the profile tolerance should be shown</summary>
		private bool isShowingProfileTolerance()
		{
			return profileTolerance == PROFILE_TOL_ALL_AROUND || profileTolerance == PROFILE_TOL_ALL_OVER;
		}
		
		private CompositeFigureUV projection(System.String s, Sequence projText)
		{
			double scale = getScale();
            CompositeFigureUV projectionFigure = new CompositeFigureUV();
			FigureUV figure = controlBox();
			// The projection box width grows with the height text at 0.8 units per character. The
			// unit box of width 2 is scaled by half of the target width so it ends at that width.
			double symbolWidth = 0.8 * s.Length;
			figure.applyTransform(TransformUV.newScale((0.5 + symbolWidth + SHOULDER_LENGTH_RATIO + SPACE) / 2, 1));
			figure.applyTransform(TransformUV.newTranslation(0, - 2));
            projectionFigure.addFigure(figure);
            PointUV rightP = new PointUV(0.5, -2);
            Text text = new Text(rightP.scale(scale), leftFormatBundle, s);
            projText.add(text);
            // The projected symbol is placed just past the height text, 1 unit beyond its
            // estimated width.
            PointUV leftP = new PointUV(symbolWidth + 1.0, -2);
            Text projection = new Text(leftP.scale(scale), symbolBundle, GDTAnnotation.pCharacter);
            projText.add(projection);
			return projectionFigure;
		}

        /// <summary>creates Reference Frame</summary>
        private double createReferenceFrame(Sequence referenceTexts, CompositeFigureUV referenceFigure, double locationX, double locationY, DatumFrame datumFrame)
        {

            int mcIndex = datumFrame.getMCIndex();
            double currentX = locationX;
            // Only the plain-text length of the reference RTF decides whether the frame is empty.
            // RTF with only formatting counts as empty.
            int s = RichTextHelper.getTextFromRTF(datumFrame.ReferenceRTF).Trim().Length;
            Sequence datums = datumFrame.Datums;
            // An empty datum frame adds no box and no width, so the next frame starts at the same
            // x.
            if (datums.size() == 0 && s == 0)
            {
                return currentX;
            }
            currentX += 0.5;

            for (int d = 0; d < datums.size(); d++)
            {
                String currentDatum = (System.String)datums.at(d);
                // Later datums in the same frame are prefixed with a dash, giving a form such as
                // "A- B".
                if (d > 0) currentDatum = "- " + currentDatum;
                prepareFrameText(ref currentX, locationY, leftFormatBundle, currentDatum, referenceTexts);
                // A fixed gap separates the datum text from its material condition character.
                currentX += 0.7055555555555555;
                // A modifier is drawn for any non-zero index, except index 3, which the ANSY1994
                // branch leaves undrawn.
                if (mcIndex != 0 && !(mcIndex == 3 && standard == GDTAnnotation.ANSY1994))
                    prepareFrameText(ref currentX, locationY, symbolBundle, getMCCharacterFromIndex(mcIndex), referenceTexts);
            }
            //Add the Datum Reference RTF at the end of the Reference Frame. 
            string datumRefRTF = datumFrame.ReferenceRTF;
            datumRefRTF = RichTextHelper.setFontOnRichText(datumRefRTF, getAnnotationOptions().annotationFont.getFont());
            prepareFrameText(ref currentX, locationY, leftFormatBundle, datumRefRTF, referenceTexts);

            // The box spans from the frame's start x to the final x after all texts. Its width is
            // therefore the sum of the text widths and gaps.
            RectangleUV referenceBox = new RectangleUV(new PointUV(0, -1), currentX - locationX, 2, AngleUV.ZERO);
            referenceBox.applyTransform(TransformUV.newTranslation(locationX, locationY));
            referenceFigure.addFigure(referenceBox);
            return currentX;

        }

        /// <summary>Creates Tolerance Frame using the passed parameters. </summary>
		private double createToleranceFrame(Sequence toleranceTexts, CompositeFigureUV toleranceFigure, double locationX, double locationY, System.String toleranceString, System.String toleranceRTF, bool isDiametrical, int mcIndex, bool includeProjected)
		{

			double currentX = locationX;
			// An empty tolerance draws nothing and leaves x unchanged, so the second tolerance of
			// a row can be skipped.
			if (toleranceString == null || toleranceString.Length == 0)
			{
				return currentX;
			}
			currentX += 0.5;
			
			// The diameter symbol comes from the unit options when they are set, and from a
			// default constant when they are not.
			System.String dia = unitOptions == null ? DimensionConstants.DIAMETER_STRING : unitOptions.DiameterSymbol;
			System.String textString = isDiametrical ? (dia + toleranceString) : toleranceString;
			prepareFrameText(ref currentX, locationY, leftFormatBundle, textString, toleranceTexts);
			currentX += 0.7055555555555555;
			if (mcIndex != 0 && !(mcIndex == 3 && standard == ANSY1994))
			{
				prepareFrameText(ref currentX, locationY, symbolBundle, getMCCharacterFromIndex(mcIndex), toleranceTexts);
			}
			if (includeProjected)
			{
				prepareFrameText(ref currentX, locationY, symbolBundle, GDTAnnotation.pCharacter, toleranceTexts);
				// After the projected character, x is moved back slightly so the projection height
				// sits close to the symbol.
				currentX -= MILLIMETER_PER_POINTS;
				prepareFrameText(ref currentX, locationY, leftFormatBundle, projectionHeight, toleranceTexts);
				currentX += 0.5291666666666666;
			}
            toleranceRTF = RichTextHelper.setFontOnRichText(toleranceRTF, getAnnotationOptions().annotationFont.getFont());
            prepareFrameText(ref currentX, locationY, leftFormatBundle, toleranceRTF, toleranceTexts);
            RectangleUV toleranceBox = new RectangleUV(new PointUV(0, -1), currentX - locationX, 2, AngleUV.ZERO);
            toleranceBox.applyTransform(TransformUV.newTranslation(locationX, locationY));
            toleranceFigure.addFigure(toleranceBox);
			return currentX;
		}

        private void prepareFrameText(ref double newX, double locationY, TextBundle textFormatBundle, String textString, Sequence frameTexts)
        {

            // An empty string adds no text and no width. Only the exact empty string is skipped,
            // not whitespace.
            if (textString == "") return;
            Text displayText = new Text(new PointUV(newX, locationY), textFormatBundle, textString);
            displayText.AnchorPoint = displayText.AnchorPoint.scale(getScale());
            frameTexts.add(displayText);
            //Here we want to check to see if its Rich Text and calculate width. 
            if (RichTextHelper.isRichText(textString))
            {
                // Rich text width is estimated per run. Symbol font characters count 2.0 units
                // each and other characters count 0.6. For example, "0.05" is 4 × 0.6 = 2.4.
                foreach (RtfToMetafile.Line line in new RtfToMetafile().getLines(textString) )
                {
                    foreach (RtfToMetafile.TextRun run in line.TextRuns)
                    {
                        double sWidthFactor = run.Font.Name.Equals(TextConstants.RENVONIX_SYMBOLS_FONT_NAME) ?
                            WIDTH_FACTOR_FOR_RENVONIX_SYMBOLS : WIDTH_FACTOR_FOR_NON_RENVONIX_SYMBOLS;
                        newX += run.Text.Length * sWidthFactor;
                    }
                }
            }  
            else
            {
                // Plain text is measured by its decoded character count × 0.6, not by real font
                // metrics.
                newX += RtfToPlainText.decode(textString).Length * WIDTH_FACTOR_FOR_NON_RENVONIX_SYMBOLS;
            }
        }
		
		private void setShoulderPoint()
		{
			PointUV[] attachmentPts = AttachmentPointsArray;
			int attachmentPtIndex = getAttachmentPointIndex();
			// The shoulder point only moves when every condition holds. Otherwise it keeps its
			// last value and is not cleared.
			if (hasLeader() && bentLeader() && attachmentPts != null && isShowingProfileTolerance() && attachmentPtIndex > - 1 && attachmentPtIndex < 6)
			{
				// Attachment points are kept in millimetres, so they are scaled back to points
				// here, then pushed outward by the scaled shoulder length: left for indices 0 to
				// 2, right for indices 3 to 5.
				shoulderPoint = attachmentPtIndex < 3 ? attachmentPts[attachmentPtIndex].scale(POINTS_PER_MILLIMETER).offset(- getScale() * SHOULDER_LENGTH_RATIO, 0) : attachmentPts[attachmentPtIndex].scale(POINTS_PER_MILLIMETER).offset(getScale() * SHOULDER_LENGTH_RATIO, 0);
			}
		}
	}
}
