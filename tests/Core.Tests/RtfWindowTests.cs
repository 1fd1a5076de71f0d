/*
 * Starts each RTF demo window through its Main on its own STA thread, waits for the window to
 * appear, checks it on that thread and closes it. Both tests use one small RTF text with a font
 * table, bold switched on and off, and a paragraph break.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using com.renvonix.utils;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The two RTF demo windows, started through their Main methods on a UI thread; the test reads
    /// the open window and closes it.
    /// </summary>
    public class RtfWindowTests
    {
        /// <summary>
        /// \b0 takes the space after it as its delimiter, so "Bold\b0  World" becomes "Bold World"
        /// with one space, and \par separates the two lines of text.
        /// </summary>
        private const string RTF = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs28 Hello \b Bold\b0  World\par Second line}";

        public RtfWindowTests()
        {
            CoreTestEnvironment.Ensure();
        }

        /// <summary>
        /// Runs main on an STA thread, waits for its window, hands it to inspect on the window's
        /// thread, then closes it.
        /// </summary>
        private static void withWindow(Action<string[]> main, string[] args, Action<Form> inspect)
        {
            Exception failure = null;
            Thread ui = new Thread(() => main(args));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form form = null;
            // Polls every 50 ms, up to 200 times (about 10 seconds), for the first open form.
            for (int i = 0; i < 200 && form == null; i++)
            {
                Thread.Sleep(50);
                if (Application.OpenForms.Count > 0)
                    form = Application.OpenForms[0];
            }
            Assert.NotNull(form);
            // Gives the window another half second to finish loading its content before it is
            // read.
            Thread.Sleep(500);
            // Invoke runs on the window's own thread; a failed check is kept and rethrown after
            // Join, so the window still closes and Main can return.
            form.Invoke((MethodInvoker) delegate
            {
                try
                {
                    inspect(form);
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                form.Close();
            });
            // Closing the window must let Main return within 10 seconds.
            Assert.True(ui.Join(10000));
            if (failure != null)
                throw failure;
        }

        /// <summary>
        /// Searches only the form's direct child controls by type name, so controls nested inside
        /// others are not found.
        /// </summary>
        private static Control find(Form form, string typeName)
        {
            foreach (Control control in form.Controls)
                if (control.GetType().Name == typeName)
                    return control;
            return null;
        }

        [Fact]
        public void RtfToHtmlShowsTheConvertedText()
        {
            string file = Path.Combine(CoreTestEnvironment.Root, "html.rtf");
            File.WriteAllText(file, RTF + "\n");

            withWindow(RtfToHTML.Main, new[] { "_", file }, form =>
            {
                Assert.Equal("Rtf to HTML Parser", form.Text);
                Control browser = find(form, "AxWebBrowser");
                // The browser is matched only by type name, so its DocumentText is read through
                // reflection.
                string shown = (string) browser.GetType().GetProperty("DocumentText").GetValue(browser, null);
                Assert.Contains("Hello Bold World", shown);
                Assert.Contains("Second line", shown);
                // No brace in the shown text means no RTF group syntax passed through as text.
                Assert.DoesNotContain("{", shown);
            });
        }

        [Fact]
        public void RtfToMetafileOpensWithTheLoadedText()
        {
            string file = Path.Combine(CoreTestEnvironment.Root, "metafile.rtf");
            File.WriteAllText(file, RTF + "\n");

            withWindow(RtfToMetafile.Main, new[] { file }, form =>
            {
                Assert.Equal("Rtf to Metafile Parser", form.Text);
                Assert.NotNull(find(form, "RtfToMetafilePanel"));
                Assert.Equal("Hello Bold World\nSecond line", find(form, "RtfToMetafileRichEdit").Text);
            });
        }
    }
}
