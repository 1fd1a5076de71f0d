/*
 * Tests the repository layer through its public entry points: identifiers and references and their
 * string and stream forms, the constituent size map, the AD_PKG single-file container, PDM path
 * and type rules with their JSON forms, drawing annotation geometry, licence flags, and reading
 * PROP_DATA from native compound files. Each test gets its own temporary folder, which Dispose
 * removes. Tests that touch the process-wide ApplicationContext or RepositoryProviderManager
 * singletons call ensureContext first. The ClientTests collection keeps them from running in
 * parallel with the other tests in that collection.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using com.objectspace.jgl;
using com.renvonix.admin;
using com.renvonix.drawing;
using com.renvonix.engineering;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.pdm;
using com.renvonix.repository;
using com.renvonix.utils;
using Moq;
using Xunit;
using Guid = com.renvonix.utils.Guid;

namespace Renvonix.Tests
{
	/// <summary>
	/// Repository identity and references, the AD_PKG container, PDM path rules and data,
	/// licence feature flags and the native-file (structured storage) readers.
	/// </summary>
	[Collection(ClientTests.CONTEXT)]
	public class RepositoryTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test writes under its own uniquely
		/// named folder and cannot collide with files left by another test.
		/// </summary>
		private readonly DirectoryInfo work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "repotest-" + System.Guid.NewGuid().ToString("N")));

		public void Dispose()
		{
			// Cleanup is best effort; a file still held open must not turn a passing test into a
			// failure.
			try { work.Delete(true); } catch (Exception) { }
		}

		/// <summary>
		/// Initializes the shared ApplicationContext at most once per process; the lock on the type
		/// keeps two tests from both seeing it uninitialized and initializing it twice.
		/// </summary>
		private static void ensureContext()
		{
			lock (typeof(ApplicationContext))
			{
				if (!ApplicationContext.ClassInitialized)
					ApplicationContext.initializeClass(new ProblemReporter(), false);
			}
		}

		// The tool Main prints each identifier before and after its string round trip.
		[Fact]
		public void RepositoryIdentifierSelfTestPrintsIdenticalRoundTrips()
		{
			// Main writes to Console, so output is captured in a StringWriter and the real writer
			// is put back in finally, even if Main throws.
			TextWriter saved = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try { RepositoryIdentifier.Main(new string[0]); }
			finally { Console.SetOut(saved); }

			// Empty entries are dropped so a trailing newline does not count as a fifth line; the
			// four lines are two before/after pairs.
			string[] lines = output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(4, lines.Length);
			// Only the text from the first '[' onward is compared, so whatever label precedes it
			// may differ between the two lines of a pair.
			Assert.Equal(lines[0].Substring(lines[0].IndexOf('[')), lines[1].Substring(lines[1].IndexOf('[')));
			Assert.Equal(lines[2].Substring(lines[2].IndexOf('[')), lines[3].Substring(lines[3].IndexOf('[')));
			Assert.Contains("V3Name=\"The v3 name\"", lines[3]);
		}

		// References format and parse their strings.
		[Fact]
		public void ReferencesSurviveTheirStringForms()
		{
			RepositoryIdentifier id = new RepositoryIdentifier(new Guid(), "Vault", "", RepositoryIdentifier.TYPE_REPO_PDM);
			RepositoryVersionReference rvr = new RepositoryVersionReference(id, "/Current/Projects/P1/bracket.AD_PRT", new Guid(), 7);

			RepositoryVersionReference back = RepositoryVersionReference.fromString(rvr.toArchivableString());
			Assert.Equal(rvr, back);
			Assert.Equal(7, back.VersionNumber);
			Assert.Equal(RepositoryIdentifier.TYPE_REPO_PDM, back.RepositoryIdentifier.type);
			Assert.True(back.PdmReference);

			// The reference string is the identifier string, a ':' delimiter, the item path, then
			// '?' and a version; for "/a/b/part.AD_PRT?3" the folder path keeps its trailing
			// slash, and the folder name is its last segment "b".
			ReferenceParser parser = new ReferenceParser(id.ToString() + ":/a/b/part.AD_PRT?3");
			Assert.Equal("/a/b/", parser.FolderPath);
			Assert.Equal("part.AD_PRT", parser.ItemName);
			Assert.Equal("b", parser.FolderName);
			Assert.Equal(id, parser.RepositoryIdentifier);
			Assert.Equal(id.ToString() + ":/a/b/part.AD_PRT?3", parser.Reference);

			// The copy is read through a new MemoryStream over ToArray because the written stream
			// is left positioned at its end.
			MemoryStream stream = new MemoryStream();
			id.toStream(stream);
			Assert.Equal(id.ToString(), RepositoryIdentifier.fromStream(new MemoryStream(stream.ToArray())).ToString());
		}

		// A reference without a guid equals the same reference with one, so it finds its map entry.
		[Fact]
		public void ReferenceWithoutGuidFindsTheEntryOfTheSameReferenceWithOne()
		{
			string item = new RepositoryIdentifier(new Guid(), "Vault", "", RepositoryIdentifier.TYPE_REPO_PDM).ToString() + ":/a/part.AD_PRT";
			RepositoryReference withGuid = new RepositoryReference(item, new Guid(), 0, RepositoryReference.TYPE_PART);
			RepositoryReference withoutGuid = new RepositoryReference(item, null, 0, RepositoryReference.TYPE_PART);
			HashMap map = new HashMap();
			// The lookup through withoutGuid only succeeds if the hash code also ignores the guid,
			// not just Equals.
			map.put(withGuid, "path");
			Assert.Equal(withGuid, withoutGuid);
			Assert.Equal("path", map.get(withoutGuid));
		}

		[Fact]
		public void BadReferenceStringsAreRefused()
		{
			// Each line feeds one malformed form: an identifier element without the expected
			// content, a bare name, a reference with no ':' delimiter, a folder reference
			// containing '?', and a version reference whose version field is not a number.
			Assert.Throws<RepositoryException>(() => new RepositoryIdentifier("<Repository Name=\"x\"/>"));
			Assert.False(RepositoryIdentifier.isValidIdentifierString("Vault"));
			Assert.Throws<RepositoryException>(() => new ReferenceParser("no repository delimiter"));
			Assert.False(ReferenceParser.isValidFolderReference("id:/a?b/"));
			Assert.Throws<FormatException>(() => RepositoryVersionReference.fromString("ref|guid||1|x"));
		}

		// A constituent that refers back to the root is counted once, and the total is kept.
		[Fact]
		public void ConstituentSizesAddUpOnceAndStay()
		{
			RepositoryIdentifier id = new RepositoryIdentifier(Guid.NewGuid(), "Sizes");
			RepositoryVersionReference root = new RepositoryVersionReference(id, "/a.AD_ASM", Guid.NewGuid(), 1);
			RepositoryVersionReference part = new RepositoryVersionReference(id, "/b.AD_PRT", Guid.NewGuid(), 1);
			// Every item the mocked repository returns is a thumbnail built with the value 10 in
			// both of its last two arguments; two distinct items therefore give the expected total
			// of 20.
			Mock<IRepository> repository = new Mock<IRepository>();
			repository.Setup(r => r.getItem(It.IsAny<UserContext>(), It.IsAny<RepositoryReference>()))
				.Returns((UserContext c, RepositoryReference r) => new ItemThumbnail("x", null, null, 1, new Profile(), false, r, 10, 10));
			Mock<IRepositoryProvider> provider = new Mock<IRepositoryProvider>();
			provider.Setup(p => p.getRepository(It.IsAny<UserContext>(), id)).Returns(repository.Object);
			ensureContext();
			// Registration goes to the process-wide manager, so the map resolves the mocked
			// repository through RepositoryProviderManager.Singleton.
			RepositoryProviderManager.Singleton.registerProvider(provider.Object, false);

			ConstituentMap map = new ConstituentMap(root);
			map.addConstituents(root, new com.objectspace.jgl.Array(part));
			// Root lists part and part lists root, forming a cycle; a walk that revisited items
			// would count them again or never end.
			map.addConstituents(part, new com.objectspace.jgl.Array(root));
			// Running the first call on a task with a ten second wait makes a looping walk fail
			// the test instead of hanging the run.
			Assert.True(Task.Run(() => map.getTotalSizeInBytes(null)).Wait(10000));
			// The second call must still give 20, so a cached or recomputed total does not add the
			// sizes again.
			Assert.Equal(20, map.getTotalSizeInBytes(null));
		}

		// An item's extended name is its name with the extension and mangle of its type, which
		// the reference manipulator strips back off.
		[Fact]
		public void ItemExtendedNameCarriesTheExtensionOfItsType()
		{
			Profile properties = new Profile();
			// The type number set here is the one the test expects to yield the ".drw" extension
			// followed by the "~~##" mangle.
			properties.setValue("secureObjectType", 0x04);
			ItemThumbnail item = new ItemThumbnail("sheet", null, null, 1, properties, false, null, 0, 0);
			Assert.Equal("sheet.drw~~##", item.ExtendedName);
			Assert.Equal("sheet", ItemReferenceManipulator.getItemReference(item.ExtendedName));
		}

		// A folder is packed into one file, verified and restored.
		[Fact]
		public void SingleFilePackageRestoresTheFolder()
		{
			DirectoryInfo source = work.CreateSubdirectory("source");
			Directory.CreateDirectory(Path.Combine(source.FullName, "parts"));
			File.WriteAllText(Path.Combine(source.FullName, "top.AD_ASM"), "assembly");
			File.WriteAllText(Path.Combine(source.FullName, "parts", "p1.AD_PRT"), "part one");
			FileInfo package = new FileInfo(Path.Combine(work.FullName, "top.AD_PKG"));

			// The root file names the package's top item; with the last argument false the source
			// folder must still exist after packing.
			Assert.Equal(SFC_HELPER_RESULT.SFC_OK, SingleFileContainerHelper.CreateAD_PKG(source, package, Path.Combine(source.FullName, "top.AD_ASM"), false));
			Assert.True(source.Exists);

			DirectoryInfo target = work.CreateSubdirectory("restored");
			string rootFile;
			SingleFileContainerHelper.RestoreErrorInfo errorInfo;
			Assert.Equal(SFC_HELPER_RESULT.SFC_OK, SingleFileContainerHelper.RestoreAD_PKG(package, target, false, out rootFile, out errorInfo));
			Assert.Equal("part one", File.ReadAllText(Path.Combine(target.FullName, "parts", "p1.AD_PRT")));
			Assert.True(File.Exists(rootFile));
			// The manifest is read while restoring but must not be left among the restored files.
			Assert.False(File.Exists(Path.Combine(target.FullName, "AD_SFC.manifest")));

			// A second restore onto the same files is refused before anything is written.
			Assert.Equal(SFC_HELPER_RESULT.SFC_RESTORE_OVERWRITE_ERROR, SingleFileContainerHelper.RestoreAD_PKG(package, target, false, out rootFile, out errorInfo));
		}

		// A file that cannot be written on restore (a folder stands at its path) fails the restore.
		[Fact]
		public void PackageRestoreReportsAFileItCouldNotWrite()
		{
			DirectoryInfo source = work.CreateSubdirectory("source");
			File.WriteAllText(Path.Combine(source.FullName, "top.AD_ASM"), "assembly");
			FileInfo package = new FileInfo(Path.Combine(work.FullName, "top.AD_PKG"));
			Assert.Equal(SFC_HELPER_RESULT.SFC_OK, SingleFileContainerHelper.CreateAD_PKG(source, package, Path.Combine(source.FullName, "top.AD_ASM"), false));

			DirectoryInfo target = work.CreateSubdirectory("restored");
			// A folder with the same name as the packed file stands where the restore must write
			// it, so writing that item fails.
			target.CreateSubdirectory("top.AD_ASM");
			string rootFile;
			SingleFileContainerHelper.RestoreErrorInfo errorInfo;
			Assert.Equal(SFC_HELPER_RESULT.SFC_RESTORE_ITEM_ERROR, SingleFileContainerHelper.RestoreAD_PKG(package, target, false, out rootFile, out errorInfo));
		}

		// Packing into a folder that does not exist fails, and the source folder is kept.
		[Fact]
		public void FailedPackageKeepsTheSourceFolder()
		{
			DirectoryInfo source = work.CreateSubdirectory("source");
			File.WriteAllText(Path.Combine(source.FullName, "top.AD_ASM"), "assembly");
			// The "missing" folder is never created, so the package file cannot be written.
			FileInfo package = new FileInfo(Path.Combine(work.FullName, "missing", "top.AD_PKG"));

			Assert.Equal(SFC_HELPER_RESULT.SFC_COMPRESSING_ERROR, SingleFileContainerHelper.CreateAD_PKG(source, package, Path.Combine(source.FullName, "top.AD_ASM"), true));
			// Even with the last argument true the source file must survive a failed pack.
			Assert.True(File.Exists(Path.Combine(source.FullName, "top.AD_ASM")));

			// CompressFolderContents must neither throw here nor remove the source file when its
			// target cannot be written.
			SingleFileContainerHelper.CompressFolderContents(source, package, true);
			Assert.True(File.Exists(Path.Combine(source.FullName, "top.AD_ASM")));
		}

		[Fact]
		public void PackageWithoutManifestIsRefused()
		{
			FileInfo zip = new FileInfo(Path.Combine(work.FullName, "plain.AD_PKG"));
			// A valid zip built by hand with one entry and no manifest, so only the missing
			// manifest can cause the refusal.
			using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream output = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(zip.FullName)))
			{
				output.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("a.AD_PRT"));
				output.WriteByte(1);
			}
			string rootFile;
			SingleFileContainerHelper.RestoreErrorInfo errorInfo;
			Assert.Equal(SFC_HELPER_RESULT.SFC_MISSING_MANIFEST_ERROR, SingleFileContainerHelper.RestoreAD_PKG(zip, work.CreateSubdirectory("r"), true, out rootFile, out errorInfo));
		}

		// PDM path rules, value-type names and the index JSON.
		[Fact]
		public void PdmPathRulesClassifyReferences()
		{
			// A project reference is the project folder itself; a reference is under a project
			// only when something follows the project folder.
			Assert.True(PDMHelper.IsProjectReference("safe/Current/Projects/P1"));
			Assert.False(PDMHelper.IsReferenceUnderProject("safe/Current/Projects/P1"));
			Assert.True(PDMHelper.IsReferenceUnderProject("safe/Current/Projects/P1/a.AD_PRT"));
			Assert.True(PDMHelper.IsReferenceUnderLibrary("safe/Current/Libraries/L1/sub/b.AD_PRT"));
			// The same path shape under Projects does not count as a library reference.
			Assert.False(PDMHelper.IsReferenceUnderLibrary("safe/Current/Projects/L1/b.AD_PRT"));
			// The root folder reference trims a deep path back to the project folder, keeping the
			// trailing slash.
			Assert.Equal("safe/Current/Projects/P1/", PDMHelper.GetRootFolderReference("safe/Current/Projects/P1/x/y.AD_PRT"));
			Assert.True(PDMHelper.isReferenceDirectlyUnderBin("safe/Recycle Bin/old.AD_PRT"));

			ensureContext();
			// The guid must be stable for one relative path and differ between paths, so repeated
			// calls for one folder agree.
			Guid first = PDMHelper.Singleton.guidFromRelativePath("Current/Projects/P1");
			Assert.Equal(first, PDMHelper.Singleton.guidFromRelativePath("Current/Projects/P1"));
			Assert.NotEqual(first, PDMHelper.Singleton.guidFromRelativePath("Current/Projects/P2"));
		}

		[Fact]
		public void PdmValueTypesMapBothWays()
		{
			// Each listed PDM type must map to an AD type and back to the same name.
			foreach (string pdmType in new[] { "Text", "MultilineText", "Integer", "Real", "DateTime", "ItemSingleSelect", "ItemMultiSelect" })
				Assert.Equal(pdmType, PDMHelper.GetPDMPropertyTypeFromADType(PDMHelper.GetADPropertyTypeFromPDMType(pdmType)));
			// Blob collapses onto the same AD type as Text, so the reverse mapping cannot return
			// Blob, and Blob has no sort order.
			Assert.Equal(PDMHelper.GetADPropertyTypeFromPDMType("Text"), PDMHelper.GetADPropertyTypeFromPDMType("Blob"));
			Assert.Throws<PdmException>(() => PDMHelper.GetPDMValueTypeSortOrder("Blob"));
		}

		[Fact]
		public void PdmIndexSurvivesJson()
		{
			PdmFolderIndex index = new PdmFolderIndex();
			index.Files = new[] { new PdmIndexFileInfo { Name = "a.AD_PRT", CurrentVersion = 3, LockUser = "" } };
			index.Folders = new PdmIndexFolderInfo[0];
			// The timestamp has whole seconds, so an exact comparison after the JSON round trip is
			// meaningful.
			index.IndexUpdatedOn = new DateTime(2024, 5, 6, 7, 8, 9);

			PdmFolderIndex back = PdmFolderIndex.deserializeString(index.serializedString());
			Assert.Equal("a.AD_PRT", back.Files[0].Name);
			Assert.Equal(3, back.Files[0].CurrentVersion);
			Assert.Equal(index.IndexUpdatedOn, back.IndexUpdatedOn);
		}

		[Fact]
		public void ProfileJsonKeepsNestingAndDropsSnapshots()
		{
			Profile profile = new Profile();
			profile.setValue("name", "bracket");
			profile.setValue("secureObjectType", 2);
			profile.setValue("snapshot", "image bytes");
			Profile inner = new Profile();
			inner.setValue("checked", true);
			profile.setValue("custom", inner);

			Profile back = new Profile();
			PdmIndexItemInfo.GetDeserializedProfileFromString(PdmIndexItemInfo.GetSerializedProfileString(profile), ref back);
			Assert.Equal("bracket", back.getValue("name"));
			// Comparing through object means the value must come back as an int; a long 2 would
			// not equal the int 2.
			Assert.Equal(2, back.getValue("secureObjectType"));
			// The snapshot entry is dropped from the serialized form, while the nested Profile
			// keeps its own values.
			Assert.Null(back.getValue("snapshot"));
			Assert.Equal(true, ((Profile)back.getValue("custom")).getValue("checked"));
		}

		// Drawing annotations build their text objects; cosmetic threads build their lines.
		[Fact]
		public void CalloutBuildsItsTexts()
		{
			CalloutAnnotation callout = new CalloutAnnotation(new AnnotationOptions(), new EntityHeaderProperties(0, null));
			callout.ItemNumber = "12";
			// With only an item number the default style builds one text.
			Assert.Equal(1, callout.TextObjects.size());
			callout.Style = CalloutAnnotation.SPLIT_STYLE;
			callout.CustomText = "A";
			Sequence texts = callout.TextObjects;
			Assert.Equal(2, texts.size());
			Assert.Equal("12", ((Text)texts.at(0)).String);
			Assert.Equal("A", ((Text)texts.at(1)).String);
			// In split style the item number text sits above the custom text, with a higher v.
			Assert.True(((Text)texts.at(0)).AnchorPoint.v > ((Text)texts.at(1)).AnchorPoint.v);
		}

		[Fact]
		public void ThreadFiguresBuild()
		{
			LineUV axis = new LineUV(new PointUV(0, 0), new PointUV(10, 0));
			// With these arguments the axial figure has four lines; the first lies 4 from the
			// axis, half of the 8 passed in, and the third ends at u 11, one past the axis end at
			// 10.
			ThreadFigureAxialUV axial = (ThreadFigureAxialUV)ThreadFigureUV.createThreadFigureUV(axis, true, 8, 10, -1, 0, false, null, null);
			Assert.Equal(4, axial.Figures.size());
			// Math.Abs is used because the test does not fix on which side of the axis that line
			// falls.
			Assert.Equal(4, Math.Abs(axial.getConstituentLine(0).Start.v), 9);
			Assert.Equal(11, ((LineUV)axial.Figures.at(2)).End.u, 9);

			ThreadFigureEndUV end = (ThreadFigureEndUV)ThreadFigureUV.createThreadFigureUV(axis, false, 8, 10, -1, 0, true, null, null);
			// The end figure has no line at index 0, and its line at index 2 is 10 long.
			Assert.Equal(10, end.getConstituentLine(2).getLength(), 9);
			Assert.Null(end.getConstituentLine(0));
		}

		// Rights tables are retired; licence flags come only from a key.
		[Fact]
		public void RightsAreObsoleteAndNoKeyGrantsNothing()
		{
			Assert.Throws<ObsoleteException>(() => com.renvonix.admin.secureObjects.SecureObjectTypes.getRightsForType(com.renvonix.admin.secureObjects.SecureObjectTypes.DRAWING));

			// An adapter built without a key grants no drawing or BOM use and no photo render
			// access, and shows advertisements.
			LicenseFeatureAdapter adapter = new LicenseFeatureAdapter();
			Assert.False(adapter.MayUseDrawings);
			Assert.False(adapter.MayUseBoms);
			Assert.Equal(0, adapter.PhotoRenderAccess);
			Assert.True(adapter.ShowAdvertisements);
		}

		// The default user keeps its token through its XML wrapper under a language whose name for it differs.
		[Fact]
		public void DefaultUserSurvivesItsXmlWrapperInAnotherLanguage()
		{
			// Localizer.ResourceEditor is static, so the previous editor is kept and restored in
			// finally for the tests that follow.
			IResourceEditor previous = Localizer.ResourceEditor;
			Mock<IResourceEditor> editor = new Mock<IResourceEditor>();
			// The mocked editor gives the default user a name that differs from its token, so the
			// round trip fails if the wrapper stores the translated name instead of the token.
			editor.Setup(e => e.getResourceObject("DOM_DEFAULT_USER")).Returns("Standardbenutzer");
			Localizer.ResourceEditor = editor.Object;
			try
			{
				BoundUser restored = new BoundUser().toXmlWrapper().toWrappedObject();
				Assert.True(restored.DefaultUser);
				Assert.Equal(new BoundUser(), restored);
			}
			finally
			{
				Localizer.ResourceEditor = previous;
			}
		}

		// The version string and preview image come from the file's PROP_DATA stream.
		private string writeNativeFile(bool withSnapshot)
		{
			RenvonixMemoryStream props = new RenvonixMemoryStream();
			// Each PROP_DATA record is a UTF name, an int 0, the property type, an int 1, then the
			// value; a blob value is its length followed by its bytes.
			props.WriteUTF("author"); props.WriteInt(0); props.WriteInt(StoreProperty.INT_PROPERTY); props.WriteInt(1); props.WriteInt(42);
			props.WriteUTF("stepFileVersion"); props.WriteInt(0); props.WriteInt(StoreProperty.STRING_PROPERTY); props.WriteInt(1); props.WriteUTF("28.0");
			if (withSnapshot)
			{
				byte[] png;
				// A 4 by 3 bitmap saved as PNG, so the reader's result can be checked by its
				// width.
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 3))
				using (MemoryStream pngStream = new MemoryStream())
				{
					bitmap.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
					png = pngStream.ToArray();
				}
				props.WriteUTF("snapshot"); props.WriteInt(0); props.WriteInt(StoreProperty.BLOB_PROPERTY); props.WriteInt(1); props.WriteInt(png.Length); props.WriteBytes(png);
				// The outdated flag is set to 1 so the reader must report the snapshot as
				// outdated.
				props.WriteUTF("snapshot_outdated"); props.WriteInt(0); props.WriteInt(StoreProperty.INT_PROPERTY); props.WriteInt(1); props.WriteInt(1);
			}

			string path = Path.Combine(work.FullName, withSnapshot ? "with.AD_PRT" : "without.AD_PRT");
			// The file is a version 3 compound file holding a single PROP_DATA stream with the
			// records above.
			using (OpenMcdf.RootStorage root = OpenMcdf.RootStorage.Create(path, OpenMcdf.Version.V3, OpenMcdf.StorageModeFlags.None))
			using (OpenMcdf.CfbStream stream = root.CreateStream("PROP_DATA"))
			{
				byte[] bytes = props.ToArray();
				stream.Write(bytes, 0, bytes.Length);
			}
			return path;
		}

		[Fact]
		public void NativeFileHelpersReadPropData()
		{
			ensureContext();
			string path = writeNativeFile(true);
			// The version comes from the stepFileVersion record written above.
			Assert.Equal("28.0", NativeFileHelper.LastSavedInVersion(path));

			bool outdated;
			using (System.Drawing.Image image = SnapshotPreviewImageHelper.getSnapshotImage(path, false, out outdated))
			{
				Assert.Equal(4, image.Width);
				Assert.True(outdated);
			}

			// A file without snapshot records yields no image and leaves outdated false.
			Assert.Null(SnapshotPreviewImageHelper.getSnapshotImage(writeNativeFile(false), false, out outdated));
			Assert.False(outdated);
			// A path that does not exist yields null rather than an exception.
			Assert.Null(NativeFileHelper.LastSavedInVersion(Path.Combine(work.FullName, "missing.AD_PRT")));
		}

		[Fact]
		public void LockedNativeFileRefusesWritersUntilUnlocked()
		{
			ensureContext();
			string path = writeNativeFile(false);
			// Locking opens and holds the file's storage in the manager until it is unlocked; the
			// unlock in finally keeps the file from staying locked for later tests.
			RepositoryProviderManager.Singleton.lockStorageForFileItem(path);
			try
			{
				Assert.NotNull(RepositoryProviderManager.Singleton.getStorageForFileItem(path));
				// While locked, opening for writing fails, yet reading the version still works.
				Assert.Throws<IOException>(() => File.OpenWrite(path).Dispose());
				Assert.Equal("28.0", NativeFileHelper.LastSavedInVersion(path));
			}
			finally
			{
				RepositoryProviderManager.Singleton.unlockStorageForFileItem(path);
			}
			// After unlocking, the manager holds no storage for the path, and the file can be
			// opened for writing again.
			Assert.Null(RepositoryProviderManager.Singleton.getStorageForFileItem(path));
			File.OpenWrite(path).Dispose();
		}
	}
}
