// Stands for AxSHDocVw.AxWebBrowser, the ActiveX host of the Internet Explorer web browser control,
// with the DocumentComplete event. Plain stand-in: Navigate reads a local HTML file and shows its text
// (tags dropped, entities decoded) in a read-only text box, then raises DocumentComplete.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	/// <summary>
	/// Arguments of DocumentComplete: the document object and the URL that was loaded.
	/// </summary>
	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
		public object pDisp;
		public object uRL;

		public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp, object uRL)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
		}
	}

	/// <summary>
	/// Shows the text of local HTML documents.
	/// </summary>
	public class AxWebBrowser : UserControl
	{
		private readonly TextBox view = new TextBox();

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public AxWebBrowser()
		{
			view.Multiline = true;
			view.ReadOnly = true;
			view.ScrollBars = ScrollBars.Vertical;
			view.Dock = DockStyle.Fill;
			Controls.Add(view);
		}

		/// <summary>
		/// The text now shown.
		/// </summary>
		public string DocumentText
		{
			get { return view.Text; }
		}

		public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
		{
			string html = File.ReadAllText(url);
			string text = Regex.Replace(html, @"<(br|p|/p|div|/div)\b[^>]*>", "\r\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"<[^>]*>", "");
			view.Text = WebUtility.HtmlDecode(text).Trim();
			if (DocumentComplete != null)
				DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent(null, url));
		}
	}
}
