/*
 * Singleton giving the game its platform service (stats).
 */
public class PlatformIntegrationManager
{
    private static PlatformIntegrationManager instance;

    public static PlatformIntegrationManager Instance
    {
        get
        {
            // The first read creates the instance and later reads return it, so every caller
            // shares one platform service.
            if (instance == null)
            {
                instance = new PlatformIntegrationManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Created along with the manager, so its in-memory stats last as long as the instance.
    /// </summary>
    public PlatformService platformService = new PlatformService();
}
