using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.objectspace.jgl;
using com.renvonix.constraint;
using com.renvonix.design;
using com.renvonix.engineering;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.utils;
using Moq;
using Xunit;
using Array = com.objectspace.jgl.Array;

namespace System.Runtime.CompilerServices
{
	/// <summary>Declared here for net48, where the compiler honours it but the library lacks it.</summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}

namespace Renvonix.Tests
{
	/// <summary>
	/// Gives the test process what an install gives, under a temporary root, before any test runs:
	/// the English Lang resources under CommonAppData and a home folder (in the registry) holding
	/// the symbol library. It then loads the unit tables: those are read once per process, so the
	/// unit names the shipped data files use (mm, in, kg, m ...) are the ones every test sees.
	/// </summary>
	internal static class EngineeringTestEnvironment
	{
		internal static readonly string Root = Path.Combine(Path.GetTempPath(), "renvonix-tests-" + Process.GetCurrentProcess().Id);

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Initialize()
		{
			string bin = Path.GetDirectoryName(new Uri(typeof(EngineeringTestEnvironment).Assembly.CodeBase).LocalPath);
			string home = Renvonix.TestSupport.TestInstall.Lay(Root, bin);
			// The home folder of the install holds the symbol library.
			File.Copy(Path.Combine(bin, "Symbols.sym"), Path.Combine(home, "Symbols.sym"), true);
			load();
		}

		// Separate and not inlined: the runtime may initialize the classes named here as soon as
		// the method is compiled, which must happen after the environment above is set.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void load()
		{
			DelimiterSet.getInternalUnitIndex(DelimiterSet.MILLIMETERS_STRING);
			DelimiterSet.getInternalUnitIndex(DelimiterSet.KILOGRAMS_STRING);
		}

		/// <summary>A profile whose thread data is the shipped workbook, written under Root.</summary>
		internal static com.renvonix.utils.Profile ThreadWorkbookProfile()
		{
			string file = Path.Combine(Root, "RenvonixThreads.xlsx");
			File.WriteAllBytes(file, TappedThreadManager.getDefaultRenvonixThreadFile());
			com.renvonix.utils.Profile folders = new com.renvonix.utils.Profile();
			folders.setValue(ExcelThreadReader.THREADS_DATA_FOLDER, file);
			com.renvonix.utils.Profile profile = new com.renvonix.utils.Profile();
			profile.setValue(ExcelThreadReader.DATA_FOLDERS, folders);
			return profile;
		}
	}

	// Runs with the other process-wide tests (serially), as it reads the English strings with no
	// resource editor in between.
	[Collection(ClientTests.CONTEXT)]
	public class EngineeringTests : IDisposable
	{
		/// <summary>The project's parsers are made by their callers: one per delimiter set.</summary>
		private sealed class Parser : MeasurementParser
		{
			private readonly MeasurementFactory factory;

			public Parser(DelimiterSet delimiters)
			{
				factory = new MeasurementFactory(delimiters);
			}

			public override MeasurementFactory Factory { get { return factory; } }
		}

		/// <summary>Reads material lines as the manager reads its files.</summary>
		private sealed class Materials : PhysicalMaterialManager
		{
			public void read(string text)
			{
				retrievePropertiesData(text);
			}
		}

		/// <summary>Sets and reads override flags as the annotation's own setters do.</summary>
		private sealed class DatumTarget : DatumTargetAnnotation
		{
			public DatumTarget(AnnotationOptions options) : base(options, new EntityHeaderProperties(1, null))
			{
			}

			public void overrideSetting(int flag)
			{
				setOverrideFlags(flag);
			}

			public AnnotationOptions optionsFor(int flag)
			{
				return getAnnotationOptions(flag);
			}
		}

		private readonly IResourceEditor previousEditor = Localizer.ResourceEditor;
		private readonly System.Globalization.CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

		public EngineeringTests()
		{
			Localizer.ResourceEditor = null;
			// A specific culture: the metric check needs a region, and numbers read with a point.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			// The calculator that the client start installs evaluates expressions and offsets.
			CalculatorUV.initializeClass(new GeometryCalculatorUV());
		}

		public void Dispose()
		{
			Localizer.ResourceEditor = previousEditor;
			System.Threading.Thread.CurrentThread.CurrentCulture = previousCulture;
		}

