namespace TelsaRio.UI
{
    public class AppPreferencessForm : BellavexForm
    {
    }
}
