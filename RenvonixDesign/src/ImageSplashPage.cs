/*
 * Builds one shared borderless splash window in the static constructor and shows a chosen image on
 * it: a fixed file when the product id is 4, otherwise a random 750x485 "ADSplash_*.png" with
 * "SplashOverlay.png" and a version label drawn on top. Setting SplashEnabled to true calls
 * ShowAndWait, which pumps messages until OnShown sets hasShown or 10 seconds pass. OnShown also
 * starts a 750 ms timer. Setting it to false hides the window from a background thread, which
 * waits for that timer tick and then invokes Hide on the UI thread. SetVisibleCore keeps the form
 * hidden unless allowSplash has been set.
 */
namespace com.renvonix.executive {
	using System;
	using System.IO;
	using System.Reflection;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;

	using com.renvonix.executive.locale;

	public class ImageSplashPage : Form {
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by the timer tick and never cleared, so the 750 ms minimum applies to the first
		/// showing only.
		/// </summary>
		private static bool minimumTimeElapsed = false;
		private static ImageSplashPage staticSplashPage;
		/// <summary>
		/// Random splash files are used only at exactly this size.
		/// </summary>
		private static readonly Size requiredSplashImageSize = new Size(750, 485);
		private PictureBox pbxSplashImage;
		private System.Windows.Forms.Timer minTimer;
		private Image splashImage;
		private Label workingLabel;
		private bool hasShown = false;
		private static readonly System.Drawing.Font versionLabelOverlayFont = new Font("Arial", 32, GraphicsUnit.Pixel);
		private static readonly System.Drawing.Color versionLabelOverlayColor = Color.FromArgb(255, 255, 255);
		private const string SPLASH_OVERLAY_FILENAME = "SplashOverlay.png";

		/// <summary>
		/// Read by SetVisibleCore; ShowAndWait sets it and delayedHide clears it.
		/// </summary>
		private bool allowSplash = false;

		/// <summary>
		/// If anything here throws, the error is only logged and the form keeps its designer
		/// defaults: 600x450, white, with the label reading "working..".
		/// </summary>
		static ImageSplashPage() {
			staticSplashPage = new ImageSplashPage();
			try {
				staticSplashPage.splashImage = GetProductSplashImage;
				staticSplashPage.ClientSize = staticSplashPage.splashImage.Size;
				staticSplashPage.pbxSplashImage.Image = staticSplashPage.splashImage;
				staticSplashPage.workingLabel.Text = LString.getLocalizedString("DLG_ProgressDialog_1433");
				// Moving the label onto the picture box makes its transparent background show the
				// image instead of the form's white.
				staticSplashPage.workingLabel.Parent = staticSplashPage.pbxSplashImage;
				staticSplashPage.workingLabel.BackColor = Color.Transparent;
			}
			catch (Exception e) {
				Console.WriteLine("Exception setting SplashImage: " + e);
			}
		}

		public ImageSplashPage() {
			InitializeComponent();
		}

		protected override void SetVisibleCore(bool value) {
			// The form appears only when both are true, so a plain Show before ShowAndWait leaves
			// it hidden.
			base.SetVisibleCore(allowSplash && value);
		}

		public static ImageSplashPage Singleton {
			get { return staticSplashPage; }
		}

		public static bool SplashEnabled {
			get {
				return staticSplashPage.Visible; 
			}
			set {
				if( value && !staticSplashPage.Visible ) {
					staticSplashPage.ShowAndWait();
				}
				else if( !value && staticSplashPage.Visible ) {
					// Hiding runs off the caller's thread so the caller is not blocked while
					// delayedHide waits for the minimum time.
					System.Threading.Thread t = new System.Threading.Thread(staticSplashPage.delayedHide);
					t.Start();
				}
			}
		}

		public static void ShowWorking(bool show) {
			if( show ) {
				staticSplashPage.workingLabel.Visible = true;
			}
			else {
				staticSplashPage.workingLabel.Visible = false;
			}
			// Pumping messages and sleeping briefly lets the label repaint while the caller keeps
			// the UI thread busy.
			Application.DoEvents();
			Thread.Sleep(10);
		}

