/// <summary>
/// The game's scenes by name.
/// </summary>
public class SceneController
{
    public enum Scene { Loading, MainGame2 }
}
