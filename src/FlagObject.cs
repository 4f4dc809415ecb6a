/*
 * Drives one quest marker on the campaign map. loadForQuestFinished picks the marker sprite
 * through getSpriteForQuestFinished, then sizes and places the image, shadow and selector by quest
 * kind: manor, endless tower or plain dungeon. Clicking calls unselectAllFlag, marks this marker
 * selected and asks the campaign screen to show the quest details. Each LateUpdate then switches
 * the container's Animator and the selector from the selected flag. Since the class also runs in
 * edit mode, LateUpdate writes a preview sprite until real data is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

[ExecuteInEditMode]
public class FlagObject : MonoBehaviour
{
    public GameObject flagContainer;
    public Image flagImage;
    public Image shadow;
    public GameObject selector;
    public bool selected;
    public float initialScale = 1.0f;

    public Quest quest { get; set; }

    public bool isManor;
    public bool isInfiniteDungeon;

    bool loaded;

    void Awake()
    {
        // Scale is applied in Awake so the marker has its size before the first frame, and z stays
        // 1 so only width and height change.
        transform.localScale = new Vector3(initialScale, initialScale, 1.0f);
    }

    // Use this for initialization
    public void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }

    void LateUpdate()
    {
        // Disabling the Animator would freeze whatever scale the selection animation left, so
        // while unselected the container's scale is reset to 1 by hand every frame.
        if (!selected)
        {
            flagContainer.GetComponent<Animator>().enabled = false;
            flagContainer.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        } else
        {
            flagContainer.GetComponent<Animator>().enabled = true;
        }

        // loaded is set only by loadForQuestFinished, so in the editor the preview sprite is
        // rewritten every frame until quest data arrives. The preview is chosen by the inspector
        // flags isManor and isInfiniteDungeon, not by the quest.
        if(Application.isEditor && !loaded) {
			if(isManor) {
				flagImage.sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_1/manor_100");
            } else if(isInfiniteDungeon) {
				flagImage.sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/neverending_tower");
            } else {
				flagImage.sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_1/dungeon_done_all_gems");
			}
		}

        selector.SetActive(selected);
	}

	void OnMouseOver()
	{
        flagImage.color = new Color(1, 1, 1, 0.9f);
    }
    void OnMouseExit()
    {
        flagImage.color = new Color(1, 1, 1, 1);
    }

    public void OnMouseDown()
    {
        // unselectAllFlag runs before selected is set, so whatever it resets cannot overwrite this
        // marker's new selection.
        PlayerModel.Instance.campaignMain.unselectAllFlag();
        selected = true;
        PlayerModel.Instance.campaignMain.loadQuestInfo(quest);
    }

    public void loadForQuestFinished(QuestFinished questFinished)
    {

		loaded = true;

		// The progress record is looked up by the assigned quest's number, so the quest must be
		// set (through SetQuest or the property) before this call.
		Sprite sprite = FlagObject.getSpriteForQuestFinished(PlayerService.getQuestFinishedInformation(quest.number));

        flagImage.sprite = sprite;

        if (quest.isManor)
        {
			flagImage.GetComponent<RectTransform>().localScale = new Vector2(0.8f,0.8f);
            flagImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,20);

            shadow.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
            shadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -60);

            selector.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        } else if (quest.isInfiniteDungeon)
        {
			flagImage.GetComponent<RectTransform>().localScale = new Vector2(1.3f, 1.3f);
            flagImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);

            shadow.GetComponent<RectTransform>().localScale = new Vector2(1.5f, 1.5f);
            shadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);

			selector.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		} else
        {
			flagImage.GetComponent<RectTransform>().localScale = new Vector2(0.5f, 0.5f);
            flagImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

            shadow.GetComponent<RectTransform>().localScale = new Vector2(0.5f, 0.5f);
            shadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);

            selector.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5);
        }
    }

    public void SetQuest(Quest quest)
    {
        this.quest = quest;
    }

	public static Sprite getSpriteForQuestFinished(QuestFinished questFinished) {
		// questId is used as a position in the game's quest list, so it must be a valid index
		// there. The quest found there, not the record itself, decides the icon kind and the theme
		// folder.
		Quest foundQuest = GameModel.Instance.GetQuestList().ElementAt(questFinished.questId);

		Sprite sprite;
		int themeNumber = foundQuest.dungeon.theme;

		// Manor icons step every 20 percent. For example, 45 is below 60 but not below 40, giving
		// manor_40, and any value of 100 or more gives manor_100.
		if(foundQuest.isManor) {
			//manor
			if(questFinished.pourcentAchieved < 20) {
				sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/manor_0");
			} else if(questFinished.pourcentAchieved < 40) {
				sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/manor_20");
			} else if(questFinished.pourcentAchieved < 60) {
				sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/manor_40");
			} else if(questFinished.pourcentAchieved < 80) {
				sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/manor_60");
			} else if(questFinished.pourcentAchieved < 100) {
				sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/manor_80");
			} else {
				sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/manor_100");
			}

		} else if(foundQuest.isInfiniteDungeon) {
			//neverending tower
			sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/neverending_tower");

		} else {
			// normal dungeon
			if(PlayerService.hasFinishQuest(questFinished.questId)) {
				// Only exactly 200 gets the heroic icon and only exactly 100 gets the all-gems
				// icon. A finished dungeon at, say, 150 or 80 falls through to the plain done
				// icon.
				bool heroic = questFinished.pourcentAchieved == 200;
				if(heroic) {
					//afficher un blason special
					sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/dungeon_heroic_done");
				}
				else if(questFinished.pourcentAchieved == 100) {
					//finir a 100
					sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/dungeon_done_all_gems");
				}else {
					sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/dungeon_done");
				}
			} else {
				// Unfinished dungeons get the theme's plain dungeon icon whatever their
				// percentage.
				sprite = Resources.Load<Sprite>("sprites/campaign/map_icons/theme_"+themeNumber+"/dungeon");
			}
		}

		return sprite;

	}

	public void playSound(string sound) {
		SoundHelper.Instance.play("campaign/dungeon_spawn");
	}
}
