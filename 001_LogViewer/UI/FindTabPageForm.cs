/*
 * Hosts a find control in a tool window and lets F3 repeat the last search. The control goes both
 * to the base class and to SetUserControl. Because KeyPreview is on, the form sees F3 before its
 * child controls and calls FindNext on the stored control.
 */
using Bellavex.LogParser;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class FindTabPageForm : BellavexTabPageFormTools
    {
        private FindFormUserControl _findFormUserControl;
        private System.ComponentModel.IContainer components = null;

        public FindTabPageForm()
        {
            InitializeComponent();
        }

        public FindTabPageForm(FindFormUserControl findFormUserControl, ILogViewerFeatureFormController tabPageFormManager)
            : base(tabPageFormManager, findFormUserControl)
        {
            _findFormUserControl = findFormUserControl;

            InitializeComponent();

            this.SetUserControl(findFormUserControl);
        }

        private void FindTabPageForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                // Plain F3 passes true and Shift+F3 passes false to FindNext.
                _findFormUserControl.FindNext(!e.Shift);
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindTabPageForm));
            this.SuspendLayout();
            // 
            // FindTabPageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 286);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FindTabPageForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Find";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindTabPageForm_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