		public void ShowAndWait() {
			allowSplash = true;
			base.Show();
			DateTime waitBegin = DateTime.Now;
			while(!hasShown && ((DateTime.Now - waitBegin).TotalSeconds < 10)) {
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		protected static Image GetProductSplashImage {
			get {
				Image image = null;
				int? productId = null;
				try {
					productId = Executive.getAppProductID();
				}
				catch( Exception e ) {
					Console.WriteLine(e);
				}
				// productId stays null if the lookup threw, so the comparison is false and the
				// random path is taken.
				if( productId == 4 ) {
					image = new Bitmap(SplashImagesDirectory.FullName + Path.DirectorySeparatorChar + "design_atom.png");
				}
				else {
					image = OverlayWithVersionLabel(GetOverlayedRandomSplashImage());
				}
				return image;
			}
		}

		protected static Image GetRandomSplashImage() {
			Image image = null;
			FileInfo[] splashFiles = SplashImagesDirectory.GetFiles("ADSplash_*.png");
			Random random = new Random();
			// Files are drawn at random with repeats, once per file, so some files may never be
			// tried; with no files the result is null.
			for(int tries = splashFiles.Length; (image == null) && (tries > 0); tries--) {
				int imageIndex = random.Next(splashFiles.Length);
				try {
					Bitmap candidateImage = new Bitmap(splashFiles[imageIndex].FullName);
					// Indexed pixel formats are rejected because Graphics.FromImage cannot draw on
					// them, and the overlay and label are drawn onto this image.
					if( requiredSplashImageSize.Equals(candidateImage.Size) && (candidateImage.PixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) != System.Drawing.Imaging.PixelFormat.Indexed ) {
						image = candidateImage;
						break;
					}
					// else... maybe corrupt file or bad npc settings
				}
				catch( System.Exception ) {
				}
			}
			return image;
		}

		protected static Image GetOverlayedRandomSplashImage() {
			Image backImage = GetRandomSplashImage();
			if( backImage == null ) {
				// Falls back to a blank bitmap of the required size.
				backImage = new Bitmap(requiredSplashImageSize.Width, requiredSplashImageSize.Height);
			}

			using( Graphics g = Graphics.FromImage(backImage) ) {
				// A missing overlay file throws here; the static constructor catches it.
				g.DrawImage(SplashOverlayImage, 0, 0);
			}

			return backImage;
		}

		private static Image OverlayWithVersionLabel(Image targetImage) {
			try {
				using( Graphics g = Graphics.FromImage(targetImage) ) {
					string versionString = Executive.getDisplayVersion();
					versionString = "Renvonix Design " + versionString;
					Size size = targetImage.Size;
					SizeF stringSize = g.MeasureString(versionString, versionLabelOverlayFont);
					float x = 23;
					// The label sits 23 px from the left and 23 px above the bottom edge; for a
					// 485 px image and a measured height of 37, y = 425.
					float y = size.Height - 23 - stringSize.Height;
					g.DrawString(versionString, versionLabelOverlayFont, new SolidBrush(versionLabelOverlayColor), new PointF(x, y));
				}
			}
			catch( Exception e ) {
				Console.WriteLine("Error drawing version label: " + e);
			}
			return targetImage;
		}

		protected static Image SplashOverlayImage {
			get {
				return new Bitmap(SplashImagesDirectory.FullName + Path.DirectorySeparatorChar + SPLASH_OVERLAY_FILENAME);
			}
		}

		protected static DirectoryInfo SplashImagesDirectory {
			get {
				String htmlDir = (string)Executive.Singleton.InstalledVersionKey.GetValue("HtmlDirectory");
				// Trailing separators are stripped so that exactly one separator joins the
				// "images\Splash" suffix.
				while( htmlDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ) {
					htmlDir = htmlDir.Substring(0, htmlDir.Length - 1);
				}
				htmlDir += Path.DirectorySeparatorChar + "images\\Splash";
				return new DirectoryInfo(htmlDir);
			}
		}

		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			hasShown = true;
			if( Visible ) {
				// The timer is started only once and only while the form is actually visible.
				if( !minimumTimeElapsed && !minTimer.Enabled ) {
					minTimer.Start();
				}
			}
		}

		private void delayedHide() {
			while( !minimumTimeElapsed ) {
				Thread.Sleep(50);
			}
			// Clearing the flag first keeps any later SetVisibleCore(true) suppressed.
			allowSplash = false;
			this.Invoke(new MethodInvoker(this.Hide));
		}

		private void OnTimerTick(object sender, EventArgs e) {
			minimumTimeElapsed = true;
			minTimer.Stop();
		}

		protected override void Dispose(bool disposing) {
			if( disposing && (components != null) ) {
				components.Dispose();
				if( splashImage != null ) {
					splashImage.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.pbxSplashImage = new PictureBox();
			this.minTimer = new System.Windows.Forms.Timer(this.components);
			this.workingLabel = new Label();
			((System.ComponentModel.ISupportInitialize)(this.pbxSplashImage)).BeginInit();
			this.SuspendLayout();
			// 
			// pbxSplashImage
			// 
			this.pbxSplashImage.Dock = DockStyle.Fill;
			this.pbxSplashImage.Location = new Point(0, 0);
			this.pbxSplashImage.Name = "pbxSplashImage";
			this.pbxSplashImage.Size = new Size(600, 450);
			this.pbxSplashImage.SizeMode = PictureBoxSizeMode.Zoom;
			this.pbxSplashImage.TabIndex = 0;
			this.pbxSplashImage.TabStop = false;
			// 
			// minTimer
			// 
			this.minTimer.Interval = 750;
			this.minTimer.Tick += new EventHandler(this.OnTimerTick);
			// 
			// workingLabel
			// 
			this.workingLabel.AutoSize = true;
			this.workingLabel.BackColor = Color.Transparent;
			this.workingLabel.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.workingLabel.ForeColor = Color.DimGray;
			this.workingLabel.Location = new Point(12, 9);
			this.workingLabel.Name = "workingLabel";
			this.workingLabel.Size = new Size(64, 17);
			this.workingLabel.TabIndex = 1;
			this.workingLabel.Text = "working..";
			this.workingLabel.Visible = false;
			// 
			// ImageSplashPage
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.White;
			this.ClientSize = new Size(600, 450);
			this.ControlBox = false;
			this.Controls.Add(this.workingLabel);
			this.Controls.Add(this.pbxSplashImage);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImageSplashPage";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Renvonix Design";
			((System.ComponentModel.ISupportInitialize)(this.pbxSplashImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
