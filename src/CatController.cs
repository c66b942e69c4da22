/// <summary>
/// Static axePoint, swordPoint and sheildPoint MirrorTransform slots, each null until assigned.
/// </summary>
public static class CatController
{
	public static MirrorTransform axePoint;
	public static MirrorTransform swordPoint;
	public static MirrorTransform sheildPoint;
}
