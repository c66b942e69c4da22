/// <summary>
/// A command that converts itself into an ActionFinished value through its single method.
/// </summary>
public interface IActionCommand
{
    ActionFinished ToActionFinished();
}
