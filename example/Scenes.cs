// The scene set-ups: what each scene file would hold, built in code and registered with the engine.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Registering again replaces the same entries, so every test may call this.
    public static void RegisterAll()
    {
        // each scene's set-up registers here
        Engine.RegisterScene("ShopScene", ShopScene.Build);
        Engine.RegisterScene("CampaignScene", CampaignScene.Build);
        Engine.RegisterScene("ManorScene", ManorScene.Build);
        Engine.RegisterScene("ExplorationScene", ExplorationScene.Build);
        Engine.RegisterScene("EquipmentScene", EquipmentScene.Build);
        Engine.RegisterScene("FightScene", FightScene.Build);
        // the infinite tower's scene holds no script of this project: it loads empty
        Engine.RegisterScene("InfiniteDungeonScene", () => { });
    }

    // An object as a scene file holds it: under its parent at the parent's origin, with a
    // RectTransform as UI objects have, active unless told otherwise.
    public static GameObject Make(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    // A focused window (tagged), hidden until shown.
    public static GameObject Popup(string name, Transform parent, string tag)
    {
        GameObject popup = Make(name, parent, false);
        popup.tag = tag;
        return popup;
    }

    // The info box the scripts show their messages in ("InfoText").
    public static InfoContainer Info(Transform canvas)
    {
        var info = Popup("InfoContainer", canvas, "infoContainer").AddComponent<InfoContainer>();
        info.infoText = Add<Text>("InfoText", info.transform);
        return info;
    }
}
