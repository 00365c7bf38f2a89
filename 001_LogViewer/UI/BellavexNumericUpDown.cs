using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// The number boxes of the filter dialog's date and time.
    /// </summary>
    public class BellavexNumericUpDown : NumericUpDown
    {
    }
}
