// Stand-in for DOTween's enums and delegates (DG.Tweening.Ease, LoopType, RotateMode, PathType, PathMode, AxisConstraint, TweenCallback; DG.Tweening.Core.DOGetter/DOSetter).
namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// DOTween's Flash, InFlash, OutFlash and InOutFlash eases are missing from this list.
	/// </summary>
	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
		InBounce, OutBounce, InOutBounce
	}

	public enum LoopType { Restart, Yoyo, Incremental }

	public enum RotateMode { Fast, FastBeyond360 }

	public enum PathType { Linear, CatmullRom }

	public enum PathMode { Ignore, Full3D }

	public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8 }
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);
}
