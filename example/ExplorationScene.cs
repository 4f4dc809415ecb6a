// The exploration screen: ExplorationMain and ExplorationMap on "Map", parent of the room cards
// ("Cell X Y", from the Cell prefab) and of "CharToken" with its arrows ("Arrow Up" ...); the camera
// tagged MainCamera; on "Canvas" the HUD, intro, help windows and the modals, their buttons wired as
// the scene file wires them ("Fight" -> StartFight, "Trap Continue" -> moveToSelectedCell, "Password
// OK", "Treasure Yes", "Confirm Yes", "Leave" ...). The menus and Cell prefabs are assets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// Builds the exploration screen in code: the camera; the Map root holding the controller, map and
/// token; the room card and menus prefabs; and every HUD element, modal and button on the canvas,
/// each stored in the field of the component that uses it.
/// </summary>
public static class ExplorationScene
{
    public static void Build()
    {
        GameObject camera = Make("Main Camera", null);
        // The MainCamera tag lets Camera.main find this camera, and z -10 places it back from
        // objects at z 0.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        Transform canvas = Make("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();

        GameObject map = Make("Map", null);
        // ExplorationMain and ExplorationMap share the Map object, and the token is built as its
        // child.
        var main = map.AddComponent<ExplorationMain>();
        main.explorationMap = map.AddComponent<ExplorationMap>();
        // CellPrefab registers the card prefab and also returns it, so the map holds the same
        // object.
        main.explorationMap.cellPrefab = CellPrefab();
        main.characterToken = Token(map.transform);
        main.abilitiesAudioSource = map.AddComponent<SoundPlayer>();
        // The menus prefab is a root object built and registered here; MenuContainer on the canvas
        // is made separately and left empty.
        main.menuPrefabs = MenusPrefab();
        main.menuContainer = Make("MenuContainer", canvas);

        main.loadingMask = Make("LoadingMask", canvas);
        // A black Image covers the loading mask.
        main.loadingMask.AddComponent<Image>().color = Color.black;
        main.keysGlobalContainer = Make("Keys", canvas);
        main.keysCounterContainer = Make("KeyCounter", main.keysGlobalContainer.transform);
        main.keyNumber = Add<Text>("KeyNumber", main.keysCounterContainer.transform);
        // The heroic key counter sits beside the normal key counter under Keys, but gets no text
        // field.
        main.HeroicKeyCounterContainer = Make("HeroicKey", main.keysGlobalContainer.transform);
        main.cameraImage = Add<Image>("Camera", canvas);
        // The camera icon is also the button that calls enableOrDisableCamera on the map.
        Button(main.cameraImage.gameObject, main.explorationMap.enableOrDisableCamera);
        Button(Make("Exit", canvas), main.showConfirmDialog);
        Button(Make("Team", canvas), main.showMyTeamModal);
        main.gameModeText = Add<Text>("GameModeText", canvas);
        main.opponentNameText = Add<Text>("OpponentName", canvas);

        main.bonusChallengeContainer = Add<BonusChallengeList>("BonusChallenges", canvas, false);
        main.bonusChallengeContainer.gameObject.AddComponent<Animator>();
        main.bonusChallengeContainer.challengeTextList = new List<Text>();
        // Three challenge texts, Challenge 0 to Challenge 2, are kept in order in
        // challengeTextList.
        for (int i = 0; i < 3; i++)
            main.bonusChallengeContainer.challengeTextList.Add(Add<Text>("Challenge " + i, main.bonusChallengeContainer.transform));

        // For the regular bar only the object is stored, while the game pad bar keeps its
        // component and gets a SkillsBar of its own.
        main.skillsBar = Add<SkillsBar>("SkillsBar", canvas).gameObject;
        main.skillsBarDetailedForGamePad = Add<SkillsBarForGamePad>("SkillsBarForGamePad", canvas);
        main.skillsBarDetailedForGamePad.gameObject.AddComponent<SkillsBar>();
        main.skillOutFightModal = Make("SkillOutFightModal", canvas, false);

        var intro = main.introductionTextDisplayer = Add<IntroductionDisplayer>("Intro", canvas, false);
        intro.gameObject.AddComponent<Animator>();
        intro.background = Add<Image>("IntroBackground", intro.transform);
        intro.introductionTextLabel = Add<Text>("IntroText", intro.transform);
        intro.mask = Make("IntroMask", intro.transform);
        intro.mask.AddComponent<Animator>();
        // The intro mask starts 600 units above its anchor.
        intro.mask.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 600);
        Button(Make("Intro Next", intro.transform), intro.NextOrHide);