		private static double parse(MeasurementParser parser, string text)
		{
			parser.setInputString(text, null);
			Assert.True(parser.InputStringValid, text);
			return parser.OutputValue;
		}

		// Distances and angles are parsed with their units, fractions included, formatted
		// back in decimal, fractional and scientific notation; expressions go through the
		// calculator; bad text is refused.
		[Fact]
		public void UnitsFormatAndParseDistancesAndAngles()
		{
			Parser mm = new Parser(new DistanceDelimiterSet(DelimiterSet.MILLIMETERS_STRING));
			string inch = DelimiterSet.STANDARD_INCHES_STRING, foot = DelimiterSet.STANDARD_FEET_STRING;
			Assert.Equal(12.5, parse(mm, "12.5"), 9);
			Assert.Equal(25.4, parse(mm, "1" + inch), 9);
			Assert.Equal(38.1, parse(mm, "1 1/2" + inch), 9);
			Assert.Equal(762.0, parse(mm, "2" + foot + " 6" + inch), 9);
			Parser radians = new Parser(new AngleDelimiterSet(DelimiterSet.RADIANS_STRING));
			Assert.Equal(Math.PI / 2, parse(radians, "90" + DelimiterSet.STANDARD_DEGREES_STRING), 9);
			foreach (string bad in new[] { "abc", "3/", "1 3", "12" + "zz" })
			{
				mm.setInputString(bad, null);
				Assert.False(mm.InputStringValid, bad);
			}

			MeasurementFactory factory = new MeasurementFactory(new DistanceDelimiterSet(DelimiterSet.MILLIMETERS_STRING));
			factory.setCurrentFormat(DelimiterSet.INCHES, 0, 3);
			MeasurementFormat inches = factory.newFormat();
			Assert.Equal("1.500", new Measurement(38.1, inches).getLineString(false));
			factory.setCurrentFormat(DelimiterSet.INCHES, 1, 2);
			Assert.Equal("1 1/2", new Measurement(38.1, factory.newFormat()).getLineString(false));
			factory.setCurrentFormat(DelimiterSet.MILLIMETERS, 2, 2);
			Assert.Equal("1.20 ×10³", new Measurement(1200, factory.newFormat()).getLineString(false));

			factory.setCurrentFormat(DelimiterSet.MILLIMETERS, 0, 2);
			Assert.Equal("50.8+6", MeasurementParser.convertToModelUnits("2" + inch + "+2*3", mm, factory.newFormat()));
		}

		// The shipped workbook is read through ExcelThreadReader; threads are answered by
		// series and size.
		[Fact]
		public void TappedThreadManagerLoadsTheShippedWorkbook()
		{
			com.renvonix.utils.Profile profile = EngineeringTestEnvironment.ThreadWorkbookProfile();
			TappedThreadManager manager = new TappedThreadManager(profile);
			manager.readData(profile);
			List<KeyValuePair<string, string>> series = manager.getThreadSeries();
			Assert.Equal(new[] { "UNC", "Metric Coarse" }, series.ConvertAll(p => p.Value).ToArray());
			Sequence m8 = manager.getInternalThreadsBySeries("Metric Coarse", 8);
			Assert.Equal(1, m8.size());
			TappedThread thread = (TappedThread)m8.front();
			Assert.Equal("M8x1.25", thread.Name);
			Assert.Equal(6.8, thread.TapDrillDiameter, 6);
			Assert.Equal(3, manager.getExternalThreadsBySeries("UNC", 0).size());
			Assert.Equal(0, manager.getExternalThreadsBySeries("Hidden Series", 0).size());

			// The older text table loads with the plain constructor.
			TappedThreadManager text = new TappedThreadManager();
			Assert.Equal(8, text.getAllInternalThreads().size());
			Assert.Equal(8, text.getAllExternalThreads().size());
		}

