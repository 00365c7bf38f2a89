/*
 * Runs a three-page dialog over one ParserDefinition that the pages edit in place; the pages share
 * the wizard's sample line, chosen ParserType and Message label. Back and Next ask the current
 * page first and move only when it agrees, and ShowPage calls the page's LastPage so it refreshes
 * from the current choices. Finish validates every page in order and shows the first that fails.
 * It then checks the definition against the sample line, and only after that saves it to AppConfig
 * and returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// Creates or edits a log file parser in three pages (name and type; pattern or separator and columns; date and time
    /// formats), checked against a line of the log file. Finish saves the parser and returns OK.
    /// </summary>
    public class ParserWizard : BellavexForm
    {
        private readonly ParserDefinition _parserDef;
        private readonly List<ParserPageBase> _pages;
        private readonly Panel panelPage = new Panel { Name = "panelPage", Location = new System.Drawing.Point(0, 0), Size = new System.Drawing.Size(560, 300) };
        private readonly Label labelMessage = new Label { Name = "labelMessage", Location = new System.Drawing.Point(12, 305), Size = new System.Drawing.Size(536, 40) };
        private readonly Button buttonBack;
        private readonly Button buttonNext;
        private int _page;

        public ParserWizard(Form owner, ParserDefinition parserDef)
        {
            _parserDef = parserDef;
            // a copied definition shares its separator columns with the one it copies (the open file's, the saved
            // parser): the wizard edits columns of its own, so that Cancel leaves those as they were
            var shared = parserDef.Columns as ParserColumnsSeparator;
            if (shared != null)
            {
                parserDef.ParserType = ParserDefinition.ParserTypes.Separator;
                var own = (ParserColumnsSeparator)parserDef.Columns;
                own.SetSeparators(shared.Separators, shared.LinePrefix, shared.LineSuffix, shared.QuotedStrings);
                own.Columns.Clear();
                // Each column is rebuilt with new ParserColumn(column), so names and types set on
                // the columns page change new ParserColumn objects rather than those in
                // shared.Columns.
                own.Columns.AddRange(shared.Columns.Select(column => new ParserColumn(column)));
            }
            var gridForm = owner as LogFileGridForm;
            // The owner's first log line is the sample when the owner is a log file grid form.
            // Otherwise, or when no line comes back, the sample is empty and the check at Finish
            // stops after the definition's own validation.
            var line = gridForm == null ? null : gridForm.LogFile.LogLines.LogLine(0, true);
            SampleLine = line == null ? string.Empty : line.FullLine;
            // The page-1 choice starts as the definition's type; the columns page later applies it
            // to the definition.
            ParserType = parserDef.ParserType;

            DialogLayout.Frame(this, "Log File Parser Wizard", 560, 385);
            Controls.Add(panelPage);
            Controls.Add(labelMessage);
            // The Enabled states set in ShowPage keep _page within 0 to 2: Back is off on page 0
            // and Next is off on the last page.
            buttonBack = AddButton("buttonBack", "< &Back", 230, (sender, e) => { if (_pages[_page].PreviousPage()) ShowPage(_page - 1); });
            buttonNext = AddButton("buttonNext", "&Next >", 311, (sender, e) => { if (_pages[_page].NextPage()) ShowPage(_page + 1); });
            AcceptButton = AddButton("buttonFinish", "&Finish", 392, (sender, e) => Finish());
            CancelButton = AddButton("buttonCancel", "Cancel", 473, (sender, e) => DialogResult = DialogResult.Cancel);

            _pages = new List<ParserPageBase>
            {
                new ParserPageName(this, parserDef),
                new ParserPageColumns(this, parserDef),
                new ParserPageFormats(this, parserDef)
            };
            ShowPage(0);
        }

        /// <summary>The line of the log file the parser is checked against.</summary>
        public string SampleLine { get; private set; }

        /// <summary>The type chosen on the first page.</summary>
        public ParserDefinition.ParserTypes ParserType { get; set; }

        public string Message
        {
            get { return labelMessage.Text; }
            set { labelMessage.Text = value; }
        }

        private Button AddButton(string name, string text, int left, EventHandler click)
        {
            return DialogLayout.AddButton(this, name, text, new System.Drawing.Point(left, 350), click, 75);
        }

        private void ShowPage(int page)
        {
            _page = page;
            // LastPage runs every time a page is shown, so a page reached through Back or Finish
            // shows values refreshed from the definition and the current ParserType.
            panelPage.Controls.Clear();
            _pages[page].Dock = DockStyle.Fill;
            panelPage.Controls.Add(_pages[page]);
            _pages[page].LastPage();
            buttonBack.Enabled = page > 0;
            buttonNext.Enabled = page < _pages.Count - 1;
            // An earlier message is cleared here, which is why Finish saves the message before
            // ShowPage and restores it afterwards.
            Message = string.Empty;
        }

        private void Finish()
        {
            // Pages are validated first to last, even ones never shown. A blank name, for example,
            // stops Finish on page 1 with its message and the focus on the name box.
            for (int page = 0; page < _pages.Count; page++)
            {
                if (!_pages[page].ValidateData())
                {
                    string message = Message;
                    ShowPage(page);
                    Message = message;
                    _pages[page].DisplayError();
                    return;
                }
            }

            Message = CheckAgainstSampleLine();
            if (!string.IsNullOrEmpty(Message))
            {
                return;
            }
            AppConfig.Instance.ParserDefinitions.SetParserDefinition(_parserDef, false);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The library's checks: the definition itself, then the sample line split by it and its columns' types and
        /// formats through a ParserConverter. Returns the first problem, or an empty string.
        /// </summary>
        private string CheckAgainstSampleLine()
        {
            var errors = new List<ParserError>();
            _parserDef.Validate(ref errors);
            if (errors.Count > 0)
            {
                return errors[0].Message();
            }
            if (string.IsNullOrEmpty(SampleLine))
            {
                return string.Empty;
            }

            var columns = _parserDef.Columns.Columns;
            // Two ints per column: offsets[2i] is where column i starts and offsets[2i+1] its
            // length, as read below. Math.Max keeps at least two entries even with no columns.
            var offsets = new int[2 * Math.Max(1, columns.Count)];
            DateTime? dateTime = null;
            bool dateTimeError;
            if (!_parserDef.Columns.IsValidLine(SampleLine) ||
                !_parserDef.Columns.LineColumnValues(_parserDef, SampleLine, ref offsets, ref dateTime, true, out dateTimeError))
            {
                return "Your parser does not match this line of the log file:\n" + SampleLine;
            }

            // NLog and log4j/log4net patterns get their own converters; every other type uses the
            // separator converter.
            ParserConverter converter = _parserDef.ParserType == ParserDefinition.ParserTypes.NLog ? new ParserConverterPatternNLog()
                : _parserDef.ParserType == ParserDefinition.ParserTypes.Log4JLog4Net ? (ParserConverter)new ParserConverterPatternLog4()
                : new ParserConverterSeparator();
            converter.SetColumnsUsingParserDefinition(SampleLine, _parserDef);
            converter.CultureName = _parserDef.CultureName;
            for (int i = 0; i < converter.Columns.Count; i++)
            {
                // Start and length are clamped to the line. In 'ab,cd', a column at 3 with length
                // 2 reads 'cd', while one at 7 with length 4 starts at 5 and reads an empty string
                // instead of throwing.
                int start = Math.Min(offsets[2 * i], SampleLine.Length);
                var column = converter.Columns[i];
                column.Data = column.LeadingSeparators + SampleLine.Substring(start, Math.Min(offsets[2 * i + 1], SampleLine.Length - start)).Trim() + column.TrailingSeparators;
            }
            // Only an Invalid result fails the check, reported through the message for the first
            // column in error.
            return converter.Validate() == ParserConverter.ResultType.Invalid
                ? converter.GetValidationMessage(converter.FirstErrorColumn)
                : string.Empty;
        }
    }
}
