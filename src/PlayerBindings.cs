/*
 * Holds the game's input actions (DRBindings), read by every scene.
 */
public class PlayerBindings
{
    private static PlayerBindings instance;
    public static PlayerBindings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerBindings();
            }
            return instance;
        }
    }

    public DRBindings bindings = new DRBindings();
}
