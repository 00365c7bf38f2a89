/*
 * Declares an empty DockPanel class with no members or behavior.
 */
namespace TelsaRio.UI
{
    public class DockPanel
    {
    }
}
