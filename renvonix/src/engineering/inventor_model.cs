/*
 * Draws a surface-finish symbol and its text labels for engineering annotations, and turns
 * measurement values into display strings for one or more unit segments. FinishAnnotation stores
 * its finish data as strings and integer codes, and every value setter except FlipText calls
 * resetCachedData. AnnotationFigure combines small line, arc and circle figures, and
 * createTextObjects places trimmed text at fixed positions; both are in symbol units and
 * multiplied by getScale(). Value formatting goes through getFormattedString, which picks a shared
 * builder by segment type and calls createString. createString calls setFields and
 * getSegmentString for each segment in order, and passes each segment's Remainder on as the value
 * for the next one.
 */
namespace com.renvonix.engineering {
    using System;
    using System.Globalization;
    using System.Text;
    using System.Xml.Serialization;
    using com.renvonix.utils;
    using com.renvonix.geometry;
    using com.objectspace.jgl;

    //
    // Annotation Classes (.NET Version)
    //

    /// <summary> Surface Finish.
    /// </summary>
    [Serializable()]
    public class FinishAnnotation : Annotation
    {
        /// <summary> Standards.
        /// </summary>
        public const int STANDARD_ANSI = 0;
        /// <summary>
        /// Standard codes. AnnotationFigure treats any code below STANDARD_JIS as ANSI or ISO, and
        /// createTextObjects adds text only when the standard is not STANDARD_JIS.
        /// </summary>
        public const int STANDARD_ISO = 1;
        public const int STANDARD_JIS = 2;

        /// <summary> Symbol Types.
        /// </summary>
        public const int SYMBOL_BASIC = 0;
        /// <summary>
        /// Codes 0 to 2 are handled only for ANSI/ISO and codes 3 to 7 only for JIS; a code that
        /// does not match its standard hits the debug assert and adds no symbol.
        /// </summary>
        public const int SYMBOL_MACHINING_REQUIRED = 1;
        public const int SYMBOL_MACHINING_PROHIBITED = 2;
        public const int SYMBOL_JIS_TEXTURE1 = 3;
        public const int SYMBOL_JIS_TEXTURE2 = 4;
        public const int SYMBOL_JIS_TEXTURE3 = 5;
        public const int SYMBOL_JIS_TEXTURE4 = 6;
        public const int SYMBOL_JIS_NO_MACHINING = 7;

        /// <summary>
        /// Labels for the two attachment sides. Index 0 is the left anchor and index 1 the right
        /// anchor, the same indices that getAttachmentPointIndex and setAttachmentPointIndex use.
        /// </summary>
        private static readonly string[] attachmentOptions = new string[] 
		{ 
			com.renvonix.executive.locale.LString.getLocalizedString("DOM_LEFT"),
			com.renvonix.executive.locale.LString.getLocalizedString("DOM_RIGHT")
		};


        /// <summary> Roughness lay directions.
        /// </summary>
        public const int LAY_NONE = 0;
        /// <summary>
        /// Lay codes select the prefix that LayString puts before the roughness spacing;
        /// LAY_PERPENDICULAR also adds the perpendicular mark to the figure.
        /// </summary>
        public const int LAY_PARALLEL = 1;
        public const int LAY_PERPENDICULAR = 2;
        public const int LAY_CROSSED = 3;
        public const int LAY_MULTIDIRECTIONAL = 4;
        public const int LAY_CIRCULAR = 5;
        public const int LAY_RADIAL = 6;
        public const int LAY_PARTICULATE = 7;

        private String allowance = string.Empty;
        private String maxRoughness = string.Empty;
        private String method = string.Empty;

        /// <summary>
        /// Text should flipped or not
        /// </summary>
        private bool flipTextRequired;
        private String minRoughness = string.Empty;
        private String roughnessSpacing = string.Empty;
        private String sampleLength = string.Empty;
        private String waveSpacing = string.Empty;
        private String waviness = string.Empty;

        /// <summary> Leader anchors.
        /// </summary>
        private static readonly PointUV LEFT_ANCHOR = new PointUV(-1.5, 0.0);
        /// <summary>
        /// Leader anchors in unscaled symbol units. The right anchor's u equals TAN_60, the u of
        /// the top of the long leg, and the leader line drawn in AnnotationFigure joins the two
        /// anchors.
        /// </summary>
        private static readonly PointUV RIGHT_ANCHOR = new PointUV(1.732, 0.0);
        private int lay;
        private int standard;
        private int symbol;

        /// <summary>
        /// A rise of 3.0 over a run of 1.732 makes the long leg of the basic symbol 60 degrees from
        /// horizontal, since 1.732 is about tan 60°.
        /// </summary>
        private const double TAN_60 = 1.732;

        /// <summary>
        /// Get the Possible Attachment Points.
        /// </summary>
        ///
        /// <value> The possible attachment points.
        /// </value>
        public override string[] PossibleAttachmentPoints
        {
            get { return attachmentOptions; }
        }

        /// <summary> Intrinsic attachment point of annotation.
        /// </summary>
        public override PointUV AttachmentPoint
        {
            get
            {
                if (hasLeader())
                {
                    // Index 1 selects the right anchor and any other index the left one. This
                    // matches LeaderToTheRight, which checks for an index above zero.
                    PointUV anchor = (getAttachmentPointIndex() == 1 ? RIGHT_ANCHOR : LEFT_ANCHOR);
                    // The anchor is scaled by the annotation scale times MILLIMETER_PER_POINTS.
                    // The figure itself is scaled by getScale() alone.
                    PointUV angled = anchor.scale(getScale() * Annotation.MILLIMETER_PER_POINTS);
                    // The offset is rotated by the annotation's rotation angle so the attachment
                    // point follows the rotated symbol. getAttachmentPoint(bool) below returns the
                    // same offset without rotating it.
                    return TransformUV.newRotation(getRotationAngle()).transform(angled);
                }
                // With no leader, the symbol attaches at its own origin.
                return PointUV.ORIGIN_UV;
            }
        }

