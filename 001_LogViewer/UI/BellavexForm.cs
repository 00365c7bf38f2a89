/*
 * Base form that restores its saved window placement on Load and saves it again on FormClosing,
 * through a WindowTracker made for this form, but only while RestorePosition is true. The tracker
 * is created before InitializeComponent wires up those handlers, so both handlers can use it.
 * IsRectVisible lets subclasses check whether a rectangle overlaps any attached screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class BellavexForm : DockContent
    {
        /// <summary>
        /// Created in the constructor ahead of InitializeComponent and kept for the form's
        /// lifetime, so Load and FormClosing always find it set.
        /// </summary>
        private WindowTracker _windowTracker;
        private System.ComponentModel.IContainer components;

        //--------------------------------------------------------------------------
        public bool RestorePosition
        {
            get; set;
        }

        #region Windows Form Designer generated code

        //--------------------------------------------------------------------------
        public BellavexForm()
        {
            _windowTracker = new WindowTracker(this);
            // Defaults to true. Setting it to false before Load skips the restore, and setting it
            // to false before closing skips the save.
            RestorePosition = true;
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //Add any constructor code after InitializeComponent call
        }

        //--------------------------------------------------------------------------
        protected bool IsRectVisible(Rectangle rect)
        {
            // Returns true on the first screen whose bounds overlap the rectangle, even partly. A
            // rectangle lying wholly off every screen gives false.
            foreach (var screen in Screen.AllScreens)
            {
                if (screen.Bounds.IntersectsWith(rect))
                    return true;
            }
            return false;
        }

        //--------------------------------------------------------------------------
        private void BellavexFormDoubleClick(object sender, EventArgs e)
        {
        }

        //--------------------------------------------------------------------------
        private void BellavexForm_Load(object sender, EventArgs e)
        {
            if (!RestorePosition)
                return;

            // Restoring happens in Load rather than in the constructor, after InitializeComponent
            // has set the designer's default ClientSize.
            _windowTracker.RestorePosition();
       }

        private void BellavexForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!RestorePosition)
                return;

            // Saving in FormClosing records the placement while the window still exists.
            _windowTracker.SavePosition();
        }

        public void Center()
        {
            CenterToParent();
        }

        //--------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //--------------------------------------------------------------------------        
        
        //--------------------------------------------------------------------------
        private void InitializeComponent()
		{
			this.SuspendLayout();

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 261);
			this.Name = "BellavexForm";
			this.Text = "BellavexForm";
			this.FormClosing += new FormClosingEventHandler(BellavexForm_FormClosing);
			this.Load += new System.EventHandler(this.BellavexForm_Load);
			this.DoubleClick += new System.EventHandler(this.BellavexFormDoubleClick);
			this.ResumeLayout(false);
		}
		#endregion
    }
}
