/// <summary>
/// Passes a selected skin id on by raising the skin change event.
/// </summary>
public class SkinUI : Singleton<SkinUI>
{
    public void SelectSkin(int id)
    {
        EventsController.RaiseSkinChangeEvent(id);
    }
}
