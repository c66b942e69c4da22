/// <summary>
/// Reuses the horseman chase behaviour unchanged, adding no members of its own.
/// </summary>
public class GriffinController : HorsemanController
{ }