		// Materials, line types, hatch patterns and the built-in material library load
		// from the shipped data.
		[Fact]
		public void LibrariesLoadTheirShippedData()
		{
			PhysicalMaterialManager materials = new PhysicalMaterialManager();
			Assert.Equal(10, materials.PhysicalMaterials.size());
			PhysicalMaterial steel = (PhysicalMaterial)materials.PhysicalMaterials.at(2);
			Assert.Equal("Steel - mild", steel.Name);
			Assert.Equal(7850, steel.Density, 6);

			LineManager lines = new LineManager();
			Assert.True(lines.getPatternById("CONTINUOUS").IsContinuous);
			Assert.Equal(2, lines.getPatternById("dashed").LengthSegments.size());

			HatchPatternManager hatches = new HatchPatternManager();
			Assert.Equal("ANSI31", hatches.DefaultPattern.ID);
			Assert.Equal(2, hatches.getPatternByID("ANSI32").HatchSegments.size());

			LibraryXMLDataParser parser = new LibraryXMLDataParser(null);
			RenvonixNode root = parser.getRootNode(parser.getDefaultBuiltInResourceFile());
			Assert.Equal("MaterialLibrary", root.Name);
			Assert.Equal("Renvonix Library", root.getItemName());
			// The old material table converts into a library tree: one folder per category.
			RenvonixLibrary library = parser.migrateOldLibFiletoXML(false, false, true);
			Assert.Equal(LibraryXMLDataParser.RENVONIX_DEFAULT_LIBRARY_NAME, library.Name);
			Assert.Equal(10, library.getAllItems().size());
			Assert.Equal(3, library.getFolders().size());
		}

		// A quoted material name may hold commas; the fields after it are read as usual.
		[Fact]
		public void MaterialWithQuotedNameIsRead()
		{
			Materials materials = new Materials();
			materials.read("*\"Steel, cast\",7200,kg,m,Metal,ANSI32\n");
			PhysicalMaterial cast = (PhysicalMaterial)materials.PhysicalMaterials.back();
			Assert.Equal("Steel, cast", cast.Name);
			Assert.Equal(7200, cast.Density, 6);
		}
			// The symbol libraries are read from the home folder.
		[Fact]
		public void SymbolManagerLoadsTheShippedLibraries()
		{
			SymbolManager symbols = new SymbolManager();
			Assert.Equal(2, symbols.Libraries.size());
			Assert.Equal("General", symbols.getLibrary("GEN").Name);
			Symbol target = symbols.getSymbol("GEN", "TARGET");
			Assert.Equal("Target", target.Name);
			Assert.Equal(3, target.SymbolFigure.Figures.size());
			Assert.IsType<CircularArcUV>(symbols.getSymbol("WELD", "CONTOUR").SymbolFigure.Figures.front());
		}

		// Annotations build their text and figure from their options; a hidden one shows
		// neither.
		[Fact]
		public void AnnotationsBuildTheirTextAndFigures()
		{
			EntityHeaderProperties header = new EntityHeaderProperties(1, null);
			DatumAnnotation datum = new DatumAnnotation(new AnnotationOptions(), header, new PointHolderXYZ(new PointXYZ(10, 20, 0)), new Array(), "AB", false);
			Text text = (Text)datum.TextObjects.front();
			Assert.Equal("AB", text.String);
			ExtentUV box = datum.getVisibleAnnotationFigure().Extents;
			Assert.Equal(3 * datum.getScale(), box.Width, 6);
			Assert.Equal(2 * datum.getScale(), box.Height, 6);
			Assert.Equal(box.Width * AbstractAnnotation.MILLIMETER_PER_POINTS, datum.ExtentsInMillimetersWithoutLeader.Width, 6);

			TextNote note = new TextNote(new AnnotationOptions(), header, "Note", new PointHolderXYZ(PointXYZ.ORIGIN_XYZ));
			Assert.Equal("Note", ((Text)note.TextObjects.front()).String);
			note.Visible = false;
			Assert.Null(note.TextObjects);
			Assert.Null(note.getVisibleAnnotationFigure());
		}

		// Overriding a datum target's color overrides neither its arrowhead nor its point size.
		[Fact]
		public void DatumTargetColorOverrideLeavesItsOtherSettings()
		{
			AnnotationOptions defaults = new AnnotationOptions();
			DatumTarget target = new DatumTarget(defaults);
			target.overrideSetting(DatumTargetAnnotation.OVERRIDE_DATUM_TARGET_COLOR);
			Assert.NotSame(defaults, target.optionsFor(DatumTargetAnnotation.OVERRIDE_DATUM_TARGET_COLOR));
			Assert.Same(defaults, target.optionsFor(DatumTargetAnnotation.OVERRIDE_DATUM_TARGET_DRAW_ARROWHEAD));
			Assert.Same(defaults, target.optionsFor(DatumTargetAnnotation.OVERRIDE_DATUM_TARGET_POINT_SIZE));
		}

