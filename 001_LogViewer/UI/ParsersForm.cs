/*
 * Lists AppConfig's saved parsers by name and shows the default one. Set Default and Delete change
 * the saved definitions directly. With forActiveFile, Use, Edit Current and New end the dialog
 * with OK, Retry or No for the caller to act on, and only OK also fills ParserDef.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// View > Log File Parsers: the saved parsers, the default one, and for the active file: use the chosen parser (OK and
    /// ParserDef), edit the current one (Retry) or create a new one (No).
    /// </summary>
    public class ParsersForm : BellavexForm
    {
        private readonly ListBox listBoxParsers = new ListBox { Name = "listBoxParsers", Location = new System.Drawing.Point(12, 30), Size = new System.Drawing.Size(240, 200) };
        private readonly Label labelDefault = new Label { Name = "labelDefault", Location = new System.Drawing.Point(12, 9), AutoSize = true };

        public ParsersForm(bool forActiveFile, string currentParserName)
        {
            DialogLayout.Frame(this, "Log File Parsers", 370, 245);
            Controls.Add(labelDefault);
            Controls.Add(listBoxParsers);
            // The three active-file buttons are hidden otherwise, and the double-click below only
            // uses a parser in that case too.
            AddButton("buttonUse", "&Use", 30, (sender, e) => UseSelected()).Visible = forActiveFile;
            AddButton("buttonEdit", "&Edit Current", 63, (sender, e) => DialogResult = DialogResult.Retry).Visible = forActiveFile;
            AddButton("buttonNew", "&New", 96, (sender, e) => DialogResult = DialogResult.No).Visible = forActiveFile;
            AddButton("buttonSetDefault", "Set &Default", 129, (sender, e) => SetDefault());
            AddButton("buttonDelete", "De&lete", 162, (sender, e) => DeleteSelected());
            CancelButton = AddButton("buttonCancel", forActiveFile ? "Cancel" : "&Close", 207, (sender, e) => DialogResult = DialogResult.Cancel);
            listBoxParsers.DoubleClick += (sender, e) => { if (forActiveFile) UseSelected(); };
            FillList();
            listBoxParsers.SelectedItem = currentParserName;
        }

        public ParserDefinition ParserDef { get; private set; }

        private Button AddButton(string name, string text, int top, EventHandler click)
        {
            return DialogLayout.AddButton(this, name, text, new System.Drawing.Point(265, top), click, 95);
        }

        private static ParserDefinitions Parsers
        {
            get { return AppConfig.Instance.ParserDefinitions; }
        }

        private ParserDefinition Selected
        {
            // Looked up by name on every read, so after FillList it refers to whichever saved
            // parser has the selected name.
            get { return Parsers.Parsers.FirstOrDefault(p => p.ParserName == listBoxParsers.SelectedItem as string); }
        }

        private void FillList()
        {
            // The selection is kept across the refill by its name; a name no longer listed, as
            // after Delete, is not reselected.
            var selected = listBoxParsers.SelectedItem;
            listBoxParsers.Items.Clear();
            listBoxParsers.Items.AddRange(Parsers.Parsers.Select(p => p.ParserName).ToArray());
            listBoxParsers.SelectedItem = selected;
            labelDefault.Text = "Default parser: " + (string.IsNullOrEmpty(Parsers.DefaultParserName) ? "(none)" : Parsers.DefaultParserName);
        }

        private void UseSelected()
        {
            if (Selected != null)
            {
                // The caller gets a new definition built from the saved one, not the saved object
                // itself.
                ParserDef = new ParserDefinition(Selected);
                DialogResult = DialogResult.OK;
            }
        }

        private void SetDefault()
        {
            if (Selected != null)
            {
                Parsers.DefaultParserName = Selected.ParserName;
                // AppConfig.Instance.XmlWrite is called as soon as the default changes.
                AppConfig.Instance.XmlWrite();
                FillList();
            }
        }

        private void DeleteSelected()
        {
            var selected = Selected;
            // The parser named EmptyParserName is never deleted.
            if (selected == null || selected.ParserName == ParserDefinitions.EmptyParserName)
            {
                return;
            }
            // Deleting the default parser also clears the default name, so the label then reads
            // Default parser: (none).
            if (selected.ParserName == Parsers.DefaultParserName)
            {
                Parsers.DefaultParserName = string.Empty;
            }
            Parsers.RemoveParserDefinition(selected.ParserName);
            FillList();
        }
    }
}
