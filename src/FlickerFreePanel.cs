/*
 * A panel that paints through an off-screen buffer, so redrawing it does not flicker.
 */
using System.Windows.Forms;

namespace DirectSound3DDemo
{
	public class FlickerFreePanel : System.Windows.Forms.Panel
	{
		public FlickerFreePanel () : base()
		{
			// Double buffering takes effect only with these three styles set together.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
		}
	}
}