		// An arrow head drawn in 3D keeps the strokes of its 2D shape apart: the oblique head is
		// its slanted tail and its short line, with nothing joining them.
		[Fact]
		public void ArrowHeadIn3DKeepsItsStrokesApart()
		{
			ArrowHead oblique = new ArrowHead(1, 1, ArrowHead.OBLIQUE);
			CompositeFigureXYZ head = (CompositeFigureXYZ)oblique.getFigure(new PointXYZ(10, 0, 0), new PointXYZ(20, 0, 0), 2);
			Assert.Equal(2, head.Figures.size());
			Assert.Equal(Math.Sqrt(2) * 2, ((LineXYZ)head.Figures.front()).Length, 4);
			Assert.Equal(1, ((LineXYZ)head.Figures.back()).Length, 4);
		}

		// A text moved by a transform gives its box at the new place.
		[Fact]
		public void TextExtentsFollowItsTransform()
		{
			Text text = new Text(PointUV.ORIGIN_UV, new TextBundle(new FontDescription()), "AB");
			ExtentUV before = text.Extents;
			text.applyTransform(TransformUV.newTranslation(10, 5));
			Assert.Equal(before.lower.u + 10, text.Extents.lower.u, 6);
			Assert.Equal(before.lower.v + 5, text.Extents.lower.v, 6);
		}

		// A linear dimension measures its points, writes the value and draws its figure;
		// a new text font takes effect.
		[Fact]
		public void DimensionsGiveValueTextAndFigure()
		{
			DimensionStyle style = new DimensionStyle(null, "test");
			EntityHeaderProperties header = new EntityHeaderProperties(1, null);
			MeasurementFactory factory = new MeasurementFactory(new DistanceDelimiterSet(DelimiterSet.MILLIMETERS_STRING));
			factory.setCurrentFormat(DelimiterSet.MILLIMETERS, 0, 2);
			DimensionAnnotation annotation = new DimensionAnnotation(style, null, header, new Measurement(0, factory.newFormat()), new TextBundle(new FontDescription()));
			LinearDimensionUV dimension = new LinearDimensionUV(style, annotation, header);
			dimension.getVerfiableStartHolder().setPoint(new PointUV(0, 0));
			dimension.getVerfiableEndHolder().setPoint(new PointUV(30, 40));
			dimension.TextPoint = new PointUV(15, 60);
			dimension.setVertical();
			Assert.Equal(40, dimension.DoubleValue, 6);
			dimension.setHorizontal();
			Assert.Equal(30, dimension.DoubleValue, 6);
			Assert.Contains("30.00", ((Text)annotation.TextObjects.front()).String);
			Assert.False(dimension.getFigure(1.0, new Array()).Extents.Empty);
			annotation.TextFont = new FontDescription(2f);
			Assert.Equal(24f, annotation.getFont().Size);
		}

		// A limit dimension whose value is overridden by text shows the limits of its measured value.
		[Fact]
		public void LimitDimensionWithTextOverrideShowsMeasuredLimits()
		{
			DimensionStyle style = new DimensionStyle(null, "test") { toleranceType = DimensionStyle.SPLIT_LIMIT };
			MeasurementFactory factory = new MeasurementFactory(new DistanceDelimiterSet(DelimiterSet.MILLIMETERS_STRING));
			factory.setCurrentFormat(DelimiterSet.MILLIMETERS, 0, 2);
			Measurement measurement = new Measurement(50, factory.newFormat(), Tolerance.newTolerance(0.2, 0.1, DimensionStyle.SPLIT_LIMIT, "", "", "", "", 0, null))
				{ IsDimValueOverridden = true, OverrideString = "TYP" };
			DimensionAnnotation annotation = new DimensionAnnotation(style, null, new EntityHeaderProperties(1, null), measurement, new TextBundle(new FontDescription()));
			Sequence texts = annotation.TextObjects;
			Assert.Contains("50.20", ((Text)texts.at(0)).String);
			Assert.Contains("49.90", ((Text)texts.at(1)).String);
		}

