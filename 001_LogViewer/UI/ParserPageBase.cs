using Bellavex.LogParser;
using System;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public partial class ParserPageBase : UserControl
    {
        /// <summary>
        /// Only the two-argument constructor sets these fields. The parameterless one leaves both
        /// null, so derived pages must allow for that.
        /// </summary>
        protected ParserWizard _parent;
        protected ParserDefinition _parserDef;

        #region ctor
        public ParserPageBase()
        {
            InitializeComponent();
        }

        public ParserPageBase(
              ParserWizard parent
            , ParserDefinition parserDef
            )
        {
            _parent = parent;
            _parserDef = parserDef;

            InitializeComponent();
        }

        #endregion

        #region Member functions

        /// <summary>
        /// Action to be taken when clicking the next button and before moving to the next page
        /// Should be overridden in derived classes to add page specific checks
        /// Returning false cancels the page advance.  Used when validation fails or a specific
        /// action needs to be taken based on the data on the page
        /// </summary>
        /// <returns></returns>
        public virtual bool NextPage()
        {
            // The base page never blocks navigation. Overrides return false to keep the wizard on
            // this page.
            return true;
        }

        /// <summary>
        /// Action taken when returning to the last page.  used when the next page
        /// determines navigation back to a specific page based on the data the user has
        /// entered
        /// </summary>
        /// <returns></returns>
        public virtual bool LastPage()
        {
            return true;
        }

        /// <summary>
        /// Action taken when the user clicks the previous button
        /// Should be overridden in derived classes to add page specific checks
        /// Returning false cancels the page advance.  Used when validation fails or a specific
        /// action needs to be taken based on the data on the page
        /// </summary>
        /// <returns></returns>
        public virtual bool PreviousPage()
        {
            return true;
        }

        /// <summary>
        /// The base page treats all data as valid, so a page without an override never reports an
        /// error.
        /// </summary>
        public virtual bool ValidateData()
        {
            return true;
        }

        // displays some error condition, typically changes the control color
        // until the error is corrected
        public virtual void DisplayError()
        {
        }


        #endregion

        #region Destructor
        protected override void Dispose( bool disposing )
        {
            // When components is null, only the base class disposal runs.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }
        #endregion

    }
}
