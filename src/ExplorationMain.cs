/*
 * Drives the dungeon exploration screen: it builds the menus and map, turns clicks, keys and
 * auto-move paths into room-to-room moves, and reacts to whatever the entered room holds. Control
 * passes from Start to LoadMenu to DelayedInit, and then each frame through Update and LateUpdate.
 * A move goes through endFlip, which decides whether to stop at a monster, trap, door or password.
 * Then moveToSelectedCell animates the token, and endOfMovement applies the room's contents.
 * Shared flags such as isMoving, meetingTrapOrMonster, cellToMove and the anti-spam booleans tie
 * these steps together, and many steps are chained with Invoke delays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Advertisements;
using System.Collections;

public class ExplorationMain : SceneWithHelpWindow
{

    /// <summary>
    /// Full-screen cover raised in Start and faded out, then hidden, from Update once DelayedInit
    /// has set removeMask, so the half-built map is never shown.
    /// </summary>
    public GameObject loadingMask;
    private bool removeMask = false;
    
    public const int TOP = 1;
    public const int RIGHT = 2; 
    public const int BOTTOM = 3; 
    public const int LEFT = 4; 
    
    /// <summary>
    /// Transform pose captured by Shake; each shaking frame jitters around it instead of drifting
    /// from the previous frame.
    /// </summary>
    public Vector3 originPosition;
    public Quaternion originRotation;
    /// <summary>
    /// Amount subtracted from shake_intensity every frame. Starting from coef_shake_intensity 0.5,
    /// the shake lasts 0.5 / 0.02 = 25 frames.
    /// </summary>
    public float shake_decay = 0.02f;
    public float shake_intensity;
    public float coef_shake_intensity = 0.5f;
    
    public GameObject menuContainer;
    public GameObject menuPrefabs;
    
    public GameObject characterToken;
    public ExplorationMap explorationMap;
    public Text timeText;
    public Image cameraImage;
    public BonusChallengeList bonusChallengeContainer;
    public Text gameModeText;
    public Text opponentNameText;
    public InfoContainer infoContainer;
    public IntroductionDisplayer introductionTextDisplayer;
    public GameObject monsterModal;
    public GameObject trapModal;
    public GameObject trapResultModal;
    public GameObject dialogModal;
    public SecondaryEventModal secondaryEventModal;
    public SignModal signModal;
    public GameObject helpWindowEquipment;
    public GameObject helpWindowLevelUp;
    public GameObject tutoDefault;
    public GameObject tutoForPad;
    public GameObject tutoForMobile;
    public GameObject tutoDefault2;
    public GameObject tutoForPad2;
    public GameObject tutoCameraDefault;
    public GameObject tutoCameraMobile;
    public GameObject tutoEquipDefault;
    public GameObject tutoEquipForPad;
    public GameObject tutoEquipForMobile;
    public GameObject tutoLevelUpForPad;
    /// <summary>
    /// Taken from the instantiated menus in LoadMenu and left null if those menus have no team
    /// modal, which is why isAnyModalOpen checks it for null.
    /// </summary>
    private GameObject teamModal;
    public TreasureWindow treasureWindow;
    public ExplorationShareWindow explorationShareWindow;
    public GameObject leftMenu;
    public GameObject skillsBar;
    public SkillsBarForGamePad skillsBarDetailedForGamePad;
    public GameObject skillOutFightModal;

    /// <summary>
    /// Target of the move in progress. endFlip sets it, and moveToSelectedCell, endOfMovement, the
    /// door openers, the skill animations, StartFight and showDialogModal all read it.
    /// </summary>
    public Cell cellToMove;
    /// <summary>
    /// True from the start of a move or door opening until endOfMovement or a finished teleport
    /// clears it. openDoor and openMagicDoor refuse to act while it is set.
    /// </summary>
    public bool isMoving = false;
    public bool isOpenOrCloseBonusChallengeContainer = false;

    private DateTime timer = DateTime.Now;
    
    //Popup
    public ConfirmDialog confirmDialog;
    public ConfirmDialog confirmOpenTreasureDialog;
    public PasswordModal passwordModal;
    
    // Keys
    public GameObject keysGlobalContainer;
    public GameObject keysCounterContainer;
    public Text keyNumber;
    
    public GameObject HeroicKeyCounterContainer;
    public Text HeroicKeyNumber;
    
    // Other stuff
    public string musicUsed;
    
    /// <summary>
    /// Set when a monster or trap is met and cleared by StartFight or hideTrapResult. While true,
    /// isAnyModalOpen reports a modal, so map clicks are refused.
    /// </summary>
    public bool meetingTrapOrMonster = false;
    
    public bool isAutoMoving = false;
    /// <summary>
    /// Rooms still to visit in auto-move, consumed from the front. manageAutoMove launches the head
    /// room and endOfMovement removes it on arrival.
    /// </summary>
    public List<Room> roomToMoveList = new List<Room>();
    public Room currentRoomTargetInAutoMove;
    
    /// <summary>
    /// Short lock set by justDidAnAction and cleared 0.5 s later by resetAntiSpam;
    /// shouldAuthorizeClick refuses clicks while it is on.
    /// </summary>
    public bool antiSpamSecurity = false;
    /// <summary>
    /// Pending network services. Update polls each one and drops the reference once its Update
    /// reports completion.
    /// </summary>
    public SaveGameResultService saveGameService;
    public MatchResultService matchResultService;
    private FeedbackService feedbackService;
    
    public GameObject gameOverWindow;
    
    public SoundPlayer abilitiesAudioSource;

    /// <summary>
    /// Keyboard/pad move lock, separate from antiSpamSecurity. movePlayer sets it and
    /// removeAntiSpam clears it 0.5 s later, so one move starts at most every half second.
    /// </summary>
    private bool antiClickSpam;
    
    
    /// <summary>
    /// Only raises the loading mask; the real setup runs 0.05 s later in LoadMenu.
    /// </summary>
    void Start ()
    {

        loadingMask.SetActive(true);
        Invoke("LoadMenu", 0.05f);
    }
    
    /// <summary>
    /// Builds the menus, registers this screen in PlayerModel so other code and movePlayer can
    /// reach it, sets the layout and tutorials for the platform, starts the dungeon if needed, then
    /// hands off to DelayedInit.
    /// </summary>
    public void LoadMenu()
    {
        // The menus prefab is stretched to fill its container: zero offsets on both corners and
        // unit scale.
        GameObject menus = Instantiate(menuPrefabs);
        menus.transform.SetParent(menuContainer.transform);
        menus.transform.localScale = new Vector3(1f, 1f, 1f);
        menus.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        menus.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        menus.transform.localPosition = new Vector3(0, 0, 0);
        
        PlayerModel.Instance.menusInstance = menus.GetComponent<Menus>();
        timer = DateTime.Now;
        PlayerModel.Instance.exploMain = this;
        PlayerModel.Instance.currentScene = "ExplorationScene";
        if (PlayerModel.Instance.menusInstance != null && PlayerModel.Instance.menusInstance.myTeamModal != null)
        {
            teamModal = PlayerModel.Instance.menusInstance.myTeamModal.gameObject;
        }
        isBackEnabled = false;
        treasureWindow.gameObject.SetActive(false);
        trapModal.SetActive(false);
        trapResultModal.SetActive(false);
        monsterModal.SetActive(false);

        // On mobile a layout failure is reported to the server as automatic feedback instead of
        // stopping the screen; the tutorial panels are set either way.
        if (DevUtils.isMobile())
        {
            try
            {
                adaptExploForMobile();   
            }
            catch (Exception e)
            {
                FeedbackRequest request = new FeedbackRequest("Impossible to adapt exploration for mobile : " + e.ToString(),
                    0, PlayerModel.Instance.player.onlineProfile.playerName, "automatic_feedback");
                feedbackService = new FeedbackService(null, null, request);
                feedbackService.Start();
            }

            tutoDefault.SetActive(false);
            tutoEquipDefault.SetActive(false);
        }
        else
        {
            setExploDefaultPosition();
            tutoDefault.SetActive(!DevUtils.hasAGamePad());
            tutoEquipDefault.SetActive(!DevUtils.hasAGamePad());
        }
        // On consoles the bonus challenge panel starts open through its animator trigger.
        if (DevUtils.isConsole())
        {
            bonusChallengeContainer.GetComponent<Animator>().SetTrigger("open");
        }
        
        // Each tutorial variant is shown only for its input type, so on a desktop without a pad
        // only the default panels remain.
        tutoForPad.SetActive(DevUtils.hasAGamePad());
        tutoForMobile.SetActive(DevUtils.isMobile());
        
        tutoDefault2.SetActive(!DevUtils.hasAGamePad());
        tutoForPad2.SetActive(DevUtils.hasAGamePad());
        
        tutoCameraDefault.SetActive(!DevUtils.isMobile());
        tutoCameraMobile.SetActive(DevUtils.isMobile());
        
        tutoEquipForPad.SetActive(DevUtils.hasAGamePad());
        tutoEquipForMobile.SetActive(DevUtils.isMobile());

        tutoLevelUpForPad.SetActive(DevUtils.hasAGamePad());

        // dungeonLoaded makes BeginDungeon run only once per quest run, so coming back to this
        // scene from a fight keeps the current dungeon. Manors and non-quest dungeons skip this
        // block.
        if (!PlayerModel.Instance.dungeonLoaded && DungeonModel.Instance.dungeonType == DungeonType.QUEST && !DungeonModel.Instance.isManor())
        {
            PlayerModel.Instance.dungeonLoaded = true;
            DungeonService.BeginDungeon(GameModel.Instance.GetQuestList()[DungeonService.currentQuestId]);
            if (DevUtils.IS_DEBUG)
            {
                PlayerModel.Instance.player.dialogAlreadyViewed = new List<string>();
                Debug.Log("fake dungeon");
                LevelDesignTestHelper.fakeTeamWithElvireAnemAndRose();
                Quest q = GameModel.Instance.GetQuestList()[4];
                DungeonService.BeginDungeon(q);
                Debug.Log("entrance : " + q.dungeon.getEntranceRoom());
            }
            checkIfNeedAnIntroductionText();
            
        }
        // The exploration music for the dungeon theme is started only when it is not already
        // playing, so it continues without restarting across scene reloads.
        if (!MusicManager.doesCurrentMusicIsType(MusicType.EXPLORATION, DungeonModel.Instance.dungeon.theme))
        {
            MusicHelper.Instance.playWithLoop(MusicManager.generateMusic(MusicType.EXPLORATION, DungeonModel.Instance.dungeon.theme));
        }

        // Android runs DelayedInit 0.1 s later; other platforms run it at once.
        if (DevUtils.isAndroid())
        {
            Invoke("DelayedInit", 0.1f);   
        }
        else
        {
            DelayedInit();
        }
        
        
        
        
        // Called for the character window from the right menu, a getter whose result is ignored
        // here.
        PlayerModel.Instance.menusInstance.rightMenu.GetCharacterInformationWindow();
    }

    /// <summary>
    /// Second setup phase: builds and draws the map, releases the loading mask, loads the skill bar
    /// for the input type, replays any pending dialog on the current room, shows one-time help,
    /// sets the header text for the dungeon type and may start replay recording.
    /// </summary>
    public void DelayedInit()
    {
        
        loadMap();
        refreshMap();
        removeMask = true;
        if (DevUtils.hasAGamePad())
        {
            LoadSkillBarForGamePad();
        }
        else
        {
            skillsBar.gameObject.SetActive(true);
            skillsBarDetailedForGamePad.gameObject.SetActive(false);
            skillsBar.GetComponent<SkillsBar>().loadSkillsBar();    
        }
        
        
        dialogModal.SetActive(false);
        // A dialog on the starting room is replayed only if the room is not cleaned. While the
        // introduction text is visible it is deferred, because hideIntroductionText shows it once
        // the intro closes.
        if (getCurrentCell().room.hasADialog() && !DungeonService.isRoomCleaned(getCurrentCell().roomIndex))
        {
            cellToMove = getCurrentCell();
            if (!introductionTextDisplayer.gameObject.activeSelf)
            {
                Invoke("showDialogModal", 0.2F);
            }
        }
        
        getCurrentCell().launchMusicIfNecessary();
        explorationMap.centerCameraOnCharacter();
        
        //Affichage de l'aide pour l'équipment
        if (!HelpService.hasReadHelp("helpWindowEquipment") && PlayerModel.Instance.player.firstMobKilled)
        {
            helpWindowEquipment.SetActive(true);
            HelpService.setHelpAsRead("helpWindowEquipment");
        }
        
        if (!HelpService.hasReadHelp("HEROIC_DIALOG") && DungeonModel.Instance.isHeroic)
        {
            dialogModal.GetComponent<DialogModal>().loadDialog(OutOfExplorationDialogs.getDialogForHeroic(), infoContainer);
            HelpService.setHelpAsRead("HEROIC_DIALOG");
        }
        
        //Affichage de l'aide pour les points de talent
        if (!HelpService.hasReadHelp("helpWindowLevelUp"))
        {
            foreach (Warrior w in PlayerModel.Instance.team.warriorList)
            {
                if (w.talentPoints > 0)
                {
                    helpWindowLevelUp.SetActive(true);
                    HelpService.setHelpAsRead("helpWindowLevelUp");
                }
            }
        }
        
        // Normal quests show the bonus challenges. Every other mode shows a mode label instead,
        // which gets the floor number for infinite dungeons (for example "<mode> <FLOOR> 7") and
        // the opponent's name for arena matches.
        if (DungeonModel.Instance.dungeonType == DungeonType.QUEST && !DungeonModel.Instance.isHeroic)
        {
            bonusChallengeContainer.gameObject.SetActive(true);
            gameModeText.gameObject.SetActive(false);
            opponentNameText.gameObject.SetActive(false);
        }
        else
        {
            bonusChallengeContainer.gameObject.SetActive(false);
            gameModeText.gameObject.SetActive(true);
            gameModeText.text = DungeonService.getModeText();
            if (DungeonModel.Instance.dungeonType == DungeonType.INFINITE)
            {
                gameModeText.text = gameModeText.text + " " + Strings.Get("FLOOR") + " " + DungeonModel.Instance.infiniteDungeonLevel;
            }
            if (DungeonModel.Instance.dungeonType == DungeonType.ARENA && DungeonModel.Instance.match != null)
            {
                opponentNameText.gameObject.SetActive(true);
                opponentNameText.text = DungeonModel.Instance.match.player.playerName;
            }
        }
        
        // Only these competitive or special modes may start a replay recording, and
        // CheckToLaunchReplayRecording still exits when recording is disabled.
        if (DungeonModel.Instance.dungeonType == DungeonType.ARENA
            || DungeonModel.Instance.dungeonType == DungeonType.FRIEND_MATCH 
            || DungeonModel.Instance.isHeroic
            || DungeonModel.Instance.dungeonType == DungeonType.WORKSHOP
            || DungeonModel.Instance.dungeonType == DungeonType.INFINITE)
        {
            CheckToLaunchReplayRecording();

        }
        Debug.Log("delay Start: " + (DateTime.Now - timer));
    }
    
    /// <summary>
    /// Per frame: handles the loading mask, polls pending services, then, unless the map locks
    /// actions, advances auto-move and the camera shake.
    /// </summary>
    void Update()
    {
        base.Update();
        // removeMask becomes true only at the end of DelayedInit's map setup.
        if (removeMask)
        {
            float alpha = loadingMask.GetComponent<Image>().color.a;
            if (alpha > 0f)
            {
                loadingMask.GetComponent<Image>().color = new Color(0, 0, 0, alpha - 0.01f);
            } 
            else
            {
                loadingMask.SetActive(false);
            }  
        }
        
        
        // A service's Update returning true means it has finished; clearing the field stops
        // further polling. A later call, such as exitDungeon, creates a fresh one.
        if (saveGameService != null && saveGameService.Update())
        {
            saveGameService = null;
        }
        if (matchResultService != null && matchResultService.Update())
        {
            matchResultService = null;
        }
        if (feedbackService != null && feedbackService.Update())
        {
            feedbackService = null;
        }
        
        // While the map locks actions, auto-move and the shake are frozen; the services above keep
        // running.
        if (explorationMap.isLockingActions())
        {
            return;
        }
        
        if (isAutoMoving)
        {
            manageAutoMove();
        }
        
        if (shake_intensity > 0)
        {
            // Position is offset randomly within a sphere whose radius is the current intensity.
            // Each rotation component gets up to ±5% of the intensity added to the saved rotation.
            transform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .05f,
                originRotation.y + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .05f,
                originRotation.z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .05f,
                originRotation.w + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .05f);
            shake_intensity -= shake_decay;
        }
    }

    /// <summary>
    /// Refreshes the HUD every frame, even while the map is locked. Keyboard and pad input is read
    /// only when neither the map nor a focused popup blocks it; the B binding asks to leave the
    /// dungeon.
    /// </summary>
    public void LateUpdate()
    {
        base.LateUpdate();
        LoadInfos();
        if (explorationMap.isLockingActions())
        {
            return;
        }
        
        if (RaycastDetector.isAnyPopupWithFocusOpened())
        {
            return;
        }
        
        handleShortcutKeys();
        
        if (PlayerBindings.Instance.bindings.B.WasPressed)
        {
            showConfirmDialog();
        }
    }

    /// <summary>
    /// Starts a replay recording through ExploRecordingUtils, and only when that helper reports
    /// recording enabled; Init runs before StartRecord.
    /// </summary>
    public void CheckToLaunchReplayRecording()
    {
        if (!ExploRecordingUtils.Instance.IsReplayRecordingEnabled())
        {
            return;
        }
        ExploRecordingUtils.Instance.Init();
        ExploRecordingUtils.Instance.StartRecord();
        
        


    }
    
    
    /// <summary>
    /// Synchronises the HUD with the model each frame: the pad skill bar, the key counter, the
    /// heroic key icon and the camera-focus icon.
    /// </summary>
    private void LoadInfos()
    {
        
        // ======================= BOUTON SKILLS =======================
        if (!skillsBarDetailedForGamePad.gameObject.activeInHierarchy && DevUtils.hasAGamePad())
        {
            LoadSkillBarForGamePad();
        }
        
        
        // Update keys
        if(DungeonService.getNumberOfKey() > 0)
        {
            keysCounterContainer.SetActive(true);
            keyNumber.text = DungeonService.getNumberOfKey() + "x";
        } 
        else 
        {
            keysCounterContainer.SetActive(false);
        }
        
        // The heroic key icon is hidden first and shown again only in a heroic dungeon once the
        // key is held.
        HeroicKeyCounterContainer.SetActive(false);
        if (DungeonModel.Instance.isHeroic && DungeonService.hasAHeroicKey())
        {
            HeroicKeyCounterContainer.SetActive(true);
        }
        
        
        if (PlayerModel.Instance.settings.cameraFocused)
        {
            cameraImage.sprite = Resources.Load<Sprite>("sprites/exploration/camera_enabled");
        } else
        {
            cameraImage.sprite = Resources.Load<Sprite>("sprites/exploration/camera_disabled");
        }
    }

    /// <summary>
    /// Starts a camera shake from the current pose at coef_shake_intensity. Update then decays it
    /// by shake_decay per frame.
    /// </summary>
    public void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = coef_shake_intensity;
    }

    /// <summary>
    /// Quitting mid-exploration snapshots the dungeon into dungeonInProgress before saving, so the
    /// run can be resumed.
    /// </summary>
    private void OnApplicationQuit()
    {
        Debug.Log("Application ending in exploration");
        PlayerModel.Instance.dungeonInProgress = new DungeonInProgress(DungeonModel.Instance);
        PlayerModel.Instance.saveAll();
        PlayerModel.Instance.tryToUpdateBackup();
    }

    public void LoadSkillBarForGamePad()
    {
        skillsBar.gameObject.SetActive(false);
        skillsBarDetailedForGamePad.gameObject.SetActive(true);
        skillsBarDetailedForGamePad.GetComponent<SkillsBar>().loadSkillsBar();
    }

    /// <summary>
    /// Each direction pressed this frame becomes a movePlayer call with the matching arrow key.
    /// Several may fire in one frame, but the anti-spam lock lets only the first through. The right
    /// trigger toggles camera follow.
    /// </summary>
    public void handleShortcutKeys()
    {
        if (PlayerBindings.Instance.bindings.move.Up.WasPressed )
        {
            movePlayer(KeyCode.UpArrow);
        }
        if (PlayerBindings.Instance.bindings.move.Down.WasPressed )
        {
            movePlayer(KeyCode.DownArrow);
        }
        if (PlayerBindings.Instance.bindings.move.Left.WasPressed )
        {
            movePlayer(KeyCode.LeftArrow);
        }
        if (PlayerBindings.Instance.bindings.move.Right.WasPressed)
        {
            movePlayer(KeyCode.RightArrow);
        }
        if (PlayerBindings.Instance.bindings.rightTrigger.WasPressed)
        {
            explorationMap.enableOrDisableCamera();
        }
    }
    
    /// <summary>
    /// Starts a move toward the head of roomToMoveList only when that head differs from the room
    /// already targeted, so an auto-move step is launched once, not every frame.
    /// </summary>
    public void manageAutoMove()
    {
        if (roomToMoveList == null)
        {
            return;
        }
        Room nextRoomToGo = roomToMoveList.ElementAt(0);
        if (!nextRoomToGo.Equals (currentRoomTargetInAutoMove))
        {
            currentRoomTargetInAutoMove = nextRoomToGo;
            cellToMove = explorationMap.getCellAtPos(nextRoomToGo.posX, nextRoomToGo.posY);
            this.endFlip(cellToMove);
        }
    }
    

    /// <summary>
    /// Shows an intro text only when the player's current quest number and the quest being played
    /// are the same and equal 0, 1, 11, 30 or 49. A replayed earlier quest shows nothing. Each case
    /// picks a text key and a background sprite.
    /// </summary>
    public void checkIfNeedAnIntroductionText()
    {
        string introText = string.Empty;
        string backgroundSprite = "intro_1_background";
        if (PlayerModel.Instance.player.currentQuestNumber == 0 && DungeonService.currentQuestId == 0)
        {
            introText = "INTRODUCTION_Q0";
            backgroundSprite = "intro_1_background";
        }
        else if (PlayerModel.Instance.player.currentQuestNumber == 1 && DungeonService.currentQuestId == 1)
        {
            introText = "INTRODUCTION_Q1";
            backgroundSprite = "intro_1_background";
        }
        else if (PlayerModel.Instance.player.currentQuestNumber == 11 && DungeonService.currentQuestId == 11)
        {
            introText = "INTRODUCTION_Q11";
            backgroundSprite = "intro_2_background";
        }
        else if (PlayerModel.Instance.player.currentQuestNumber == 30 && DungeonService.currentQuestId == 30)
        {
            introText = "INTRODUCTION_Q30";
            backgroundSprite = "intro_3_background";
        }
        else if (PlayerModel.Instance.player.currentQuestNumber == 49 && DungeonService.currentQuestId == 49)
        {
            introText = "INTRODUCTION_Q49";
            backgroundSprite = "intro_4_background";
        }
        else
        {
            return;
        }

        // The dialog modal is closed first, so the intro does not appear over a dialog.
        dialogModal.SetActive(false);
        introductionTextDisplayer.LoadIntroductionText(introText, backgroundSprite);
        if (GameObject.Find(introText) != null)
        {
            GameObject.Find(introText).SetActive(true);
        }
    }

    /// <summary>
    /// Plays the hide animation and deactivates the displayer 1 s later. A pending dialog on the
    /// current uncleaned room, held back during the intro, is then shown after 0.25 s.
    /// </summary>
    public void hideIntroductionText()
    {
        introductionTextDisplayer.GetComponent<Animator>().SetTrigger("hide");
        Invoke("disableIntroductionText", 1f);

        if (getCurrentCell().room.hasADialog() && !DungeonService.isRoomCleaned(getCurrentCell().roomIndex))
        {
            cellToMove = getCurrentCell();
            Invoke("showDialogModal", 0.25f);
        }
    }
    
    public void disableIntroductionText()
    {
        introductionTextDisplayer.gameObject.SetActive(false);
    }

    void loadMap()
    {
        explorationMap.loadMap();
    }

    void refreshMap()
    {
        explorationMap.refreshMap();
        ExploRecordingUtils.Instance.CheckIfWeHaveToTakeThumbnail();
    }

    /// <summary>
    /// Sends an error text to the server as automatic feedback with an empty player name. Update
    /// polls the service until it completes.
    /// </summary>
    public void sendErrorToServer(string error)
    {
        FeedbackRequest request = new FeedbackRequest("Error in explo : " + error, 0, string.Empty, "automatic_feedback");
        feedbackService = new FeedbackService(null, null, request);
        feedbackService.Start();
    }

    public Cell getCurrentCell()
    {
        return explorationMap.getCurrentCell();
    }

    /// <summary>
    /// Turns a direction into a click on the neighbouring cell, passing through the same
    /// OnMouseDown/OnMouseUp path as a pointer. Up is y+1 and down is y-1: from room (3,5), Up asks
    /// for (3,6) and Left for (2,5).
    /// </summary>
    public void movePlayer(KeyCode keyCode)
    {
        if (antiClickSpam)
        {
            return;
        }

        if (DevUtils.isFeedbackWindowOpen())
        {
            return;
        }
        
        // The lock is taken before the null-cell check, so even an ignored press blocks moves for
        // 0.5 s.
        antiClickSpam = true;
        Invoke("removeAntiSpam", 0.5f);
        Cell currentCell = getCurrentCell();
        if (currentCell == null)
        {
            return;
        }
        Cell newCell = null;
        ExplorationMap explorationMap = PlayerModel.Instance.exploMain.explorationMap;
        int x = currentCell.room.posX;
        int y = currentCell.room.posY;
        switch (keyCode)
        {
            case KeyCode.UpArrow:
                newCell = explorationMap.getCellAtPos(x, y + 1);
                break;
            case KeyCode.LeftArrow:
                newCell = explorationMap.getCellAtPos(x - 1, y);
                break;
            case KeyCode.DownArrow:
                newCell = explorationMap.getCellAtPos(x, y - 1);
                break;
            case KeyCode.RightArrow:
                newCell = explorationMap.getCellAtPos(x + 1, y);
                break;
        }
        // A neighbour is used only if it exists on the map and the current room has a passage to
        // it; walls and map edges do nothing.
        if (newCell != null && currentCell.room.hasAnAccessToRoom(newCell.room))
        {
            newCell.OnMouseDown();
            newCell.OnMouseUp();
        }
    }

    public void removeAntiSpam()
    {
        this.antiClickSpam = false;
    }

    /// <summary>
    /// Decides what entering the chosen cell means. The room is marked visited. Then, in priority
    /// order, an uncleaned monster group or trap opens its modal after 1 s; an uncleaned locked
    /// door either opens with keys or reports what is missing; an uncleaned magic door asks for the
    /// password. Any other room is walked into at once.
    /// </summary>
    public void endFlip(Cell cell)
    {
        Room room = cell.room;
        cellToMove = cell;
        
        if (!DungeonModel.Instance.hasVisitedRoomIndex(cellToMove.roomIndex))
        {
            DungeonModel.Instance.addRoomAsVisited(cellToMove.roomIndex);
        }
        bool isCleaned = DungeonService.isRoomCleaned(cell.roomIndex);
        this.getCurrentCell().stopMusicOnCell();
        // The room becomes current now only if it has no door, or its door is already open, and it
        // is not a magic door. A locked room becomes current in endOfMovement once the move
        // completes.
        if (!room.hasADoor() || isCleaned)
        {
            if (!room.hasAMagicDoor())
            {
                DungeonModel.Instance.currentRoomIndex = cellToMove.roomIndex;
            }
        }
        
        
        characterToken.GetComponent<CharToken>().hideArrows();

        // Meeting a group does not move the token. The dialog, if any, shows at 0.1 s and the
        // monster modal at 1 s, and the move resumes from the modal through
        // hideModalWithSkillAndMove.
        if (room.hasAGroup() && !isCleaned)
        {
            if (room.hasADialog())
            {
                Invoke("showDialogModal", 0.1f);
            }
            cellToMove.animTokenBeforeMonsterModal();
            meetingTrapOrMonster = true;
            SoundHelper.Instance.play("exploration/meeting");
            Invoke("showMonsterModal", 1f);
            return;
        }
        if (room.hasATrap() && !isCleaned)
        {
            if (room.hasADialog())
            {
                Invoke("showDialogModal", 0.1f);
            }
            cellToMove.animTokenBeforeMonsterModal();
            meetingTrapOrMonster = true;
            SoundHelper.Instance.play("exploration/meeting");
            Invoke("showTrapModal", 1f);
            return;
        }
        // With enough keys and no dialog the door opens and the move follows in openDoor. With a
        // dialog only the dialog is shown. Without enough keys, for example 2 required, the
        // message gets "%number" replaced by "2"; for exactly 1 key the "(s)" plural marker is
        // also removed.
        if (room.hasADoor() && !isCleaned)
        {
            if (DungeonService.hasEnoughKey(room.numberOfKeyRequired))
            {
                if (room.hasADialog())
                {
                    Debug.Log("Don't open dialog now");
                    Invoke("showDialogModal", 0.1f);
                }
                else
                {
                    openDoor(room.numberOfKeyRequired);
                    return;
                }
            }
            else
            {
                Debug.Log("have a dialog : " + room.hasADialog());
                if(room.hasADialog())
                {
                    Invoke("showDialogModal", 0.1f);
                }
                else
                {
                    string message = Strings.Get("YOU_NEED_A_KEY").Replace("%number", room.numberOfKeyRequired + "");
                    if (room.numberOfKeyRequired == 1)
                    {
                        message = message.Replace("(s)", "");
                    }
                    infoContainer.showInfo(message);
                }
            }
            return;
        }
        
        // The password modal calls openMagicDoor only when it accepts the entry; without that call
        // the token does not move.
        if (room.hasAMagicDoor() && !isCleaned)
        {
            passwordModal.showPasswordModal(room.password, new Action(openMagicDoor));
        }
        else
        {
            moveToSelectedCell();
        }
    }

    /// <summary>
    /// Starts the token's walk to cellToMove unless a dialog is open. Any open sign, monster or
    /// trap modal is closed, and the camera recenters on the target room only when camera focus is
    /// on.
    /// </summary>
    public void moveToSelectedCell()
    {
        if (dialogModal.activeSelf)
        {
            return;
        }
        
        explorationMap.stopScroll();

        signModal.gameObject.SetActive(false);

        if (PlayerModel.Instance.settings.cameraFocused)
        {
            explorationMap.centerCameraOnRoom(cellToMove.room, ExplorationMap.DEFAULT_SMOOTH);
        }
        
        isMoving = true;
        
        characterToken.GetComponent<CharToken>().play("exploration/jump");
        characterToken.GetComponent<CharToken>().hideArrows();

        monsterModal.SetActive(false);
        trapModal.SetActive(false);
        
        characterToken.GetComponent<CharToken>().beginMoveTo(cellToMove.transform.localPosition);
    }

    /// <summary>
    /// Applies the arrival: makes the room current, adds 30 to the dungeon timer, advances
    /// auto-move, then runs every matching handler in turn. isCleaned is read before any handler
    /// marks the room cleaned, so several features of one room can trigger on the same arrival.
    /// </summary>
    public void endOfMovement()
    {
        isMoving = false;
        DungeonModel.Instance.currentRoomIndex = cellToMove.roomIndex;
        DungeonModel.Instance.timer += 30;
        characterToken.GetComponent<CharToken>().hideArrows();
        cellToMove.OnMouseExit();

        Room room = cellToMove.room;
        var isCleaned = DungeonService.isRoomCleaned(cellToMove.roomIndex);
        
        // In auto-move the reached room leaves the list; an empty list ends auto-move. Any event
        // below calls stopAutoMove and ends it early.
        if (currentRoomTargetInAutoMove != null)
        {
            roomToMoveList.Remove(currentRoomTargetInAutoMove);
            this.currentRoomTargetInAutoMove = null;
            if (roomToMoveList.Count == 0)
            {
                isAutoMoving = false;
                isMoving = false;
            }
        }

        // A dialog room is marked cleaned right away, so its dialog plays only once; the modal
        // opens 0.3 s later.
        if (room.hasADialog() && !isCleaned)
        {
            stopAutoMove();
            DungeonService.setRoomAsCleaned(cellToMove.roomIndex);
            Invoke("showDialogModal", 0.3f);
        }
        // A fight returns early, so the key, treasure, sign, switch, portal and vase handlers and
        // the final map refresh do not run on that arrival. A fight avoided by a skill skips this
        // branch and falls through to them.
        if (room.hasAGroup() && !isCleaned && !cellToMove.skillUsedToAvoidFight)
        {
            stopAutoMove();
            cellToMove.animTokenBeforeFight();
            Invoke("StartFight", 0.4f);
            return;
        }
        else if (room.hasATrap() && !isCleaned)
        {
            stopAutoMove();
            // The trap result is shown and applied at once, but its Continue button is wired only
            // 1 s later by activateContinueButtonOnTrapResult.
            TrapResultModal trapResult = trapResultModal.GetComponent<TrapResultModal>();
            trapResultModal.SetActive(true);
            trapResult.clean();
            trapResult.showWithoutAnimation();
            trapResultModal.GetComponent<TrapResultModal>().applyTrap(room.getTrap(), room.trapLevel);
            Invoke("activateContinueButtonOnTrapResult", 1f);

            DungeonService.setRoomAsCleaned(cellToMove.roomIndex);
        }
        
        if (room.hasSecondaryEvent() && !isCleaned)
        {
            stopAutoMove();
            showConfirmInspectSecondaryEvent(room.secondaryEvent);
        }

        if (room.hasAKey() && !isCleaned)
        {
            stopAutoMove();
            Debug.Log("has a key and not cleaned yet ");
            // When the room also has a dialog, the key is not awarded here; the room is still
            // marked cleaned.
            if (!room.hasADialog())
            {
                showGetAKey();
            }
            DungeonService.setRoomAsCleaned(cellToMove.roomIndex);
        }
        
        // The treasure prompt has no cleaned check, so it reappears on every visit to a treasure
        // room. showConfirmOpenTreasure decides whether it can open.
        if (room.hasTreasure)
        {
            stopAutoMove();
            showConfirmOpenTreasure();
        }
        
        // Signs are shown on every visit, even after the room is marked cleaned.
        if (room.hasASignPanel())
        {
            signModal.loadSignText(room.signPanel);
            DungeonService.setRoomAsCleaned(cellToMove.roomIndex);
        }
        
        if (room.hasAToggleSwitch() && !isCleaned)
        {
            ToggleSwitchManager.ActivateToggleSwitch(room.toggleSwitch, DungeonModel.Instance.dungeon);
            SoundHelper.Instance.play("exploration/switch");
            DungeonService.setRoomAsCleaned(cellToMove.roomIndex);
        }
        
        // An uncleaned portal teleports to the paired room. If that room is still unexplored it is
        // flagged to flip and marked visited, and the jump waits 1 s instead of 0.1 s. isMoving
        // stays true until teleportToPosition finishes.
        if (room.hasAPortal() && !isCleaned)
        {
            stopAutoMove();
            Room otherRoom = DungeonModel.Instance.dungeon.getOtherPortalRoom(cellToMove.room);
            Cell otherCell = explorationMap.getCellAtPos(otherRoom.posX, otherRoom.posY);

            getCurrentCell().effectAnim.GetComponent<Animator>().SetTrigger("teleport");
            var delay = 0.1f;
            if (otherCell.unexplored)
            {
                otherCell.selectedForSpy = true;
                otherCell.isFlipping = true;
                DungeonModel.Instance.addRoomAsVisited(otherCell.roomIndex);
                delay = 1f;
            }
            PlayerModel.Instance.exploMain.isMoving = true;
            StartCoroutine(teleportToPosition(delay, otherCell));
        }
        
        // Vases are tracked by id in vaseDiscoveredList, so each vase breaks once, independently
        // of the room's cleaned state.
        if (room.vase > 0 && !DungeonModel.Instance.vaseDiscoveredList.Contains(room.vase))
        {
            Debug.Log("you break the vase : " + room.vase);
            DungeonModel.Instance.vaseDiscoveredList.Add(room.vase);
            SoundHelper.Instance.play("exploration/vase");

            DungeonService.setRoomAsCleaned(cellToMove.roomIndex);
        }
        
        cellToMove.fillWithToken();
        refreshMap();
    }

    /// <summary>
    /// After the delay, places the token directly on the target cell, makes that room current,
    /// redraws the map, recenters the camera and refreshes the arrows; only then does it release
    /// isMoving.
    /// </summary>
    public IEnumerator teleportToPosition(float delay, Cell cellToMove)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("teleport ! at case : " + cellToMove.room.coordsAsString());
        characterToken.GetComponent<CharToken>().GetComponent<RectTransform>().localPosition = cellToMove.transform.localPosition;
        DungeonModel.Instance.currentRoomIndex = cellToMove.roomIndex;
        explorationMap.refreshMap();
        explorationMap.centerCameraOnCharacter();
        characterToken.GetComponent<CharToken>().refreshArrows();
        PlayerModel.Instance.exploMain.isMoving = false;
    }

    public void stopAutoMove()
    {
        isAutoMoving = false;
        this.currentRoomTargetInAutoMove = null;
    }

    public void hideModalAndMove()
    {
        hideModalWithSkillAndMove(null);
    }
    
    /// <summary>
    /// Resolves a monster or trap modal with the chosen skill and then walks into the room. A null
    /// skill does nothing. An avoid-fight skill hides the monster modal and plays the bait
    /// animation after 0.5 s. A trap-disabling skill marks the fight as avoided and plays the
    /// physical or magical trap animation.
    /// </summary>
    public void hideModalWithSkillAndMove(Skill skill)
    {
        if (skill == null)
        {
            return;
        }
        PlayerModel.Instance.exploMain.isMoving = true;
        
        
        if (monsterModal.activeSelf && skill.avoidFight)
        {
            monsterModal.GetComponent<MonsterModal>().hideWithAnimation();
            Invoke("delayedBaitAnimation", 0.5f);
            
        }
        if (trapModal.activeSelf && skill.disableTrap)
        {
            cellToMove.skillUsedToAvoidFight = true;
            switch (skill.counterType)
            {
                case DamageType.PHYSICAL:
                    cellToMove.GetComponent<Cell>().effectAnim.GetComponent<Animator>().SetTrigger("meca_trap");
                    break;
                case DamageType.MAGICAL:
                    cellToMove.GetComponent<Cell>().effectAnim.GetComponent<Animator>().SetTrigger("magic_trap");
                    break;
                default :
                    Debug.LogError("Anim for skill : " + skill.name + " not implemented");
                    break;
            }
            trapModal.GetComponent<TrapModal>().hideWithAnimation();
        }
        
        if (skill.sound != null)
        {
            abilitiesAudioSource.play("abilities/" + skill.sound);
        }
        // Wait before moving: 2 s when the skill has an effect id, which plays its cell animation
        // at once; 2 s with the token-hide animation at 0.4 s; otherwise 0.5 s.
        float timeToWaitBeforeMove = 2f;
        if (skill.effectId != 0)
        {
            monsterModal.SetActive(false);
            trapModal.SetActive(false);
            
            switch (skill.effectId)
            {
                case 10 :
                    cellToMove.GetComponent<Cell>().effectAnim.GetComponent<Animator>().SetTrigger("sleep");
                    break;
                case 12 :
                    cellToMove.GetComponent<Cell>().effectAnim.GetComponent<Animator>().SetTrigger("creeper_prison");
                    break;
                case 23 :
                    cellToMove.GetComponent<Cell>().effectAnim.GetComponent<Animator>().SetTrigger("disrupted");
                    break;
                case 41 :
                    cellToMove.GetComponent<Cell>().effectAnim.GetComponent<Animator>().SetTrigger("contamination");
                    break;
                case 43 :
                    cellToMove.GetComponent<Cell>().effectAnim.GetComponent<Animator>().SetTrigger("shroud");
                    break;
                default :
                    Debug.LogError("Anim for skill : " + skill.name + " not implemented");
                    break;
            }
            
        }
        else if (skill.playHideTokenAnimation)
        {
            Invoke("playSkillAnimationOnToken", 0.4f);
        }
        else
        {
            timeToWaitBeforeMove = 0.5f;
        }

        Invoke("moveToSelectedCell", timeToWaitBeforeMove);
    }
    
    

    /// <summary>
    /// Marks the cell so endOfMovement skips the fight, then plays the bait animation on the cell.
    /// </summary>
    public void delayedBaitAnimation()
    {
        cellToMove.skillUsedToAvoidFight = true;
        cellToMove.GetComponent<Cell>().effectAnim.GetComponent<Animator>().SetTrigger("bait");
    }

    public void playSkillAnimationOnToken()
    {
        monsterModal.SetActive(false);
        trapModal.SetActive(false);
        cellToMove.GetComponent<Cell>().animTokenDisabled();
    }

    /// <summary>
    /// True while any UI should block map clicks: character or team windows, dialogs, encounter
    /// modals and their pending state, confirmations, info popups, help windows and signs.
    /// shouldAuthorizeClick combines it with the anti-spam flags.
    /// </summary>
    public bool isAnyModalOpen()
    {
        if(PlayerModel.Instance.menusInstance.rightMenu != null && PlayerModel.Instance.menusInstance.rightMenu.IsCharacterWindowOpen())
        {
            return true;
        }
        if (teamModal != null && teamModal.activeSelf)
        {
            return true;
        }
        if (dialogModal.activeSelf)
        {
            return true;
        }
        if (monsterModal.activeSelf || trapModal.activeSelf || trapResultModal.activeSelf || treasureWindow.gameObject.activeSelf  || skillOutFightModal.activeSelf
            || secondaryEventModal.gameObject.activeSelf)
        {
            return true;
        }
        if ((PlayerModel.Instance.menusInstance.myTeamModal != null && PlayerModel.Instance.menusInstance.myTeamModal.gameObject.activeSelf) || PlayerModel.Instance.menusInstance.rightMenu.IsCharacterWindowOpen())
        {
            return true;
        }
        if (meetingTrapOrMonster)
        {
            return true;
        }
        if (introductionTextDisplayer.gameObject.activeSelf || confirmDialog.gameObject.activeSelf || confirmOpenTreasureDialog.gameObject.activeSelf || infoContainer.gameObject.activeSelf)
        {
            return true;
        }
        if (DevUtils.hasAnyHelpModalOpen() || RaycastDetector.hasAnyInfoContainerOpen(null))
        {
            return true;
        }
        if (signModal.gameObject.activeSelf)
        {
            return true;
        }
       
        return false;
    }

    /// <summary>
    /// Gate for map clicks. Any click first cancels auto-move, even one that is then refused.
    /// </summary>
    public bool shouldAuthorizeClick()
    {
        if (isAutoMoving)
        {
            this.stopAutoMove();
        }
        
        if (antiSpamSecurity)
        {
            return false;
        }
        if (isOpenOrCloseBonusChallengeContainer)
        {
            return false;
        }
        return !isAnyModalOpen() && !dialogModal.activeSelf;
    }

    public void justDidAnAction()
    {
        antiSpamSecurity = true;
        Invoke("resetAntiSpam", 0.5f);
    }

    public void resetAntiSpam()
    {
        antiSpamSecurity = false;
    }

    /// <summary>
    /// Opens the dialog of cellToMove's room. A dialog already open, or a room or dialog that is
    /// null, is logged and ignored. The alternative dialog wins when its condition holds; the
    /// initial one shows only when visible and the alternative has not been read; otherwise the
    /// modal is closed.
    /// </summary>
    public void showDialogModal()
    {
        if (dialogModal.activeSelf)
        {
            Debug.LogError("another dialog launch");
            return;
        }

        if (cellToMove.room == null || cellToMove.room.dialog == null)
        {
            Debug.LogError("cellToMove.room == null or dialog null");
            return;
        }

        if (cellToMove.room.hasAnAlternativeDialogRespectCondition())
        {
            Debug.Log("dialog alternative id = " + cellToMove.room.alternativeDialog.getDialogId());
            dialogModal.SetActive(true);
            dialogModal.GetComponent<DialogModal>().loadDialog(cellToMove.room.alternativeDialog, infoContainer);
        }
        else if (cellToMove.room.isInitialDialogVisible() && !cellToMove.room.hasReadAlternativeDialog())
        {
            Debug.Log("initial dialog (and not alternative) id = " + cellToMove.room.dialog.getDialogId());
            dialogModal.SetActive(true);
            dialogModal.GetComponent<DialogModal>().loadDialog(cellToMove.room.dialog, infoContainer);
        }
        else
        {
            dialogModal.SetActive(false);
        }
    }

    /// <summary>
    /// endFlip has already made the room current, so getCurrentCell is the monster room here. Once
    /// the group's dialog has been read, its groupIfDialogFinished replaces the normal group.
    /// </summary>
    public void showMonsterModal()
    {
        meetingTrapOrMonster = true;
        monsterModal.GetComponent<MonsterModal>().showWithAnimation();
        monsterModal.GetComponent<MonsterModal>().validButton.onClick.RemoveListener(hideModalAndMove);
        monsterModal.GetComponent<MonsterModal>().validButton.onClick.AddListener(hideModalAndMove);
        Room room = getCurrentCell().room;
        
        Group groupToLoad = room.getMonsterGroup();
        
        if (room.group.groupIfDialogFinished != null && room.group.dialog != null && PlayerModel.Instance.hasAlreadyReadDialog(room.group.dialog))
        {
            groupToLoad = room.group.groupIfDialogFinished;
        }
        
        monsterModal.GetComponent<MonsterModal>().loadUI(groupToLoad);
    }

    public void showTrapModal()
    {
        meetingTrapOrMonster = true;
        trapModal.GetComponent<TrapModal>().showWithAnimation();
        trapModal.GetComponent<TrapModal>().validButton.onClick.RemoveListener(hideModalAndMove);
        trapModal.GetComponent<TrapModal>().validButton.onClick.AddListener(hideModalAndMove);
        trapModal.GetComponent<TrapModal>().loadUI(getCurrentCell().room.trapId, getCurrentCell().room.trapLevel);
    }

    /// <summary>
    /// Opens the end-of-dungeon treasure window unless another modal blocks it; the music stops
    /// first. An exception from hasFinishDungeon is only logged.
    /// </summary>
    public void showTreasure()
    {
        if (isAnyModalOpen())
        {
            return;
        }
        MusicHelper.Instance.stop();
        treasureWindow.gameObject.SetActive(true);
        treasureWindow.play("exploration/end_dungeon");
        try
        {
            treasureWindow.hasFinishDungeon();
        }
        catch (Exception e) {
            Debug.LogError("Exception : " + e.StackTrace);
        }
    }

    public void activateContinueButtonOnTrapResult()
    {
        trapResultModal.GetComponent<TrapResultModal>().validButton.onClick.AddListener(delegate() { Invoke("hideTrapResult", 0.2F); });
    }
    
    /// <summary>
    /// Closes the trap result and clears the encounter flag. If the trap left no warrior alive, the
    /// game-over window follows.
    /// </summary>
    public void hideTrapResult()
    {
        trapResultModal.SetActive(false);
        meetingTrapOrMonster = false;

        if (!isAnyCharacterAlive())
        {
            displayGameOverWindow();
        }
    }

    /// <summary>
    /// The early return keeps the game-over window from being opened a second time.
    /// </summary>
    public void checkGameOver()
    {
        if (gameOverWindow.activeInHierarchy)
        {
            return;
        }
        if (!isAnyCharacterAlive())
        {
            displayGameOverWindow();
        }
    }
    
    /// <summary>
    /// True when at least one warrior has positive life. An empty team counts as all dead.
    /// </summary>
    public bool isAnyCharacterAlive()
    {
        foreach (Warrior w in PlayerModel.Instance.team.warriorList)
        {
            if (w.life > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts the fight with the group loaded in the monster modal. The dungeon snapshot is saved
    /// and the room marked cleaned before the fight scene loads, so on return the room no longer
    /// triggers.
    /// </summary>
    public void StartFight()
    {
        meetingTrapOrMonster = false;
        Group group = monsterModal.GetComponent<MonsterModal>().group;
        FightModel.Instance.monsterGroup = group;
        FightModel.Instance.fightEventType = cellToMove.room.getFightEvent();
        PlayerModel.Instance.dungeonInProgress = new DungeonInProgress(DungeonModel.Instance);
        PlayerModel.Instance.saveAll();
        DungeonService.setRoomAsCleaned(cellToMove.roomIndex);

        SceneTransition.LoadSceneWithStripFade("FightScene");
    }

    public void TakeTrap(int trapId)
    {
        monsterModal.SetActive(false);
    }
    
    public void showConfirmInspectSecondaryEvent(SecondaryEvent secondaryEvent)
    {
        secondaryEventModal.loadForSecondaryEvent(getCurrentCell().room.secondaryEvent);
        secondaryEventModal.showWithAnimation();
        SoundHelper.Instance.play("exploration/secondary_event");
    }

    /// <summary>
    /// In heroic dungeons the chest needs the heroic key; without it only a message is shown. On
    /// builds flagged by IsOnHackedAndroidVersion an ad is shown if ready, after an analytics
    /// event. The confirmation then opens the treasure through showTreasure.
    /// </summary>
    public void showConfirmOpenTreasure()
    {
        if (DungeonModel.Instance.isHeroic && !DungeonService.hasAHeroicKey())
        {
            infoContainer.showInfo(Strings.Get("YOU_NEED_THE_HEROIC_KEY_TO_OPEN_IT"));
            return;
        }

        if (DevUtils.IsOnHackedAndroidVersion())
        {
            Debug.Log("HACK = is on hacked version");
            if (Advertisement.IsReady())
            {
                Debug.Log("HACK = show ads");
                string eventName = "ADS_DISPLAYED";
                Dictionary<string,object> analyticsParams = new Dictionary<string,object>() { {"date", DateTime.UtcNow.ToString()} };
                DRAnalyticsUtils.SendAnalytics(eventName,analyticsParams);
                Advertisement.Show();
            }
        }
        
        confirmOpenTreasureDialog.load("OPEN_TREASURE", new Action(showTreasure));
    }
    
    /// <summary>
    /// Ignored while a move is running. Otherwise it spends the keys, marks the room cleaned, plays
    /// the door animation and walks into the room 2 s later; isMoving blocks other door actions
    /// meanwhile.
    /// </summary>
    public void openDoor(int numberOfKeys)
    {
        if (isMoving)
        {
            return;
        }

        refreshMap();
        characterToken.GetComponent<CharToken>().hideArrows();
        cellToMove.openDoor();
        DungeonService.removeKeys(numberOfKeys);
        DungeonService.setRoomAsCleaned(cellToMove.roomIndex);
        
        isMoving = true;
        Invoke("moveToSelectedCell", 2f);
        SoundHelper.Instance.play("exploration/door");
    }

    /// <summary>
    /// Same flow as openDoor, without spending keys; reached only through the password modal
    /// callback.
    /// </summary>
    public void openMagicDoor()
    {
        if (isMoving)
        {
            return;
        }
        refreshMap();
        characterToken.GetComponent<CharToken>().hideArrows();
        cellToMove.openDoor();
        DungeonService.setRoomAsCleaned(cellToMove.roomIndex);
        
        isMoving = true;
        Invoke("moveToSelectedCell", 2f);
        SoundHelper.Instance.play("exploration/door");
    }
    
    public void showGetAKey()
    {
        DungeonService.addAKey();
        SoundHelper.Instance.play("exploration/key");
        infoContainer.showInfo(Strings.Get("YOU_FOUND_A_KEY"));
    }
    
    /// <summary>
    /// Plays the click sound, then asks to leave the dungeon unless a dialog is open. exitDungeon
    /// runs only on confirmation.
    /// </summary>
    public void showConfirmDialog()
    {
        SoundHelper.Instance.play("button_click");
        if (dialogModal.activeSelf)
        {
            return;
        }
        confirmDialog.load("CONFIRM_EXIT", new Action(exitDungeon));
    }

    /// <summary>
    /// Toggles the team modal, reloading the team each time it opens.
    /// </summary>
    public void showMyTeamModal()
    {
        if (teamModal.activeSelf)
        {
            teamModal.SetActive(false);
            return;
        }
        teamModal.GetComponent<MyTeamModal>().loadTeam();
        teamModal.SetActive(true);
    }

    public void showPotionModal()
    {
        teamModal.SetActive(false);
    }
    
    /// <summary>
    /// Clears the dungeon state and the saved run, then lets the dungeon model save if needed with
    /// saveSuccess/saveError as callbacks. Any exception falls back to leaving directly through
    /// ExitSecurity.
    /// </summary>
    public void exitDungeon()
    {
        try
        {
            DungeonModel.Instance.cleanRoomInformations();
            PlayerModel.Instance.dungeonInProgress = new DungeonInProgress();
            saveGameService = new SaveGameResultService(new Action(saveSuccess), new Action(saveError));
            DungeonModel.Instance.checkNeedSaveBeforeExit(saveGameService);
        }
        catch (System.Exception)
        {
            ExitSecurity();
        }
    }

    public void ExitSecurity()
    {
        DungeonModel.Instance.exitDungeon();
    }
    
    /// <summary>
    /// Stops the music, shows the game-over window and hides the fighter detail if it is shown. The
    /// saved dungeon is cleared, so the dead run cannot be resumed.
    /// </summary>
    public void displayGameOverWindow()
    {
        MusicHelper.Instance.stop();
        Debug.Log("displayGameOverWindow");
        gameOverWindow.SetActive(true);
        if (GameObject.Find("FighterDetail") != null)
        {
            GameObject.Find("FighterDetail").SetActive(false);
        }
        gameOverWindow.GetComponent<GameOverWindow>().beginShading();
        PlayerModel.Instance.dungeonInProgress.dungeon = null;
        PlayerModel.Instance.dungeonInProgress.Save();
    }
    
    public void saveSuccess()
    {
        DungeonModel.Instance.exitDungeon();
    }
    
    /// <summary>
    /// Shows an error message yet still leaves the dungeon, so a failed save does not keep the
    /// player inside.
    /// </summary>
    public void saveError()
    {
        infoContainer.showInfo("ERROR: please try again or contact the devs");
        DungeonModel.Instance.exitDungeon();
    }

    /// <summary>
    /// Mobile layout: mostly larger scales and shifted anchors than setExploDefaultPosition (sign
    /// modal 0.8 instead of 0.5, dialog 1.2 instead of 1). It also swaps in the mobile
    /// bonus-challenge animator. Both methods set the same elements, so an element added to one
    /// needs a value in the other.
    /// </summary>
    public void adaptExploForMobile()
    {
        //Barre de skills pour mobile
        skillsBar.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        skillsBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(35f, 0f);
        
        //Challenge
        bonusChallengeContainer.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("animations/explo/BonusChallengeAnimator_mobile") as RuntimeAnimatorController;
        bonusChallengeContainer.GetComponent<RectTransform>().localScale = new Vector2(1.6f, 1.6f);
        bonusChallengeContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -140f);
        
        //Mode text
        gameModeText.GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.8f);
        
        //Key
        keysGlobalContainer.GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
        keysGlobalContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(240f, -36f);
        
        //Bouton camera
        cameraImage.GetComponent<RectTransform>().localScale = new Vector2(1.4f, 1.4f);
        cameraImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-40f, 35f);
        
        //Modals:
        
        //skillOutFightModal
        skillOutFightModal.GetComponent<RectTransform>().localScale = new Vector2(2f, 2f);
        skillOutFightModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 5f);
        
        //trapModal
        trapModal.GetComponent<RectTransform>().localScale = new Vector2(1.4f, 1.4f);
        
        //trapResultModal
        trapResultModal.GetComponent<RectTransform>().localScale = new Vector2(1.4f, 1.4f);
        
        //monsterModal
        monsterModal.GetComponent<RectTransform>().localScale = new Vector2(1.4f, 1.4f);
        
        //secondaryEventModal
        secondaryEventModal.GetComponent<RectTransform>().localScale = new Vector2(1.4f, 1.4f);

        //confirmOpenTreasureDialog
        confirmOpenTreasureDialog.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        
        //treasureWindow
        treasureWindow.GetComponent<RectTransform>().localScale = new Vector2(1.3f, 1.3f);
        treasureWindow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 5f);
        
        //signModal
        signModal.GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.8f);
        signModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 160f);
        
        //passwordModal
        passwordModal.GetComponent<RectTransform>().localScale = new Vector2(1.3f, 1.3f);
        passwordModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        
        //confirmDialog
        confirmDialog.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        
        //infoContainer
        infoContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        
        //dialogModal
        dialogModal.GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
        dialogModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 61f);
        
        //introductionTextDisplayer
        introductionTextDisplayer.mask.GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.8f);
    }
    
    /// <summary>
    /// Desktop and pad layout, applied in LoadMenu when not on mobile. It loads the default
    /// bonus-challenge animator and closes the panel, which the console branch of LoadMenu then
    /// reopens.
    /// </summary>
    public void setExploDefaultPosition()
    {
        //Barre de skills
        skillsBar.GetComponent<RectTransform>().localScale = new Vector2(0.7f, 0.7f);
        skillsBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(24.2f, 18f);
        
        //Challenge
        bonusChallengeContainer.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("animations/explo/BonusChallengeAnimator") as RuntimeAnimatorController;
        bonusChallengeContainer.GetComponent<Animator>().SetTrigger("close");
        bonusChallengeContainer.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        bonusChallengeContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -90f);
        
        //Mode text
        gameModeText.GetComponent<RectTransform>().localScale = new Vector2(0.5f, 0.5f);
        
        //Key
        keysGlobalContainer.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        keysGlobalContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(200f, -30f);
        
        //Bouton camera
        cameraImage.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        cameraImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30f, 25f);

        //Modals:

        //skillOutFightModal
        skillOutFightModal.GetComponent<RectTransform>().localScale = new Vector2(1.5f, 1.5f);
        skillOutFightModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 25f);
        
        //trapModal
        trapModal.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        
        //trapResultModal
        trapResultModal.GetComponent<RectTransform>().localScale = new Vector2(1.1f, 1.1f);
        
        //monsterModal
        monsterModal.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        
        //secondaryEventModal
        secondaryEventModal.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);

        //confirmOpenTreasureDialog
        confirmOpenTreasureDialog.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 20f);
        
        //treasureWindow
        treasureWindow.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        treasureWindow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        
        //signModal
        signModal.GetComponent<RectTransform>().localScale = new Vector2(0.5f, 0.5f);
        signModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 100f);
        
        //passwordModal
        passwordModal.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        passwordModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 25f);
        
        //confirmDialog
        confirmDialog.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 25f);
        
        //infoContainer
        infoContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 25f);
        
        //dialogModal
        dialogModal.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        dialogModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 51f);
        
        //introductionTextDisplayer
        introductionTextDisplayer.mask.GetComponent<RectTransform>().localScale = new Vector2(0.5f, 0.5f);
    }
    
}
