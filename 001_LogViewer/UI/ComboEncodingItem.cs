/*
 * Wraps an EncodingInfo so that a combo box shows its code page, display name and name.
 */
using System.Text;

namespace TelsaRio.UI
{
    public class ComboEncodingItem
    {
        public EncodingInfo EncodingInfo { get; set; }
        public override string ToString()
        {
            return($"{EncodingInfo.CodePage} - {EncodingInfo.DisplayName} - {EncodingInfo.Name}");
        }
    }
}
