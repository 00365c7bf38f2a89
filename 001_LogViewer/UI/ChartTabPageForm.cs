using System.Drawing;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// Shows the chart control of the active log file grid, fetched again on every update.
    /// </summary>
    public class ChartTabPageForm : BellavexTabPageFormTools
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// No controller and no chart control: the page stays empty.
        /// </summary>
        public ChartTabPageForm()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //Add any constructor code after InitializeComponent call

        }

        public ChartTabPageForm(ILogViewerFeatureFormController tabPageManager) : base(tabPageManager)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            SetLogChartControl();
        }

        private void SetLogChartControl()
        {
            LogFileGridForm logFileGrid = Program.AppForm.ActiveLogFileGridForm;
            // With no active grid or no chart, null detaches the current control and leaves the
            // page empty.
            SetUserControl(logFileGrid?.LogChartControl?.UserControl);
        }

        public override void UpdateUserControl(bool activatingTab)
        {
            SetLogChartControl();
            // Always passes false, whatever activatingTab was.
            base.UpdateUserControl(false);
        }

        //Form overrides dispose to clean up the component list.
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

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.

        //--------------------------------------------------------------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartTabPageForm));
            SuspendLayout();

            //
            //ChartTabPageForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);

            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(634, 286);
            Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            KeyPreview = true;
            MinimumSize = new Size(650, 325);
            Name = "ChartTabPageForm";
            ShowInTaskbar = false;
            Text = "Chart";

            ResumeLayout(false);
        }
        #endregion
    }
}