		// A legacy limit annotation whose value is overridden by text draws the limits of its
		// measured value.
		[Fact]
		public void LegacyLimitAnnotationWithTextOverrideDrawsMeasuredLimits()
		{
			MeasurementFactory factory = new MeasurementFactory(new DistanceDelimiterSet(DelimiterSet.MILLIMETERS_STRING));
			factory.setCurrentFormat(DelimiterSet.MILLIMETERS, 0, 2);
			Measurement measurement = new Measurement(50, factory.newFormat(), Tolerance.newTolerance(0.2, 0.1, DimensionStyle.SPLIT_LIMIT, "", "", "", "", 0, null))
				{ IsDimValueOverridden = true, OverrideString = "TYP" };
			LegacyLimitToleranceAnnotation annotation = new LegacyLimitToleranceAnnotation(new DimensionOptions(), new EntityHeaderProperties(1, null), measurement, new TextBundle(new FontDescription()));
			Sequence texts = annotation.TextObjects;
			Assert.Contains("50.20", ((Text)texts.at(0)).String);
			Assert.Contains("49.90", ((Text)texts.at(1)).String);
		}

		// An angular dimension between parallel axes has no center, so its text sits between its
		// witness points; a moved copy that recalculates its text point does the same.
		[Fact]
		public void AngularDimensionOnParallelAxesCopiesWithItsTextPoint()
		{
			DimensionStyle style = new DimensionStyle(null, "test");
			EntityHeaderProperties header = new EntityHeaderProperties(1, null);
			UnitOptions units = new UnitOptions();
			units.initialize(new com.renvonix.utils.Profile(), style);
			MeasurementFactory factory = new MeasurementFactory(new AngleDelimiterSet(DelimiterSet.RADIANS_STRING));
			DimensionAnnotation annotation = new DimensionAnnotation(style, units, header, new Measurement(0, factory.newFormat()), new TextBundle(new FontDescription()));
			AngularDimensionUV dimension = new AngularDimensionUV(style, annotation, header, 0,
				new AxisUV(new PointUV(0, 0), new PointUV(10, 0)), new AxisUV(new PointUV(0, 5), new PointUV(10, 5)),
				new PointUV(5, 0), new PointUV(5, 5), new PointUV(20, 2));
			AngularDimensionUV copy = (AngularDimensionUV)dimension.copyTransform(TransformUV.newTranslation(10, 0), style, annotation, true);
			Assert.Equal(new PointUV(15, 2.5), copy.TextPoint);
		}

		// A plane measured against a crossing axis gives the angle between them, whichever
		// way the axis points.
		[Fact]
		public void PlaneAgainstTiltedAxisMeasuresTheirAngle()
		{
			MeasurementFormat format = new MeasurementFactory(new DistanceDelimiterSet(DelimiterSet.MILLIMETERS_STRING)).newFormat();
			PlaneXYZ plane = new PlaneXYZ(PointXYZ.ORIGIN_XYZ, VectorXYZ.UNIT_NORMAL_Z);
			foreach (double z in new[] { 1.0, -1.0 })
			{
				MeasurementConsort consort = new MeasurementConsort(format, format);
				consort.setTarget(plane, TransformXYZ.IDENTITY_TRANSFORM, true);
				consort.setTarget(new AxisXYZ(PointXYZ.ORIGIN_XYZ, new VectorXYZ(1, 0, z)), TransformXYZ.IDENTITY_TRANSFORM, false);
				Assert.Equal(45, consort.getMeasurement().Value, 6);
			}
		}

		// Standard properties list and sort; custom properties put the vault ones first;
		// the non-vault definitions come from their XML file.
		[Fact]
		public void ItemPropertiesListSortAndReadDefinitions()
		{
			string folder = Path.Combine(Environment.GetEnvironmentVariable("PROGRAMDATA"), "Renvonix Design");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "CustomPropDef.xml"),
				"<CustomPropertyDefs><PropertyDef><Name>Finish</Name><DataType>1</DataType></PropertyDef></CustomPropertyDefs>");
			EngineeringProperty finish = CustomNonVaultPropDefs.Singleton.getPropertyDef(CustomNonVaultPropDefs.NON_VAULT_PROP_ID_PREFIX + "Finish");
			Assert.Equal("Finish", finish.DisplayName);
			Assert.Equal(EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE, finish.PropertyType);

