// Stand-in for the Taptic plugin: records the last impact instead of vibrating a device.
namespace TapticPlugin
{
	public enum ImpactFeedback
	{
		Light,
		SoftCompat,
		Heavy
	}

	public class Haptics
	{
		public static Haptics Instance { get; } = new Haptics();

		public ImpactFeedback? LastImpact;

		public void ImpactOccurred(ImpactFeedback feedback)
		{
			LastImpact = feedback;
		}
	}
}
