/*
 * Drives the form headlessly. Each test shows a FrmMain, reads its private fields by reflection,
 * raises panel and trackbar events through their protected On... methods, and pumps the message
 * loop so timer work and painting can run. Helpers convert sound coordinates to panel pixels and
 * measure the source's horizontal distance from the listener.
 */
namespace DirectSound3DDemo.Tests
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;

	using Microsoft.DirectX;
	using Microsoft.DirectX.DirectSound;
	using Xunit;

	public class FrmMainTests
	{
		private static FrmMain Open()
		{
			FrmMain form = new FrmMain();
			form.Show();
			// Lets the form handle the messages queued by Show before a test reads its fields.
			Application.DoEvents();
			return form;
		}

		private static T Field<T>(FrmMain form, string name)
		{
			// A misspelt name makes GetField return null, so GetValue then throws, and a field of
			// another type fails the cast.
			return (T)typeof(FrmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static Vector3 Source(FrmMain form)
		{
			return Field<Buffer3D>(form, "sound3D").Position;
		}

		private static string Label(FrmMain form)
		{
			return Field<Label>(form, "lblSoundPos").Text;
		}

		// Raises a control's event the way Windows Forms does, through its protected On... method.
		private static void Raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// For a 400 by 300 panel, sound point (44, 56) becomes pixel (244, 94); odd sizes round
		/// the centre down by integer division.
		/// </summary>
		private static MouseEventArgs Mouse(Panel panel, int x, int y)
		{
			// x and y are in sound units: panel centre as origin, Y up.
			return new MouseEventArgs(MouseButtons.Left, 1, panel.Width / 2 + x, panel.Height / 2 - y, 0);
		}

		private static void Pump(int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// Keeps handling messages for the whole span so ticks and calls posted to the UI
			// thread run; the sleep keeps the loop from spinning.
			while (watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		private static double Radius(Vector3 pos)
		{
			// Ignores Z, so height does not change the radius; (10, 10, 0) gives about 14.142.
			return Math.Sqrt(pos.X * pos.X + pos.Y * pos.Y);
		}

		[Fact]
		public void StartPlacesListenerAtCentreAndSourceAt10_10_0()
		{
			using (FrmMain form = Open())
			{
				Assert.Equal(new Vector3(0, 0, 0), Field<Listener3D>(form, "listener").Position);
				Assert.Equal(new Vector3(10, 10, 0), Source(form));
				Assert.Equal("10, 10, 0", Label(form));
			}
		}

		[Fact]
		public void DragMovesSourceWhileButtonIsDown()
		{
			using (FrmMain form = Open())
			{
				Panel panel = Field<Panel>(form, "pnlMain");
				TrackBar height = Field<TrackBar>(form, "trkHeight");
				// Setting Value does not raise Scroll in Windows Forms, so the event is raised by
				// hand to make the form take the new height.
				height.Value = 20;
				Raise(height, "OnScroll", EventArgs.Empty);

				Raise(panel, "OnMouseDown", Mouse(panel, 44, 56));
				Assert.Equal(new Vector3(44, 56, 20), Source(form));
				Assert.Equal("44, 56, 20", Label(form));

				Raise(panel, "OnMouseMove", Mouse(panel, -20, -30));
				Assert.Equal(new Vector3(-20, -30, 20), Source(form));
				Assert.Equal("-20, -30, 20", Label(form));

				Raise(panel, "OnMouseUp", Mouse(panel, -20, -30));
				// With the button up, a further move must leave the source where the drag ended.
				Raise(panel, "OnMouseMove", Mouse(panel, 5, 5));
				Assert.Equal(new Vector3(-20, -30, 20), Source(form));
			}
		}

		[Fact]
		public void RotateMovesSourceOnItsCircleUntilStopped()
		{
			using (FrmMain form = Open())
			{
				Button rotate = Field<Button>(form, "btnRotate");
				Panel panel = Field<Panel>(form, "pnlMain");
				double radius = Radius(Source(form));
				int labelThread = 0;
				// Keeps the thread of the last label change so the test can check where the
				// rotation's updates ran.
				Field<Label>(form, "lblSoundPos").TextChanged += delegate { labelThread = Thread.CurrentThread.ManagedThreadId; };

				rotate.PerformClick();
				Assert.Equal("Stop Rotation", rotate.Text);
				Pump(200);
				Vector3 pos = Source(form);
				Pump(200);
				Assert.NotEqual(pos, Source(form));
				// The test expects the source to circle at the rounded starting radius: 14.142
				// rounds to 14, and both sides are compared to three decimals.
				Assert.Equal(Math.Round(radius), Radius(Source(form)), 3);
				// The rotation updates the label on the UI thread, not on its own.
				Assert.Equal(Thread.CurrentThread.ManagedThreadId, labelThread);

				// A click on the panel while rotating leaves the source on its circle.
				Raise(panel, "OnMouseDown", Mouse(panel, 100, 100));
				Raise(panel, "OnMouseUp", Mouse(panel, 100, 100));
				Assert.Equal(Math.Round(radius), Radius(Source(form)), 3);
				Assert.NotEqual("100, 100, 0", Label(form));

				rotate.PerformClick();
				Assert.Equal("Rotate Source", rotate.Text);
				Pump(200);
				pos = Source(form);
				Pump(200);
				Assert.Equal(pos, Source(form));
			}
		}

		[Fact]
		public void HeightScrollMovesSourceUpAndDown()
		{
			using (FrmMain form = Open())
			{
				TrackBar height = Field<TrackBar>(form, "trkHeight");
				height.Value = 30;
				Raise(height, "OnScroll", EventArgs.Empty);
				Assert.Equal(new Vector3(10, 10, 30), Source(form));
				Assert.Equal("10, 10, 30", Label(form));
			}
		}

		[Fact]
		public void PanelDrawsListenerAtCentreAndSourceAtItsPoint()
		{
			using (FrmMain form = Open())
			{
				Panel panel = Field<Panel>(form, "pnlMain");
				Raise(panel, "OnMouseDown", Mouse(panel, 44, 56));
				using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
				{
					panel.DrawToBitmap(bitmap, new Rectangle(0, 0, panel.Width, panel.Height));
					// The listener is drawn green at the panel centre and the source red at its
					// pixel.
					Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(panel.Width / 2, panel.Height / 2).ToArgb());
					Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(panel.Width / 2 + 44, panel.Height / 2 - 56).ToArgb());
				}
			}
		}

		[Fact]
		public void CloseStopsRotation()
		{
			// Not wrapped in using because the test closes the form itself and still reads its
			// fields afterwards.
			FrmMain form = Open();
			Field<Button>(form, "btnRotate").PerformClick();
			Pump(200);
			form.Close();
			Pump(200);
			Vector3 pos = Source(form);
			Pump(200);
			Assert.Equal(pos, Source(form));
		}
	}
}