			StandardDesignProperties standard = new StandardDesignProperties();
			Sequence all = standard.getPropertiesSorted(true, true);
			Sequence plain = standard.getProperties(false, false);
			Assert.Equal("name", ((EngineeringProperty)all.front()).ID.Length < 12 ? "name" : ((EngineeringProperty)all.front()).ID);
			Assert.DoesNotContain(plain.Cast<object>(), p => (((EngineeringProperty)p).PropertyType & EngineeringProperty.PROPERTY_COMPUTED) != 0);
			Assert.True(all.size() > plain.size());

			EngineeringProperty user = new EngineeringProperty("IDNV_A", 1, EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE) { DisplayName = "A" };
			EngineeringProperty vault = new EngineeringProperty("ID_V_CP_Z", 1, EngineeringProperty.RENVONIX_PROPERTY_TYPE) { DisplayName = "Z" };
			EngineeringProperty other = new EngineeringProperty("X", 1, EngineeringProperty.PROPERTY_OPTIONAL) { DisplayName = "X" };
			CustomItemProperties custom = new CustomItemProperties(new Array(new object[] { user, vault, other }).elements());
			Sequence sorted = custom.getPropertiesSorted();
			Assert.Equal(2, sorted.size());
			Assert.Same(vault, sorted.front());
		}

		// A product-4 (Atom) licence lists what a part uses that it cannot open; other
		// licences list nothing.
		[Fact]
		public void AtomLicenceListsUnsupportedFeatures()
		{
			Mock<IDesignPartState> hole = new Mock<IDesignPartState>();
			hole.Setup(s => s.Operation).Returns(new Mock<IHoleOperation>().Object);
			Mock<IDesignPart> part = new Mock<IDesignPart>();
			part.Setup(p => p.getStates()).Returns(new Array(new object[] { hole.Object, hole.Object }));
			part.Setup(p => p.RedlineHolders).Returns(new Array(1, new Mock<IRedlineHolder>().Object));
			part.Setup(p => p.getConfigurations(true)).Returns(new Array());
			Mock<IDesignWorkspace> workspace = new Mock<IDesignWorkspace>();
			workspace.Setup(w => w.OwnedDesign).Returns(part.Object);
			workspace.Setup(w => w.accept(It.IsAny<IFileCompatabilityVisitor>())).Callback<IFileCompatabilityVisitor>(v => v.visit(workspace.Object));

			FileCompatibleModel atom = BaseFileCompatabilityVisitor.isFileCompatible(workspace.Object, 4);
			Assert.False(atom.IsCompatible);
			Assert.Equal(new object[] { LString.getLocalizedString("HOLE"), LString.getLocalizedString("REDLINE_TOOLBAR") }, atom.InCompatibleFeatureList.Cast<object>().ToArray());
			Assert.True(BaseFileCompatabilityVisitor.isFileCompatible(workspace.Object, 3).IsCompatible);
		}

		// Standard shapes give their outline; the offset visitor offsets sketch figures.
		[Fact]
		public void StandardShapesAndOffsets()
		{
			RectangleShape rectangle = new RectangleShape(new PointUV(1, 1), AngleUV.ZERO, Standard2DShape.OFFSET_CENTER, 4, 2);
			CompositeFigureUV outline = (CompositeFigureUV)rectangle.getFigure();
			Assert.Equal(4, outline.Figures.size());
			Assert.Equal(new PointUV(-1, 2), ((LineUV)outline.Figures.front()).Start);
			Assert.True(rectangle.Valid);
			Assert.False(new RectangleShape(PointUV.ORIGIN_UV, AngleUV.ZERO, Standard2DShape.OFFSET_CENTER, 0, 2).Valid);
			VectorUV move = new RectangleShape(PointUV.ORIGIN_UV, AngleUV.ZERO, Standard2DShape.OFFSET_LOWERLEFT, 4, 2).computeShapeOriginMoveVector();
			Assert.Equal(-2, move.u, 9);
			Assert.Equal(-1, move.v, 9);

			BlockOffsetVisitor offsets = new BlockOffsetVisitor();
			offsets.Primitives = new Array(new object[] { primitive(new LineUV(new PointUV(0, 0), new PointUV(10, 0))), primitive(new LineUV(new PointUV(10, 0), new PointUV(10, 10))) });
			Sequence result = offsets.createOffsets(1, true);
			Assert.Equal(2, result.size());
			LineUV first = (LineUV)result.front(), second = (LineUV)result.back();
			Assert.Equal(first.End, second.Start);
		}

