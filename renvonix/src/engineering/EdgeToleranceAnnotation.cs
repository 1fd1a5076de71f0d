/*
 * Draws an edge tolerance annotation as two lines from the origin, one along U and one along V,
 * and places the limit texts beside them. In standard mode the texts sit along the vertical line;
 * in directional mode one text sits at the end of each line. The vertical line's sign comes from
 * flipIndicator, which setFlipIndicator derives from the first leader before the figure or the
 * texts are built, so both agree. Every property setter calls resetCachedData, so changing a limit
 * type or text makes the cached figure and texts rebuild. Line length also grows with long
 * standard-mode texts.
 */
using System;
using com.renvonix.geometry;
using com.renvonix.utils;
using jgl = com.objectspace.jgl;
using com.renvonix.parametrics;

namespace com.renvonix.engineering
{
    public class EdgeToleranceAnnotation : Annotation
    {
        /// <summary>
        /// Either STANDARD_EDGE_TOLERANCE or DIRECTIONAL_EDGE_TOLERANCE; any other value still
        /// draws the lines but creates no texts.
        /// </summary>
        private int edgeToleranceType = STANDARD_EDGE_TOLERANCE;
        /// <summary>
        /// Limit types hold one of the EDGE_TOLERANCE_ values. Standard mode reads the first and
        /// second type/text pairs, and directional mode reads the vertical and horizontal pairs.
        /// </summary>
        private int verticalDirectionLimitType = EDGE_TOLERANCE_NONE;
        private int secondDirectionLimitType = EDGE_TOLERANCE_NONE;
        private int firstDirectionLimitType = EDGE_TOLERANCE_NONE;
        private int horizontalDirectionLimitType = EDGE_TOLERANCE_NONE;
        private string verticalDirectionLimitText = "";
        private string secondDirectionLimitText = "";
        private string firstDirectionLimitText = "";
        private string horizontalDirectionLimitText = "";
        /// <summary>
        /// +1 draws the vertical line upward in V and -1 downward; it keeps its last value while
        /// there is no leader.
        /// </summary>
        [NonSerialized()] private int flipIndicator = 1;

		public EdgeToleranceAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties)
			: base(annotationOptions, headerProperties)
         {
        }

