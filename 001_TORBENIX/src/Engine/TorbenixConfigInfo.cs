using UnityEngine;

namespace TORBENIX.Engine
{
	/// <summary>
	/// Headset and screen profile from the 17 values a device reports: 0 lens separation (cm),
	/// 1-2 lens distances, 3-6 maximum field of view outer, inner, upper, lower (degrees), 7-12
	/// distortion coefficients, 13-14 screen measures, 15-16 screen width and height (px).
	/// A new one holds the default headset on the current screen.
	/// </summary>
	public class TorbenixConfigInfo
	{
		public struct EyeViewport
		{
			public float x, y, width, height;

			public EyeViewport(float x, float y, float width, float height) {
				this.x = x;
				this.y = y;
				this.width = width;
				this.height = height;
			}
		}

		public class Lenses
		{
			public float separation;
		}

		public class MaxFOV
		{
			public float outer, inner, upper, lower;
		}

		public class DeviceInfo
		{
			public Lenses lenses = new Lenses();
			public MaxFOV maxFOV = new MaxFOV();
		}

		public class ScreenInfo
		{
			public float width, height;
		}

		public DeviceInfo device = new DeviceInfo();
		public ScreenInfo screen = new ScreenInfo();
		/// <summary>
		/// The values as reported, handed on to the native renderer.
		/// </summary>
		public float[] datas;

		public TorbenixConfigInfo() {
			SetDatas(new float[] { 6.2f, 4, 3.525f, 45, 45, 45, 45, 0.01117f, 0.002762f, 0.0112f, 0.002814f, 0.0125f, 0.00294f, 0, 0, Screen.width, Screen.height });
		}

		public void SetDatas(float[] datas) {
			this.datas = datas;
			device.lenses.separation = datas[0];
			device.maxFOV.outer = datas[3];
			device.maxFOV.inner = datas[4];
			device.maxFOV.upper = datas[5];
			device.maxFOV.lower = datas[6];
			screen.width = datas[15];
			screen.height = datas[16];
		}
	}
}