        main.tutoDefault = Make("TutoDefault", canvas);
        main.tutoForPad = Make("TutoForPad", canvas);
        main.tutoForMobile = Make("TutoForMobile", canvas);
        main.tutoDefault2 = Make("TutoDefault2", canvas);
        main.tutoForPad2 = Make("TutoForPad2", canvas);
        main.tutoCameraDefault = Make("TutoCameraDefault", canvas);
        main.tutoCameraMobile = Make("TutoCameraMobile", canvas);
        main.tutoEquipDefault = Make("TutoEquipDefault", canvas);
        main.tutoEquipForPad = Make("TutoEquipForPad", canvas);
        main.tutoEquipForMobile = Make("TutoEquipForMobile", canvas);
        main.tutoLevelUpForPad = Make("TutoLevelUpForPad", canvas);
        // Both help windows are built by Popup with the same helpWindow argument.
        main.helpWindowEquipment = Popup("HelpWindowEquipment", canvas, "helpWindow");
        main.helpWindowLevelUp = Popup("HelpWindowLevelUp", canvas, "helpWindow");

        main.infoContainer = Info(canvas);
        // Confirm builds its yes and no buttons from a prefix: Confirm Yes and Confirm No for the
        // exit dialog, and Treasure Yes and Treasure No for the treasure one.
        main.confirmDialog = Confirm("ConfirmDialog", "Confirm", canvas);
        main.confirmOpenTreasureDialog = Confirm("ConfirmOpenTreasure", "Treasure", canvas);

        var dialog = Add<DialogModal>("DialogModal", canvas, false);
        dialog.dialogText = Add<Text>("DialogText", dialog.transform);
        Button(Make("Dialog Next", dialog.transform), dialog.next);
        // The dialog is a DialogModal component here, but main keeps its GameObject.
        main.dialogModal = dialog.gameObject;

        var monster = Add<MonsterModal>("MonsterModal", canvas, false);
        monster.gameObject.AddComponent<Animator>();
        monster.groupNameText = Add<Text>("GroupName", monster.transform);
        monster.monstersText = Add<Text>("Monsters", monster.transform);
        // Fight is wired to the controller's StartFight, not to the modal, and the same button is
        // kept as validButton.
        monster.validButton = Button(Make("Fight", monster.transform), main.StartFight);
        main.monsterModal = monster.gameObject;

        var trap = Add<TrapModal>("TrapModal", canvas, false);
        trap.gameObject.AddComponent<Animator>();
        trap.trapText = Add<Text>("TrapText", trap.transform);
        trap.validButton = Button(Make("Trap Continue", trap.transform), main.moveToSelectedCell);
        main.trapModal = trap.gameObject;

        var trapResult = Add<TrapResultModal>("TrapResultModal", canvas, false);
        trapResult.resultText = Add<Text>("TrapResultText", trapResult.transform);
        // The trap result button gets no listener here; its Button is only stored in validButton.
        trapResult.validButton = Make("Trap Result Continue", trapResult.transform).AddComponent<Button>();
        main.trapResultModal = trapResult.gameObject;

        var secondaryEvent = main.secondaryEventModal = Add<SecondaryEventModal>("SecondaryEventModal", canvas, false);
        secondaryEvent.gameObject.AddComponent<Animator>();
        secondaryEvent.nameText = Add<Text>("EventName", secondaryEvent.transform);
        secondaryEvent.descriptionText = Add<Text>("EventDescription", secondaryEvent.transform);
        secondaryEvent.eventImage = Add<Image>("EventImage", secondaryEvent.transform);
        Button(Make("Inspect", secondaryEvent.transform), secondaryEvent.inspect);
        // Closing an event, like closing a sign below, just deactivates the modal's object and
        // makes no controller call.
        Button(Make("Close Event", secondaryEvent.transform), () => secondaryEvent.gameObject.SetActive(false));

