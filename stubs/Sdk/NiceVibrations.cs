// Stand-in for Nice Vibrations: counts vibrations instead of vibrating a device.
namespace MoreMountains.NiceVibrations
{
	public static class MMVibrationManager
	{
		public static int VibrationCount;

		public static void Vibrate()
		{
			VibrationCount++;
		}
	}
}
