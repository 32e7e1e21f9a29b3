/// <summary>
/// Layout values of the screen the game is made for.
/// </summary>
public class Util {
    // The width of the reference screen; the tower stands on its middle.
    public static float myReferenceWidth = 720f;
}
