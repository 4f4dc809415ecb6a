// The exploration screen: ExplorationMain and ExplorationMap on "Map", parent of the room cards
// ("Cell X Y", from the Cell prefab) and of "CharToken" with its arrows ("Arrow Up" ...); the camera
// tagged MainCamera; on "Canvas" the HUD, intro, help windows and the modals, their buttons wired as
// the scene file wires them ("Fight" -> StartFight, "Trap Continue" -> moveToSelectedCell, "Password
// OK", "Treasure Yes", "Confirm Yes", "Leave" ...). The menus and Cell prefabs are assets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class ExplorationScene
{
    public static void Build()
    {
        GameObject camera = Make("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        Transform canvas = Make("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();

        GameObject map = Make("Map", null);
        var main = map.AddComponent<ExplorationMain>();
        main.explorationMap = map.AddComponent<ExplorationMap>();
        main.explorationMap.cellPrefab = CellPrefab();
        main.characterToken = Token(map.transform);
        main.abilitiesAudioSource = map.AddComponent<SoundPlayer>();
        main.menuPrefabs = MenusPrefab();
        main.menuContainer = Ui("MenuContainer", canvas);

        main.loadingMask = Ui("LoadingMask", canvas);
        main.loadingMask.AddComponent<Image>().color = Color.black;
        main.keysGlobalContainer = Ui("Keys", canvas);
        main.keysCounterContainer = Ui("KeyCounter", main.keysGlobalContainer.transform);
        main.keyNumber = Add<Text>("KeyNumber", main.keysCounterContainer.transform);
        main.HeroicKeyCounterContainer = Ui("HeroicKey", main.keysGlobalContainer.transform);
        main.cameraImage = Add<Image>("Camera", canvas);
        Button(main.cameraImage.gameObject, main.explorationMap.enableOrDisableCamera);
        Button(Ui("Exit", canvas), main.showConfirmDialog);
        Button(Ui("Team", canvas), main.showMyTeamModal);
        main.gameModeText = Add<Text>("GameModeText", canvas);
        main.opponentNameText = Add<Text>("OpponentName", canvas);

        main.bonusChallengeContainer = Add<BonusChallengeList>("BonusChallenges", canvas, false);
        main.bonusChallengeContainer.gameObject.AddComponent<Animator>();
        main.bonusChallengeContainer.challengeTextList = new List<Text>();
        for (int i = 0; i < 3; i++)
            main.bonusChallengeContainer.challengeTextList.Add(Add<Text>("Challenge " + i, main.bonusChallengeContainer.transform));

        main.skillsBar = Add<SkillsBar>("SkillsBar", canvas).gameObject;
        main.skillsBarDetailedForGamePad = Add<SkillsBarForGamePad>("SkillsBarForGamePad", canvas);
        main.skillsBarDetailedForGamePad.gameObject.AddComponent<SkillsBar>();
        main.skillOutFightModal = Ui("SkillOutFightModal", canvas, false);

        var intro = main.introductionTextDisplayer = Add<IntroductionDisplayer>("Intro", canvas, false);
        intro.gameObject.AddComponent<Animator>();
        intro.background = Add<Image>("IntroBackground", intro.transform);
        intro.introductionTextLabel = Add<Text>("IntroText", intro.transform);
        intro.mask = Ui("IntroMask", intro.transform);
        intro.mask.AddComponent<Animator>();
        intro.mask.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 600);
        Button(Ui("Intro Next", intro.transform), intro.NextOrHide);

        main.tutoDefault = Ui("TutoDefault", canvas);
        main.tutoForPad = Ui("TutoForPad", canvas);
        main.tutoForMobile = Ui("TutoForMobile", canvas);
        main.tutoDefault2 = Ui("TutoDefault2", canvas);
        main.tutoForPad2 = Ui("TutoForPad2", canvas);
        main.tutoCameraDefault = Ui("TutoCameraDefault", canvas);
        main.tutoCameraMobile = Ui("TutoCameraMobile", canvas);
        main.tutoEquipDefault = Ui("TutoEquipDefault", canvas);
        main.tutoEquipForPad = Ui("TutoEquipForPad", canvas);
        main.tutoEquipForMobile = Ui("TutoEquipForMobile", canvas);
        main.tutoLevelUpForPad = Ui("TutoLevelUpForPad", canvas);
        main.helpWindowEquipment = Popup("HelpWindowEquipment", canvas, "helpWindow");
        main.helpWindowLevelUp = Popup("HelpWindowLevelUp", canvas, "helpWindow");

        var info = main.infoContainer = Popup("InfoContainer", canvas, "infoContainer").AddComponent<InfoContainer>();
        info.infoText = Add<Text>("InfoText", info.transform);
        main.confirmDialog = Confirm("ConfirmDialog", "Confirm", canvas);
        main.confirmOpenTreasureDialog = Confirm("ConfirmOpenTreasure", "Treasure", canvas);

        var dialog = Add<DialogModal>("DialogModal", canvas, false);
        dialog.dialogText = Add<Text>("DialogText", dialog.transform);
        Button(Ui("Dialog Next", dialog.transform), dialog.next);
        main.dialogModal = dialog.gameObject;

        var monster = Add<MonsterModal>("MonsterModal", canvas, false);
        monster.gameObject.AddComponent<Animator>();
        monster.groupNameText = Add<Text>("GroupName", monster.transform);
        monster.monstersText = Add<Text>("Monsters", monster.transform);
        monster.validButton = Button(Ui("Fight", monster.transform), main.StartFight);
        main.monsterModal = monster.gameObject;

        var trap = Add<TrapModal>("TrapModal", canvas, false);
        trap.gameObject.AddComponent<Animator>();
        trap.trapText = Add<Text>("TrapText", trap.transform);
        trap.validButton = Button(Ui("Trap Continue", trap.transform), main.moveToSelectedCell);
        main.trapModal = trap.gameObject;

        var trapResult = Add<TrapResultModal>("TrapResultModal", canvas, false);
        trapResult.resultText = Add<Text>("TrapResultText", trapResult.transform);
        trapResult.validButton = Ui("Trap Result Continue", trapResult.transform).AddComponent<Button>();
        main.trapResultModal = trapResult.gameObject;

        var secondaryEvent = main.secondaryEventModal = Add<SecondaryEventModal>("SecondaryEventModal", canvas, false);
        secondaryEvent.gameObject.AddComponent<Animator>();
        secondaryEvent.nameText = Add<Text>("EventName", secondaryEvent.transform);
        secondaryEvent.descriptionText = Add<Text>("EventDescription", secondaryEvent.transform);
        secondaryEvent.eventImage = Add<Image>("EventImage", secondaryEvent.transform);
        Button(Ui("Inspect", secondaryEvent.transform), secondaryEvent.inspect);
        Button(Ui("Close Event", secondaryEvent.transform), () => secondaryEvent.gameObject.SetActive(false));

        var sign = main.signModal = Add<SignModal>("SignModal", canvas, false);
        sign.signText = Add<Text>("SignText", sign.transform);
        Button(Ui("Close Sign", sign.transform), () => sign.gameObject.SetActive(false));

        var password = main.passwordModal = Add<PasswordModal>("PasswordModal", canvas, false);
        password.passwordInput = Add<InputField>("PasswordInput", password.transform);
        password.messageText = Add<Text>("PasswordMessage", password.transform);
        Button(Ui("Password OK", password.transform), () => password.validatePassword(password.passwordInput.text));
        Button(Ui("Password Cancel", password.transform), () => password.gameObject.SetActive(false));

        var treasure = main.treasureWindow = Add<TreasureWindow>("TreasureWindow", canvas);
        treasure.goldText = Add<Text>("TreasureGold", treasure.transform);
        treasure.itemsText = Add<Text>("TreasureItems", treasure.transform);
        treasure.starList = new List<StarObject>();
        for (int i = 0; i < 3; i++)
        {
            var star = Add<StarObject>("Star " + i, treasure.transform);
            star.gameObject.AddComponent<Image>();
            treasure.starList.Add(star);
        }
        Button(Ui("Treasure Continue", treasure.transform), main.exitDungeon);

        var gameOver = Add<GameOverWindow>("GameOverWindow", canvas, false);
        gameOver.shade = Add<Image>("Shade", gameOver.transform);
        gameOver.content = Ui("GameOverContent", gameOver.transform);
        Button(Ui("Leave", gameOver.content.transform), main.exitDungeon);
        main.gameOverWindow = gameOver.gameObject;
    }

    // The room card: its face (SpriteRenderer), icon with its animator, portal tint, highlight,
    // borders, effect animator, heroic key and fight-event markers, and its own music player.
    static GameObject CellPrefab()
    {
        GameObject go = Make("Cell", null);
        go.AddComponent<SpriteRenderer>();
        var cell = go.AddComponent<Cell>();
        cell.tokenSprite = Add<SpriteRenderer>("Icon", go.transform);
        cell.tokenSprite.gameObject.AddComponent<Animator>();
        cell.portalSprite = Add<SpriteRenderer>("Portal", go.transform, false);
        cell.highlightSprite = Add<SpriteRenderer>("Highlight", go.transform, false);
        cell.borderLeft = Make("BorderLeft", go.transform);
        cell.borderRight = Make("BorderRight", go.transform);
        cell.effectAnim = Add<Animator>("Effect", go.transform).gameObject;
        cell.heroicKey = Make("HeroicKeyIcon", go.transform, false);
        cell.eventOnFightSprite = Add<SpriteRenderer>("EventOnFight", go.transform, false);
        cell.customSoundOnRoom = Add<SoundPlayer>("RoomSound", go.transform);
        Engine.RegisterPrefab("prefabs/exploration/Cell", go);
        return go;
    }

    static GameObject Token(Transform map)
    {
        GameObject go = Ui("CharToken", map);
        go.AddComponent<Animator>();
        var token = go.AddComponent<CharToken>();
        token.charToken = Add<SpriteRenderer>("Face", go.transform);
        token.topArrow = Arrow("Arrow Up", go.transform);
        token.bottomArrow = Arrow("Arrow Down", go.transform);
        token.leftArrow = Arrow("Arrow Left", go.transform);
        token.rightArrow = Arrow("Arrow Right", go.transform);
        return go;
    }

    static ExplorationArrow Arrow(string name, Transform token)
    {
        var arrow = Add<ExplorationArrow>(name, token, false);
        arrow.gameObject.AddComponent<SpriteRenderer>();
        return arrow;
    }

    static GameObject MenusPrefab()
    {
        var menus = Add<Menus>("Menus", null);
        menus.myTeamModal = Add<MyTeamModal>("MyTeamModal", menus.transform, false);
        menus.myTeamModal.teamText = Add<Text>("TeamText", menus.myTeamModal.transform);
        menus.rightMenu = Add<RightMenu>("RightMenu", menus.transform);
        menus.rightMenu.characterInformationWindow = Ui("FighterDetail", menus.rightMenu.transform, false);
        menus.bottomBar = Add<BottomBar>("BottomBar", menus.transform);
        menus.bottomBar.blueprintText = Add<Text>("Blueprints", menus.bottomBar.transform);
        Engine.RegisterPrefab("prefabs/menus/Menus", menus.gameObject);
        return menus.gameObject;
    }

    static ConfirmDialog Confirm(string name, string buttonPrefix, Transform canvas)
    {
        var confirm = Popup(name, canvas, "infoContainer").AddComponent<ConfirmDialog>();
        confirm.questionText = Add<Text>(name + "Text", confirm.transform);
        Button(Ui(buttonPrefix + " Yes", confirm.transform), confirm.ok);
        Button(Ui(buttonPrefix + " No", confirm.transform), confirm.cancel);
        return confirm;
    }

    static Button Button(GameObject go, UnityEngine.Events.UnityAction onClick)
    {
        var button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // A focused window (tagged), hidden until shown.
    static GameObject Popup(string name, Transform parent, string tag)
    {
        GameObject popup = Ui(name, parent, false);
        popup.tag = tag;
        return popup;
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = Make(name, parent, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Ui(name, parent, active).AddComponent<T>();
    }
}
