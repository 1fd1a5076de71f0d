/*
 * Models a BOM item-number balloon: a shape drawn in a local UV frame with one or two texts,
 * linked to a part by the single leader added at construction. Size, shape and font come from the
 * shared annotation options unless the matching override flag is set, in which case
 * OverrideAnnotationOptions wins; the setters set that flag and write there. getBalloonFigure
 * builds the outline, and AnnotationFigure, createTextObjects and AttachmentPoint all derive its
 * diameter from Diameter and BOMTextScale in the same way. updateItemNumber fills the item number
 * from a BOM table, falling back to "?", which Dissociated then detects.
 */
using System;
using com.renvonix.BOM;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.drawing
{
	/// <summary>
	///  Used to connect a BOM multi item number ballon
	///  used by BOM tables. The multi item balloon can
	///  have several shapes.
	/// </summary>

	[Serializable]
	public class CalloutAnnotation : Annotation
	{
		/// <summary>
		/// Style values; SPLIT_STYLE adds a horizontal divider across the balloon and a second text
		/// line below the item number.
		/// </summary>
		public const int REGULAR_STYLE = 0;
		public const int SPLIT_STYLE = 1;

		/// <summary>
		/// Item number stored when the BOM table has no number for the record; Dissociated tests
		/// for exactly this text.
		/// </summary>
		public const string DISSOCIATED_TEXT = "?";
		public const int DISSOCIATED_COLOR = -65536;

		/// <summary>
		/// Shape values handled by getBalloonFigure; any other value gives a figure with no
		/// outline, only the split divider if the style asks for it.
		/// </summary>
		public const int SHAPE_CIRCLE = 0;
		public const int SHAPE_HEXAGON = 1;
		public const int SHAPE_LINE = 2;
		public const int SHAPE_NONE = 3;

		/// <summary>
		/// Bits in the override flags that make Diameter, Shape and getFont read
		/// OverrideAnnotationOptions instead of the shared options.
		/// </summary>
		public const int OVERRIDE_BOM_CALLOUT_SIZE = 0x0001_0000;
		public const int OVERRIDE_BOM_CALLOUT_SHAPE = 0x0002_0000;
		public const int OVERRIDE_BOM_CALLOUT_FONT = 0x0004_0000;

		private int style;
		/// <summary>
		/// -1 means no configuration override; updateItemNumber puts it back to -1 once the table
		/// holds a matching record.
		/// </summary>
		private int configIDOverride = -1;
		private BOMRecordID bomRecordID;
		private BOMRecordID bomRecordIDOverride;
		private String itemNumber;
		private String itemNumberOverride;
		private String customText;
		private bool overrideItemNum;

		public CalloutAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties)
			: base(annotationOptions, headerProperties)
		{
			// Each callout starts with one leader, and AttachmentPoint reads the front of the
			// leader list.
			Leaders.add(new Leader(getArrowHead()));
			HasLeader = true;
			setAttachmentPointIndex(0);
			SmartAnchor = false;
		}

		/// <summary>
		/// Builds the outline with its left edge at the origin and its centre at (diameter/2, 0),
		/// so a leader meets a line balloon at u = 0 or u = diameter.
		/// </summary>
		public static FigureUV getBalloonFigure(int shape, int style, double diameter)
		{
			CompositeFigureUV compositeFigureUV = new CompositeFigureUV();

			double radius = diameter / 2;
			switch (shape)
			{
				case SHAPE_CIRCLE:
					compositeFigureUV.addFigure(new CircleUV(new PointUV(radius, 0.0), radius));
					break;
				case SHAPE_HEXAGON:
					{
						// Six vertices 60 degrees apart around the centre, starting and ending at
						// (diameter, 0) to close the polyline; with diameter 10 the second vertex
						// is (5 + 5·cos60°, 5·sin60°) = (7.5, 4.33).
						double incAngle = Math.PI/3;
						PointUV center = new PointUV(radius, 0.0);
						compositeFigureUV.addFigure(new PolyLineUV( new[] {new PointUV(diameter, 0.0),
							new PointUV(center.u+Math.Cos(incAngle*1)*radius, center.v+Math.Sin(incAngle*1)*radius),
							new PointUV(center.u+Math.Cos(incAngle*2)*radius, center.v+Math.Sin(incAngle*2)*radius),
							new PointUV(center.u+Math.Cos(incAngle*3)*radius, center.v+Math.Sin(incAngle*3)*radius),
							new PointUV(center.u+Math.Cos(incAngle*4)*radius, center.v+Math.Sin(incAngle*4)*radius),
							new PointUV(center.u+Math.Cos(incAngle*5)*radius, center.v+Math.Sin(incAngle*5)*radius),
							new PointUV(diameter, 0.0)} ));
						break;
					}
				case SHAPE_LINE:
					compositeFigureUV.addFigure(new LineUV(new PointUV(0.0, 0.0), new PointUV(diameter, 0.0)));
					break;
				case SHAPE_NONE:
					/* A point */
					compositeFigureUV.addFigure(new CircleUV(new PointUV(0.0, 0.0), 0.000001));
					break;
			}
			// The divider runs along v = 0 across the full diameter, on top of whichever shape was
			// drawn.
			if (style == SPLIT_STYLE)
			{
				compositeFigureUV.addFigure(new LineUV(new PointUV(0.0, 0.0), new PointUV(diameter, 0.0)));
			}

			return compositeFigureUV;
		}

		//  Compute intersection between the balloon and the 
		//  leader line.
		public override PointUV AttachmentPoint
		{
			// Returns where the leader meets the balloon in its local frame, or null when there is
			// no leader or no intersection is found.
			get
			{
				if (hasLeader())
				{
					PointXYZ offset = getAnchorPoint().getPoint();
					PointXYZ endLeader = ((Leader)AllLeaders.front()).ToPoint.getPoint();
					// Leader end relative to the anchor, so it is in the same frame as the balloon
					// figure.
					PointUV targetPt = new PointUV(endLeader.x - offset.x, endLeader.y - offset.y);

					int ballonShape = Shape;
					// diameter * scale below equals Diameter * POINTS_PER_MILLIMETER *
					// MILLIMETER_PER_POINTS, so the text scale cancels out of the figure's real
					// size.
					double diameter = Diameter * POINTS_PER_MILLIMETER / BOMTextScale;
					double radius = diameter / 2;
					double scale = BOMTextScale * MILLIMETER_PER_POINTS;

					// Bent leaders and line balloons attach at one end: the right end if the
					// target lies right of the centre, otherwise the origin. With a scaled
					// diameter of 8 and target u = 6, 6 > 4 gives (8, 0).
					if (bentLeader() || ballonShape == SHAPE_LINE)
					{
						if (radius * scale < targetPt.u)
						{
							return new PointUV(diameter * scale, 0);
						}
						else
						{
							return PointUV.ORIGIN_UV;
						}
					}
					else
					{

						// Ray from the balloon centre toward the leader end; where it crosses the
						// outline is where the leader starts.
						LineUV line = new LineUV(new PointUV(radius * scale, 0), targetPt);
						// SHAPE_NONE is intersected as a circle so the leader still stops at the
						// balloon's nominal edge; the first intersection returned is used.
						Sequence intersections = getBalloonFigure(ballonShape == SHAPE_NONE ? SHAPE_CIRCLE : ballonShape, style, diameter * scale).getIntersectionsWithLine(line, false);
						if (!intersections.isEmpty())
						{
							return (PointUV)intersections.front();
						}
					}
				}
				return null;
			}
		}

		public virtual BOMRecordID BOMRecordID
		{
			get => bomRecordID;
			// The record, text, style and override setters all call resetCachedData so the drawn
			// content is rebuilt.
			set
			{
				bomRecordID = value;
				resetCachedData();
			}
		}

		public virtual BOMRecordID BOMRecordIDOverride
		{
			get => bomRecordIDOverride;
			set
			{
				bomRecordIDOverride = value;
				resetCachedData();
			}
		}

		public virtual int ConfigIDOverride
		{
			get => configIDOverride;
			set => configIDOverride = value;
		}

		public virtual string CustomText
		{
			get => customText;
			set
			{
				customText = value;
				resetCachedData();
			}
		}

		public virtual double Diameter
		{
			get
			{
				// The override value is used only when both the flag is set and the override
				// options exist.
				if ((getOverrideFlags() & OVERRIDE_BOM_CALLOUT_SIZE) == OVERRIDE_BOM_CALLOUT_SIZE && OverrideAnnotationOptions != null)
				{
					return OverrideAnnotationOptions.bomSize;
				}
				else
				{
					return getAnnotationOptions().bomSize;
				}
			}
			set
			{
				// The override flag is set only on a real change, so assigning the current value
				// keeps following the shared options; the leader point is updated because the
				// balloon edge moved.
				if (Diameter != value)
				{
					setOverrideFlags(OVERRIDE_BOM_CALLOUT_SIZE);
					OverrideAnnotationOptions.bomSize = value;
					updateLeaderPoint(getAnchorPoint());
				}
				resetCachedData();
			}
		}

		public virtual string ItemNumber
		{
			get => itemNumber;
			set
			{
				itemNumber = value;
				resetCachedData();
			}
		}

		public virtual string ItemNumberOverride
		{
			get => itemNumberOverride;
			set
			{
				itemNumberOverride = value;
				resetCachedData();
			}
		}

		public virtual bool Override
		{
			get => overrideItemNum;
			set
			{
				overrideItemNum = value;
				resetCachedData();
			}
		}

		public virtual int Shape
		{
			get
			{
				if ((getOverrideFlags() & OVERRIDE_BOM_CALLOUT_SHAPE) == OVERRIDE_BOM_CALLOUT_SHAPE && OverrideAnnotationOptions != null)
				{
					return OverrideAnnotationOptions.bomShape;
				}
				else
				{
					return getAnnotationOptions().bomShape;
				}
			}
			set
			{
				// Unlike Diameter, an unchanged value here neither resets the cache nor touches
				// the leader.
				if (Shape != value)
				{
					setOverrideFlags(OVERRIDE_BOM_CALLOUT_SHAPE);
					OverrideAnnotationOptions.bomShape = value;
					resetCachedData();
				}
			}
		}

		public virtual int Style
		{
			get => style;
			set
			{
				style = value;
				resetCachedData();
			}
		}

		/// <summary>
		///  Looks up the item number of the BOM record in the BOM table.
		/// </summary>
		public virtual void updateItemNumber(IBOMTable bomTable, bool overriddenBOMRecord)
		{
			// Picks the regular or the overriding record, asks the table for its item number and
			// stores it in the matching property.
			BOMRecordID bomID;
			if (!overriddenBOMRecord)
			{
				bomID = this.bomRecordID;
			}
			else
			{
				bomID = bomRecordIDOverride;
			}
			if (bomID != null)
			{
				BOMRecordID configBomId = null;
				// A configuration override is tried only when the table shows its configuration
				// column; the record id is rebuilt with the override configuration.
				if (this.configIDOverride != -1 && bomTable.isConfigurationColumnShown())
				{
					// first check if the configuration can be satisfied by the BOM record
					configBomId = new BOMRecordID(bomID.ID, this.configIDOverride, bomID.ItemType);
					foreach (IBOMRecord existingBomRecord in bomTable.getRecords(false))
					{
						// On a match the callout adopts that record id and clears the override, so
						// later calls look the record up directly.
						if (configBomId.Equals(existingBomRecord.BOMRecordID))
						{
							this.bomRecordID = existingBomRecord.BOMRecordID;
							this.configIDOverride = -1;
							break;
						}
					}
				}

				// The configuration-specific id is looked up whenever an override was tried,
				// matched or not; a null answer becomes "?".
				string currentItemNumber = bomTable.getItemNumberForBOMRecordID(configBomId != null ? configBomId : bomID);
				string newItemNumber = (currentItemNumber != null) ? currentItemNumber : DISSOCIATED_TEXT;

				if (!overriddenBOMRecord)
				{
					// Assigned through the properties so the cache is reset.
					ItemNumber = newItemNumber;
				}
				else
				{
					ItemNumberOverride = newItemNumber;
				}
			}
		}

		/// <summary>
		/// Font size converted from points to millimetres; it is the factor between the point-based
		/// balloon and drawing units.
		/// </summary>
		public virtual double BOMTextScale => getFont().Size * MILLIMETER_PER_POINTS;

		public virtual bool Dissociated
		{
			get
			{
				// Tests whichever number is displayed, as chosen by Override.
				if (overrideItemNum)
				{
					return itemNumberOverride != null && itemNumberOverride.Equals(DISSOCIATED_TEXT);
				}
				else
				{
					return itemNumber != null && itemNumber.Equals(DISSOCIATED_TEXT);
				}
			}
		}

		/// <summary>
		/// True only when the leader attaches away from the origin, that is at the right end; no
		/// leader or no intersection gives false.
		/// </summary>
		public override bool LeaderToTheRight => AttachmentPoint != null && !AttachmentPoint.Equals(PointUV.ORIGIN_UV);

		protected internal override FigureUV AnnotationFigure
		{
			get
			{
				// Builds the figure in units divided by the text scale, then scales it back by
				// BOMTextScale, the same way the text positions are scaled.
				double diameter = Diameter * POINTS_PER_MILLIMETER / BOMTextScale;
				FigureUV fig = getBalloonFigure(Shape, style, diameter);
				fig.applyTransform(TransformUV.newScale(BOMTextScale));
				return fig;
			}
		}

		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{

			// Copies the callout fields directly without the setters, then anchors the copy at the
			// shoulder and transforms copies of the leaders.
			CalloutAnnotation ann = new CalloutAnnotation(getAnnotationOptions(), HeaderProperties.copy());
			superCopy(ann);
			ann.style = style;
			ann.bomRecordID = bomRecordID;
			ann.bomRecordIDOverride = bomRecordIDOverride;
			ann.itemNumber = itemNumber;
			ann.itemNumberOverride = itemNumberOverride;
			ann.customText = customText;
			ann.overrideItemNum = overrideItemNum;
			ann.setAttachmentPointIndex(getAttachmentPointIndex());

			ann.setAnchorPoint(new PointHolderXYZ(shoulder));
			ann.Leaders = leadersCopyTransform(roots, shoulder, false);
			return ann;
		}

		public virtual void dump()
		{
			// Prints the fields and leader state to the console.
			Console.WriteLine("\nCallout = " + this);
			Console.WriteLine("style\t" + style);
			Console.WriteLine("bomRecordID\t" + bomRecordID);
			Console.WriteLine("bomRecordIDOverride\t" + bomRecordIDOverride);
			Console.WriteLine("itemNumber\t" + itemNumber);
			Console.WriteLine("itemNumberOverride\t" + itemNumberOverride);
			Console.WriteLine("customText\t" + customText);
			Console.WriteLine("override\t" + overrideItemNum);

			Console.WriteLine("Show leader\t" + hasLeader());
			if (getAnchorPoint() != null)
			{
				Console.WriteLine("AnchorPoint\t" + getAnchorPoint().getPoint());
			}
			else
			{
				Console.WriteLine("AnchorPoint\tNULL");
			}
			if (Leaders != null && Leaders.size() > 0)
			{
				Console.WriteLine("LeaderToPoint\t" + ((Leader)Leaders.front()).ToPoint.getPoint());
			}
			else
			{
				Console.WriteLine("LeaderToPoint\tNULL");
			}

			Console.WriteLine("TextSize\t" + BOMTextScale);
			Console.WriteLine("Diameter\t" + Diameter);
		}

		public override FontDescription getFont()
		{
			// Same rule as Diameter: the override font applies only with both the flag and the
			// override options present.
			if ((getOverrideFlags() & OVERRIDE_BOM_CALLOUT_FONT) == OVERRIDE_BOM_CALLOUT_FONT && OverrideAnnotationOptions != null)
			{
				return OverrideAnnotationOptions.bomFont;
			}
			else
			{
				return getAnnotationOptions().bomFont;
			}
		}

		public override void setFont(FontDescription font)
		{
			// The font override is recorded only when the font differs from the current effective
			// font.
			if (!getFont().Equals(font))
			{
				setOverrideFlags(OVERRIDE_BOM_CALLOUT_FONT);
				OverrideAnnotationOptions.bomFont = font;
				resetCachedData();
			}
		}

		public override string ToString()
		{
			return "Callout";
		}

		protected internal override Sequence createTextObjects()
		{
			Sequence texts = new Array();

			double diameter = Diameter * POINTS_PER_MILLIMETER / BOMTextScale;

			TextBundle textBundle = new TextBundle(getFont(), 34);

			// Shows the override number when Override is true; a null number is drawn as empty
			// text.
			String itemNumber = overrideItemNum ? itemNumberOverride : this.itemNumber;

			// Split and line balloons lift the item number to v = diameter/4, above the divider or
			// line; otherwise it is centred at (diameter/2, 0). Positions are scaled by
			// BOMTextScale like the figure.
			Text topText = new Text(((style == SPLIT_STYLE || Shape == SHAPE_LINE) ? new PointUV(diameter / 2, diameter / 4) : new PointUV(diameter / 2.0, 0.0)).scale(BOMTextScale), textBundle, itemNumber == null ? "" : itemNumber);
			texts.add(topText);

			// The custom text fills the lower half at v = -diameter/4, mirroring the item number.
			if (style == SPLIT_STYLE)
			{
				TextBundle secondTextBundle = new TextBundle(getFont(), 34);
				PointUV pos = new PointUV(diameter / 2.0, -diameter / 4.0);
				Text bottomText = new Text(pos.scale(BOMTextScale), secondTextBundle, this.customText == null ? "" : this.customText);
				texts.add(bottomText);
			}

			return texts;
		}
	}

}
