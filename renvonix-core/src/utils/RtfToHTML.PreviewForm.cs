/*
 * Gives the converter a live preview. HTMLOutputRichEdit converts its own RTF to HTML whenever its
 * text changes, writes the HTML to a temporary .htm file and sends the browser control there.
 * RtfToHTMLForm places the editor above the browser and gives each one half of the client area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.renvonix.utils
{
	public partial class RtfToHTML
	{
		private class HTMLOutputRichEdit : RichTextBox
		{
			AxSHDocVw.AxWebBrowser	outputPanel;

			public HTMLOutputRichEdit(AxSHDocVw.AxWebBrowser outputPanel)
			{
				this.outputPanel = outputPanel;
			}
			protected override void Dispose(bool disposing)
			{
				base.Dispose (disposing);
			}
		
			#region protected override void OnTextChanged(EventArgs e)

			protected override void OnTextChanged(EventArgs e)
			{
				// Each change gets a new temp file name and a new converter, because the converter
				// keeps its parse position in fields and a reused converter would start at the end
				// of the previous text.
				string tFile = com.renvonix.os.OSAdapter.getTempFileName(null, "HTMLTemp", ".htm");

				// Convert RTF to HTML...
				string hText = new RtfToHTML().encode(Rtf, Color.Blue, false);
				
				Console.WriteLine(hText);
				SupportClass.File t = new SupportClass.File(tFile, 2);
				t.WriteString(hText);
				t.Flush();
				t.Close();

				object o = new object();
				// Navigate takes its optional arguments by reference, so one placeholder object
				// fills all four of them.
				outputPanel.Navigate(tFile,ref o, ref o,ref o, ref o);

				base.OnTextChanged (e);
			}
			#endregion
		}

		private class RtfToHTMLForm : Form
		{
			System.Windows.Forms.RichTextBox rtfEdit = null;
			AxSHDocVw.AxWebBrowser htmlOutput  = null;

			public RtfToHTMLForm(System.Windows.Forms.RichTextBox rtfEdit, AxSHDocVw.AxWebBrowser htmlOutput)
			{
				this.rtfEdit = rtfEdit;
				this.htmlOutput = htmlOutput;
			}

			#region protected override void OnResize(EventArgs e)
			protected override void OnResize(EventArgs e)
			{
				// Adjust the size of the output panel
				Rectangle clientRect = this.ClientRectangle;
				if (clientRect.IsEmpty)
					return;
                      
				if (rtfEdit != null && htmlOutput != null)
				{
					// Left and right margins are 8 pixels each (Width - 16), and the two boxes
					// share the height with three 8-pixel gaps. Example: a 300x320 client area
					// gives 284x148 for each box and puts the browser at y = 8 + 148 + 8 = 164.
					rtfEdit.Size = new System.Drawing.Size(clientRect.Width - 16, (clientRect.Height / 2) - 12);
					htmlOutput.Size = rtfEdit.Size;
					htmlOutput.Location = new System.Drawing.Point(8, rtfEdit.Bottom + 8);
				}
			}

			#endregion

		}

	}
}