        var sign = main.signModal = Add<SignModal>("SignModal", canvas, false);
        sign.signText = Add<Text>("SignText", sign.transform);
        Button(Make("Close Sign", sign.transform), () => sign.gameObject.SetActive(false));

        // The password modal is a Popup with PasswordModal added, built the same way as the
        // confirm dialogs.
        var password = main.passwordModal = Popup("PasswordModal", canvas, "infoContainer").AddComponent<PasswordModal>();
        password.passwordInput = Add<InputField>("PasswordInput", password.transform);
        password.messageText = Add<Text>("PasswordMessage", password.transform);
        // The lambda reads the input field's text when the button is clicked, not at build time.
        Button(Make("Password OK", password.transform), () => password.validatePassword(password.passwordInput.text));
        Button(Make("Password Cancel", password.transform), () => password.gameObject.SetActive(false));

        var treasure = main.treasureWindow = Add<TreasureWindow>("TreasureWindow", canvas);
        treasure.goldText = Add<Text>("TreasureGold", treasure.transform);
        treasure.itemsText = Add<Text>("TreasureItems", treasure.transform);
        treasure.starList = new List<StarObject>();
        // Three stars, Star 0 to Star 2, each get their own Image and are kept in order in
        // starList.
        for (int i = 0; i < 3; i++)
        {
            var star = Add<StarObject>("Star " + i, treasure.transform);
            star.gameObject.AddComponent<Image>();
            treasure.starList.Add(star);
        }
        // Treasure Continue and the game over Leave button both call exitDungeon.
        Button(Make("Treasure Continue", treasure.transform), main.exitDungeon);

        var gameOver = Add<GameOverWindow>("GameOverWindow", canvas, false);
        gameOver.shade = Add<Image>("Shade", gameOver.transform);
        gameOver.content = Make("GameOverContent", gameOver.transform);
        // Leave sits under GameOverContent, not beside the shade.
        Button(Make("Leave", gameOver.content.transform), main.exitDungeon);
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

    /// <summary>
    /// The token carries its own Animator and a Face sprite, and its four arrows are children, one
    /// per direction, stored in the matching fields.
    /// </summary>
    static GameObject Token(Transform map)
    {
        GameObject go = Make("CharToken", map);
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

    /// <summary>
    /// Menus is a root object holding the team modal, the right menu with its fighter detail
    /// window, and the bottom bar with its blueprint text; it is registered as prefabs/menus/Menus.
    /// </summary>
    static GameObject MenusPrefab()
    {
        var menus = Add<Menus>("Menus", null);
        menus.myTeamModal = Add<MyTeamModal>("MyTeamModal", menus.transform, false);
        menus.myTeamModal.teamText = Add<Text>("TeamText", menus.myTeamModal.transform);
        menus.rightMenu = Add<RightMenu>("RightMenu", menus.transform);
        menus.rightMenu.characterInformationWindow = Make("FighterDetail", menus.rightMenu.transform, false);
        menus.bottomBar = Add<BottomBar>("BottomBar", menus.transform);
        menus.bottomBar.blueprintText = Add<Text>("Blueprints", menus.bottomBar.transform);
        Engine.RegisterPrefab("prefabs/menus/Menus", menus.gameObject);
        return menus.gameObject;
    }

    static ConfirmDialog Confirm(string name, string buttonPrefix, Transform canvas)
    {
        // The dialog is a Popup with infoContainer as its argument, and the question text is named
        // after the dialog, such as ConfirmDialogText.
        var confirm = Popup(name, canvas, "infoContainer").AddComponent<ConfirmDialog>();
        confirm.questionText = Add<Text>(name + "Text", confirm.transform);
        Button(Make(buttonPrefix + " Yes", confirm.transform), confirm.ok);
        Button(Make(buttonPrefix + " No", confirm.transform), confirm.cancel);
        return confirm;
    }

    /// <summary>
    /// Adds a Button to an existing object, wires its one listener, and returns the button so
    /// callers such as the monster modal can keep it.
    /// </summary>
    static Button Button(GameObject go, UnityEngine.Events.UnityAction onClick)
    {
        var button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }
}
