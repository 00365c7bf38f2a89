namespace TelsaRio.UI
{
    public class EncodingForm : BellavexForm
    {
    }
}
