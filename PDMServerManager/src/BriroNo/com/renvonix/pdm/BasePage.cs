using System;
using System.Drawing;
using System.Windows.Forms;

using Resource = BriroNo.icons.Resource;
using BriroNo.com.renvonix.resources;
using System.Collections.Generic;

namespace BriroNo.com.renvonix.pdm
{
    // a base for all pages
    public class BasePage : Form, ICultureUpdate
    {
        /// <summary>
        /// Screen DPI is read once when the type loads, relative to 96 (100 %). Example: 144 DPI
        /// gives 1.5.
        /// </summary>
        protected static readonly double LOGICAL_SIZE_X = Graphics.FromHwnd(IntPtr.Zero).DpiX / 96d;
        protected static readonly double LOGICAL_SIZE_Y = Graphics.FromHwnd(IntPtr.Zero).DpiY / 96d;
 
        private PDMServerManagerAppContext appContext;

        private System.ComponentModel.IContainer components = null;

        public BasePage()
        { 
            InitializeComponent();  
        }
        
        public BasePage(PDMServerManagerAppContext appContext) : this()
        {
            this.appContext = appContext;

            AddToCultureObserver();

            initResources();
        }

        protected internal PDMServerManagerAppContext AppContext
        {
            get
            {
                return this.appContext;
            }
        }

        /// <summary>
        /// Leaves the culture list only when the close goes ahead; a cancelled close stays
        /// registered.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!e.Cancel)
            {
                RemoveFromCultureObserver();
            }

            base.OnFormClosing(e);
        }

        // adds "this" page as a culture observer, i.e. a page whose user visible elements 
        // will be notified when the system locale (language) has changed
        public void AddToCultureObserver()
        {
            // Throws if the page was built without an app context, since appContext is then null.
            this.appContext.addLocalizable(this);
        }

        // removes "this" page as a culture observer, i.e. a page whose user visible elements 
        // will be notified when the system locale (language) has changed
        public void RemoveFromCultureObserver()
        {
            this.appContext.removeLocalizable(this);
        }

        // refreshes all user visible elements on this page when the current UI culture has changed
        //  *** sub-classes should override this and update their specific underlying UI elements
        public virtual void UpdateCurrentUICulture()
        {
        }

        public virtual bool IsPageDisposed
        {
            get
            {
                return this.IsDisposed;
            }
        }

        private void initResources()
        {
            this.Icon = Resource.renvonix_lg;
        }

        protected static int ScaleX(int value)
        {
            return (int)Math.Round(LOGICAL_SIZE_X * value);
        }

        protected static int ScaleY(int value)
        {
            return (int)Math.Round(LOGICAL_SIZE_Y * value);
        }

        /// <summary>
        /// Precondition: iconSizes is non-empty and ascending. Picks the largest size no bigger
        /// than the first size times the DPI scale. Example: sizes 16, 24, 32 at 150 % give an
        /// ideal of 24, so 24 is used.
        /// </summary>
        protected static int getScaledIconSize(List<int> iconSizes)
        {
            int iconScale = ScaleX(100);
            double idealIconSize = (double)iconSizes[0] * ((double)iconScale / 100.0);
            int actualIconSize = -1;
            foreach (int probeIconSize in iconSizes)
            {
                if (probeIconSize > idealIconSize)
                {
                    break;
                }
                actualIconSize = probeIconSize;
            }

            // Only reached when no size fits under the ideal; the first entry is used as the
            // fallback.
            if (actualIconSize == -1)
            {
                actualIconSize = iconSizes[0];
            }

            return actualIconSize;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BasePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "BasePage";
            this.Text = "BasePage";
            this.ResumeLayout(false);
        }


    }
}
