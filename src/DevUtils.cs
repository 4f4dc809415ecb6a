/*
 * Platform and build checks. The IS_* flags are those of the build: each is on only when the build
 * defines its symbol (F2P, DEMO, DEMO_EVENT, BETA, GAME_DEBUG), e.g. dotnet build -p:GameDefines=F2P.
 */
using UnityEngine;

public class DevUtils
{
#if F2P
    public static bool IS_F2P = true;
#else
    public static bool IS_F2P = false;
#endif
#if DEMO
    public static bool IS_DEMO = true;
#else
    public static bool IS_DEMO = false;
#endif
#if DEMO_EVENT
    public static bool IS_DEMO_EVENT = true;
#else
    public static bool IS_DEMO_EVENT = false;
#endif
#if BETA
    public static bool IS_BETA = true;
#else
    public static bool IS_BETA = false;
#endif
#if GAME_DEBUG
    public static bool IS_DEBUG = true;
#else
    public static bool IS_DEBUG = false;
#endif

    // Demos and betas end after the first theme's quests; the event demo after the first quests.
    public static int getQuestLimitForBuildType()
    {
        return IS_DEMO_EVENT ? 1 : 2;
    }

    public static bool isAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    public static bool isMobile()
    {
        return isAndroid() || Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public static bool isConsole()
    {
        return Application.platform == RuntimePlatform.PS4 || Application.platform == RuntimePlatform.XboxOne
            || Application.platform == RuntimePlatform.Switch;
    }

    // No game pad is ever attached here.
    public static bool hasAGamePad()
    {
        return false;
    }

    // An Android build altered after it was made.
    public static bool IsOnHackedAndroidVersion()
    {
        return isAndroid() && !Application.genuine;
    }

    public static bool hasAnyHelpModalOpen()
    {
        return RaycastDetector.isAnyHelpOpen();
    }

    // The feedback form is a web page opened outside the game, never a window of the game.
    public static bool isFeedbackWindowOpen()
    {
        return false;
    }

    // The tooltips are the item details shown over the items.
    public static void closeAllTooltips()
    {
        foreach (ItemDetail tooltip in Object.FindObjectsOfType<ItemDetail>())
        {
            tooltip.gameObject.SetActive(false);
        }
    }
}
