/*
 * Wraps a LinePropertiesControl that fills a tool window and exposes it through PropertiesControl.
 * The controller constructor passes only the controller to the base, then registers the control
 * once InitializeComponent has built it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class LinePropertiesTabPageForm : BellavexTabPageFormTools
    {
        private System.ComponentModel.IContainer components = null;
        private LinePropertiesControl linePropertiesControl1;

        public LinePropertiesControl PropertiesControl { get { return linePropertiesControl1; } }

        public LinePropertiesTabPageForm()
        {
            InitializeComponent();
        }

        public LinePropertiesTabPageForm(ILogViewerFeatureFormController tabPageFormManager)
            : base(tabPageFormManager)
        {
            InitializeComponent();

            // This must follow InitializeComponent, because linePropertiesControl1 is null until
            // that method runs.
            this.SetUserControl(linePropertiesControl1);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinePropertiesTabPageForm));
            this.linePropertiesControl1 = new LinePropertiesControl();
            this.SuspendLayout();
            // 
            // linePropertiesControl1
            // 
            this.linePropertiesControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.linePropertiesControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linePropertiesControl1.Location = new System.Drawing.Point(0, 0);
            this.linePropertiesControl1.Name = "linePropertiesControl1";
            this.linePropertiesControl1.Size = new System.Drawing.Size(634, 286);
            this.linePropertiesControl1.TabIndex = 0;
            // 
            // LinePropertiesTabPageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 286);
            this.Controls.Add(this.linePropertiesControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "LinePropertiesTabPageForm";
            this.ShowInTaskbar = false;
            this.Text = "Line Properties";
            this.ResumeLayout(false);
        }
    }
}
