/*
 * Exercises the utility classes two ways: console programs are found by name and their Main run
 * with captured input and output, and library helpers are called directly as their callers would.
 * Profiles and property trees go through FileHelper's object save and load, changes go through
 * ChangeContext's undo stack, and the RTF tests feed small hand-written documents to the HTML and
 * metafile converters. Auditor tests start and stop the ApplicationContext themselves and reach
 * into private state by reflection to fake a day change. Tests that could hang run on a background
 * thread with a five-second join.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using com.objectspace.jgl;
using com.renvonix.crypt;
using com.renvonix.utils;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The console jobs of com.renvonix.utils (Profile, the self-tests, Base64) run through their
    /// Main methods, and the text, crypto and CSV helpers as their callers use them.
    /// </summary>
    public class UtilsTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the shared environment is ensured before
        /// each one.
        /// </summary>
        public UtilsTests()
        {
            CoreTestEnvironment.Ensure();
        }

        private static string runMain(string className, string input, params string[] args)
        {
            // With throwOnError set, a misspelt class name fails at once instead of yielding null.
            Type type = typeof(Profile).Assembly.GetType("com.renvonix.utils." + className, true);
            // The arguments are wrapped in an object[] so Invoke passes the string[] as Main's
            // single parameter, not as one parameter per string.
            return CoreTestEnvironment.Capture(() => type.GetMethod("Main").Invoke(null, new object[] { args }), input);
        }

        [Fact]
        public void ProfileDumpsWhatItsSaveWrote()
        {
            string file = Path.Combine(CoreTestEnvironment.Root, "dump.prf");
            Profile profile = new Profile();
            profile.setValue("General\\Name", "Anna");
            profile.setValue("General\\Count", 5);
            FileHelper.writeObjectToFile(profile, file);

            // The dump must show the section and each value written under the backslash-separated
            // keys.
            string output = runMain("Profile", "", file);

            Assert.Contains("key = General, Profile", output);
            Assert.Contains("key = Name, value = (\"Anna\"", output);
            Assert.Contains("key = Count, value = (5", output);
        }

        [Fact]
        public void SavedObjectsGetTheChecksumOfTheirBytes()
        {
            string file = Path.Combine(CoreTestEnvironment.Root, "checksum-a.prf");
            string other = Path.Combine(CoreTestEnvironment.Root, "checksum-b.prf");
            Profile profile = new Profile();
            profile.setValue("General\\Name", "Anna");
            // Different content gives a different checksum, and the value returned by the save
            // must match both the file's checksum and the one reported through the one-element
            // array on reading.
            long checksum = FileHelper.writeObjectToFile(profile, file);
            profile.setValue("General\\Name", "Bert");
            long otherChecksum = FileHelper.writeObjectToFile(profile, other);

            long[] readChecksum = new long[1];
            FileHelper.readObjectFromFile(file, readChecksum);

            Assert.NotEqual(checksum, otherChecksum);
            Assert.Equal(FileHelper.getFileChecksum(file), checksum);
            Assert.Equal(checksum, readChecksum[0]);
        }

        [Fact]
        public void ProfileOfAMissingFilePrintsTheException()
        {
            // A missing file must show up in the output as the exception's type name.
            string output = runMain("Profile", "", Path.Combine(CoreTestEnvironment.Root, "none.prf"));
            Assert.Contains("FileNotFoundException", output);
        }

        [Fact]
        public void TestChangesGetsWhatItWants()
        {
            string output = runMain("TestChanges", "\n");
            // Each want line is paired with the get line right after it, four pairs in all; any
            // "..." marker is removed from get before the two are compared.
            MatchCollection pairs = Regex.Matches(output, @"^want: (.*)\r?\nget: (.*)$", RegexOptions.Multiline);
            Assert.Equal(4, pairs.Count);
            foreach (Match pair in pairs)
                Assert.Equal(pair.Groups[1].Value.Trim(), pair.Groups[2].Value.Replace("...", "").Trim());
        }

        /// <summary>
        /// Apply and unapply do nothing; only the order of the recorded instances matters.
        /// </summary>
        private class RecordedChange : ChangeItem
        {
            protected override object implementApply()
            {
                return null;
            }

            protected override object implementUnapply()
            {
                return null;
            }
        }

        [Fact]
        public void ChangeResetKeepsTheChangesUpToTheTarget()
        {
            ChangeContext context = new ChangeContext();
            ChangeItem first = new RecordedChange(), second = new RecordedChange(), third = new RecordedChange();
            context.recordChange(first);
            context.recordChange(second);
            context.recordChange(third);

            // Resetting to the second change leaves it as the current undo, and one undo moves
            // back to the first.
            context.reset(true, second);

            Assert.Same(second, context.CurrentUndo);
            context.undo();
            Assert.Same(first, context.CurrentUndo);
        }

        [Fact]
        public void TestSelectionGetsWhatItWants()
        {
            // Carriage returns are dropped so the split on "want\n" works whatever line ends the
            // program writes; each of the eight blocks must equal its get half once "...\n"
            // markers are removed.
            string output = runMain("TestSelection", "\n").Replace("\r", "");
            string[] blocks = output.Split(new[] { "want\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(8, blocks.Length);
            foreach (string block in blocks)
            {
                string[] wantAndGet = block.Split(new[] { "get\n" }, StringSplitOptions.None);
                Assert.Equal(wantAndGet[0], wantAndGet[1].Replace("...\n", ""));
            }
        }

        [Fact]
        public void SelectionAddAllSkipsWhatIsAlreadySelected()
        {
            Selection selection = new Selection();
            selection.add("a");
            com.objectspace.jgl.Array more = new com.objectspace.jgl.Array();
            more.add("a");
            more.add("b");

            // "a" is already selected, so only "b" is added, giving 2.
            selection.addAll(more);

            Assert.Equal(2, selection.countSelectedElements());
        }

        [Fact]
        public void DeserializedReplicatorRecordsSubtreeEdits()
        {
            string file = Path.Combine(CoreTestEnvironment.Root, "tree.bin");
            PropertyTree tree = new PropertyTree("root", "Root", PropertyTree.REPLICATOR);
            tree.addSubtree("part", "Part");
            FileHelper.writeObjectToFile(tree, file);
            // The edit is made on the tree loaded back from disk, so change recording has to
            // survive the save and load; a replica of the same shape then takes the change.
            PropertyTree loaded = (PropertyTree) FileHelper.readObjectFromFile(file, null);

            loaded.getSubTree("part").setProperty("colour", "red");
            PropertyTree replica = new PropertyTree("root", "Root", PropertyTree.REPLICA);
            replica.addSubtree("part", "Part");
            replica.applyPropertyTreeChanges(loaded.PropertyTreeChanges);

            Assert.Equal("red", replica.getSubTree("part").getProperty("colour"));
        }

        [Fact]
        public void IntMatrixSelfTestRunsThrough()
        {
            TextWriter oldError = Console.Error;
            StringWriter error = new StringWriter();
            // Console.Error is swapped out and restored in finally, so later tests write to the
            // real stream; the self-test must write nothing to it.
            Console.SetError(error);
            try
            {
                Assert.Contains("remove test...", runMain("IntMatrix", ""));
            }
            finally
            {
                Console.SetError(oldError);
            }
            Assert.Equal("", error.ToString());
        }

        [Fact]
        public void Base64ReportsSuccessForARoundTrip()
        {
            // "Man" encodes to the standard Base64 "TWFu" and decodes back unchanged.
            Assert.Equal("SUCCESS: Man TWFu Man", runMain("Base64", "", "Man").Trim());
        }

        [Fact]
        public void Base64ReportsFailureWhenTheRoundTripBreaks()
        {
            // A lone surrogate has no UTF-8 form, so it does not come back.
            Assert.StartsWith("FAILURE: ", runMain("Base64", "", "\uD800"));
        }

        [Fact]
        public void CryptoUnwrapsWithTheKeyItWrappedWith()
        {
            SymmetricalCrypto crypto = new SymmetricalCrypto();
            // The key is sixteen bytes, 1 to 16; RC2 has 8-byte blocks, so the wrapped length must
            // be a multiple of 8.
            CryptoKey key = new CryptoKey("SHA", "RC2", Enumerable.Range(1, 16).Select(i => (sbyte) i).ToArray());
            sbyte[] message = SupportClass.ToSByteArray(Encoding.UTF8.GetBytes("session key"));

            sbyte[] wrapped = crypto.wrap(message, key);

            Assert.Equal(0, wrapped.Length % 8);
            Assert.Equal("session key", Encoding.UTF8.GetString(SupportClass.ToByteArray(crypto.unwrap(wrapped, key))));
        }

        [Fact]
        public void CryptoUnwrapWithAnotherKeyFails()
        {
            SymmetricalCrypto crypto = new SymmetricalCrypto();
            CryptoKey key = new CryptoKey("SHA", "RC2", Enumerable.Range(1, 16).Select(i => (sbyte) i).ToArray());
            // The other key's bytes run 2 to 17, so unwrapping with it must throw.
            CryptoKey other = new CryptoKey("SHA", "RC2", Enumerable.Range(2, 16).Select(i => (sbyte) i).ToArray());
            sbyte[] wrapped = crypto.wrap(SupportClass.ToSByteArray(Encoding.UTF8.GetBytes("session key")), key);

            Assert.Throws<CryptoException>(() => crypto.unwrap(wrapped, other));
        }

        [Fact]
        public void EncryptorsAgreeOnASharedValue()
        {
            // 37 generates the whole group modulo the prime 2^61 - 1.
            decimal modulus = 2305843009213693951m, generator = 37m;
            Encryptor first = new Encryptor(), second = new Encryptor();

            // Each Encryptor's result on the generator is fed to the other, in both orders, and
            // both ways must give the same value, which must not be 1.
            decimal shared = first.doKeyAgreementWithRespectToCaller(modulus, second.doKeyAgreementWithRespectToCaller(modulus, generator));

            Assert.NotEqual(1m, shared);
            Assert.Equal(shared, second.doKeyAgreementWithRespectToCaller(modulus, first.doKeyAgreementWithRespectToCaller(modulus, generator)));
        }

        [Fact]
        public void CsvParserReadsQuotedFieldsAndRows()
        {
            // A comma inside quotes stays in the field, a doubled quote yields one quote, an empty
            // field reads as "", and both \n and \r\n end a row.
            CSVParser parser = new CSVParser(new MemoryStream(Encoding.ASCII.GetBytes("a,\"b,c\",\"d\"\"e\"\n1,,3\r\n")));
            Sequence rows = parser.parse();

            Assert.Equal(2, rows.size());
            Assert.Equal(new object[] { "a", "b,c", "d\"e" }, ((Sequence) rows.at(0)).Cast<object>().ToArray());
            Assert.Equal(new object[] { "1", "", "3" }, ((Sequence) rows.at(1)).Cast<object>().ToArray());
        }

        [Fact]
        public void CsvParserKeepsALastRowWithoutLineEnd()
        {
            // The final row has no line end but must still come back as a row.
            Sequence rows = new CSVParser(new MemoryStream(Encoding.ASCII.GetBytes("a,b\n1,2"))).parse();

            Assert.Equal(2, rows.size());
            Assert.Equal(new object[] { "1", "2" }, ((Sequence) rows.at(1)).Cast<object>().ToArray());
        }

        [Fact]
        public void StringUtilAndTimeFormatterGiveTheExpectedText()
        {
            Assert.Equal("a+b+c", StringUtil.replace("a-b-c", "-", "+"));
            // remove drops b, c and d; substringCount takes the pattern first and finds "ab" twice
            // in "abxab".
            Assert.Equal("adef", StringUtil.remove("abcdef", 1, 3));
            Assert.Equal(2, StringUtil.substringCount("ab", "abxab"));
            Assert.Equal("2020-03-04 05:06", TimeFormatter.formatDate(new DateTime(2020, 3, 4, 5, 6, 7), "yyyy-MM-dd HH:mm"));
        }

        [Fact]
        public void RichTextComesBackAsItsPlainText()
        {
            // The converter's output must carry the font table entry and centre alignment and give
            // back the same plain text.
            FontDescription font = new FontDescription("Arial", 12f, (int) GraphicsUnit.Point, false, FontDescription.BOLD, false, false, false, 1, 0);
            string rtf = RichTextHelper.simpleMakeRichText("Hello there", RichTextHelper.CONTROL_CENTER_ALIGNED, font);

            Assert.Contains(@"\fcharset0 Arial;", rtf);
            Assert.Equal((int) System.Windows.Forms.HorizontalAlignment.Center, RichTextHelper.getHorizontalAlignment(rtf));
            Assert.Equal("Hello there", RichTextHelper.getTextFromRTF(rtf));
            // \b only sets bold, \par becomes \r\n, and the generator destination adds no text; a
            // document with no body decodes to "".
            Assert.Equal("Hello World\r\nSecond line", RtfToPlainText.decode(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}{\*\generator Some Writer;}\f0\fs20 Hello \b World\b0\par Second line}"));
            Assert.Equal("", RtfToPlainText.decode(@"{\rtf1}"));
        }

        [Fact]
        public void RtfToHtmlLeavesBinaryDataAtTheClosingBrace()
        {
            string html = null;
            // A background thread keeps a parse that never returns from holding the process, and
            // the join fails the test after five seconds instead of hanging.
            Thread parse = new Thread(() => html = new RtfToHTML().encode(@"{\rtf1 {\bin abc}def}")) { IsBackground = true };
            parse.Start();

            Assert.True(parse.Join(5000));
            Assert.Matches(">abc</FONT>.*>def</FONT>", html);
        }

        [Fact]
        public void RtfToMetafileLeavesBinaryDataAtTheClosingBrace()
        {
            Sequence lines = null;
            Thread parse = new Thread(() => lines = new RtfToMetafile().getLines(@"{\rtf1 {\bin abc}def}")) { IsBackground = true };
            parse.Start();

            Assert.True(parse.Join(5000));
            Assert.Equal(new[] { "abc", "def" }, ((RtfToMetafile.Line) lines.at(0)).TextRuns.Cast<RtfToMetafile.TextRun>().Select(run => run.Text).ToArray());
        }

        private class OpenFiles : IAuditable
        {
            public Sequence getAuditItems(Auditor auditor)
            {
                // One audit item named "Open files" with an amount of 3.
                return new com.objectspace.jgl.adapters.ObjectArray(new object[] { auditor.newAuditItem("Open files", new User("tester"), 3, true) });
            }
        }

        private class NameAndAmount : UnaryFunction
        {
            public object execute(object value)
            {
                // Formats an item as "name = amount", the text the day-change test looks for in
                // the log.
                return ((AuditItem) value).name + " = " + ((AuditItem) value).amount;
            }
        }

        [Fact]
        public void AuditorMovesMonitoredItemsToTheTextLogWhenTheDayChanges()
        {
            string file = Path.Combine(CoreTestEnvironment.Root, "rotate-audit.dat");
            ApplicationContext.initializeClass(new ProblemReporter("rotate.log"), false);
            try
            {
                Auditor auditor = new Auditor();
                auditor.start(file);
                auditor.registerAuditable(new OpenFiles());
                auditor.logToFile(new NameAndAmount());
                // The log was opened yesterday.
                object day = typeof(Auditor).GetField("currentCalendar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(auditor);
                DateTime yesterday = DateTime.Now.AddDays(-1);
                SupportClass.CalendarManager.manager.Set((System.Globalization.Calendar) day, yesterday.Year, yesterday.Month - 1, yesterday.Day, 0, 0, 0);

                auditor.update(ApplicationContext.Singleton.Clock15, null);

                // The log is named after today's date in the home directory and opened with shared
                // read-write access.
                string logFile = Path.Combine(ApplicationContext.HomeDirectoryPath, "RenvonixAudit" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                using (StreamReader reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    Assert.Contains("Open files = 3", reader.ReadToEnd());
                auditor.terminate();
            }
            finally
            {
                // Runs even when an assertion fails, so the next test can initialize the context
                // again.
                ApplicationContext.terminate();
            }
        }

        [Fact]
        public void AuditorCutsALongNonAsciiMessageToWholeCharactersThatFitTheRecord()
        {
            string file = Path.Combine(CoreTestEnvironment.Root, "non-ascii-audit.dat");
            // The data file is deleted first so the item list holds only the two items added here.
            File.Delete(file);
            ApplicationContext.initializeClass(new ProblemReporter("non-ascii.log"), false);
            try
            {
                Auditor auditor = new Auditor();
                auditor.start(file);
                // 250 three-byte characters; the message field holds 200 bytes.
                auditor.addDiscreteItem("Note", new User("tester"), true, new string('\u20AC', 250));
                auditor.addDiscreteItem("Next", new User("tester"), true, "after");

                Sequence items = auditor.NewItems;
                Assert.Equal(2, items.size());
                Assert.Equal(new string('\u20AC', 66), ((AuditItem) items.at(0)).message);
                Assert.Equal("after", ((AuditItem) items.at(1)).message);
                auditor.terminate();
            }
            finally
            {
                ApplicationContext.terminate();
            }
        }

        [Fact]
        public void RtfToHtmlRestoresTheFormatWhenAGroupCloses()
        {
            // After the bold, coloured group closes, c must carry the same FONT tag as a.
            string html = new RtfToHTML().encode(@"{\rtf1{\colortbl;\red255\green0\blue0;}a{\b\cf1 b}c}", Color.Empty, false);

            Match before = Regex.Match(html, "^(<FONT[^>]*>)a</FONT>"), after = Regex.Match(html, "</B>(<FONT[^>]*>)c</FONT>$");
            Assert.True(before.Success && after.Success, html);
            Assert.Equal(before.Groups[1].Value, after.Groups[1].Value);
        }

        [Fact]
        public void RtfToHtmlWritesTheFaceOfTheChosenFont()
        {
            // The system's serif family name is used as the font table entry and must come out as
            // the FACE attribute.
            string face = FontFamily.GenericSerif.Name;

            Assert.Contains("FACE=\"" + face + "\"", new RtfToHTML().encode(@"{\rtf1{\fonttbl{\f0 " + face + @";}}\f0 x}", Color.Empty, false));
        }

        [Fact]
        public void RtfConvertersSkipAHexFallbackAfterAUnicodeEscape()
        {
            string html = new RtfToHTML().encode(@"{\rtf1 a\u8217\'92b}", Color.Empty, false);

            Assert.Equal("a&#8217;b", Regex.Replace(html, "<[^>]*>", ""));
            Assert.Equal("a\u2019b", string.Concat(((RtfToMetafile.Line) new RtfToMetafile().getLines(@"{\rtf1 a\u8217\'92b}").at(0)).TextRuns.Cast<RtfToMetafile.TextRun>().Select(run => run.Text)));
        }

        [Fact]
        public void RtfToHtmlTakesANegativeUnicodeEscapeAbove32767()
        {
            string html = new RtfToHTML().encode(@"{\rtf1 a\u-3?b}", Color.Empty, false);

            Assert.Equal("a&#65533;b", Regex.Replace(html, "<[^>]*>", ""));
        }

        [Fact]
        public void RtfToMetafileKeepsEachLineOnce()
        {
            // Bold and plain runs join into "ab" on the first line, and no line is repeated.
            Sequence lines = new RtfToMetafile().getLines(@"{\rtf1 {\b a}b\par c}");

            Assert.Equal(new[] { "ab", "c" }, lines.Cast<RtfToMetafile.Line>().Select(line => string.Concat(line.TextRuns.Cast<RtfToMetafile.TextRun>().Select(run => run.Text))).ToArray());
        }

        [Fact]
        public void RtfToMetafileEndsSubscriptWithItsGroup()
        {
            // The subscript run is separate, and after its group ends c is back at a's font size.
            RtfToMetafile.TextRun[] runs = ((RtfToMetafile.Line) new RtfToMetafile().getLines(@"{\rtf1 a{\sub b}c}").at(0)).TextRuns.Cast<RtfToMetafile.TextRun>().ToArray();

            Assert.Equal(new[] { "a", "b", "c" }, runs.Select(run => run.Text).ToArray());
            Assert.Equal(runs[0].Font.Size, runs[2].Font.Size);
        }

        [Fact]
        public void RtfToMetafileLeavesTheTransformOfAPixelSurfaceAsItWas()
        {
            using (Bitmap bitmap = new Bitmap(100, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Drawing with either overload must leave the surface's transform as the identity.
                new RtfToMetafile().rtfToGraphics(@"{\rtf1 a{\b b}c\par d}", graphics);
                Assert.True(graphics.Transform.IsIdentity, string.Join(",", graphics.Transform.Elements));

                new RtfToMetafile().rtfToGraphics(@"{\rtf1 a}", graphics, 1.0F, new Point(), Color.Empty, true);
                Assert.True(graphics.Transform.IsIdentity, string.Join(",", graphics.Transform.Elements));
            }
        }

        [Fact]
        public void RtfToMetafileMovesOnlyTheTabbedLineToTheNextHalfInchStop()
        {
            // On a surface not in millimetres the runs are drawn at their hundredths of a
            // millimetre as pixels, so a half-inch stop is at column 1270.
            Func<string, int[]> leftEdges = rtf =>
            {
                using (Bitmap bitmap = new Bitmap(1400, 1000))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    new RtfToMetafile().rtfToGraphics(rtf, graphics);
                    // Scans columns left to right for the first pixel with non-zero alpha between
                    // the given rows; First throws if a band has no drawn pixel.
                    Func<int, int, int> leftEdge = (top, bottom) => Enumerable.Range(0, bitmap.Width).First(x => Enumerable.Range(top, bottom - top).Any(y => bitmap.GetPixel(x, y).A != 0));
                    return new[] { leftEdge(0, 500), leftEdge(500, 1000) };
                }
            };
            int[] plain = leftEdges(@"{\rtf1 a\par c}"), tabbed = leftEdges(@"{\rtf1 a\par\tab c}");

            // The untabbed first line must not move, and the tabbed line must move about 1270
            // columns, within 10 either way.
            Assert.Equal(plain[0], tabbed[0]);
            Assert.InRange(tabbed[1] - plain[1], 1260, 1280);
        }

        [Fact]
        public void StringSearchConsortMatchesWildcards()
        {
            StringSearchConsort search = new StringSearchConsort();

            // * matches any run, including an empty one, and ? exactly one character; "abcb" fits
            // "*b??" with b at index 1, while "a" lacks the final b.
            Assert.True(search.isPatternMatched("bracket.prt", "*"));
            Assert.True(search.isPatternMatched("abc", "?*"));
            Assert.True(search.isPatternMatched("axb", "a*b"));
            Assert.False(search.isPatternMatched("a", "a*b"));
            Assert.True(search.isPatternMatched("abcb", "*b??"));
        }

        [Fact]
        public void CharacterEncoderRoundTripsThroughACodePage()
        {
            // In code page 1252 é is a single byte, so the string comes back unchanged; in UTF-8
            // it is two bytes, seen here as two characters.
            string mbcs = CharacterEncoder.getMBCSString("caf\u00e9", 1252);

            Assert.Equal("caf\u00e9", mbcs);
            Assert.Equal("\u00c3\u00a9", CharacterEncoder.getMBCSString("\u00e9", 65001));
            Assert.Equal("caf\u00e9", CharacterEncoder.getUnicodeString(mbcs, 1252));
            // The \U+00E9 escape in the text is turned into é.
            Assert.Equal("x\u00e9y", CharacterEncoder.processUnicodeCharacters("x\\U+00E9y"));
        }
    }
}
