/*
 * Builds a fixed catalogue of weld-symbol annotations in ISO, JIS and ANSI styles. Each annotation
 * is a pair of static readonly fields: a display string from LString.getLocalizedString and a
 * CompositeFigureUV made of lines, circular arcs and circles in UV coordinates. Every value is
 * produced in the struct's static constructor, which the runtime runs once, before any of these
 * fields is first read, so callers only read fields. Each figure is built in the same three steps:
 * fetch the localized name, fill a FigureUV array with primitives, then wrap it in a jgl.Array
 * passed to CompositeFigureUV.
 */
using System;

using com.renvonix.geometry;
using com.renvonix.executive.locale;
using jgl = com.objectspace.jgl;

namespace com.renvonix.engineering
{
    /// <summary>
    /// Holds only static members, so it is used purely as a holder for named constants, never as a
    /// value.
    /// </summary>
    public struct IWeldAnnotationFigures
    {
        /// <summary>
        /// Runs once, on first access to any static field. If any lookup or constructor here
        /// throws, the runtime reports a TypeInitializationException on that access and on every
        /// later one, so no field of this type stays readable. Each block assigns both fields of
        /// one annotation pair before the next block starts.
        /// </summary>
        static IWeldAnnotationFigures()
        {
            // Scratch array reused by every block. Each block assigns a brand-new array literal
            // rather than editing the old one, so figures built earlier keep their own array
            // objects.
            FigureUV[] f;

            // Name and figure fields are readonly and can only be assigned here. A key with no
            // translation affects only the string, never the geometry.
            ISO_BUTT_NAME = LString.getLocalizedString("DOM_ISO_BUTT");
            // Two quarter arcs of radius 0.45, centred at (0, 0.45) and (1, 0.45). Measuring
            // angles from +u toward +v, the first runs from (0, 0) at 270° to (0.45, 0.45) at
            // 360°. The second runs from (0.55, 0.45) at 180° to (1, 0) at 270°. This leaves a 0.1
            // gap in u between the two inner ends. The same angle convention is assumed in the
            // worked points below.
            f = new FigureUV[] { 
				new CircularArcUV( new PointUV(0.0, 0.45), new PointUV(0.0, 0.45).getRadialPoint( AngleUV.fromDegrees(270), 0.45 ), 
					new PointUV(0.0, 0.45).getRadialPoint( AngleUV.fromDegrees(360), 0.45 ), true ),
				new CircularArcUV( new PointUV(1.0, 0.45), new PointUV(1.0, 0.45).getRadialPoint( AngleUV.fromDegrees(180), 0.45 ), 
					new PointUV(1.0, 0.45).getRadialPoint( AngleUV.fromDegrees(270), 0.45 ), true ) }; 
			// Every block ends this way: the array goes into a jgl.Array, which the composite
			// receives as its member list.
			ISO_BUTT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

            ISO_SQUARE_BUTT_NAME = LString.getLocalizedString("DOM_ISO_SQUARE_BUTT");
            // Two parallel verticals 0.6 apart in u (0.2 and 0.8), each 1.3 tall, which is taller
            // than the 1.0 used by the neighbouring ISO shapes.
            f = new FigureUV[] { new LineUV( new PointUV(0.2, 0.0), new PointUV(0.2, 1.3) ),
                new LineUV( new PointUV(0.8, 0.0), new PointUV(0.8, 1.3) ) };
			ISO_SQUARE_BUTT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

            ISO_SINGLE_V_BUTT_NAME = LString.getLocalizedString("DOM_ISO_SINGLE_V");
            // Both legs start at the apex (0.5, 0) and rise to the opposite top corners (0, 1) and
            // (1, 1), forming a V that fills the unit square.
            f = new FigureUV[] { new LineUV( new PointUV(0.5, 0.0), new PointUV(0.0, 1.0) ), 
				new LineUV( new PointUV(0.5, 0.0), new PointUV(1.0, 1.0) ) };
			ISO_SINGLE_V_BUTT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_SINGLE_BEVEL_BUTT_NAME = LString.getLocalizedString("DOM_ISO_SINGLE_BEVEL");
			// One leg is the vertical at u = 0.2 and the other slopes from the same base point to
			// (1, 1), so the figure spans u 0.2 to 1.0.
			f = new FigureUV[] { new LineUV( new PointUV(0.2, 0.0), new PointUV(0.2, 1.0) ), 
				new LineUV( new PointUV(0.2, 0.0), new PointUV(1.0, 1.0) ) };
			ISO_SINGLE_BEVEL_BUTT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_SINGLE_V_BUTT_WITH_ROOT_NAME = LString.getLocalizedString("DOM_ISO_SINGLE_V_1");
			// A root stem from v = 0 to 0.33 on u = 0.5. From the stem top, two legs fan out to
			// (0.05, 1) and (0.95, 1), so the open V stands on a straight root one third of the
			// height.
			f = new FigureUV[] { new LineUV( new PointUV(0.5, 0.0), new PointUV(0.5, 0.33) ), 
				new LineUV( new PointUV(0.5, 0.33), new PointUV(0.05, 1.0) ), 
				new LineUV( new PointUV(0.5, 0.33), new PointUV(0.95, 1.0) ) };
			ISO_SINGLE_V_BUTT_WITH_ROOT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_SINGLE_BEVEL_BUTT_WITH_ROOT_NAME = LString.getLocalizedString("DOM_ISO_SINGLE_BEVEL_1");
			// The full-height vertical at u = 0.25 is kept, but the bevel leg starts at (0.25,
			// 0.33), one third up, instead of at the base.
			f = new FigureUV[] { new LineUV( new PointUV(0.25, 0.0), new PointUV(0.25, 1.0) ), 
				new LineUV( new PointUV(0.25, 0.33), new PointUV(0.95, 1.0) ) };
			ISO_SINGLE_BEVEL_BUTT_WITH_ROOT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_SINGLE_U_BUTT_NAME = LString.getLocalizedString("DOM_ISO_SINGLE_U");
			// Stem from v = 0 to 0.33, then a half circle of radius 0.40 centred at (0.5, 0.73).
			// Its lowest point, 0.73 − 0.40 = 0.33, meets the stem top. Its 180° end (0.1, 0.73)
			// and 360° end (0.9, 0.73) are exactly the feet of the two verticals rising to v = 1.
			f = new FigureUV[] { new LineUV( new PointUV(0.5, 0.0), new PointUV(0.5, 0.33) ), 
				new CircularArcUV( new PointUV(0.5, 0.73), new PointUV(0.5,
				0.73).getRadialPoint( AngleUV.fromDegrees(180), 0.40 ), new PointUV(0.5,
				0.73).getRadialPoint( AngleUV.fromDegrees(360), 0.40 ), true ),
				new LineUV( new PointUV(0.1, 0.73), new PointUV(0.1, 1.0) ),
				new LineUV( new PointUV(0.9, 0.73), new PointUV(0.9, 1.0) ) };
			ISO_SINGLE_U_BUTT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_SINGLE_J_BUTT_NAME = LString.getLocalizedString("DOM_ISO_SINGLE_J");
			// Straight side is the vertical at u = 0.25. The quarter arc, radius 0.40 centred at
			// (0.25, 0.73), runs from (0.25, 0.33) on that vertical to (0.65, 0.73), where the
			// last vertical starts.
			f = new FigureUV[] { new LineUV( new PointUV(0.25, 0.0), new PointUV(0.25, 1.0) ), 
				new CircularArcUV( new PointUV(0.25, 0.73), new PointUV(0.25,
				0.73).getRadialPoint( AngleUV.fromDegrees(270), 0.40 ), new PointUV(0.25,
				0.73).getRadialPoint( AngleUV.fromDegrees(360), 0.40 ), true ),
				new LineUV( new PointUV(0.65, 0.73), new PointUV(0.65, 1.0) ), };
			ISO_SINGLE_J_BUTT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_BACKING_RUN_NAME = LString.getLocalizedString("DOM_ISO_BACKING_RUN");
			// Half circle of radius 0.4 centred at (0.5, 0.4), closed by its own diameter from
			// (0.1, 0.4) to (0.9, 0.4). This is the only arc in the file constructed with false as
			// its last argument; every other CircularArcUV passes true.
			f = new FigureUV[] { new CircularArcUV( new PointUV(0.5, 0.4), new PointUV(0.5,
				0.4).getRadialPoint( AngleUV.fromDegrees(180), 0.4 ), new PointUV(0.5,
				0.4).getRadialPoint( AngleUV.fromDegrees(360), 0.4 ), false ),
				new LineUV( new PointUV(0.1, 0.4), new PointUV(0.9, 0.4) ) };
			ISO_BACKING_RUN_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_FILLET_NAME = LString.getLocalizedString("DOM_ISO_FILLET");
			// Closed right triangle. The three segments chain (0.1, 0) → (0.9, 0), (0.1, 0) →
			// (0.1, 0.9), and the hypotenuse (0.1, 0.9) → (0.9, 0), giving two legs of 0.8 and
			// 0.9.
			f = new FigureUV[] { new LineUV( new PointUV(0.1, 0.0), new PointUV(0.9, 0.0) ),
				new LineUV( new PointUV(0.1, 0.0), new PointUV(0.1, 0.9) ),
				new LineUV( new PointUV(0.1, 0.9), new PointUV(0.9, 0.0) ) };
			ISO_FILLET_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_PLUG_OR_SLOT_NAME = LString.getLocalizedString("DOM_ISO_PLUG_OR");
			// Open-bottom rectangle: walls at u = 0 and u = 1, each 0.4 high, joined by a top edge
			// at v = 0.4.
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(0.0, 0.4) ),
				new LineUV( new PointUV(1.0, 0.0), new PointUV(1.0, 0.4) ),
				new LineUV( new PointUV(0.0, 0.4), new PointUV(1.0, 0.4) ) };
			ISO_PLUG_OR_SLOT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_SPOT_NAME = LString.getLocalizedString("DOM_ISO_SPOT");
			// A single circle of radius 0.4 centred at (0.5, 0.4), so it spans u 0.1 to 0.9 and v
			// 0 to 0.8.
			f = new FigureUV[] { new CircleUV( new PointUV(0.5, 0.4), 0.4 ) };
			ISO_SPOT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ISO_SEAM_NAME = LString.getLocalizedString("DOM_ISO_SEAM");
			// Same circle as the spot, crossed by two full-width horizontals at v = 0.5 and v =
			// 0.3, each 0.1 from the centre height.
			f = new FigureUV[] { new CircleUV( new PointUV(0.5, 0.4), 0.4 ),
				new LineUV( new PointUV(0.0, 0.5), new PointUV(1.0, 0.5) ),
				new LineUV( new PointUV(0.0, 0.3), new PointUV(1.0, 0.3) ) };
			ISO_SEAM_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			JIS_SPOT_NAME = LString.getLocalizedString("DOM_JIS_SPOT");
			// An X made of two diagonals across u 0 to 2 and v −1 to 1, crossing at (1, 0), with a
			// vertical through that crossing. Unlike the ISO shapes, this one is centred on v = 0.
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 1.0), new PointUV(2.0, -1.0) ),
				new LineUV( new PointUV(0.0, -1.0), new PointUV(2.0, 1.0) ),
				new LineUV( new PointUV(1.0, 1.0), new PointUV(1.0, -1.0) ) };
			JIS_SPOT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			JIS_SEAM_NAME = LString.getLocalizedString("DOM_JIS_SEAM");
			// The spot glyph drawn twice: the last three segments are the first three shifted by
			// +2 in u, so the figure spans u 0 to 4.
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 1.0), new PointUV(2.0, -1.0) ),
				new LineUV( new PointUV(0.0, -1.0), new PointUV(2.0, 1.0) ),
				new LineUV( new PointUV(1.0, 1.0), new PointUV(1.0, -1.0) ),
				new LineUV( new PointUV(2.0, 1.0), new PointUV(4.0, -1.0) ),
				new LineUV( new PointUV(2.0, -1.0), new PointUV(4.0, 1.0) ),
				new LineUV( new PointUV(3.0, 1.0), new PointUV(3.0, -1.0) ) };
			JIS_SEAM_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ANSI_SQUARE_NAME = LString.getLocalizedString("DOM_ANSI_SQUARE");
			// Two parallel verticals 0.96 apart, each 2.0 tall. The ANSI shapes use a larger scale
			// than the ISO unit square, with 0.96 and 1.6 as recurring sizes.
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(0.0, 2.0) ),
				new LineUV( new PointUV(0.96, 0.0), new PointUV(0.96, 2.0) ) };
			ANSI_SQUARE_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ANSI_SCARF_NAME = LString.getLocalizedString("DOM_ANSI_SCARF");
			// Two parallel 45° lines, each rising 2 over a run of 2, offset by 1 in u: (0, 0) to
			// (2, 2) and (1, 0) to (3, 2).
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(2.0, 2.0) ),
				new LineUV( new PointUV(1.0, 0.0), new PointUV(3.0, 2.0) ) };
			ANSI_SCARF_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ANSI_V_GROOVE_NAME = LString.getLocalizedString("DOM_ANSI_V_GROOVE");
			// Down from (0, 1.6) to the apex (1.6, 0), then up to (3.2, 1.6). Both legs slope at
			// 45°, so the total width is 3.2.
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 1.6), new PointUV(1.6, 0.0) ),
				new LineUV( new PointUV(1.6, 0.0), new PointUV(3.2, 1.6) ) };
			ANSI_V_GROOVE_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ANSI_BEVEL_NAME = LString.getLocalizedString("DOM_ANSI_BEVEL");
			// Vertical from (0, 0) to (0, 1.6), plus a 45° leg from the same base to (1.6, 1.6).
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(0.0, 1.6) ),
				new LineUV( new PointUV(0.0, 0.0), new PointUV(1.6, 1.6) ) };
			ANSI_BEVEL_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ANSI_U_GROOVE_NAME = LString.getLocalizedString("DOM_ANSI_U_GROOVE");
			// Stem from (1, 0) to (1, 1), topped by a half circle of radius 1 centred at (1, 2).
			// The arc's lowest point (1, 1) is the stem top, and its ends are (0, 2) and (2, 2).
			f = new FigureUV[] { new LineUV( new PointUV(1.0, 0.0), new PointUV(1.0, 1.0) ),
				new CircularArcUV( new PointUV(1.0, 2.0), new PointUV(1.0,
                2.0).getRadialPoint( AngleUV.fromDegrees(180), 1.0 ), new PointUV(1.0,
                2.0).getRadialPoint( AngleUV.fromDegrees(360), 1.0 ), true ) };
			ANSI_U_GROOVE_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ANSI_J_GROOVE_NAME = LString.getLocalizedString("DOM_ANSI_J_GROOVE");
			// Vertical from (0, 0) to (0, 2). The quarter arc, radius 1 centred at (0, 2), runs
			// from (0, 1) at 270° to (1, 2) at 360°.
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(0.0, 2.0) ),
				new CircularArcUV( new PointUV(0.0, 2.0), new PointUV(0.0,
                2.0).getRadialPoint( AngleUV.fromDegrees(270), 1.0 ), new PointUV(0.0,
                2.0).getRadialPoint( AngleUV.fromDegrees(360), 1.0 ), true ) };
			ANSI_J_GROOVE_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			ANSI_FLARE_V_NAME = LString.getLocalizedString("DOM_ANSI_FLAREV");
			// Two quarter arcs of radius 0.96. One is centred at (0, 0) and runs from (0.96, 0) to
			// (0, 0.96). The other is centred at (2.88, 0) and runs from (2.88, 0.96) to (1.92,
			// 0). The arcs bow away from each other, leaving a 0.96 gap at v = 0 between u 0.96
			// and 1.92.
			f = new FigureUV[] { new CircularArcUV( new PointUV(0.0, 0.0), new PointUV(0.0,
                0.0).getRadialPoint( AngleUV.fromDegrees(0), 0.96 ), new PointUV(0.0,
                0.0).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), true ),
				new CircularArcUV( new PointUV(2.88, 0.0), new PointUV(2.88,
                0.0).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), new PointUV(2.88,
                0.0).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), true ) };
			ANSI_FLARE_V_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FLARE_BEVEL_NAME = LString.getLocalizedString("DOM_ANSI_FLAREBEVE");
			// Only the right half of the flare V changes: the left arc is replaced by a straight
			// vertical 0.96 tall at u = 0. The right quarter arc centred at (1.92, 0) ends at
			// (0.96, 0).
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(0.0, 0.96) ),
				new CircularArcUV( new PointUV(1.92, 0.0), new PointUV(1.92,
                0.0).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), new PointUV(1.92,
                0.0).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), true )};
			ANSI_FLARE_BEVEL_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FILLET_NAME = LString.getLocalizedString("DOM_ANSI_FILLET");
			// Closed right triangle with equal legs of 1.6. The three segments close the loop (0,
			// 0) → (0, 1.6) → (1.6, 0) → (0, 0).
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(0.0, 1.6) ),
				new LineUV( new PointUV(0.0, 1.6), new PointUV(1.6, 0.0) ),
				new LineUV( new PointUV(1.6, 0.0), new PointUV(0.0, 0.0) ) };
			ANSI_FILLET_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_PLUG_OR_SLOT_NAME = LString.getLocalizedString("DOM_ANSI_PLUG_OR");
			// Open-bottom rectangle 4 wide and 2 tall, drawn as a connected path from (0, 0) up,
			// across and down to (4, 0).
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(0.0, 2.0) ),
				new LineUV( new PointUV(0.0, 2.0), new PointUV(4.0, 2.0) ),
                new LineUV( new PointUV(4.0, 2.0), new PointUV(4.0, 0.0) ) };
			ANSI_PLUG_OR_SLOT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_STUD_NAME = LString.getLocalizedString("DOM_ANSI_STUD");
			// Circle of radius 1 centred at (1, 1), crossed by an X. Each diagonal end sits 0.646
			// from the centre along both axes, so each end is about 0.914 from the centre and
			// stays inside the circle.
			f = new FigureUV[] { new CircleUV( new PointUV(1.0, 1.0), 1.0 ), 
				new LineUV( new PointUV(0.354, 0.354), new PointUV(1.646, 1.646) ),
				new LineUV( new PointUV(1.646, 0.354), new PointUV(0.354, 1.646 )) };
			ANSI_STUD_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_SPOT_OR_PROJECTION_NAME = LString.getLocalizedString("DOM_ANSI_SPOT_OR");
			// A lone circle of radius 1 centred at (1, 1), occupying the square from 0 to 2 on
			// both axes.
			f = new FigureUV[] { new CircleUV( new PointUV(1.0, 1.0), 1.0 ) };
			ANSI_SPOT_OR_PROJECTION_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_SEAM_NAME = LString.getLocalizedString("DOM_ANSI_SEAM");
			// Circle of radius 1 centred at (1.4, 1), spanning u 0.4 to 2.4. Two horizontals at v
			// = 1.5 and 0.5 run from u 0 to 2.8, extending 0.4 beyond the circle on each side.
			f = new FigureUV[] { new CircleUV( new PointUV(1.4, 1.0), 1.0 ), 
				new LineUV( new PointUV(0.0, 1.5), new PointUV(2.8, 1.5) ),
				new LineUV( new PointUV(0.0, 0.5), new PointUV(2.8, 0.5) ) };
			ANSI_SEAM_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_BACK_OR_BACKING_NAME = LString.getLocalizedString("DOM_ANSI_BACK_OR");
			// Upper half circle of radius 0.96 centred at (0.96, 0), from (1.92, 0) at 0° to (0,
			// 0) at 180°, so its flat side rests on v = 0 from u 0 to 1.92.
			f = new FigureUV[] { new CircularArcUV( new PointUV(0.96, 0.0), new PointUV(0.96,
                0.0).getRadialPoint( AngleUV.fromDegrees(0), 0.96 ), new PointUV(0.96,
                0.0).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), true ) };
			ANSI_BACK_OR_BACKING_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_MELT_THROUGH_NAME = LString.getLocalizedString("DOM_ANSI_MELT_THROUGH");
			// Arc of radius 1.3 centred below the baseline at (1.2, −0.5). Its end angles 23° and
			// 157° mirror each other about 90°, so the arc is symmetric about u = 1.2, and its top
			// reaches v = −0.5 + 1.3 = 0.8.
			f = new FigureUV[] { new CircularArcUV( new PointUV(1.2, -0.5), new PointUV(1.2, -0.5).getRadialPoint( AngleUV.fromDegrees(23), 1.3 ), 
				new PointUV(1.2, -0.5).getRadialPoint( AngleUV.fromDegrees(157), 1.3 ), true ) };
			ANSI_MELT_THROUGH_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_SURFACING_NAME = LString.getLocalizedString("DOM_ANSI_SURFACING");
			// Two copies of the backing half circle placed 1.92 apart (centres at 0.96 and 2.88).
			// The first ends at (1.92, 0), exactly where the second begins, making a continuous
			// double bump from u 0 to 3.84.
			f = new FigureUV[] { new CircularArcUV( new PointUV(0.96, 0.0), new PointUV(0.96,
                0.0).getRadialPoint( AngleUV.fromDegrees(0), 0.96 ), new PointUV(0.96,
                0.0).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), true ),
				new CircularArcUV( new PointUV(2.88, 0.0), new PointUV(2.88,
                0.0).getRadialPoint( AngleUV.fromDegrees(0), 0.96 ), new PointUV(2.88,
                0.0).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), true ) };
			ANSI_SURFACING_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FLANGE_EDGE_NAME = LString.getLocalizedString("DOM_ANSI_FLANGEEDG");
			// Two quarter arcs of radius 0.96 curve outward from the base to the two stems.
			// Centred at (0, 0.96), the first runs from (0, 0) to (0.96, 0.96), the foot of the
			// left stem. Centred at (2.88, 0.96), the second runs from (1.92, 0.96), the foot of
			// the right stem, to (2.88, 0). Both stems rise to v = 2.
			f = new FigureUV[] { new CircularArcUV( new PointUV(0.0, 0.96), new PointUV(0.0,
                0.96).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), new PointUV(0.0,
                0.96).getRadialPoint( AngleUV.fromDegrees(360), 0.96 ), true ),
				new LineUV( new PointUV(0.96, 0.96), new PointUV(0.96, 2.0) ),
				new CircularArcUV( new PointUV(2.88, 0.96), new PointUV(2.88,
                0.96).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), new PointUV(2.88,
                0.96).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), true ),
				new LineUV( new PointUV(1.92, 0.96), new PointUV(1.92, 2.0) ) };
			ANSI_FLANGE_EDGE_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FLANGE_CORNER_NAME = LString.getLocalizedString("DOM_ANSI_FLANGECOR");
			// A straight vertical at u = 0 from v = 0 to 2, then the same right-hand quarter arc
			// as the flange edge, moved to centre (1.92, 0.96). Its 180° end (0.96, 0.96) is the
			// foot of the stem that rises to v = 2.
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(0.0, 2.0) ),
				new CircularArcUV( new PointUV(1.92, 0.96), new PointUV(1.92,
                0.96).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), new PointUV(1.92,
                0.96).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), true ),
				new LineUV( new PointUV(0.96, 0.96), new PointUV(0.96, 2.0) ) };
			ANSI_FLANGE_CORNER_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_CONSUMABLE_INSERT_NAME = LString.getLocalizedString("DOM_ANSI_CONSUMABLE_INSERT");
			// Closed square of side 1.6, traced counter-clockwise from the origin through (1.6,
			// 0), (1.6, 1.6) and (0, 1.6).
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(1.6, 0.0) ),
				new LineUV( new PointUV(1.6, 0.0), new PointUV(1.6, 1.6) ),
                new LineUV( new PointUV(1.6, 1.6), new PointUV(0.0, 1.6) ),
                new LineUV( new PointUV(0.0, 1.6), new PointUV(0.0, 0.0) ) };
			ANSI_CONSUMABLE_INSERT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			// A single horizontal 2.4 long. The name field and the figure field here have
			// different prefixes (FLAT_NAME versus ANSI_FLAT_FIGURE), so the pairing is by
			// position in this block only.
			FLAT_NAME = LString.getLocalizedString("DOM_FLAT");
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(2.4, 0.0) ) };
			ANSI_FLAT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_CONVEX_NAME = LString.getLocalizedString("DOM_ANSI_CONVEX");
			// Arc of radius 2.4 centred at (1.2, −2.0), from 60° to 120°. Its ends are (1.2 ± 1.2,
			// −2.0 + 2.4·sin 60°) ≈ (2.4, 0.078) and (0, 0.078), and its crown is at (1.2, 0.4).
			// This gives a shallow upward bulge across the same 2.4 width as the flat contour.
			f = new FigureUV[] { new CircularArcUV( new PointUV(1.2, -2.0), new PointUV(1.2,
                -2.0).getRadialPoint( AngleUV.fromDegrees(60), 2.4 ), new PointUV(1.2,
                -2.0).getRadialPoint( AngleUV.fromDegrees(120), 2.4 ), true ) };
			ANSI_CONVEX_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			CONCAVE_NAME = LString.getLocalizedString("DOM_CONCAVE");
			// The mirror of the convex contour. With radius 2.4 and centre (1.2, 2.4), angles 240°
			// to 300° put the ends at about (0, 0.322) and (2.4, 0.322), and the lowest point at
			// (1.2, 0).
			f = new FigureUV[] {  new CircularArcUV( new PointUV(1.2, 2.4), new PointUV(1.2,
                2.4).getRadialPoint( AngleUV.fromDegrees(240), 2.4 ), new PointUV(1.2,
                2.4).getRadialPoint( AngleUV.fromDegrees(300), 2.4 ), true ) };
			ANSI_CONCAVE_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FILLET_WITH_FLAT_NAME = LString.getLocalizedString("DOM_ANSI_FILLET_WITH");
			// One descending diagonal from (1.5, 0.3) to (0.3, 1.5). This is the fillet's face
			// line with no triangle around it.
			f = new FigureUV[] { new LineUV( new PointUV(1.5, 0.3), new PointUV(0.3, 1.5) ) };
			ANSI_FILLET_WITH_FLAT_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FILLET_WITH_CONVEX_NAME = LString.getLocalizedString("DOM_ANSI_FILLET_WITH_1");
			// Arc of radius 1.6 about the origin, from 13° to 77°. These angles are symmetric
			// about 45°, so the bulge points along the fillet's diagonal.
			f = new FigureUV[] { new CircularArcUV( new PointUV(0.0, 0.0), new PointUV(0.0,
                0.0).getRadialPoint( AngleUV.fromDegrees(13), 1.6 ), new PointUV(0.0,
                0.0).getRadialPoint( AngleUV.fromDegrees(77), 1.6 ), true ) };
			ANSI_FILLET_WITH_CONVEX_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FILLET_WITH_CONCAVE_NAME = LString.getLocalizedString("DOM_ANSI_FILLET_WITH_2");
			// Arc of radius 1.6 centred up and to the right at (2.2, 1.9), from 188° to 252°.
			// These angles are symmetric about 220°, so the arc sags toward the origin.
			f = new FigureUV[] { new CircularArcUV( new PointUV(2.2, 1.9), new PointUV(2.2,
                1.9).getRadialPoint( AngleUV.fromDegrees(188), 1.6 ), new PointUV(2.2,
                1.9).getRadialPoint( AngleUV.fromDegrees(252), 1.6 ), true ) };
			ANSI_FILLET_WITH_CONCAVE_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			// Uses the same DOM_FLAT key as FLAT_NAME, so both name fields receive whatever the
			// lookup returns for that key. The geometry is a unit-length line instead of 2.4.
			FLAT_CONTOUR_NAME = LString.getLocalizedString("DOM_FLAT");
			f = new FigureUV[] { new LineUV( new PointUV(0.0, 0.0), new PointUV(1.0, 0.0) ) };
			ANSI_FLAT_CONTOUR_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			CONVEX_CONTOUR_NAME = LString.getLocalizedString("DOM_CONVEX");
			// A unit-width version of the convex contour. With radius 1 and centre (0.5, −0.833),
			// angles 60° and 120° give ends at about (1, 0.033) and (0, 0.033), and the crown sits
			// at v = 0.167.
			f = new FigureUV[] {  new CircularArcUV( new PointUV(0.5, -0.833), new PointUV(0.5,
                -0.833).getRadialPoint( AngleUV.fromDegrees(60), 1.0 ), new PointUV(0.5,
                -0.833).getRadialPoint( AngleUV.fromDegrees(120), 1.0 ), true ) };
			ANSI_CONVEX_CONTOUR_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			CONCAVE_CONTOUR_NAME = LString.getLocalizedString("DOM_CONCAVE");
			// A unit-width concave contour. With radius 1 and centre (0.5, 1.0), angles 240° to
			// 300° give ends at about (0, 0.134) and (1, 0.134), and the lowest point at (0.5, 0).
			f = new FigureUV[] {  new CircularArcUV( new PointUV(0.5, 1.0), new PointUV(0.5,
                1.0).getRadialPoint( AngleUV.fromDegrees(240), 1.0 ), new PointUV(0.5,
                1.0).getRadialPoint( AngleUV.fromDegrees(300), 1.0 ), true ) };
			ANSI_CONCAVE_CONTOUR_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			// Shares the DOM_ANSI_FILLET_WITH key with ANSI_FILLET_WITH_FLAT_NAME. Its line is
			// shorter and steeper, running from (0.25, 0.85) to (0.85, 0.15).
			ANSI_FILLET_WITH_FLAT_CONTOUR_NAME = LString.getLocalizedString("DOM_ANSI_FILLET_WITH");
			f = new FigureUV[] { new LineUV( new PointUV(0.25, 0.85), new PointUV(0.85, 0.15) ) };
			ANSI_FILLET_WITH_FLAT_CONTOUR_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FILLET_WITH_CONVEX_CONTOUR_NAME = LString.getLocalizedString("DOM_ANSI_FILLET_WITH_1");
			// Same 13° to 77° sweep as the larger fillet-with-convex arc, but with radius 0.9
			// instead of 1.6.
			f = new FigureUV[] { new CircularArcUV( new PointUV(0.0, 0.0), new PointUV(0.0,
                0.0).getRadialPoint( AngleUV.fromDegrees(13), 0.9 ), new PointUV(0.0,
                0.0).getRadialPoint( AngleUV.fromDegrees(77), 0.9 ), true ) };
			ANSI_FILLET_WITH_CONVEX_CONTOUR_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_FILLET_WITH_CONCAVE_CONTOUR_NAME = LString.getLocalizedString("DOM_ANSI_FILLET_WITH_2");
			// Same 188° to 252° sweep with radius 0.9. The centre's v value 1.06875 equals 1.9 ×
			// 0.9/1.6, which matches the larger figure's centre height scaled by the radius ratio.
			// The u value 1.275 does not follow that ratio.
			f = new FigureUV[] { new CircularArcUV( new PointUV(1.275, 1.06875), new PointUV(1.275,
                1.06875).getRadialPoint( AngleUV.fromDegrees(188), 0.9 ), new PointUV(1.275,
                1.06875).getRadialPoint( AngleUV.fromDegrees(252), 0.9 ), true ) };
			ANSI_FILLET_WITH_CONCAVE_CONTOUR_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_DOUBLE_V_GROOVE_SPACER_NAME = LString.getLocalizedString("DOM_ANSI_DOUBLE_V");
			// Closed rectangle from u 0 to 3.2 and v −0.8 to 0.8, with a 45° flare leaving each
			// corner outward by 0.96 in both u and v. For example, (0, −0.8) goes to (−0.96,
			// −1.76) and (3.2, 0.8) goes to (4.16, 1.76).
			f = new FigureUV[] { new LineUV( new PointUV(0.0, -0.8), new PointUV(0.0, 0.8) ),
				new LineUV( new PointUV(0.0, 0.8), new PointUV(3.2, 0.8) ),
                new LineUV( new PointUV(3.2, 0.8), new PointUV(3.2, -0.8) ),
                new LineUV( new PointUV(3.2, -0.8), new PointUV(0.0, -0.8) ),
                new LineUV( new PointUV(0.0, -0.8), new PointUV(-0.96, -1.76) ),
                new LineUV( new PointUV(0.0, 0.8), new PointUV(-0.96, 1.76) ),
                new LineUV( new PointUV(3.2, 0.8), new PointUV(4.16, 1.76) ),
                new LineUV( new PointUV(3.2, -0.8), new PointUV(4.16, -1.76) ) };
			ANSI_DOUBLE_V_GROOVE_SPACER_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_DOUBLE_BEVEL_GROOVE_SPACER_NAME = LString.getLocalizedString("DOM_ANSI_DOUBLE_BEVEL");
			// The left wall is a single vertical running the full flared height, v −1.76 to 1.76,
			// instead of a rectangle side. The other three rectangle sides and the two right-hand
			// 45° flares match the double-V figure.
			f = new FigureUV[] { new LineUV( new PointUV(-0.96, 0.0), new PointUV(-0.96, 0.0) ),
				new LineUV( new PointUV(0.0, -1.76), new PointUV(0.0, 1.76) ),
                new LineUV( new PointUV(0.0, 0.8), new PointUV(3.2, 0.8) ),
                new LineUV( new PointUV(3.2, 0.8), new PointUV(3.2, -0.8) ),
                new LineUV( new PointUV(3.2, -0.8), new PointUV(0.0, -0.8) ),
                new LineUV( new PointUV(3.2, 0.8), new PointUV(4.16, 1.76) ),
                new LineUV( new PointUV(3.2, -0.8), new PointUV(4.16, -1.76) ) };
			ANSI_DOUBLE_BEVEL_GROOVE_SPACER_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_DOUBLE_U_GROOVE_SPACER_NAME = LString.getLocalizedString("DOM_ANSI_DOUBLE_U");
			// The double-V rectangle with each flare replaced by a quarter arc of radius 0.96
			// centred 0.96 beyond a corner. For example, centre (0, −1.76) with angles 90° to 180°
			// runs from (0, −0.8), the rectangle corner since −1.76 + 0.96 = −0.8, to (−0.96,
			// −1.76).
			f = new FigureUV[] { new LineUV( new PointUV(0.0, -0.8), new PointUV(0.0, 0.8) ),
				new LineUV( new PointUV(0.0, 0.8), new PointUV(3.2, 0.8) ),
                new LineUV( new PointUV(3.2, 0.8), new PointUV(3.2, -0.8) ),
                new LineUV( new PointUV(3.2, -0.8), new PointUV(0.0, -0.8) ),
                new CircularArcUV( new PointUV(0.0, -1.76), new PointUV(0.0,
                -1.76).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), new PointUV(0.0,
                -1.76).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), true ),
                new CircularArcUV( new PointUV(0.0, 1.76), new PointUV(0.0,
                1.76).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), new PointUV(0.0,
                1.76).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), true ),
                new CircularArcUV( new PointUV(3.2, 1.76), new PointUV(3.2,
                1.76).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), new PointUV(3.2,
                1.76).getRadialPoint( AngleUV.fromDegrees(360), 0.96 ), true ),
                new CircularArcUV( new PointUV(3.2, -1.76), new PointUV(3.2,
                -1.76).getRadialPoint( AngleUV.fromDegrees(0), 0.96 ), new PointUV(3.2,
                -1.76).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), true ) };
			ANSI_DOUBLE_U_GROOVE_SPACER_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_DOUBLE_J_GROOVE_SPACER_NAME = LString.getLocalizedString("DOM_ANSI_DOUBLE_J");
			// Keeps the double-bevel left side, meaning the full-height vertical from −1.76 to
			// 1.76. Only the two right-hand corners get quarter arcs, centred at (3.2, ±1.76) and
			// meeting the rectangle at (3.2, ±0.8).
			f = new FigureUV[] { new LineUV( new PointUV(-0.96, 0.0), new PointUV(-0.96, 0.0) ),
				new LineUV( new PointUV(0.0, -1.76), new PointUV(0.0, 1.76) ),
                new LineUV( new PointUV(0.0, 0.8), new PointUV(3.2, 0.8) ),
                new LineUV( new PointUV(3.2, 0.8), new PointUV(3.2, -0.8) ),
                new LineUV( new PointUV(3.2, -0.8), new PointUV(0.0, -0.8) ),
                new CircularArcUV( new PointUV(3.2, 1.76), new PointUV(3.2,
                1.76).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), new PointUV(3.2,
                1.76).getRadialPoint( AngleUV.fromDegrees(360), 0.96 ), true ),
                new CircularArcUV( new PointUV(3.2, -1.76), new PointUV(3.2,
                -1.76).getRadialPoint( AngleUV.fromDegrees(0), 0.96 ), new PointUV(3.2,
                -1.76).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), true ) };
			ANSI_DOUBLE_J_GROOVE_SPACER_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );

			
			ANSI_DOUBLE_FLARE_V_SPACER_NAME = LString.getLocalizedString("DOM_ANSI_DOUBLE_FLARE");
			// The arcs are centred outside the rectangle at (−0.96, ±0.8) and (4.16, ±0.8). Each
			// touches a corner: centre (−0.96, −0.8) from 270° to 360° runs from (−0.96, −1.76) to
			// the corner (0, −0.8). The arcs therefore curve away from the plate instead of around
			// it.
			f = new FigureUV[] { new LineUV( new PointUV(0.0, -0.8), new PointUV(0.0, 0.8) ),
				new LineUV( new PointUV(0.0, 0.8), new PointUV(3.2, 0.8) ),
                new LineUV( new PointUV(3.2, 0.8), new PointUV(3.2, -0.8) ),
                new LineUV( new PointUV(3.2, -0.8), new PointUV(0.0, -0.8) ),
                new CircularArcUV( new PointUV(-0.96, -0.8), new PointUV(-0.96,
                -0.8).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), new PointUV(-0.96,
                -0.8).getRadialPoint( AngleUV.fromDegrees(360), 0.96 ), true ),
                new CircularArcUV( new PointUV(-0.96, 0.8), new PointUV(-0.96,
                0.8).getRadialPoint( AngleUV.fromDegrees(0), 0.96 ), new PointUV(-0.96,
                0.8).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), true ),
                new CircularArcUV( new PointUV(4.16, 0.8), new PointUV(4.16,
                0.8).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), new PointUV(4.16,
                0.8).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), true ),
                new CircularArcUV( new PointUV(4.16, -0.8), new PointUV(4.16,
                -0.8).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), new PointUV(4.16,
                -0.8).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), true ) };
			ANSI_DOUBLE_FLARE_V_SPACER_FIGURE =	new CompositeFigureUV( new jgl.Array( f ) );					
				
			
			ANSI_DOUBLE_FLARE_BEVEL_SPACER_NAME = LString.getLocalizedString("DOM_ANSI_DOUBLE_FLARE_1");
			// Left side as in the double bevel (full-height vertical). The right side uses the two
			// outward flare arcs from the double flare V, centred at (4.16, ±0.8).
			f = new FigureUV[] { new LineUV( new PointUV(-0.96, 0.0), new PointUV(-0.96, 0.0) ),
				new LineUV( new PointUV(0.0, -1.76), new PointUV(0.0, 1.76) ),
                new LineUV( new PointUV(0.0, 0.8), new PointUV(3.2, 0.8) ),
                new LineUV( new PointUV(3.2, 0.8), new PointUV(3.2, -0.8) ),
                new LineUV( new PointUV(3.2, -0.8), new PointUV(0.0, -0.8) ),
                new CircularArcUV( new PointUV(4.16, 0.8), new PointUV(4.16,
                0.8).getRadialPoint( AngleUV.fromDegrees(90), 0.96 ), new PointUV(4.16,
                0.8).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), true ),
                new CircularArcUV( new PointUV(4.16, -0.8), new PointUV(4.16,
                -0.8).getRadialPoint( AngleUV.fromDegrees(180), 0.96 ), new PointUV(4.16,
                -0.8).getRadialPoint( AngleUV.fromDegrees(270), 0.96 ), true ) };
			ANSI_DOUBLE_FLARE_BEVEL_SPACER_FIGURE = new CompositeFigureUV( new jgl.Array( f ) );
        }


        // Strings and Figures for ISO weld symbols
        public static readonly string ISO_BUTT_NAME;
        /// <summary>
        /// Each name field is paired with the figure field declared right after it. All are
        /// assigned exactly once in the static constructor and cannot be reassigned.
        /// </summary>
        public static readonly FigureUV ISO_BUTT_FIGURE;
        public static readonly string ISO_SQUARE_BUTT_NAME;
        public static readonly FigureUV ISO_SQUARE_BUTT_FIGURE;
        public static readonly string ISO_SINGLE_V_BUTT_NAME;
        public static readonly FigureUV ISO_SINGLE_V_BUTT_FIGURE;
        public static readonly string ISO_SINGLE_BEVEL_BUTT_NAME;
        public static readonly FigureUV ISO_SINGLE_BEVEL_BUTT_FIGURE;
        public static readonly string ISO_SINGLE_V_BUTT_WITH_ROOT_NAME;
        public static readonly FigureUV ISO_SINGLE_V_BUTT_WITH_ROOT_FIGURE;
        public static readonly string ISO_SINGLE_BEVEL_BUTT_WITH_ROOT_NAME;
        public static readonly FigureUV ISO_SINGLE_BEVEL_BUTT_WITH_ROOT_FIGURE;
        public static readonly string ISO_SINGLE_U_BUTT_NAME;
        public static readonly FigureUV ISO_SINGLE_U_BUTT_FIGURE;
        public static readonly string ISO_SINGLE_J_BUTT_NAME;
        public static readonly FigureUV ISO_SINGLE_J_BUTT_FIGURE;
        public static readonly string ISO_BACKING_RUN_NAME;
        public static readonly FigureUV ISO_BACKING_RUN_FIGURE;
        public static readonly string ISO_FILLET_NAME;
        public static readonly FigureUV ISO_FILLET_FIGURE;
        public static readonly string ISO_PLUG_OR_SLOT_NAME;
        public static readonly FigureUV ISO_PLUG_OR_SLOT_FIGURE;
        public static readonly string ISO_SPOT_NAME;
        public static readonly FigureUV ISO_SPOT_FIGURE;
        public static readonly string ISO_SEAM_NAME;
        public static readonly FigureUV ISO_SEAM_FIGURE;

        // Strings and Figures for JIS weld symbols
        public static readonly string JIS_SPOT_NAME;
        /// <summary>
        /// JIS entries cover only spot and seam. Their figures are centred on v = 0 and range over
        /// v −1 to 1, unlike the ISO figures, which sit in v ≥ 0.
        /// </summary>
        public static readonly FigureUV JIS_SPOT_FIGURE;
        public static readonly string JIS_SEAM_NAME;
        public static readonly FigureUV JIS_SEAM_FIGURE;
        
        // Strings and Figures for ANSI weld symbols
        public static readonly string ANSI_SQUARE_NAME;
        /// <summary>
        /// ANSI figures use their own scale, with widths such as 0.96, 1.6, 2.4 and 3.2 rather than
        /// the unit square, so consumers that place them must size each figure on its own.
        /// </summary>
        public static readonly FigureUV ANSI_SQUARE_FIGURE;      
        public static readonly string ANSI_SCARF_NAME;
        public static readonly FigureUV ANSI_SCARF_FIGURE;    
        public static readonly string ANSI_V_GROOVE_NAME;
        public static readonly FigureUV ANSI_V_GROOVE_FIGURE;
        public static readonly string ANSI_BEVEL_NAME;
        public static readonly FigureUV ANSI_BEVEL_FIGURE;
        public static readonly string ANSI_U_GROOVE_NAME;
        public static readonly FigureUV ANSI_U_GROOVE_FIGURE;
        public static readonly string ANSI_J_GROOVE_NAME;
        public static readonly FigureUV ANSI_J_GROOVE_FIGURE;
        public static readonly string ANSI_FLARE_V_NAME;
        public static readonly FigureUV ANSI_FLARE_V_FIGURE;
        public static readonly string ANSI_FLARE_BEVEL_NAME;
        public static readonly FigureUV ANSI_FLARE_BEVEL_FIGURE;
        public static readonly string ANSI_FILLET_NAME;
        public static readonly FigureUV ANSI_FILLET_FIGURE;
        public static readonly string ANSI_PLUG_OR_SLOT_NAME;
        public static readonly FigureUV ANSI_PLUG_OR_SLOT_FIGURE;      
        public static readonly string ANSI_STUD_NAME;
        public static readonly FigureUV ANSI_STUD_FIGURE;  
        public static readonly string ANSI_SPOT_OR_PROJECTION_NAME;
        public static readonly FigureUV ANSI_SPOT_OR_PROJECTION_FIGURE;        
        public static readonly string ANSI_SEAM_NAME;
        public static readonly FigureUV ANSI_SEAM_FIGURE;   
        public static readonly string ANSI_BACK_OR_BACKING_NAME;
        public static readonly FigureUV ANSI_BACK_OR_BACKING_FIGURE;   
        public static readonly string ANSI_MELT_THROUGH_NAME;
        public static readonly FigureUV ANSI_MELT_THROUGH_FIGURE; 
        public static readonly string ANSI_SURFACING_NAME;
        public static readonly FigureUV ANSI_SURFACING_FIGURE;    
        public static readonly string ANSI_FLANGE_EDGE_NAME;
        public static readonly FigureUV ANSI_FLANGE_EDGE_FIGURE;  
        public static readonly string ANSI_FLANGE_CORNER_NAME;
        public static readonly FigureUV ANSI_FLANGE_CORNER_FIGURE; 
        public static readonly string ANSI_CONSUMABLE_INSERT_NAME;
        public static readonly FigureUV ANSI_CONSUMABLE_INSERT_FIGURE;  
        public static readonly string FLAT_NAME;
        /// <summary>
        /// Paired with FLAT_NAME rather than a field with an ANSI_ prefix. The same pattern holds
        /// for ANSI_CONCAVE_FIGURE with CONCAVE_NAME, and for the three contour figures with the
        /// FLAT_, CONVEX_ and CONCAVE_CONTOUR names.
        /// </summary>
        public static readonly FigureUV ANSI_FLAT_FIGURE;  
        public static readonly string ANSI_CONVEX_NAME;
        public static readonly FigureUV ANSI_CONVEX_FIGURE;   
        public static readonly string CONCAVE_NAME;
        public static readonly FigureUV ANSI_CONCAVE_FIGURE;        
        public static readonly string ANSI_FILLET_WITH_FLAT_NAME;
        public static readonly FigureUV ANSI_FILLET_WITH_FLAT_FIGURE;     
        public static readonly string ANSI_FILLET_WITH_CONVEX_NAME;
        public static readonly FigureUV ANSI_FILLET_WITH_CONVEX_FIGURE;     
        public static readonly string ANSI_FILLET_WITH_CONCAVE_NAME;
        public static readonly FigureUV ANSI_FILLET_WITH_CONCAVE_FIGURE;     
        public static readonly string FLAT_CONTOUR_NAME;
        public static readonly FigureUV ANSI_FLAT_CONTOUR_FIGURE;    
        public static readonly string CONVEX_CONTOUR_NAME;
        public static readonly FigureUV ANSI_CONVEX_CONTOUR_FIGURE;     
        public static readonly string CONCAVE_CONTOUR_NAME;
        public static readonly FigureUV ANSI_CONCAVE_CONTOUR_FIGURE;     
        public static readonly string ANSI_FILLET_WITH_FLAT_CONTOUR_NAME;
        public static readonly FigureUV ANSI_FILLET_WITH_FLAT_CONTOUR_FIGURE;      
        public static readonly string ANSI_FILLET_WITH_CONVEX_CONTOUR_NAME;
        public static readonly FigureUV ANSI_FILLET_WITH_CONVEX_CONTOUR_FIGURE;      
        public static readonly string ANSI_FILLET_WITH_CONCAVE_CONTOUR_NAME;
        public static readonly FigureUV ANSI_FILLET_WITH_CONCAVE_CONTOUR_FIGURE;      
        public static readonly string ANSI_DOUBLE_V_GROOVE_SPACER_NAME;
        /// <summary>
        /// Each double-groove spacer figure is built around the same 3.2 by 1.6 rectangle centred
        /// on v = 0. Only the side treatments differ: straight flares, full-height walls, or
        /// quarter arcs.
        /// </summary>
        public static readonly FigureUV ANSI_DOUBLE_V_GROOVE_SPACER_FIGURE;     
        public static readonly string ANSI_DOUBLE_BEVEL_GROOVE_SPACER_NAME;
        public static readonly FigureUV ANSI_DOUBLE_BEVEL_GROOVE_SPACER_FIGURE;   
        public static readonly string ANSI_DOUBLE_U_GROOVE_SPACER_NAME;
        public static readonly FigureUV ANSI_DOUBLE_U_GROOVE_SPACER_FIGURE;  
        public static readonly string ANSI_DOUBLE_J_GROOVE_SPACER_NAME;
        public static readonly FigureUV ANSI_DOUBLE_J_GROOVE_SPACER_FIGURE;    
        public static readonly string ANSI_DOUBLE_FLARE_V_SPACER_NAME;
        public static readonly FigureUV ANSI_DOUBLE_FLARE_V_SPACER_FIGURE;  
        public static readonly string ANSI_DOUBLE_FLARE_BEVEL_SPACER_NAME;
        public static readonly FigureUV ANSI_DOUBLE_FLARE_BEVEL_SPACER_FIGURE;      
    }
}