        public EdgeToleranceAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties, IPointProducerXYZ anchorPoint, jgl.Sequence leaders)
           : base(annotationOptions, anchorPoint, leaders, headerProperties)
           {
        }
        /// <summary>
        /// The copy is built at the shoulder with transformed leaders, and superCopy brings over
        /// base state. The nine tolerance values are then assigned through the setters, each of
        /// which clears the copy's cached data.
        /// </summary>
        public override Annotation copyTransform(jgl.Sequence roots, PointXYZ shoulder)
        {
            EdgeToleranceAnnotation newAnno = new EdgeToleranceAnnotation(getAnnotationOptions(), HeaderProperties.copy(), new PointHolderXYZ(shoulder), leadersCopyTransform(roots, shoulder, false));
            this.superCopy(newAnno);
            newAnno.EdgeToleranceType = EdgeToleranceType;
            newAnno.VerticalDirectionLimitType = VerticalDirectionLimitType;
            newAnno.SecondDirectionLimitType = SecondDirectionLimitType;
            newAnno.FirstDirectionLimitType = FirstDirectionLimitType;
            newAnno.HorizontalDirectionLimitType = HorizontalDirectionLimitType;
            newAnno.VerticalDirectionLimitText = VerticalDirectionLimitText;
            newAnno.SecondDirectionLimitText = SecondDirectionLimitText;
            newAnno.FirstDirectionLimitText = FirstDirectionLimitText;
            newAnno.HorizontalDirectionLimitText = HorizontalDirectionLimitText;
            return newAnno;
        }

        public int EdgeToleranceType
        {
            get { return this.edgeToleranceType; }
            set { this.edgeToleranceType = value; this.resetCachedData(); }
        }
        public string FirstDirectionLimitText
        {
            get { return this.firstDirectionLimitText; }
            set { this.firstDirectionLimitText = value; this.resetCachedData(); }
        }
        public int FirstDirectionLimitType
        {
            get { return this.firstDirectionLimitType; }
            set { this.firstDirectionLimitType = value; this.resetCachedData(); }
        }
        public string HorizontalDirectionLimitText
        {
            get { return this.horizontalDirectionLimitText; }
            set { this.horizontalDirectionLimitText = value; this.resetCachedData(); }
        }
        public int HorizontalDirectionLimitType
        {
            get { return this.horizontalDirectionLimitType; }
            set { this.horizontalDirectionLimitType = value; this.resetCachedData(); }
        }
        public string SecondDirectionLimitText
        {
            get { return this.secondDirectionLimitText; }
            set { this.secondDirectionLimitText = value; this.resetCachedData(); }
        }
        public int SecondDirectionLimitType
        {
            get { return this.secondDirectionLimitType; }
            set { this.secondDirectionLimitType = value; this.resetCachedData(); }
        }

        /// <summary>
        /// This is to determine whether or not we need to update the annotation figure when we update the annotation.  
        /// </summary>
        public override bool shouldUpdateAnnotationFigure()
        {
            // Recomputing also stores the new direction, so a second call with unchanged leaders
            // returns false.
            int old = flipIndicator;
            this.setFlipIndicator();
            return (old != flipIndicator);

        }
        public string VerticalDirectionLimitText
        {
            get { return this.verticalDirectionLimitText; }
            set { this.verticalDirectionLimitText = value; this.resetCachedData(); }
        }
        public int VerticalDirectionLimitType
        {
            get { return this.verticalDirectionLimitType; }
            set { this.verticalDirectionLimitType = value; this.resetCachedData(); }
        }
        /// <summary>
        /// Lengths and gaps are in unscaled figure units; the figure and the text points are
        /// multiplied by getScale() afterwards.
        /// </summary>
        static double FIGURE_LENGTH = 3.0;
        static double TOLERANCE_TEXT_GAP = .5;
        /// <summary>
        /// 1.5 × 0.5 = 0.75, the extra U distance between a sign and its limit text.
        /// </summary>
        static double EDGE_TOLERANCE_TEXT_GAP = 1.5 * TOLERANCE_TEXT_GAP;
        /// <summary>
        /// Positions along the vertical line for the second (0.66) and first (0.33) limit rows in
        /// standard mode.
        /// </summary>
        static double SECOND_DIR_TEXT_LOCATION_PARAMETER = .66;
        static double FIRST_DIR_TEXT_LOCATION_PARAMETER = .33;
        /// <summary>
        /// Texts up to this many characters fit the base length; each extra character lengthens
        /// both lines by one unit.
        /// </summary>
        static int DEFAULT_TEXT_LENGTH_FIT = 4;

        /// <summary>
        /// Plus and minus draw a single sign, plus-minus draws PLUS_MINUS_SIGN, and none draws no
        /// sign.
        /// </summary>
        public static int EDGE_TOLERANCE_NONE = 0;
        public static int EDGE_TOLERANCE_PLUS = 1;
        public static int EDGE_TOLERANCE_MINUS = 2;
        public static int EDGE_TOLERANCE_PLUS_MINUS = 3;
        static string PLUS_SIGN = "+";
        static string MINUS_SIGN = "-";
        static string PLUS_MINUS_SIGN = RichTextHelper.simpleMakeRichText("`", FontDescription.RENVONIX_SYMBOLS, false);

        public static int STANDARD_EDGE_TOLERANCE = 0;
        public static int DIRECTIONAL_EDGE_TOLERANCE = 1;

        protected internal override FigureUV AnnotationFigure
        {
            get
            {
                // Recomputes the flip first so the vertical line matches the current leader; both
                // lines share the origin and are scaled together.
                this.setFlipIndicator();
                CompositeFigureUV newFig = new CompositeFigureUV();
                newFig.addFigure(this.getHorizontalLine());
                newFig.addFigure(this.getVerticalLine());
                newFig.applyTransform(TransformUV.newScale(this.getScale()));
                return newFig;
            }
        }

        protected internal override jgl.Sequence createTextObjects()
        {
            jgl.Sequence newTextObjects = new jgl.Array();
            this.setFlipIndicator();
            double currentScale = this.getScale();
            LineUV verticalLine = this.getVerticalLine();

            TextBundle sizedFont = new TextBundle(this.getFont(), RichTextHelper.HATCH_ALIGNMENT);
            if (this.edgeToleranceType == STANDARD_EDGE_TOLERANCE)
            {
                // If either row is plus-minus, one combined text replaces both rows. It uses the
                // first row's text when the first is plus-minus and the second's otherwise, and
                // the other row is not shown.
                if (this.firstDirectionLimitType == EDGE_TOLERANCE_PLUS_MINUS || this.secondDirectionLimitType == EDGE_TOLERANCE_PLUS_MINUS)
                {
                    string singleLimitText = this.firstDirectionLimitType == EDGE_TOLERANCE_PLUS_MINUS ? this.firstDirectionLimitText : this.secondDirectionLimitText;
                    string singlePlusMinusLimitText = this.getDirectionLimitString(EDGE_TOLERANCE_PLUS_MINUS, singleLimitText, RichTextHelper.HATCH_ALIGNMENT);
                    // Placed at the vertical line's midpoint, 0.5 unit to the right, then scaled.
                    Text singlePlusMinusLimitGraphicsText = new Text(verticalLine.getMidpoint().offset(TOLERANCE_TEXT_GAP, 0.0).scale(currentScale), sizedFont, singlePlusMinusLimitText);
                    newTextObjects.add(singlePlusMinusLimitGraphicsText);
                }
                else
                {
                    // Each row has a sign text and, 0.75 unit further right, its limit text; the
                    // second row sits at 0.66 of the vertical line and the first row at 0.33.
                    PointUV secondDirectionLocationPoint = verticalLine.getParametricPoint(SECOND_DIR_TEXT_LOCATION_PARAMETER).offset(TOLERANCE_TEXT_GAP, 0.0);
                    Text secondDirectionLimitTypeGraphicsText = new Text(secondDirectionLocationPoint.scale(currentScale), sizedFont, this.getDirectionLimitTypeString(this.secondDirectionLimitType));
                    Text secondDirectionLimitGraphicsText = new Text(secondDirectionLocationPoint.offset(EDGE_TOLERANCE_TEXT_GAP, 0.0).scale(currentScale), sizedFont, this.secondDirectionLimitText);
                    PointUV firstDirectionLocationPoint = verticalLine.getParametricPoint(FIRST_DIR_TEXT_LOCATION_PARAMETER).offset(TOLERANCE_TEXT_GAP, 0.0);
                    Text firstDirectionLimitTypeGraphicsText = new Text(firstDirectionLocationPoint.scale(currentScale), sizedFont, this.getDirectionLimitTypeString(this.firstDirectionLimitType));
                    Text firstDirectionLimitGraphicsText = new Text(firstDirectionLocationPoint.offset(EDGE_TOLERANCE_TEXT_GAP, 0.0).scale(currentScale), sizedFont, this.firstDirectionLimitText);

                    newTextObjects.add(secondDirectionLimitTypeGraphicsText);
                    newTextObjects.add(secondDirectionLimitGraphicsText);
                    newTextObjects.add(firstDirectionLimitTypeGraphicsText);
                    newTextObjects.add(firstDirectionLimitGraphicsText);
                }
            }
            else if (this.edgeToleranceType == DIRECTIONAL_EDGE_TOLERANCE)
            {
                // When the line points down (flipIndicator -1) the text goes below its end with
                // underline alignment, and otherwise above it with overline alignment; either way
                // it is offset by 0.25 unit in V.
                string verticalDirectionLimitString = this.getDirectionLimitString(this.verticalDirectionLimitType, this.verticalDirectionLimitText, this.flipIndicator < 0 ? RichTextHelper.UNDERLINE_ALIGNMENT : RichTextHelper.OVERLINE_ALIGNMENT);
                TextBundle bottomAlignedSizedFont = new TextBundle(this.getFont(), RichTextHelper.OVERLINE_ALIGNMENT); ;
                TextBundle topAlignedSizedFont = new TextBundle(this.getFont(), RichTextHelper.UNDERLINE_ALIGNMENT); ;

                Text verticalDirectionLimitGraphicsText = new Text(this.getVerticalLine().End.offset(0.0, this.flipIndicator * 0.5 * TOLERANCE_TEXT_GAP).scale(currentScale), this.flipIndicator < 0 ? topAlignedSizedFont : bottomAlignedSizedFont, verticalDirectionLimitString);
                string horizontalDirectionLimitString = this.getDirectionLimitString(this.horizontalDirectionLimitType, this.horizontalDirectionLimitText, RichTextHelper.HATCH_ALIGNMENT);
                // The horizontal limit text sits 0.375 unit past the horizontal line's end.
                Text horizontalDirectionLimitGraphicsText = new Text(this.getHorizontalLine().End.offset(0.75 * TOLERANCE_TEXT_GAP, 0.0).scale(currentScale), sizedFont, horizontalDirectionLimitString);

                newTextObjects.add(verticalDirectionLimitGraphicsText);
                newTextObjects.add(horizontalDirectionLimitGraphicsText);
            }

            return newTextObjects;
        }

        private string getDirectionLimitString(int directionLimitType, string directionLimitText, int alignment)
        {
            // Joins the sign and the limit text into one rich-text string with the given alignment
            // and the annotation font.
            return RichTextHelper.appendRichTextStrings(new string[] { this.getDirectionLimitTypeString(directionLimitType), directionLimitText }, alignment, this.getFont());
        }

        private string getDirectionLimitTypeString(int directionLimitType)
        {
            string directionLimitTypeString = "";
            if (directionLimitType == EDGE_TOLERANCE_PLUS || directionLimitType == EDGE_TOLERANCE_MINUS)
            {
                directionLimitTypeString = directionLimitType == EDGE_TOLERANCE_PLUS ? PLUS_SIGN : MINUS_SIGN;
                // Plus and minus are made into rich text with the font returned by
                // getFont().copy(), its FontName set to Consolas.
                FontDescription zeroCrossingVersion = this.getFont().copy();
                zeroCrossingVersion.FontName = "Consolas";
                directionLimitTypeString = RichTextHelper.makeRichText(directionLimitTypeString, 0, zeroCrossingVersion);
            }
            else if (directionLimitType == EDGE_TOLERANCE_PLUS_MINUS)
            {
                directionLimitTypeString = PLUS_MINUS_SIGN;
            }

            // Types outside 1 to 3 return the empty string, so only the limit text appears.
            return directionLimitTypeString;
        }

        private LineUV getHorizontalLine()
        {
            return new LineUV(PointUV.ORIGIN_UV, PointUV.ORIGIN_UV.offset(VectorUV.UNIT_NORMAL_U.scale(FIGURE_LENGTH + this.getTextLengthIncrement())));
        }

        private double getTextLengthIncrement()
        {
            // Example: in standard mode with first text "0.125" (5 characters) and second "0.1"
            // (3), the increment is max(5, 3) - 4 = 1, so both lines are 4 units long. Texts of 4
            // characters or fewer give 0, and directional mode always gives 0.
            double textLengthIncrement = 0.0;
            if (this.edgeToleranceType == STANDARD_EDGE_TOLERANCE)
            {
                textLengthIncrement = Math.Max(Math.Max(this.secondDirectionLimitText.Length, this.firstDirectionLimitText.Length) - DEFAULT_TEXT_LENGTH_FIT, 0);
            }
            return textLengthIncrement;
        }

        private LineUV getVerticalLine()
        {
            // The length is multiplied by flipIndicator, so the end point lies at negative V when
            // flipped.
            return new LineUV(PointUV.ORIGIN_UV, PointUV.ORIGIN_UV.offset(VectorUV.UNIT_NORMAL_V.scale(this.flipIndicator * (FIGURE_LENGTH + this.getTextLengthIncrement()))));
        }
     
        private void setFlipIndicator()
        {
            // Only the first leader counts: if its ToPoint is higher in y than its FromPoint, the
            // line flips downward (-1), and otherwise it points upward (+1).
            if (this.hasLeader())
            {
                Leader theLeader = (Leader)Leaders.front();
                this.flipIndicator = theLeader.ToPoint.getPoint().y > theLeader.FromPoint.getPoint().y ? -1 : 1;
            }
        }
    }
}
