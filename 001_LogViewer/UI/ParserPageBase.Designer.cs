namespace TelsaRio.UI
{
    partial class ParserPageBase
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WizardConfigBaseCtrl";
        }

        #endregion
    }
}