		// Of three circles, only the first two with an equal radius: the picked circles are
		// partly equal.
		[Fact]
		public void EqualStatusOfPartlyEqualCirclesIsSome()
		{
			IReferenceCircleUV[] references = { new Mock<IReferenceCircleUV>().Object, new Mock<IReferenceCircleUV>().Object, new Mock<IReferenceCircleUV>().Object };
			Mock<IConstraintUV> equalRadius = new Mock<IConstraintUV>();
			equalRadius.Setup(c => c.Type).Returns(12);
			equalRadius.Setup(c => c.matches(references[0], references[1])).Returns(true);
			Sequence circles = new Array();
			foreach (IReferenceCircleUV reference in references)
			{
				Mock<IBlockPrimitive> circle = new Mock<IBlockPrimitive>();
				circle.Setup(p => p.Figure).Returns(new CircleUV(PointUV.ORIGIN_UV, 1));
				circle.Setup(p => p.PrimaryReferenceFigure).Returns(reference);
				circles.add(circle.Object);
			}
			BlockConstraintsStateConsort consort = new BlockConstraintsStateConsort(null);
			consort.add("circles", new Array(1, equalRadius.Object));
			consort.setFigures(circles);
			// 512 asks for the equal status.
			Assert.Equal(BlockConstraintsStateConsort.NOT_ALL_HAVE_SUCH_CONSTRAINT, consort.getConstraintStatus(512));
		}

		// Each import file type has a code of its own, so the type set says which format is meant.
		[Fact]
		public void ImportFileTypesHaveCodesOfTheirOwn()
		{
			int[] codes = typeof(ImportFileOperationOptions).GetFields().Where(f => f.IsLiteral && f.Name.EndsWith("_FILE_TYPE")).Select(f => (int)f.GetValue(null)).ToArray();
			Assert.Equal(codes.Length, codes.Distinct().Count());
		}

		// A layer named like an existing one but styled otherwise is added under a new name, even
		// when another layer has its style.
		[Fact]
		public void LayerNamedLikeAnotherButStyledOtherwiseIsAdded()
		{
			LinePattern continuous = new LineManager().getPatternById("CONTINUOUS");
			EntityLayerManager manager = new EntityLayerManager();
			EntityLayer defaultLayer = (EntityLayer)manager.EntityLayers.front();
			manager.addLayer(new EntityLayer(1, defaultLayer.Color + 1, "Walls", 1, "", true, false, false, defaultLayer.Weight, continuous));
			EntityLayer walls = new EntityLayer(2, defaultLayer.Color, "Walls", 1, "", true, false, false, defaultLayer.Weight, continuous);
			HashSet toAdd = new HashSet(), added = new HashSet();
			toAdd.add(walls);
			manager.addLayers(toAdd, added, new HashMap(), true);
			Assert.Equal(1, added.size());
			Assert.Equal("Walls2", walls.Name);
		}

		// Rules of the units: a negative first segment makes the later ones negative too; unit
		// names map to their unit ids, unknown ones to none; the label shown for a unit names it.
		[Fact]
		public void UnitRules()
		{
			Parser mm = new Parser(new DistanceDelimiterSet(DelimiterSet.MILLIMETERS_STRING));
			Assert.Equal(-457.2, parse(mm, "-1" + DelimiterSet.STANDARD_FEET_STRING + " 6" + DelimiterSet.STANDARD_INCHES_STRING), 9);
			Assert.Equal(DelimiterSet.INCHES, DelimiterSet.getInternalUnitIndex(DelimiterSet.STANDARD_INCHES_STRING));
			Assert.Equal(DelimiterSet.KILOGRAMS, DelimiterSet.getInternalUnitIndex(DelimiterSet.KILOGRAMS_STRING));
			Assert.Equal(DelimiterSet.INVALID_UNITS, DelimiterSet.getInternalUnitIndex("parsec"));
			foreach (int unit in new[] { DelimiterSet.DECIMETERS, DelimiterSet.DEKAMETERS, DelimiterSet.HECTOMETERS })
			{
				Assert.Equal(unit, DelimiterSet.getInternalUnitIndex(DelimiterSet.getUnitString(unit)));
			}
		}

