/*
 * Checks hole geometry and callouts, hole preset files, parametric helpers, plane selection
 * holders, STEP product cloning, sheet-metal contour and bend helpers, and printer check data.
 * Kernel-side and remote objects are replaced by Moq mocks built in small helpers that return
 * fixed lengths, angles, points, transforms or line figures. The constructor swaps the
 * process-wide localizer editor and the thread culture for fixed values, and Dispose puts them
 * back, so every test sees the same strings and number formatting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.objectspace.jgl;
using com.renvonix.design;
using com.renvonix.design.SM;
using com.renvonix.design.StepPDM;
using com.renvonix.engineering;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using Moq;
using Xunit;
using Array = com.objectspace.jgl.Array;

namespace Renvonix.Tests
{
	// Runs with the other process-wide tests (serially): it reads the English Lang strings with no
	// resource editor in between.
	[Collection(ClientTests.CONTEXT)]
	public class DesignTests : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so this captures the editor in place
		/// before it is cleared, and Dispose can restore it.
		/// </summary>
		private readonly IResourceEditor previousEditor = Localizer.ResourceEditor;
		private readonly System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

		public DesignTests()
		{
			Localizer.ResourceEditor = null;
			// en-US fixes how numbers are formatted in these tests, for example "M8 " + 25.4
			// becomes the preset name M8 25.4.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
		}

		public void Dispose()
		{
			Localizer.ResourceEditor = previousEditor;
			System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
		}

		/// <summary>
		/// Mock parameter whose DoubleValue is the given number; nothing else is set up.
		/// </summary>
		private static IDoubleParameter length(double value)
		{
			Mock<IDoubleParameter> p = new Mock<IDoubleParameter>();
			p.Setup(x => x.DoubleValue).Returns(value);
			return p.Object;
		}

		/// <summary>
		/// Blind end condition of the given depth, drilling down -Z from the origin.
		/// </summary>
		private static IBlindEndCondition blind(double depth)
		{
			Mock<IBlindEndCondition> bc = new Mock<IBlindEndCondition>();
			bc.Setup(x => x.ActualDepth).Returns(depth);
			bc.Setup(x => x.Direction).Returns(new VectorXYZ(0, 0, -1));
			bc.Setup(x => x.RootPoint).Returns(new PointXYZ(0, 0, 0));
			return bc.Object;
		}

		/// <summary>
		/// Hole of diameter 5 with a counterbore 8 wide and 3 deep and a 118 degree drill point;
		/// the boundary condition supplies the depth.
		/// </summary>
		private static CounterBoredDrilledHole counterBoredDrilled(IBoundaryCondition bc)
		{
			Mock<IAngleParameter> drill = new Mock<IAngleParameter>();
			drill.Setup(x => x.Angle).Returns(AngleUV.fromDegrees(118));
			return new CounterBoredDrilledHole(
				new List<KeyValuePair<Hole.DoubleTrait, IDoubleParameter>> {
					new KeyValuePair<Hole.DoubleTrait, IDoubleParameter>(Hole.DoubleTrait.Diam, length(5)),
					new KeyValuePair<Hole.DoubleTrait, IDoubleParameter>(Hole.DoubleTrait.CBoreDiam, length(8)),
					new KeyValuePair<Hole.DoubleTrait, IDoubleParameter>(Hole.DoubleTrait.CBoreDepth, length(3)) },
				new List<KeyValuePair<Hole.AngleTrait, IAngleParameter>> {
					new KeyValuePair<Hole.AngleTrait, IAngleParameter>(Hole.AngleTrait.DrillAngle, drill.Object) },
				bc);
		}

		// A counterbored drilled hole gives shaft, bore and drill tip steps and its callout.
		[Fact]
		public void CounterBoredDrilledHoleGivesStepsAndCallout()
		{
			CounterBoredDrilledHole hole = counterBoredDrilled(blind(10));

			// Steps come back in the order shaft, counterbore, drill tip: the shaft spans the full
			// depth of 10 at diameter 5, and the bore is 3 deep at diameter 8.
			Sequence steps = hole.getHoleSteps(1.0, TransformXYZ.IDENTITY_TRANSFORM, null, null);
			Assert.Equal(3, steps.size());
			Assert.Equal(10, ((HoleStep)steps.at(0)).Depth, 6);
			Assert.Equal(5, ((HoleStep)steps.at(0)).Diameter, 6);
			Assert.Equal(3, ((HoleStep)steps.at(1)).Depth, 6);
			Assert.Equal(8, ((HoleStep)steps.at(1)).Diameter, 6);
			// Hole and drill share the diameter, so the tip drops half of it at the 59 degree half angle.
			Assert.Equal(2.5 / Math.Tan(59 * Math.PI / 180), ((HoleStep)steps.at(2)).Depth, 6);
			// The tip step above works out to 2.5 / 1.664 ≈ 1.502 deep. LargestDiameter is the
			// counterbore's 8, not the shaft's 5.
			Assert.Equal(8, hole.LargestDiameter, 6);
			// The shaft start depth is the counterbore depth of 3 with the opposite sign.
			Assert.Equal(-3, hole.ShaftStartDepth, 6);
			Assert.True(hole.Valid);

			// Only the fixed head of the callout and its tail are checked: the seventh entry from
			// the end is the counterbore text marker and the last is the CBoreDepth trait.
			Sequence callout = hole.getDefaultCalloutStructure(4, new AnnotationOptions());
			Assert.Equal(7, callout.at(0));
			Assert.Equal(2013, callout.at(1));
			Assert.Equal(ITransformableVisitor.TransformType.TEXT_COUNTERBORE, callout.at(callout.size() - 7));
			Assert.Equal(Hole.DoubleTrait.CBoreDepth, callout.at(callout.size() - 1));
		}

		// Presets are written to the presets file and read back, comments kept in place.
		[Fact]
		public void HolePresetsAreSavedAndReadBack()
		{
			// A unique temp name keeps runs apart; the file holds a comment, one counterbored
			// preset and a line that does not parse as a preset.
			string file = Path.Combine(Path.GetTempPath(), "design-presets-" + Guid.NewGuid() + ".hps");
			File.WriteAllText(file, "# presets\nM6 bore,2,3,1,20,0,6,11,6.5, , , , , , , , \nbad line\n");
			try
			{
				// A null profile is enough for presets that carry no tapped thread.
				HolePresetsManager manager = new HolePresetsManager(file, null);
				Assert.True(manager.holePresetExists("M6 bore"));
				HolePreset bore = manager.getHolePreset("M6 bore", 1.0);
				Assert.IsType<CounterBoredHole>(bore.DefiningHole);
				Assert.Equal(11, bore.DefiningHole.CounterDiameter, 6);

				// Drilled preset of diameter 4 with a 118 degree point and no boundary condition;
				// its 12 reappears in the written line.
				manager.addPreset(new HolePreset("Drill 4", new SimpleDrilledHole(
					new List<KeyValuePair<Hole.DoubleTrait, double>> { new KeyValuePair<Hole.DoubleTrait, double>(Hole.DoubleTrait.Diam, 4) },
					new List<KeyValuePair<Hole.AngleTrait, AngleUV>> { new KeyValuePair<Hole.AngleTrait, AngleUV>(Hole.AngleTrait.DrillAngle, AngleUV.fromDegrees(118)) },
					null), 0, 12, 0, 1.0));
				manager.writeHolePresetsFile(file);

				// Writing keeps the existing lines where they were, comment first and the unparsed
				// line third, and appends the new preset after them.
				string[] lines = File.ReadAllLines(file);
				Assert.Equal("# presets", lines[0]);
				Assert.Equal("bad line", lines[2]);
				Assert.StartsWith("Drill 4,2,2,1,12,", lines[3]);
				HolePresetsManager reread = new HolePresetsManager(file, null);
				// Names come back in name order, not file order, which has M6 bore first.
				Assert.Equal(new object[] { "Drill 4", "M6 bore" }, ToList(reread.getPresetNames()));
				Assert.Equal(118, reread.getHolePreset("Drill 4", 1.0).DefiningHole.getAngleTraitValue(Hole.AngleTrait.DrillAngle).Degrees, 6);

				// A second save in the same session writes each line once, and an offset preset
				// keeps its offset.
				manager.addPreset(new HolePreset("Spot 3", new SimpleHole(
					new List<KeyValuePair<Hole.DoubleTrait, double>> { new KeyValuePair<Hole.DoubleTrait, double>(Hole.DoubleTrait.Diam, 3) }, null),
					HolePreset.BOUNDARY_TYPE_OFFSET_FROM_TOPOLOGY, 0, 2, 1.0));
				manager.writeHolePresetsFile(file);
				// Five lines are comment, M6 bore, bad line, Drill 4 and Spot 3, so the second
				// save did not write any earlier line again.
				Assert.Equal(5, File.ReadAllLines(file).Length);
				// The offset of 2 given at creation survives the round trip.
				Assert.Equal(2, new HolePresetsManager(file, null).getHolePreset("Spot 3", 1.0).getBoundaryOffset(), 6);
			}
			finally
			{
				File.Delete(file);
			}
		}

		// A thread length (in centimetres) keeps its value through a save and read, both
		// in a metric preset (written in millimetres) and in an inch preset (written in inches).
		[Fact]
		public void PresetThreadLengthSurvivesSaveAndRead()
		{
			// The same workbook profile feeds the thread manager and both preset managers, so the
			// written thread can be found again when the file is read.
			com.renvonix.utils.Profile profile = EngineeringTestEnvironment.ThreadWorkbookProfile();
			TappedThreadManager threadManager = new TappedThreadManager(profile);
			threadManager.readData(profile);
			TappedThread m8 = ((TappedThread)threadManager.getInternalThreadsBySeries("Metric Coarse", 8).front()).copy();
			// 0.12 cm is 1.2 mm, which the inch preset writes as 1.2 / 25.4 ≈ 0.0472.
			m8.setThreadLengthValue(0.12);

			string file = Path.Combine(Path.GetTempPath(), "design-presets-" + Guid.NewGuid() + ".hps");
			try
			{
				HolePresetsManager manager = new HolePresetsManager(file, profile);
				// A factor of 1 makes the metric preset and 25.4 the inch one, named M8 1 and M8
				// 25.4.
				foreach (double unitsToMM in new[] { 1.0, 25.4 })
				{
					SimpleHole hole = new SimpleHole(new List<KeyValuePair<Hole.DoubleTrait, double>> { new KeyValuePair<Hole.DoubleTrait, double>(Hole.DoubleTrait.Diam, 6.8) }, null);
					hole.TappedThread = m8;
					manager.addPreset(new HolePreset("M8 " + unitsToMM, hole, 0, 12, 0, unitsToMM));
				}
				manager.writeHolePresetsFile(file);

				HolePresetsManager reread = new HolePresetsManager(file, profile);
				// Each preset is read back with its own units factor, and both must give 0.12
				// again.
				Assert.Equal(0.12, reread.getHolePreset("M8 1", 1.0).DefiningHole.TappedThread.ThreadLength, 6);
				Assert.Equal(0.12, reread.getHolePreset("M8 25.4", 25.4).DefiningHole.TappedThread.ThreadLength, 6);
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// Copies a Sequence into a List so xUnit can compare it element by element; an empty
		/// sequence gives an empty list.
		/// </summary>
		private static List<object> ToList(Sequence sequence)
		{
			List<object> list = new List<object>();
			for (int i = 0; i < sequence.size(); i++)
			{
				list.Add(sequence.at(i));
			}
			return list;
		}

		// Rule: a preset line whose drilled hole has no drill angle is kept as a plain line.
		[Fact]
		public void DrilledPresetWithoutAngleIsNotAPreset()
		{
			string file = Path.Combine(Path.GetTempPath(), "design-presets-" + Guid.NewGuid() + ".hps");
			// A drilled preset line whose drill angle field is blank.
			File.WriteAllText(file, "Drill 4,2,2,1,12,0,4, , , , , , , , , , \n");
			try
			{
				Assert.False(new HolePresetsManager(file, null).holePresetExists("Drill 4"));
			}
			finally
			{
				File.Delete(file);
			}
		}

		// Rule: a preset keeps the hole's parameter values as plain values, without the boundary
		// condition and without the traits its kind does not use.
		[Fact]
		public void PresetHoleKeepsValuesAndDropsUnusedTraits()
		{
			// The preset is built from the parameter-defined hole with a blind depth of 10.
			HolePreset preset = new HolePreset("P", counterBoredDrilled(blind(10)), 0, 10, 0, 1.0);
			Hole hole = preset.DefiningHole;
			Assert.True(hole.IsDefinedByValues);
			Assert.Null(hole.BoundaryCondition);
			Assert.Equal(8, hole.CounterDiameter, 6);
			Assert.Equal(118, hole.getAngleTraitValue(Hole.AngleTrait.DrillAngle).Degrees, 6);
			AngleUV none;
			Assert.False(hole.tryGetAngleTraitValue(Hole.AngleTrait.CDrillAngle, out none));
			// The value-defined copy gives the same callout as the parameter-defined hole.
			Assert.Equal(ToList(counterBoredDrilled(blind(10)).getDefaultCalloutStructure(1, new AnnotationOptions())),
				ToList(hole.getDefaultCalloutStructure(1, new AnnotationOptions())));
		}

		// Names, numbers and equations through ParametricsHelper.
		[Fact]
		public void ParametricsHelperValidatesParsesAndInvertsEquations()
		{
			// The same bits value goes to each failing call, and the final value must hold all
			// three flags: a digit at the start, a space inside, and an empty name.
			int bits = 0;
			Assert.True(ParametricsHelper.isNameValid("Width_2"));
			Assert.False(ParametricsHelper.isNameValid("2Width", ref bits));
			Assert.False(ParametricsHelper.isNameValid("Wi dth", ref bits));
			Assert.False(ParametricsHelper.isNameValid("", ref bits));
			Assert.Equal(ParametricsHelper.INVALID_START_CHARACTER_ERROR_BIT | ParametricsHelper.INVALID_INTERNAL_CHARACTER_ERROR_BIT | ParametricsHelper.EMPTY_NAME_ERROR_BIT, bits);

			// Bad input gives null rather than an exception: 1.5 is no integer and abc is no
			// number.
			Assert.Equal(12, ParametricsHelper.parseInteger("12"));
			Assert.Null(ParametricsHelper.parseInteger("1.5"));
			Assert.Null(ParametricsHelper.parseDouble("abc"));

			// A leading minus that covers the whole expression is removed; otherwise the whole
			// expression is wrapped in -( ), as "-(a)+(b)" shows, where the minus covers only a.
			Assert.Equal("a+b", ParametricsHelper.invertEquation("-(a+b)"));
			Assert.Equal("x", ParametricsHelper.invertEquation("- 1 * (x)"));
			Assert.Equal("-(2*(x))", ParametricsHelper.invertEquation("2*(x)"));
			Assert.Equal("-(-(a)+(b))", ParametricsHelper.invertEquation("-(a)+(b)"));

			// The separator comes from the localizer's locale, so the expectation holds under any
			// locale, and internalizing turns it back into a dot.
			string separator = Localizer.Locale.NumberFormat.NumberDecimalSeparator;
			Assert.Equal("2" + separator + "5*x", ParametricsHelper.localizeEquation("2.5*x"));
			Assert.Equal("2.5*x", ParametricsHelper.internalizeEquation(ParametricsHelper.localizeEquation("2.5*x")));
		}

		/// <summary>
		/// Parser whose factory uses the radians delimiter set, which is what makes a bare number
		/// count as radians.
		/// </summary>
		private sealed class AngleParser : MeasurementParser
		{
			private readonly MeasurementFactory factory = new MeasurementFactory(new AngleDelimiterSet(DelimiterSet.RADIANS_STRING));
			public override MeasurementFactory Factory { get { return factory; } }
		}

		// An angle with its unit is parsed into radians; a number alone is taken as it
		// stands (the radians default here); a bad string gives null.
		[Fact]
		public void ParametricsHelperParsesAngles()
		{
			MeasurementFormat format = new MeasurementFormat();
			AngleUV angle = (AngleUV)ParametricsHelper.parseAngle("90 " + DelimiterSet.STANDARD_DEGREES_STRING, format, new AngleParser());
			Assert.Equal(90, angle.Degrees, 6);
			Assert.Equal(1.5, ((AngleUV)ParametricsHelper.parseAngle("1.5", format, new AngleParser())).Radians, 6);
			// 9x0 is neither a number nor an angle with a unit.
			Assert.Null(ParametricsHelper.parseAngle("9x0", format, new AngleParser()));
		}

		/// <summary>
		/// Member mock whose transform translates by x along X, moving its point in world space.
		/// </summary>
		private static IMember at(double x)
		{
			Mock<IMember> member = new Mock<IMember>();
			member.Setup(m => m.getTransform()).Returns(TransformXYZ.newTranslation(new VectorXYZ(x, 0, 0)));
			return member.Object;
		}

		/// <summary>
		/// Point producer mock at (x, y) in the XY plane.
		/// </summary>
		private static IRemotePointProducerXYZ point(double x, double y)
		{
			Mock<IRemotePointProducerXYZ> p = new Mock<IRemotePointProducerXYZ>();
			p.Setup(m => m.getPoint()).Returns(new PointXYZ(x, y, 0));
			return p.Object;
		}

		// A three point plane asks for points until it has three, then commits unless they
		// are collinear in world space (member transforms applied).
		[Fact]
		public void ThreePointPlaneReportsSelectionStatusAndCommit()
		{
			// With two of three points chosen, the holder still asks for points and shows neither
			// angle nor distance.
			ThreePointPlaneInfoHolder partial = new ThreePointPlaneInfoHolder(null, point(0, 0), null, point(1, 0), null, null);
			Assert.True(partial.CanSelectPoint);
			Assert.False(partial.CanSelectPlane || partial.AngleVisible || partial.DistanceVisible);
			Assert.False(partial.canCommit());
			Assert.Equal(LString.getLocalizedString("MSG_SELECT_THREE_POINTS"), partial.StatusMessage);

			// The third point's member moves it by x+2: (0,0) becomes (2,0), on the line of the others.
			ThreePointPlaneInfoHolder collinear = new ThreePointPlaneInfoHolder(null, point(0, 0), null, point(1, 0), at(2), point(0, 0));
			Assert.False(collinear.CanSelectPoint);
			Assert.True(collinear.HasInvalidSelection);
			Assert.False(collinear.canCommit());
			Assert.Equal(LString.getLocalizedString("MSG_COLLINEAR_POINTS"), collinear.StatusMessage);

			// (0,1) moved by 2 becomes (2,1), off the X axis, so the three points span a plane.
			ThreePointPlaneInfoHolder good = new ThreePointPlaneInfoHolder(null, point(0, 0), null, point(1, 0), at(2), point(0, 1));
			Assert.True(good.canCommit());
			Assert.False(good.HasInvalidSelection);
			Assert.Equal(LString.getLocalizedString("MSG_GEOMETRY_READY"), good.StatusMessage);
		}

		// Rule: an axis-angle plane flags the selection as invalid only when the axis does not lie
		// along the plane.
		[Fact]
		public void AxisAnglePlaneFlagsOnlyANonParallelAxis()
		{
			// XY plane with axes through (0,0,1): the X axis runs parallel to the plane, and the Z
			// axis crosses it.
			Mock<IRemotePlaneProducerXYZ> plane = new Mock<IRemotePlaneProducerXYZ>();
			plane.Setup(p => p.getPlane()).Returns(PlaneXYZ.PLANE_XY);
			Mock<IRemoteAxisProducerXYZ> along = new Mock<IRemoteAxisProducerXYZ>();
			along.Setup(a => a.getAxis()).Returns(new AxisXYZ(new PointXYZ(0, 0, 1), VectorXYZ.UNIT_NORMAL_X));
			Mock<IRemoteAxisProducerXYZ> across = new Mock<IRemoteAxisProducerXYZ>();
			across.Setup(a => a.getAxis()).Returns(new AxisXYZ(new PointXYZ(0, 0, 1), VectorXYZ.UNIT_NORMAL_Z));

			AxisAnglePlaneInfoHolder good = new AxisAnglePlaneInfoHolder(null, plane.Object, null, along.Object);
			Assert.True(good.canCommit());
			Assert.False(good.HasInvalidSelection);
			Assert.True(good.AngleVisible);

			AxisAnglePlaneInfoHolder bad = new AxisAnglePlaneInfoHolder(null, plane.Object, null, across.Object);
			Assert.False(bad.canCommit());
			Assert.True(bad.HasInvalidSelection);
			Assert.Equal(LString.getLocalizedString("MSG_NON_PARALLEL_AXIS"), bad.StatusMessage);
			// With no axis chosen yet, nothing is flagged as invalid.
			Assert.False(new AxisAnglePlaneInfoHolder(null, plane.Object, null, null).HasInvalidSelection);
		}

		// Rule: the empty method never commits and names itself Null.
		[Fact]
		public void NullHolderNeverCommits()
		{
			NullGeometryInfoHolder none = new NullGeometryInfoHolder();
			Assert.True(none.Null);
			Assert.False(none.canCommit());
		}

		// A new STEP product carries its default owner, category and version, and a clone
		// shares no list or record with it.
		[Fact]
		public void StepProductDefaultsAndDeepClone()
		{
			Product product = Product.newProduct("Bracket");
			Assert.Equal("", product.ID);
			Assert.Equal("Bracket", product.Name);
			Assert.Equal(1, product.Versions.size());
			Assert.Equal(1, product.Categories.size());
			Assert.Equal(1, product.PersonOrgAssignments.size());

			// The clone gets its own version list and version records, down to the approval, while
			// values such as the version ID stay equal.
			Product clone = (Product)product.Clone();
			Assert.NotSame(product.Versions, clone.Versions);
			Assert.NotSame(product.Versions.at(0), clone.Versions.at(0));
			Assert.Equal(((ProductVersion)product.Versions.at(0)).ID, ((ProductVersion)clone.Versions.at(0)).ID);
			Assert.NotSame(((ProductVersion)product.Versions.at(0)).Approval, ((ProductVersion)clone.Versions.at(0)).Approval);

			// Adding a version to the clone leaves the original at one version, so the two lists
			// are separate.
			clone.addProductVersion(ProductVersion.newProductVersion());
			Assert.Equal(1, product.Versions.size());
			Assert.Equal(2, clone.Versions.size());
		}

		/// <summary>
		/// Primitive mock with the given id whose trimmed and full figures are the same straight
		/// line.
		/// </summary>
		private static IBlockPrimitive line(int id, double u1, double v1, double u2, double v2)
		{
			Mock<IBlockPrimitive> primitive = new Mock<IBlockPrimitive>();
			LineUV figure = new LineUV(new PointUV(u1, v1), new PointUV(u2, v2));
			primitive.Setup(p => p.ID).Returns(id);
			primitive.Setup(p => p.Figure).Returns(figure);
			primitive.Setup(p => p.FullFigure).Returns(figure);
			return primitive.Object;
		}

		// A U shaped contour splits into a tab with a 90 degree flange at each end. The
		// sketch and block definition are kernel-side objects and stand in here as mocks.
		[Fact]
		public void ContourFlangeSplitsUProfile()
		{
			// U profile: a tab along X from 0 to 10, a left leg 4 high at u=0 and a right leg 6
			// high at u=10.
			IBlockPrimitive tab = line(1, 0, 0, 10, 0);
			IBlockPrimitive left = line(2, 0, 0, 0, 4);
			IBlockPrimitive right = line(3, 10, 0, 10, 6);
			IBlockPrimitive[] all = { tab, left, right };

			Mock<IBlockDefinition> definition = new Mock<IBlockDefinition>();
			definition.Setup(d => d.DisplayPrimitives).Returns(new Array(all));
			// The attachment query returns every other primitive with an end at the given point,
			// within 1e-6.
			definition.Setup(d => d.findAttachedPrimitives(It.IsAny<IBlockPrimitive>(), It.IsAny<PointUV>()))
				.Returns((IBlockPrimitive seed, PointUV p) =>
				{
					Array attached = new Array();
					foreach (IBlockPrimitive other in all)
					{
						if (other != seed && (other.Figure.Start.equals(p, 1e-6) || other.Figure.End.equals(p, 1e-6)))
						{
							attached.add(other);
						}
					}
					return attached;
				});
			Mock<IDesignSketch> sketch = new Mock<IDesignSketch>();
			sketch.Setup(s => s.BlockDefinition).Returns(definition.Object);
			sketch.Setup(s => s.getPlane()).Returns(PlaneXYZ.PLANE_XY);
			// DefaultValue.Mock makes workspace members that are not set up return mocks instead
			// of null.
			Mock<IDesignWorkspace> workspace = new Mock<IDesignWorkspace> { DefaultValue = DefaultValue.Mock };

			// Passing null where the branching test passes the tab leaves the helper to pick the
			// tab itself, which must be the horizontal line.
			ContourFlangeHelper helper = new ContourFlangeHelper(workspace.Object, sketch.Object, 2, 0, 0.1, 0.1, false, true, null, 0.5, 0, false);
			Assert.Same(tab, helper.getTabPrimitive());
			SMFeatureTree tree = helper.getFeatureTree();
			Assert.NotNull(tree);
			Assert.Null(helper.getError());
			Sequence flanges = tree.getAllFlanges();
			Assert.Equal(2, flanges.size());
			List<double> lengths = new List<double>();
			foreach (object flange in ToList(flanges))
			{
				Assert.Equal(90, ((ContourChildFlange)flange).Angle.Degrees, 6);
				lengths.Add(((ContourChildFlange)flange).Length);
			}
			// Sorted so that the check does not depend on flange order; the lengths match the
			// legs, 4 and 6.
			lengths.Sort();
			Assert.Equal(new List<double> { 4, 6 }, lengths);
		}

		// Rule: a branching profile (two lines leave one tab end) is refused with an error key.
		[Fact]
		public void ContourFlangeRefusesBranchingProfile()
		{
			IBlockPrimitive tab = line(1, 0, 0, 10, 0);
			// Two lines leave (0,0), the tab's start.
			IBlockPrimitive[] all = { tab, line(2, 0, 0, 0, 4), line(3, 0, 0, -3, 3) };
			Mock<IBlockDefinition> definition = new Mock<IBlockDefinition>();
			definition.Setup(d => d.DisplayPrimitives).Returns(new Array(all));
			// The query answers only for the tab: both extra lines at (0,0), nothing at its other
			// end.
			definition.Setup(d => d.findAttachedPrimitives(tab, It.IsAny<PointUV>()))
				.Returns((IBlockPrimitive seed, PointUV p) => p.equals(new PointUV(0, 0), 1e-6) ? new Array(new object[] { all[1], all[2] }) : new Array());
			Mock<IDesignSketch> sketch = new Mock<IDesignSketch>();
			sketch.Setup(s => s.BlockDefinition).Returns(definition.Object);
			sketch.Setup(s => s.getPlane()).Returns(PlaneXYZ.PLANE_XY);

			ContourFlangeHelper helper = new ContourFlangeHelper(new Mock<IDesignWorkspace> { DefaultValue = DefaultValue.Mock }.Object,
				sketch.Object, 2, 0, 0.1, 0.1, false, false, tab, 0.5, 0, false);
			Assert.Null(helper.getFeatureTree());
			Assert.Equal("CONTOUR_FLANGE_INVALID_SKETCH_ERROR", helper.getError());
			// Asking again after the failure refuses the same way.
			Assert.Null(helper.getAllFlanges());
			Assert.Equal("CONTOUR_FLANGE_INVALID_SKETCH_ERROR", helper.getError());
		}

		// A sketch bend's tab direction points away from the figure that adjoins the bend line.
		[Fact]
		public void SketchBendTabPointsAwayFromAdjoiningFigure()
		{
			IBlockPrimitive bend = line(1, 0, 0, 10, 0);
			// In the first call the adjoining line runs down from the bend's end, so the tab
			// points +Y; in the second it comes from above at the start, giving -Y.
			VectorXYZ up = SketchBendHelper.calculateTabDirection(new Array(new object[] { bend, line(2, 10, 0, 10, -5) }), bend, PlaneXYZ.PLANE_XY);
			VectorXYZ down = SketchBendHelper.calculateTabDirection(new Array(new object[] { bend, line(2, 0, 5, 0, 0) }), bend, PlaneXYZ.PLANE_XY);
			Assert.Equal(1, up.y, 6);
			Assert.Equal(-1, down.y, 6);
		}

		// Printer settings, check descriptions and check icons.
		[Fact]
		public void PrinterDataDescriptionsAndIcons()
		{
			PrinterData data = new PrinterData();
			data.Id = PrinterData.GUID_CUBE_FFF;
			// Both checks are enabled, with a wall thickness limit of 0.1.
			data.EnableEvalTypes = (long)(PrinterData.EvaluationTypes.WallThickness | PrinterData.EvaluationTypes.Interlocking);
			data.WallThicknessCrit = 0.1;
			// The Cube takes Interlocking out of the checks it starts with.
			data.setCheckOptionsByDefaultValue();
			Assert.True(data.CheckWallThickNess);
			Assert.False(data.CheckInterlocking);

			Mock<IDesignSession> session = new Mock<IDesignSession> { DefaultValue = DefaultValue.Mock };
			// Distance units are set to millimetres for the description text.
			Mock.Get(session.Object.Workspace).Setup(w => w.getProperty("Distance Units")).Returns(UnitOptions.MILLIMETERS);
			PrinterInformation info = new PrinterInformation(data, session.Object);
			// A limit of 0.1 shown as 2.540 in millimetres is 0.1 × 25.4.
			Assert.Contains("2.540", info.getDescriptionFromEvaluationType(PrinterData.EvaluationTypes.WallThickness));
			Assert.Contains(PrinterInformation.getStringsFromEvaluationType(PrinterData.EvaluationTypes.WallThickness), info.getPrintInfomation());
			// The type's string turns back into the same type.
			Assert.Equal(PrinterData.EvaluationTypes.WallThickness,
				PrinterInformation.getEvaluationTypeFromString(PrinterInformation.getStringsFromEvaluationType(PrinterData.EvaluationTypes.WallThickness)));

			PrinterImageDataProvider icons = new PrinterImageDataProvider();
			// The error image list holds eight icons, with Overhang at index 6.
			Assert.Equal(8, icons.PrintErrorImageList.Images.Count);
			Assert.Equal(6, icons.getImageIndex(PrinterData.EvaluationTypes.Overhang));
			Assert.NotNull(icons.getImage(PrinterData.EvaluationTypes.ManifoldSolid));
			// A mask with two flags set gives two resultant types.
			Assert.Equal(2, icons.getResultantTypeArray((long)(PrinterData.EvaluationTypes.Void | PrinterData.EvaluationTypes.ManifoldSolid)).size());
		}
	}
}
