// The campaign map: its controller, one flag per quest ("Flag N": container with animator, image,
// shadow, selector) and the paths between them ("Path N", six steps each), the quest window with its
// dungeon / manor / tower panels and buttons (LaunchQuest, LaunchQuestHeroic, Feedback, Website,
// CloseQuestWindow), its heroic-locked and thank-you windows, the dialog modal (DialogNext), the
// extension purchase question (BuyExtensionOk / BuyExtensionCancel) and the end-of-the-game pages
// (EndNext / EndPrevious).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// Builds the whole campaign screen in code: it creates every object under one canvas, adds the
/// components, and stores each one in the field of the controller that uses it, so CampaignMain and
/// its windows find their references already set.
/// </summary>
public static class CampaignScene
{
    public static void Build()
    {
        Transform canvas = Make("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();
        var main = Add<CampaignMain>("CampaignMain", canvas);
        main.flagList = new List<FlagObject>();
        main.pathList = new List<PathBetweenFlag>();
        // GameModel.Instance must already hold the quest list, since its count is read on every
        // pass. Quest i gets Flag i, and paths join neighbours: four quests give Flag 0 to Flag 3
        // and Path 0 to Path 2, with Path 2 between flags 2 and 3. An empty list gives neither
        // flags nor paths.
        for (int i = 0; i < GameModel.Instance.GetQuestList().Count; i++)
        {
            var flag = Add<FlagObject>("Flag " + i, canvas);
            flag.flagContainer = Make("Flag " + i + " Container", flag.transform);
            // The animator sits on the container, not on the flag, so it drives the image inside
            // the container; the shadow and selector are direct children of the flag and stay
            // outside it.
            flag.flagContainer.AddComponent<Animator>();
            flag.flagImage = Add<Image>("Flag " + i + " Image", flag.flagContainer.transform);
            flag.shadow = Add<Image>("Flag " + i + " Shadow", flag.transform);
            flag.selector = Make("Flag " + i + " Selector", flag.transform);
            main.flagList.Add(flag);
            // Flag 0 has nothing before it, so it gets no path. Each path is added after its
            // second flag, so pathList index k always leads into flagList index k+1.
            if (i == 0) continue;
            var path = Add<PathBetweenFlag>("Path " + (i - 1), canvas);
            path.gameObject.AddComponent<Animator>();
            // Each path gets six step objects, named like Path 1 Step 5; no field keeps them.
            for (int step = 0; step < 6; step++) Make("Path " + (i - 1) + " Step " + step, path.transform);
            main.pathList.Add(path);
        }

        var window = main.questDetailWindow = Add<QuestDetailWindow>("QuestDetailWindow", canvas, false);
        Transform w = window.transform;
        window.dungeonNameText = Add<Text>("DungeonName", w);
        window.dungeonType = Add<Image>("DungeonType", w);
        window.pourcentAchievedText = Add<Text>("Pourcent", w);
        window.pourcentAchievedSlider = Add<Slider>("PourcentSlider", w);

        window.windowForDungeon = Make("WindowForDungeon", w);
        window.dungeonInformationsContainer = Make("DungeonInformations", window.windowForDungeon.transform);
        Transform dungeon = window.dungeonInformationsContainer.transform;
        window.treasureImage = Add<Image>("TreasureImage", dungeon);
        window.treasureContent = Make("TreasureContent", dungeon);
        window.goldText = Add<Text>("Gold", window.treasureContent.transform);
        window.nbOfItemText = Add<Text>("NbOfItems", window.treasureContent.transform);
        window.treasureAlreadyOpen = Add<Text>("TreasureAlreadyOpen", dungeon);
        // The already-open label gets fixed English text here rather than a localization key.
        window.treasureAlreadyOpen.text = "Already open";
        window.bonusChallengeList = new List<I18NText>();
        for (int i = 0; i < 3; i++)
        {
            // Three challenge labels are made, each an I18NText with a Text added beside it and an
            // empty key, and kept in order in bonusChallengeList.
            var challenge = Add<I18NText>("Challenge " + i, dungeon);
            challenge.gameObject.AddComponent<Text>();
            challenge.key = "";
            window.bonusChallengeList.Add(challenge);
        }

        window.windowForManor = Make("WindowForManor", w);
        window.manorInformationsContainer = Make("ManorInformations", window.windowForManor.transform);
        window.manorFloorLevelList = new List<ManorFloorLevel>();
        for (int floor = 1; floor <= 5; floor++)
            window.manorFloorLevelList.Add(ManorScene.Floor("Preview Floor " + floor, window.manorInformationsContainer.transform, false));
        // The infinite dungeon counter shares WindowForManor with the floor previews, not the
        // dungeon window.
        window.infiniteDungeonInformationsContainer = Make("InfiniteDungeonInformations", window.windowForManor.transform);
        window.floorAchievedText = Add<Text>("FloorAchieved", window.infiniteDungeonInformationsContainer.transform);

        window.campaignButtons = Make("CampaignButtons", w);
        // The launch, heroic, feedback and website buttons all sit under this animated
        // CampaignButtons object.
        window.campaignButtons.AddComponent<Animator>();
        Transform buttons = window.campaignButtons.transform;
        window.launchQuestButton = Add<Button>("LaunchQuest", buttons);
        window.launchQuestButton.onClick.AddListener(() => window.launchQuest());
        window.launchQuestText = Add<Text>("LaunchQuestText", window.launchQuestButton.transform);
        // The launch label carries an I18NText beside its Text, while the heroic label below is
        // fixed to Heroic and gets a TextWithColorTheme instead.
        window.launchQuestText.gameObject.AddComponent<I18NText>();
        window.launchQuestImage = Add<Image>("LaunchQuestImage", window.launchQuestButton.transform);
        window.launchQuestHeroicButton = Add<Button>("LaunchQuestHeroic", buttons);
        window.launchQuestHeroicButton.gameObject.AddComponent<Image>();
        window.launchQuestHeroicButton.onClick.AddListener(window.launchQuestHeroic);
        window.launchQuestHeroicText = Add<Text>("LaunchQuestHeroicText", window.launchQuestHeroicButton.transform);
        window.launchQuestHeroicText.text = "Heroic";
        window.launchQuestHeroicText.gameObject.AddComponent<TextWithColorTheme>();
        window.launchQuestHeroicImage = Add<Image>("LaunchQuestHeroicImage", window.launchQuestHeroicButton.transform);
        // The heroic lock is a child image of the heroic button rather than a separate object.
        window.lockHeroicButton = Add<Image>("HeroicLock", window.launchQuestHeroicButton.transform);
        Add<Button>("Feedback", buttons).onClick.AddListener(window.openFeedbackForm);
        Add<Button>("Website", buttons).onClick.AddListener(window.openWebsite);
        // The close button hangs on the window itself, outside CampaignButtons and its animator.
        Add<Button>("CloseQuestWindow", w).onClick.AddListener(window.close);

        window.heroicDungonLocked = Make("HeroicLocked", w, false);
        Add<Button>("CloseHeroicLocked", window.heroicDungonLocked.transform).onClick.AddListener(window.closeHeroicModeLocked);
        window.thankForTestingDemo = Make("ThankForTestingDemo", w, false);
        Add<Button>("CloseThankForTestingDemo", window.thankForTestingDemo.transform).onClick.AddListener(window.closeThankForTestingDemo);
        // Unlike the two windows above, the in-event thank-you window is made without a close
        // button of its own.
        window.thankForTestingDemoInEvent = Make("ThankForTestingDemoInEvent", w, false);
        // The info box is built under the canvas, yet its reference is stored on the quest window.
        window.infoContainer = Info(canvas);

        main.dialogModal = Make("DialogModal", canvas, false);
        // The modal object is made first and DialogModal is added to it afterwards; main keeps the
        // object, and the Next button calls the component.
        var dialogModal = main.dialogModal.AddComponent<DialogModal>();
        dialogModal.dialogText = Add<Text>("DialogText", main.dialogModal.transform);
        Add<Button>("DialogNext", main.dialogModal.transform).onClick.AddListener(dialogModal.next);

        var buyExtension = main.doYouWantToBuyExtension = Add<ConfirmDialog>("BuyExtension", canvas, false);
        buyExtension.questionText = Add<Text>("BuyExtensionText", buyExtension.transform);
        Add<Button>("BuyExtensionOk", buyExtension.transform).onClick.AddListener(buyExtension.ok);
        Add<Button>("BuyExtensionCancel", buyExtension.transform).onClick.AddListener(buyExtension.cancel);

        var end = main.endOfTheGame = Add<EndOfTheGame>("EndOfTheGame", canvas, false);
        end.pageList = new List<GameObject>();
        // Pages 1 and 2 use the keys END_OF_THE_GAME_1 and END_OF_THE_GAME_2, so pageList index 0
        // holds page 1.
        for (int page = 1; page <= 2; page++)
        {
            var text = Add<I18NText>("End Page " + page, end.transform);
            text.gameObject.AddComponent<Text>();
            text.key = "END_OF_THE_GAME_" + page;
            end.pageList.Add(text.gameObject);
        }
        // EndPrevious is made as a plain object and given its Button afterwards; previousButton
        // keeps the object, not the button.
        end.previousButton = Make("EndPrevious", end.transform);
        end.previousButton.AddComponent<Button>().onClick.AddListener(end.previousPage);
        Add<Button>("EndNext", end.transform).onClick.AddListener(end.nextPage);
    }
}