        /// <summary> Allowance field (Removal Allowance).
        /// </summary>
        public virtual string Allowance
        {
            set
            {
                this.allowance = value;
                // The figure and text derive from these fields, so each setter clears cached data
                // to have them rebuilt.
                resetCachedData();
            }

            get { return allowance; }
        }

        /// <summary> Create the graphic figure.
        /// </summary>
        /// <returns> figure
        /// </returns>
        protected internal override FigureUV AnnotationFigure
        {
            get
            {
                var figure = new CompositeFigureUV();

                // Covers ANSI (0) and ISO (1). The JIS branch below is a separate check, so only
                // one of the two branches runs.
                if (standard < STANDARD_JIS)
                {
                    if (symbol == SYMBOL_BASIC)
                    {
                        // primary symbol
                        figure.addFigure(basicSymbol());
                    }
                    else if (symbol == SYMBOL_MACHINING_REQUIRED)
                    {
                        // primary symbol
                        figure.addFigure(basicSymbol());

                        // machining required symbol (line)
                        figure.addFigure(machinedSymbol());
                    }
                    else if (symbol == SYMBOL_MACHINING_PROHIBITED)
                    {
                        // primary symbol
                        figure.addFigure(basicSymbol());

                        // machining prohibited symbol (circle)
                        figure.addFigure(noMachinedSymbol());
                    }
                    else
                    {
                        System.Diagnostics.Debug.Assert(false, "This should never happen");
                    }

                    // require perpendicular symbol to indicate that a texture line must be attached to
                    // the surface finish symbol.
                    if (lay == LAY_PERPENDICULAR)
                    {
                        // A perpendicular lay always gets both the ⊥ mark and the texture line,
                        // even when no spacing text is set.
                        figure.addFigure(perpendicularSymbol());
                        figure.addFigure(textureSymbol());
                    }

                    // otherwise, indicate no texture line requirement
                    // or the requirement that texture spacing be provided.
                    if ((lay != LAY_PERPENDICULAR) && (LayString.Length + WaveString.Length +
                                                       this.sampleLength.Length > 0))
                    {
                        // The texture line is drawn whenever any lay, waviness or sample-length
                        // text would be shown. LayString already has a letter or "=" prefix for
                        // the parallel, crossed, multidirectional, circular and radial lays, so
                        // those lays always draw the line. LAY_NONE draws it only when some of
                        // that text is set.
                        figure.addFigure(textureSymbol());
                    }
                }

                if (standard == STANDARD_JIS)
                {
                    // JIS symbols are triangle groups of one to four, or a pair of arcs for "no
                    // machining"; none of them draw the ANSI basic symbol.
                    switch (symbol)
                    {
                        case SYMBOL_JIS_TEXTURE1:
                            figure.addFigure(jis1Symbol());
                            break;
                        case SYMBOL_JIS_TEXTURE2:
                            figure.addFigure(jis2Symbol());
                            break;
                        case SYMBOL_JIS_TEXTURE3:
                            figure.addFigure(jis3Symbol());
                            break;
                        case SYMBOL_JIS_TEXTURE4:
                            figure.addFigure(jis4Symbol());
                            break;
                        case SYMBOL_JIS_NO_MACHINING:
                            figure.addFigure(jisNoMachinedSymbol());
                            break;
                        default:
                            System.Diagnostics.Debug.Assert(false, "This should never happen");
                            break;
                    }
                }

                if (hasLeader())
                {
                    // The leader underline runs from LEFT_ANCHOR to RIGHT_ANCHOR and is drawn for
                    // either attachment side.
                    figure.addFigure(new LineUV(LEFT_ANCHOR, RIGHT_ANCHOR));
                }

                // Scaling is applied once, after all parts are added, so every part scales around
                // the origin, which is the symbol's point.
                figure.applyTransform(TransformUV.newScale(getScale()));

                // The figure comes back null when nothing was added, for example a JIS standard
                // with an unmatched symbol code and no leader.
                if (!figure.FigureEmpty)
                {
                    return figure;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary> Roughness lay direction.
        /// </summary>
        public virtual int Lay
        {
            set
            {
                this.lay = value;
                resetCachedData();
            }

            get { return lay; }
        }

        /// <summary> Maximum roughness height.
        /// </summary>
        public virtual string MaxRoughness
        {
            set
            {
                this.maxRoughness = value;
                resetCachedData();
            }

            get { return maxRoughness; }
        }

        /// <summary> Production method.
        /// </summary>
        public virtual string Method
        {
            set
            {
                this.method = value;
                resetCachedData();
            }

            get { return method; }
        }

        /// <summary> Minimum roughness height.
        /// </summary>
        public virtual string MinRoughness
        {
            set
            {
                this.minRoughness = value;
                resetCachedData();
            }

            get { return minRoughness; }
        }

        /// <summary> Roughness spacing.
        /// </summary>
        public virtual string RoughnessSpacing
        {
            set
            {
                this.roughnessSpacing = value;
                resetCachedData();
            }

            get { return roughnessSpacing; }
        }

        /// <summary> Sample Length for sampling measurements
        /// </summary>
        public virtual String SampleLength
        {
            set
            {
                this.sampleLength = value;
                resetCachedData();
            }

            get { return sampleLength; }
        }

        /// <summary> Surface finish standard.
        /// </summary>
        public virtual int Standard
        {
            set
            {
                this.standard = value;
                resetCachedData();
            }

            get { return standard; }
        }

        /// <summary> Surface finish symbol type.
        /// </summary>
        public virtual int Symbol
        {
            set
            {
                this.symbol = value;
                resetCachedData();
            }

            get { return symbol; }
        }

        /// <summary> Waviness height.
        /// </summary>
        public virtual string Waviness
        {
            set
            {
                this.waviness = value;
                resetCachedData();
            }

            get { return waviness; }
        }

        /// <summary> Waviness spacing.
        /// </summary>
        public virtual string WaveSpacing
        {
            set
            {
                this.waveSpacing = value;
                resetCachedData();
            }

            get { return waveSpacing; }
        }

        public override bool LeaderToTheRight
        {
            // True only for attachment index 1 or higher; index 0 means the leader is on the left.
            get { return getAttachmentPointIndex() > 0; }
        }

        /// <summary>
        /// <para>
        /// Gets or sets flipText value.
        /// </para>
        /// </summary>
        /// <value>
        /// <para>
        /// True if text should be redundered flipped wise otherwise false.
        /// </para>
        /// </value>
        public virtual bool FlipText
        {
            get { return flipTextRequired; }
            // Unlike the other setters, this one does not call resetCachedData.
            set { flipTextRequired = value; }
        }

        /// <summary> Roughness parameter clause.
        /// </summary>
        private string LayString
        {
            get
            {
                // Builds the spacing clause shown above the symbol. The prefixes are "=", "X",
                // "M", "C" and "R", and "P" for particulate under ANSI only. An unknown lay code
                // gives an empty string, and the texture-line check in AnnotationFigure then
                // ignores it.
                switch (lay)
                {
                    case LAY_NONE:
                        return roughnessSpacing;
                    case LAY_PARALLEL:
                        return "= " + roughnessSpacing;
                    case LAY_PERPENDICULAR:
                        return roughnessSpacing;
                    case LAY_CROSSED:
                        return "X " + roughnessSpacing;
                    case LAY_MULTIDIRECTIONAL:
                        return "M " + roughnessSpacing;
                    case LAY_CIRCULAR:
                        return "C " + roughnessSpacing;
                    case LAY_RADIAL:
                        return "R " + roughnessSpacing;
                    case LAY_PARTICULATE:
                        // Under ISO the particulate lay shows only the spacing. createTextObjects
                        // also moves it to the bare-text position, 1.7.
                        return standard == STANDARD_ANSI ? "P " + roughnessSpacing : roughnessSpacing;
                    default:
                        return "";
                }
            }
        }

        /// <summary> Waviness parameter clause.
        /// </summary>
        private string WaveString
        {
            get
            {
                // Joins height and spacing with a hyphen when a spacing is set. For waviness
                // "0.005" and spacing "2" this gives "0.005-2"; with no spacing only the height is
                // returned, which may itself be empty.
                if (this.waveSpacing.Length != 0)
                {
                    return waviness + "-" + waveSpacing;
                }
                else
                {
                    return waviness;
                }
            }
        }

        /// <summary> Create a surface finish.
        /// </summary>
        public FinishAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties,
            IPointProducerXYZ anchorPoint, Sequence leaders) : base(annotationOptions, anchorPoint, leaders,
            headerProperties)
        {
            // New finishes start attached on the left.
            setAttachmentPointIndex(0);
        }

        /// <summary> Create a surface finish.
        /// </summary>
        public FinishAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties)
            : base(annotationOptions, headerProperties)
        {
            setAttachmentPointIndex(0);
        }

        /// <summary> Make a copy of this annotation transformed.
        /// </summary>
        public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
        {
            // The copy takes the shoulder point as its anchor and gets leaders transformed from
            // the given roots. The header properties are copied rather than shared.
            var result = new FinishAnnotation(getAnnotationOptions(), HeaderProperties.copy(),
                new PointHolderXYZ(shoulder), leadersCopyTransform(roots, shoulder, false));
            // superCopy copies the base annotation state first. The finish fields and attachment
            // side follow; the side must come after the constructor, which resets it to 0.
            superCopy(result);
            result.standard = standard;
            result.symbol = symbol;
            result.lay = lay;
            result.maxRoughness = maxRoughness;
            result.minRoughness = minRoughness;
            result.roughnessSpacing = roughnessSpacing;
            result.sampleLength = sampleLength;
            result.allowance = allowance;
            result.waviness = waviness;
            result.waveSpacing = waveSpacing;
            result.method = method;
            result.setAttachmentPointIndex(getAttachmentPointIndex());
            return result;
        }

        /// <summary> Smart point finder.
        /// </summary>
        public override PointXYZ getSmartPoint(PlaneXYZ annotationPlane, bool attachToRight)
        {
            // With no plane there is nothing to map into, so no point is returned.
            if (annotationPlane == null)
            {
                return null;
            }

            // The plane is rotated about Z by the annotation angle so the unrotated anchor offset
            // lands in the rotated symbol's frame.
            annotationPlane = TransformXYZ.newRotationAboutZ(getRotationAngle()).transform(annotationPlane);
            // Side effect: the side asked for becomes the stored attachment index, which
            // AttachmentPoint and LeaderToTheRight then read.
            setAttachmentPointIndex(attachToRight ? 1 : 0);
            PointUV anchor = (attachToRight ? RIGHT_ANCHOR : LEFT_ANCHOR);
            PointUV angled = anchor.scale(getScale() * Annotation.MILLIMETER_PER_POINTS);
            // The anchor point is projected into the plane's UV coordinates, offset by the scaled
            // anchor, and mapped back to 3D.
            PointUV start = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());
            PointHolderXYZ result = new PointHolderXYZ(annotationPlane.mapUVtoXYZ(start.add(angled)));
            return annotationPlane.mapUVtoXYZ(start.add(angled));
        }

