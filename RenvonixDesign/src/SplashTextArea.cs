/*
 * Shows read-only, multi-line text in a borderless TextBox inside a Panel, and adds a scroll bar
 * and a tinted frame only when the text is too tall for the panel. The Text setter measures the
 * text, sets needBorder and the scroll bar, and calls layout() to size the inner box. OnPaint then
 * fills the whole client area with borderColor, so only a BORDER_WIDTH strip around the inset
 * TextBox shows. OnResize runs layout() again so the box keeps following the panel's size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace com.renvonix.executive
{
	/// <summary>
	/// Summary description for SplashTextArea.
	/// </summary>
	[ToolboxItem(true)]
	public class SplashTextArea : Panel
	{
		private const int BORDER_WIDTH = 2;

		/// <summary>
		/// Inner TextBox that holds and shows the text. It is added to Controls in the constructor
		/// and disposed in Dispose.
		/// </summary>
		private readonly TextBox edit = new TextBox();

		private readonly Color borderColor;
		private bool needBorder = false;

		public SplashTextArea()
		{
			edit.Multiline = true;
			edit.BorderStyle = BorderStyle.None;
			edit.TabStop = false;
			edit.ReadOnly = true;

			this.Controls.Add(edit);

			// build a border color to contrast with the background
			Color captionColor = SystemColors.ActiveCaption;
			// Keeps the hue and saturation of the caption color and forces brightness to 0.92, so
			// the frame has the caption's tint but stays light.
			float h = captionColor.GetHue();
			float s = captionColor.GetSaturation();
			float b = captionColor.GetBrightness();

			b = 0.92f;  // only mess with brightness
			borderColor = SupportClass.GetHSBColor(h, s, b);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				edit.Dispose();
			}

			base.Dispose (disposing);
		}

		[Browsable(false)]
		public override Color BackColor
		{
			set
			{
				base.BackColor = value;
				edit.BackColor = value;
			}
			get
			{
				return base.BackColor;
			}
		}

		[Browsable(false)]
		public override Font Font
		{
			set
			{
				edit.Font = value;
			}
			get
			{
				return base.Font;
			}
		}

		[Browsable(false)]
		public override Color ForeColor
		{
			set
			{
				base.ForeColor = value;
				edit.ForeColor = value;
			}
			get
			{
				return base.ForeColor;
			}
		}

		[Browsable(false)]
		public override string Text
		{
			set
			{
				if (value == null)
				{
					value = "";
				}

				// Measures with word wrap, using the client size as the width limit. For example,
				// in a 200x100 client, text that wraps to a height of 130 takes the scroll-bar
				// branch.
				Size clientSize = ClientSize;
				Size textBlockSize = TextRenderer.MeasureText(value, edit.Font, clientSize, TextFormatFlags.WordBreak);
				if (textBlockSize.Height > clientSize.Height)
				{
					// needBorder is set before layout() so the box is inset by BORDER_WIDTH. In a
					// 200x100 client the box sits at (2,2) with size 196x96.
					needBorder = true;
					layout();
					edit.ScrollBars = ScrollBars.Vertical;
					// The box can take focus only when it scrolls, so it is skipped in tab order
					// otherwise.
					edit.TabStop = true;
				}
				else
				{
					edit.TabStop = false;
					edit.ScrollBars = ScrollBars.None;
					layout();
					needBorder = false;
				}

				// need carriage returns in there or we see little boxes
				// where every line ends
				char[] characters = new char[value.Length];
				value.CopyTo(0, characters, 0, characters.Length);

				StringBuilder sb = new StringBuilder();
				char lastChar = (char) 0;
				// Inserts '\r' before any '\n' that lacks one. "a\nb" becomes "a\r\nb", and an
				// existing "\r\n" is left as it is.
				for (int i = 0; i < characters.Length; ++i)
				{
					char c = characters[i];
					if (c == '\n' && lastChar != '\r')
					{
						sb.Append('\r');
					}
					sb.Append(c);
					lastChar = c;
				}
				
				edit.Text = sb.ToString();
				Invalidate();
			}
			get
			{
				return edit.Text;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The fill covers the whole client rectangle, but the inset TextBox paints over the
			// middle, which leaves a frame of BORDER_WIDTH pixels.
			if (needBorder)
			{
				using (SolidBrush br = new SolidBrush(borderColor))
				{
					e.Graphics.FillRectangle(br, this.ClientRectangle);
				}
			}
			base.OnPaint (e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (edit != null)
			{
				// Invalidate after layout so the frame is repainted at the new size.
				layout();
				Invalidate();
			}
		}

		private void layout()
		{
			Rectangle r = this.ClientRectangle;
			if (needBorder)
			{
				// Shrinks each side by BORDER_WIDTH, so the rectangle gets 2*BORDER_WIDTH smaller
				// in each dimension.
				r.Inflate(-BORDER_WIDTH, -BORDER_WIDTH);
			}
			edit.Location = new Point(r.X, r.Y);
			edit.Size = new Size(r.Width, r.Height);
		}
	}
}
