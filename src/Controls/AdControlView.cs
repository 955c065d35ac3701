/*
 * An empty Xamarin.Forms View subclass that adds no properties or behaviour of its own.
 */
using Xamarin.Forms;

namespace HSMetaDetector.Controls
{
    public class AdControlView : View
    {
        public AdControlView()
        {
        }
    }
}