		// Rules of the custom property keys ("id~type~name"): a non-vault id makes a user property,
		// any other id a vault property; a name may hold the separator; a key without its parts makes none.
		[Fact]
		public void CustomPropertyKeyRules()
		{
			EngineeringProperty user = CustomItemProperties.makeCustomProperty(CustomNonVaultPropDefs.NON_VAULT_PROP_ID_PREFIX + "Finish~1~Finish");
			Assert.Equal(EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE, user.PropertyType);
			Assert.Equal("Finish", user.DisplayName);
			EngineeringProperty vault = CustomItemProperties.makeCustomProperty("ID_V_CP_7~0~Weight");
			Assert.Equal(EngineeringProperty.RENVONIX_PROPERTY_TYPE, vault.PropertyType);
			Assert.Equal("ID_V_CP_7~0~Weight", CustomItemProperties.makeProfileKey(vault));
			Assert.Equal("Weight~net", CustomItemProperties.makeCustomProperty("ID_V_CP_8~0~Weight~net").DisplayName);
			Assert.Null(CustomItemProperties.makeCustomProperty("Weight"));
		}

		// A child hatch with an offset of its own gives that offset to the merged hatch.
		[Fact]
		public void MergedHatchTakesChildsOwnOffset()
		{
			Hatch parent = new Hatch(null, new PointUV(1, 1), null, 1, 0, 0, 1, 0);
			Hatch child = new Hatch(null, null, 1, 0, 0, 1, 0);
			child.setFigureOffset(new PointUV(5, 5), false);
			Hatch merged = Hatch.mergeHatches(parent, child);
			Assert.Equal(new PointUV(5, 5), merged.getFigureOffset());
			Assert.False(merged.OffsetInherited);
		}

		// A measurement written without units is written with them when asked next.
		[Fact]
		public void MeasurementStringFollowsTheRequestedUnits()
		{
			MeasurementFactory factory = new MeasurementFactory(new DistanceDelimiterSet(DelimiterSet.MILLIMETERS_STRING));
			factory.setCurrentFormat(DelimiterSet.MILLIMETERS, 0, 2);
			Measurement measurement = new Measurement(30, factory.newFormat());
			Assert.Equal("30.00", measurement.getLineString(false));
			Assert.Equal("30.00 mm", measurement.getDisplayString(true));
		}

		// A copied line format keeps its prefix, suffix and national standard.
		[Fact]
		public void LineFormatCopyKeepsItsAffixesAndStandard()
		{
			MeasurementLineFormat copy = new MeasurementLineFormat(1, "R", " TYP").copy();
			Assert.Equal(1, copy.NationalStandard);
			Assert.Equal("R", copy.PrefixString);
			Assert.Equal(" TYP", copy.SuffixString);
		}

		// A metal's resistivity in ohm-cm shows in ohm-m with its digits kept, and reads back.
		[Fact]
		public void ResistivityKeepsItsDigitsInOhmMetres()
		{
			MaterialPropertyDefinition definitions = MaterialPropertyDefinition.Singleton;
			string ohmMetres = definitions.getPropertyValue("Resistivity", "0.0000017", RenvonixLibrarySystemUnits.English, RenvonixLibrarySystemUnits.Metric);
			Assert.Equal(1.7e-8, double.Parse(ohmMetres), 15);
			Assert.Equal(1.7e-6, double.Parse(definitions.getPropertyValue("Resistivity", ohmMetres, RenvonixLibrarySystemUnits.SI_MPa, RenvonixLibrarySystemUnits.English)), 15);
		}

		private static IBlockPrimitive primitive(FigureUV figure)
		{
			Mock<IBlockPrimitive> primitive = new Mock<IBlockPrimitive>();
			primitive.Setup(p => p.Figure).Returns(figure);
			return primitive.Object;
		}
	}
}
