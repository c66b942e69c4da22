/// <summary>
/// Static slots holding the player controller and the enemy base controller for any code to read.
/// </summary>
public static class Globals
{
	public static PlayerController playerController;
	public static BaseController enemyBaseController;
}