        /// <summary> Make the apparent text contents of the annotation.
        /// </summary>
        protected internal override Sequence createTextObjects()
        {
            Sequence result = new com.objectspace.jgl.Array();
            double scale = getScale();

            // JIS finishes get no value text; only the blank placeholder added at the end applies
            // to them.
            if (standard != STANDARD_JIS)
            {
                // Two text bundles on the same font: supLiner carries the texts placed right of
                // the long leg, infLiner the roughness and allowance texts.
                var supLiner = new TextBundle(getFont(), 32);
                var infLiner = new TextBundle(getFont(), 33);

                String trimmedStr = LayString.Trim();
                if (trimmedStr.Length > 0)
                {
                    PointUV tpoint;

                    // These are exactly the cases where LayString has no letter or "=" prefix.
                    // Such text goes at u 1.7, past the ⊥ mark at u 0.8 to 1.4; prefixed text
                    // starts further left at 0.9.
                    if ((lay == LAY_PERPENDICULAR) || (lay == LAY_NONE) || ((lay == LAY_PARTICULATE) && (standard == STANDARD_ISO)))
                    {
                        tpoint = new PointUV(1.7, 0.8).scale(scale);
                    }
                    else
                    {
                        tpoint = new PointUV(0.9, 0.8).scale(scale);
                    }

                    var text = new Text(tpoint, supLiner, trimmedStr);
                    result.add(text);
                }

                // The trimmed value is written back to the field, so building the text also
                // normalizes the stored sample length.
                this.sampleLength = sampleLength.Trim();
                if (sampleLength.Length > 0)
                {
                    var text = new Text(new PointUV(1.7, 2.3).scale(scale), supLiner,
                        this.sampleLength);
                    result.add(text);
                }

                method = method.Trim();
                // ANSI shows the waviness clause in this slot and ISO shows the production method.
                // The method is trimmed and stored in either case.
                String methodString = (standard == STANDARD_ANSI ? WaveString : method).Trim();
                if (methodString.Length > 0)
                {
                    var text = new Text(new PointUV(1.7, 3.7).scale(scale), supLiner, methodString);
                    result.add(text);
                }

                // The allowance sits left of the symbol at the short leg's u of -0.866.
                String allowanceString = allowance.Trim();
                if (allowanceString.Length > 0)
                {
                    var text = new Text(new PointUV(-0.866, 0.8).scale(scale), infLiner, allowanceString);
                    result.add(text);
                }

                // Trimmed and stored back. Minimum roughness takes the lower slot at v 2.3.
                minRoughness = minRoughness.Trim();
                if (minRoughness.Length > 0)
                {
                    var text = new Text(new PointUV(0.8, 2.3).scale(scale), infLiner, minRoughness);
                    result.add(text);
                }

                maxRoughness = maxRoughness.Trim();
                if (maxRoughness.Length > 0)
                {
                    PointUV tpoint;
                    // Maximum roughness moves up to v 3.8 only when a minimum is shown; otherwise
                    // it takes the lower slot itself.
                    if (minRoughness.Trim().Length > 0)
                    {
                        tpoint = new PointUV(0.8, 3.8).scale(scale);
                    }
                    else
                    {
                        tpoint = new PointUV(0.8, 2.3).scale(scale);
                    }

                    var text = new Text(tpoint, infLiner, maxRoughness);
                    result.add(text);
                }
            }

            // A single blank text just below the origin is added for every standard, so the list
            // always holds at least this entry.
            result.add(new Text(new PointUV(0.0, -0.1).scale(scale), new TextBundle(getFont()), " "));

            if (!result.isEmpty())
            {
                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary> Get the attachment point.
        /// </summary>
        protected override PointUV getAttachmentPoint(bool left)
        {
            // Unlike the AttachmentPoint property, this offset is not rotated and ignores the
            // stored attachment index.
            PointUV anchor = (left ? LEFT_ANCHOR : RIGHT_ANCHOR);
            return anchor.scale(getScale() * Annotation.MILLIMETER_PER_POINTS);
        }

        /// <summary> Make the string representation.
        /// </summary>
        public override String ToString()
        {
            return com.renvonix.executive.locale.LString.getLocalizedString("DOM_SURFACE_FINISH");
        }

        /// <summary>
        /// The basic check mark has a short leg from shoulder height at u -0.866 (half of TAN_60)
        /// down to the origin, and a long leg from the origin up to (TAN_60, 3.0).
        /// </summary>
        private CompositeFigureUV basicSymbol()
        {
            var result = new CompositeFigureUV();
            result.addFigure(new LineUV(new PointUV(-0.866, SHOULDER_LENGTH_RATIO),
                new PointUV(0.0, 0.0)));
            result.addFigure(new LineUV(new PointUV(0.0, 0.0), new PointUV(TAN_60, 3.0)));
            return result;
        }

        /// <summary>
        /// An inverted triangle with its apex at the origin and its top edge at v 1.0. A half-width
        /// of 0.57735 (about tan 30°) makes each side 60 degrees from horizontal, and the top edge
        /// 1.1547 wide.
        /// </summary>
        private CompositeFigureUV jis1Symbol()
        {
            var result = new CompositeFigureUV();
            result.addFigure(new LineUV(new PointUV(-0.57735, 1.0), new PointUV(0.0, 0.0)));
            result.addFigure(new LineUV(new PointUV(0.0, 0.0), new PointUV(0.57735, 1.0)));
            result.addFigure(new LineUV(new PointUV(0.57735, 1.0),
                new PointUV(-0.57735, 1.0)));
            return result;
        }

        private CompositeFigureUV jis2Symbol()
        {
            var result = jis1Symbol();
            var figure = jis1Symbol();
            // Adds a second triangle transformed by a matrix whose only non-identity entry is
            // 1.1547, one top-edge width, placing it next to the first.
            figure.applyTransform(new TransformUV(1.0, 0.0, 0.0, 1.0, 1.1547, 0.0));
            result.addFigure(figure);
            return result;
        }

        private CompositeFigureUV jis3Symbol()
        {
            var result = jis2Symbol();
            var figure = jis1Symbol();
            // Builds on the two-triangle form and adds a third triangle with an offset of -1.1547,
            // on the other side.
            figure.applyTransform(new TransformUV(1.0, 0.0, 0.0, 1.0, -1.1547, 0.0));
            result.addFigure(figure);
            return result;
        }

        private CompositeFigureUV jis4Symbol()
        {
            var result = jis3Symbol();
            var figure = jis1Symbol();
            // Adds a fourth triangle with an offset of 2.3094, two widths, beside the second one,
            // giving four in a row.
            figure.applyTransform(new TransformUV(1.0, 0.0, 0.0, 1.0, 2.3094, 0.0));
            result.addFigure(figure);
            return result;
        }

        private CompositeFigureUV jisNoMachinedSymbol()
        {
            var result = new CompositeFigureUV();
            // Two arcs built from mirrored points at u ±0.5 and ±1.0 that meet at the origin.
            result.addFigure(new CircularArcUV(new PointUV(-0.5, 0.0),
                new PointUV(-1.0, 0.0), new PointUV(0.0, 0.0), true));
            result.addFigure(new CircularArcUV(new PointUV(0.5, 0.0),
                new PointUV(1.0, 0.0), new PointUV(0.0, 0.0), true));
            return result;
        }

        private CompositeFigureUV machinedSymbol()
        {
            var result = basicSymbol();
            // A bar at shoulder height from -0.866 to 0.866 closes the check mark's V into a
            // triangle. The returned figure already includes the basic symbol.
            result.addFigure(
                new LineUV(new PointUV(-0.866, SHOULDER_LENGTH_RATIO),
                    new PointUV(0.866, SHOULDER_LENGTH_RATIO)));
            return result;
        }

        private CompositeFigureUV noMachinedSymbol()
        {
            var result = basicSymbol();
            // A circle given by (0, 1.0) and a point at shoulder height, added to a fresh copy of
            // the basic symbol.
            result.addFigure(new CircleUV(new PointUV(0.0, 1.0), new PointUV(0.0, SHOULDER_LENGTH_RATIO)));
            return result;
        }

        private CompositeFigureUV perpendicularSymbol()
        {
            var result = new CompositeFigureUV();
            // A ⊥ mark: a vertical stroke at u 1.1 from v 1.2 down to 0.3, on a base from 0.8 to
            // 1.4.
            result.addFigure(new LineUV(new PointUV(1.1, 1.2), new PointUV(1.1, 0.3)));
            result.addFigure(new LineUV(new PointUV(0.8, 0.3), new PointUV(1.4, 0.3)));
            return result;
        }

        private FigureUV textureSymbol()
        {
            // The horizontal texture line continues from the top of the long leg for 3 units, from
            // u 1.732 to 4.732.
            return new LineUV(new PointUV(TAN_60, 3.0), new PointUV(4.732, 3.0));
        }
    }

    /// <summary>
    /// FormattedStringBuilder and its derived classes are the formatters for
    /// the different segments of a (composite) formatted string (like 'feet and inch' format)
    ///
    /// Base class has all the acts common to "Decimal", "Fraction" and "Scientific" specific to
    /// the absolute numbers.
    /// Derived classes add functionality specific to those segment types.
    /// </summary>
    [System.Serializable]
    public abstract class FormattedStringBuilder
    {
        /// <summary>
        /// Per-call working state, not serialized. setFields fills it and getSegmentString reads
        /// it, so the two must run as a pair for each segment.
        /// </summary>
        [System.NonSerialized] private double remainder;
        [System.NonSerialized] private double value_Renamed; /* Already converted to the display unit.*/
        [System.NonSerialized] private long numerator;
        [System.NonSerialized] private long denominator;

        /// <summary>
        /// Stays -1 until createString copies the format's trailing precision into it;
        /// resetAllValues does not change it.
        /// </summary>
        private int formatTrailingPrecision = -1;

        /// <summary>
        /// A culture built from the empty name is the invariant culture, so number text always uses
        /// '.' and no group separators.
        /// </summary>
        private static System.Globalization.CultureInfo invariantCultureInfo =
            new System.Globalization.CultureInfo(String.Empty);

        // Segment types
        public const int DECIMAL_SEGMENT = 0;
        public const int FRACTIONAL_SEGMENT = 1;
        public const int SCIENTIFIC_SEGMENT = 2;

        /// <summary>
        /// Assume that 'value' is adjusted already
        /// </summary>
        /// <returns>String representation of the numeric value</returns>
        public abstract String getSegmentString(MeasurementSegmentFormat format, bool suppressUnits);

        /// <summary>
        /// setValue() and setNumerator() are separate from getFormattedString() and related functions
        /// as it is *allowed* to currently set a value or numerator external to this class and retrieve
        /// formatted strings at a later time.
        /// </summary>
        /// <param name="value"></param>
        protected internal abstract void setFields(double value, MeasurementSegmentFormat format, MeasurementSegmentFormat nextFormat = null);

        ///<summary>
        /// Override this function in the Decimal class to overrideDecimalSeparator if overrideDecimalSeparator is true
        ///</summary>
        public virtual String getSegmentString(MeasurementSegmentFormat format, bool suppressUnits,
            bool overrideDecimalSeparator, String overridenDecimalSeparator)
        {
            // The base version ignores the separator override and forwards to the abstract
            // overload.
            return getSegmentString(format, suppressUnits);
        }

        protected internal virtual double Remainder
        {
            set { remainder = value; }
            get { return remainder; }
        }

        protected internal virtual double Value
        {
            set { value_Renamed = value; }
            get { return value_Renamed; }
        }

        protected internal virtual long Denominator
        {
            set { denominator = value; }
            get { return denominator; }
        }

        protected internal virtual long Numerator
        {
            set { numerator = value; }
            get { return numerator; }
        }

        protected internal virtual int FormatTrailingPrecision
        {
            set { formatTrailingPrecision = value; }
            get { return formatTrailingPrecision; }
        }

        protected FormattedStringBuilder()
        {
        }

        /// <summary>
        /// This is used to set the adjusted *Value* and *Remainder* when
        /// the current segment is in feet and the next one is in inchs.
        /// </summary>
        protected void adjustValueAndRemainder(MeasurementSegmentFormat segmentFormat,
            MeasurementSegmentFormat nextSegmentFormat, double tmpValue)
        {
            // Some additional action specific to FOOT-INCH case
            // Perform the carryover during formatting when feet/inch case
            if (nextSegmentFormat != null)
            {
                // The carry-over applies only when a feet segment, standard or special, is
                // followed by an inches segment.
                if (segmentFormat.UnitString.Equals(DelimiterSet.STANDARD_FEET_STRING) ||
                    segmentFormat.UnitString.Equals(DelimiterSet.SPECIAL_FEET_STRING))
                {
                    if (nextSegmentFormat.UnitString.Equals(DelimiterSet.STANDARD_INCHES_STRING) ||
                        nextSegmentFormat.UnitString.Equals(DelimiterSet.SPECIAL_INCHES_STRING))
                    {
                        // The remainder is converted to inches and rounded at the inch segment's
                        // precision. For example, a remainder that converts to 11.9999 inches at
                        // precision 2 rounds to 12.0 and triggers the carry.
                        var inchRemainder = Remainder * nextSegmentFormat.PhysicalToDisplayUnitConversionFactor;
                        if (getRoundedValue(inchRemainder, nextSegmentFormat.TrailingPrecision) == 12.0)
                        {
                            // Showing 12 inches is avoided by dropping the inch remainder and
                            // setting the feet value to tmpValue rounded at the feet precision.
                            Remainder = 0;
                            Value = getRoundedValue(tmpValue, segmentFormat.TrailingPrecision);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculate the correct appendix string along with the padding
        /// </summary>
        protected void appendUnitString(MeasurementSegmentFormat measurementSegmentFormat, bool suppressUnits,
            ref String segmentString)
        {
            if (!suppressUnits)
            {
                // Nothing is appended when units are suppressed or the segment has no unit string.
                if (measurementSegmentFormat.UnitString != null)
                {
                    String unit = measurementSegmentFormat.UnitString;
                    // The special feet, inch and degree marks follow the number directly; every
                    // other unit is separated by a space, as in "3 mm" against "3'".
                    if (!unit.Equals(DelimiterSet.SPECIAL_FEET_STRING) &&
                        !unit.Equals(DelimiterSet.SPECIAL_INCHES_STRING) &&
                        !unit.Equals(DelimiterSet.SPECIAL_DEGREES_STRING))
                    {
                        segmentString = segmentString + " ";
                    }

                    segmentString = segmentString + unit;

                    //Append ending blank unconditional if there are more segments to follow
                    if (measurementSegmentFormat.hasFollowingSegments())
                    {
                        // A trailing blank keeps this segment's unit apart from the next segment's
                        // number.
                        segmentString = segmentString + " ";
                    }
                }
            }
        }


        public static string getDecimalString(double value)
        {
            // Invariant formatting fixes the decimal point as '.' and the exponent marker as 'E'.
            // The rest of the method rewrites any exponent form into plain positional digits.
            string seed = value.ToString(invariantCultureInfo);
            int epos = seed.IndexOf('E');
            if (epos < 0)
            {
                // Without an exponent, whole numbers get ".0", so 3 becomes "3.0".
                if (seed.IndexOf('.') < 0)
                {
                    seed += ".0";
                }

                return seed;
            }

            string returnValue = "";
            string mantissa = seed.Substring(0, epos);
            if (value < 0)
            {
                returnValue = "-";
                // For negatives the sign is moved to returnValue and left out of the mantissa, so
                // the digit shifting works on digits only.
                mantissa = seed.Substring(1, epos - 1);
            }

            // The exponent text after 'E' keeps its sign, as in "+20" or "-05", and int.Parse
            // accepts a leading sign.
            int expon = int.Parse(seed.Substring(epos + 1));

            int dotPos = mantissa.IndexOf('.');
            if (dotPos < 0)
            {
                mantissa += ".0";
                dotPos = mantissa.IndexOf('.');
            }

            // The digits are split at the point. The point is dropped and only put back when the
            // exponent falls inside the fraction digits.
            StringBuilder wholeNumber = new StringBuilder(mantissa.Substring(0, dotPos));
            StringBuilder fractionalPart = new StringBuilder(mantissa.Substring(dotPos + 1));
            int fracLen = fractionalPart.Length;
            if (expon > 0)
            {
                if (expon < fracLen)
                {
                    // A positive exponent shorter than the fraction moves the point right. For
                    // 1.2345E+2 that would give "1" + "23.45", which is 123.45.
                    fractionalPart.Insert(expon, '.');
                }
                else if (expon > fracLen)
                {
                    // A larger exponent pads with zeros. For "1.5E+20" the whole part is "1" and
                    // the fraction "5", and 19 zeros follow, giving "15" and 19 zeros, which is
                    // 1.5 × 10^20. When the exponent equals the fraction length, the digits are
                    // joined as they are.
                    int cnt = expon - fracLen;
                    for (int i = 0; i < cnt; i++)
                    {
                        fractionalPart.Append('0');
                    }
                }
            }
            else if (expon < 0)
            {
                StringBuilder zeroes = new StringBuilder();
                for (int i = 0; i < -expon - 1; i++)
                {
                    zeroes.Append('0');
                }

                // A negative exponent adds -expon-1 leading zeros after "0.". For "1.5E-05" this
                // gives "0." + "0000" + "1" + "5" = "0.000015".
                wholeNumber.Insert(0, zeroes).Insert(0, '.').Insert(0, '0');
            }

            return returnValue + wholeNumber.ToString() + fractionalPart.ToString();
        }

        public static string getFormattedString(MeasurementFormat mFormat, int unitMode, bool suppressUnits,
            bool hasTolerance, double value, bool overridedecimalSeparator = false, string overridenDecimalSeparator = null)
        {
            // The builder is chosen by the primary segment type, and its Instance getter resets
            // the value fields before createString uses them.
            return (getStringBuilder(mFormat.PrimarySegmentType)).createString(mFormat, unitMode, suppressUnits,
                hasTolerance, value, overridedecimalSeparator, overridenDecimalSeparator);
        }

        protected internal virtual void resetAllValues()
        {
            // Clears only the per-segment values; formatTrailingPrecision and any flags in derived
            // classes are left as they are.
            remainder = 0.0;
            value_Renamed = 0.0;
            numerator = 0;
            denominator = 0;
        }

        //
        // 16-18, 125/1024, 4/32, 2/16, 3/32,
        //
        protected internal virtual double getRoundedValue(double inputValue, int precision)
        {
            //Increased the precision level if the current one is not enough to see the round effect
            if (precision <= 6)
            {
                // Low precisions are first rounded at 14 places. The inner call uses precision 14,
                // which is above 6, so the recursion stops after one level.
                inputValue = getRoundedValue(inputValue, 14);
            }

            double multiplied = inputValue * System.Math.Pow(10, precision);
            // Rounds half away from zero: adding or subtracting 0.5 and then truncating toward
            // zero. For 11.9999 at precision 2: 1199.99 + 0.5 gives 1200.49, floored to 1200, so
            // 12.0. For -1.25 at precision 1: -12.5 - 0.5 gives -13, so -1.3.
            multiplied = multiplied >= 0 ? multiplied + 0.5 : multiplied - 0.5;
            multiplied = multiplied >= 0 ? System.Math.Floor(multiplied) : System.Math.Ceiling(multiplied);
            return multiplied / System.Math.Pow(10, precision);
        }

        protected internal virtual void simplification(long in_numerator, long in_denominator)
        {
            //
            //  Simplify the fration:
            //
            while (in_numerator != 0 && in_numerator % 2 == 0)
            {
                // Both parts are halved while the numerator stays even, which only works because
                // denominators here are powers of two. 64/128 steps down to 1/2, and -2/8 becomes
                // -1/4. A zero numerator leaves the denominator unchanged.
                in_numerator /= 2;
                in_denominator /= 2;
            }

            numerator = in_numerator;
            denominator = in_denominator;
        }

        private static FormattedStringBuilder getStringBuilder(int intSegmentType)
        {
            switch (intSegmentType)
            {
                case DECIMAL_SEGMENT:
                    return DecimalStringBuilder.Instance;
                case FRACTIONAL_SEGMENT:
                    return FractionalStringBuilder.Instance;
                case SCIENTIFIC_SEGMENT:
                    return ScientificStringBuilder.Instance;
                default:

                    // An unknown segment type is passed to the problem reporter, and no builder is
                    // returned.
                    ApplicationContext.Singleton.ProblemReporter.report(new Exception("Invalid segment type"));
                    return null;
            }
        }

        virtual protected void initializeForFirstSegment()
        {
        }

        // Main algorithm is here:
        private String createString(MeasurementFormat mFormat, int unitMode, bool suppressUnits, bool hasTolerance,
            double seedValue, bool overrideDecimalSeparator, String overridenDecimalSeparator)
        {
            // Clears per-string flags, such as the fractional sign tracking, before the first
            // segment.
            initializeForFirstSegment();

            FormatTrailingPrecision = mFormat.TrailingPrecision;

            StringBuilder textBuilder = new StringBuilder(20);

            // The seed value starts the chain. After each segment, the remainder that segment
            // could not show becomes the next segment's input.
            double currentValue = seedValue;
            var segmentFormats = mFormat.SegmentFormats;
            int segmentCount = segmentFormats.size();

            // The whole-string parenthesis and prefix wrap all segments, separate from any
            // per-segment parenthesis.
            if (mFormat.ShowParenthesis)
            {
                textBuilder.Append("(");
            }

            textBuilder.Append(mFormat.PrefixString);

            for (int i = 0; i < segmentFormats.size(); i++)
            {
                MeasurementSegmentFormat segFormat = (MeasurementSegmentFormat)segmentFormats.at(i);

                if (hasTolerance)
                {
                    // A value with a tolerance forces trailing-zero status 1 on every segment.
                    // This changes the shared segment format objects, not copies.
                    segFormat.TrailingZerosStatus = 1;
                }

                // Information for the boundary processing (composit segment case)
                segFormat.HasFollowingSegments = i < segmentCount - 1;

                // The next segment's format is looked up so setFields can handle carry-over across
                // a boundary such as feet to inches. The last segment gets null.
                MeasurementSegmentFormat nextFormat = null;
                try
                {
                    if (i < segmentCount - 1)
                    {
                        nextFormat = (MeasurementSegmentFormat)segmentFormats.at(i + 1);
                    }
                }
                catch (System.Exception)
                {
                }

                // setFields must run before getSegmentString, because it fills the Value,
                // Numerator, Denominator and Remainder that the string is built from.
                setFields(currentValue, segFormat, nextFormat);

                String tempStr =
                    getSegmentString(segFormat, suppressUnits, overrideDecimalSeparator, overridenDecimalSeparator);

                textBuilder.Append(tempStr);

                // The next segment formats only what this one left over; for a feet segment that
                // is the part below one whole foot.
                currentValue = Remainder;
            }

            if (mFormat.ShowParenthesis)
            {
                textBuilder.Append(")");
            }

            textBuilder.Append(mFormat.SuffixString);

            //return 0 if value is 0 and unit mode is 0
            if (unitMode == 0 && seedValue == 0)
            {
                // A zero value in unit mode 0 returns " 0", with a leading pad space, and the
                // built text is thrown away.
                return " 0"; // The extra pad char at the front.
            }
            else
            {
                return textBuilder.ToString();
            }
        }
    }

    /// <summary>
    /// Functionality specific to the Fractional case
    /// </summary>
    [Serializable]
    public class FractionalStringBuilder : FormattedStringBuilder
    {
        /// <summary>
        /// One shared instance; every access through Instance first clears its value fields.
        /// </summary>
        private static FractionalStringBuilder instance = new FractionalStringBuilder();

        /// <summary>
        /// Tracks whether an earlier segment of the current string printed a nonzero number. Only
        /// the first such number carries a minus sign, so "-3' 4 1/2"" does not repeat the sign on
        /// later segments.
        /// </summary>
        private bool bProcessedNonZeroValue;

        public FractionalStringBuilder()
        {
        }

        protected internal static FractionalStringBuilder Instance
        {
            get
            {
                instance.resetAllValues();
                return instance;
            }
        }

        public override string getSegmentString(MeasurementSegmentFormat format, bool suppressUnits)
        {
            // The segment prefix comes first, then " (" when the segment has its own parenthesis.
            String textStr = format.PrefixString;
            if (format.hasParenthesis())
            {
                textStr += " (";
            }

            // With a fraction, the whole part is written only when |Value| ≥ 1, so 0.25 shows as "
            // 1/4" with its leading space.
            if (Numerator != 0)
            {
                if (Value >= 1 || Value <= -1)
                {
                    // Later segments print magnitudes only. A Value of -3.25 with -1/4 shows as
                    // "-3 1/4" when it is the first nonzero segment.
                    if (bProcessedNonZeroValue)
                    {
                        textStr += System.Math.Abs((int)Value).ToString();
                    }
                    else
                    {
                        // The first nonzero segment keeps its sign. The flag is then set, so the
                        // numerator after it prints without a sign.
                        textStr += ((int)Value).ToString();
                        bProcessedNonZeroValue = true;
                    }
                }

                textStr += " ";
                // When the whole part was skipped and no segment has printed yet, the numerator
                // carries the sign, so -0.25 shows as "-1/4".
                if (bProcessedNonZeroValue)
                {
                    textStr += System.Math.Abs(Numerator).ToString();
                }
                else
                {
                    textStr += Numerator.ToString();
                }

                textStr += "/";
                textStr += Denominator.ToString();
            }
            else
            {
                // With no fraction, only the truncated whole value is shown. A zero value does not
                // set the flag, so a later nonzero segment still shows its sign.
                if (bProcessedNonZeroValue)
                {
                    textStr += System.Math.Abs((int)Value).ToString();
                }
                else
                {
                    textStr += ((int)Value).ToString();
                    if ((int)Value != 0)
                    {
                        bProcessedNonZeroValue = true;
                    }
                }
            }

            /** Append the unit string
             */
            appendUnitString(format, suppressUnits, ref textStr);

            if (format.hasParenthesis())
            {
                textStr += ")";
            }

            textStr += format.SuffixString;

            return textStr;
        }

        /// <summary>
        /// Called once per string by createString, so sign handling starts fresh for each value.
        /// </summary>
        protected override void initializeForFirstSegment()
        {
            bProcessedNonZeroValue = false;
        }

        protected internal override void setFields(double inputValue, MeasurementSegmentFormat format,
            MeasurementSegmentFormat nextFormat = null)
        {
            // The factor converts the physical value into this segment's display unit.
            double conversionFactor = format.PhysicalToDisplayUnitConversionFactor;
            Value = inputValue;

            double f_value = inputValue * conversionFactor;

            double rounding;

            /* Modified Algorithm.2 (Main)
             */
            //if the 'format' is the one of intermediate segment that isn't the last one of the Type(like feet-inch segment, feet segment is intermediate)
            if (format.hasFollowingSegments())
            {
                // A small nudge toward the value's sign before truncating, so that float error
                // such as 2.9999995 still gives 3, and -2.9999995 gives -3.
                rounding = (f_value < 0) ? -0.000001d : 0.000001d;

                Value = (long)(f_value + rounding);
                // The remainder is what the whole display units do not cover, converted back to
                // physical units for the next segment. For a display value of 2.5 feet, Value is 2
                // and the remainder is half a foot.
                Remainder = inputValue - Value / conversionFactor;
            }
            else
            {
                if (format.Rounding)
                {
                    // A rounded last segment leaves no remainder.
                    Remainder = 0.0;
                }
                else
                {
                    Remainder = inputValue - Value / conversionFactor;
                }
                // 5.1  Main algorithm for (unit)/128
                long intValue = (long)f_value;

                // The truncated whole part and the signed fraction that is left; for 3.30 they are
                // 3 and 0.30.
                double decimalPart = f_value - intValue;
                // The fraction's denominator is 2 to the power of the trailing precision;
                // precision 3 gives eighths.
                Denominator = (long)System.Math.Pow(2, format.TrailingPrecision);

                // The numerator is the fraction times the denominator, rounded half away from
                // zero. For 3.30 in eighths: 2.4 + 0.5 gives 2, which simplification reduces to
                // 1/4.
                Numerator = (decimalPart >= 0) ? (long)(decimalPart * Denominator + 0.5) :
                    (long)(decimalPart * Denominator - 0.5);

                simplification(Numerator, Denominator);

                // The fraction's value is taken before any numerator reset below, so a fraction
                // that rounds up to a whole unit still counts in Value.
                double numeDouble = (double)Numerator / (double)Denominator;

                // A fraction of ±1 becomes a whole unit. For 3.97 in eighths, 7.76 + 0.5 gives
                // 8/8, simplified to 1/1; the numerator is zeroed and Value becomes 4.0, shown as
                // "4" with no fraction.
                if ((System.Math.Abs(Numerator)) == System.Math.Abs(Denominator))
                {
                    Numerator = 0;
                }

                // The whole part plus the rounded fraction; for 3.30 in eighths this is 3.25, and
                // getSegmentString shows it as "3 1/4".
                Value = (double)intValue + numeDouble;
            }
        }
    }
}
