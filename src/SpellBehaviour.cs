/*
 * Drives one spell button in combat. Hover shows a detail tooltip, a click or gamepad A press
 * selects the spell, and dragging carries the icon under the cursor and drops it on the focused
 * fighter. Selection goes through FightModel.Instance.fightMain and the launcher CharInFight. The
 * drink-potion spell opens the potion panel instead of targeting. Every frame the button refreshes
 * its icon, lock marker, highlight and resource-disabled overlay. The static
 * FightMain.draggedSpell links OnBeginDrag to OnEndDrag.
 */
using Facebook.Unity;
using InControl;
using System.Linq;
using System.Diagnostics;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpellBehaviour : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// Id of the spell that opens the potion panel. This spell is never dragged, and its hover,
	/// click and selection are refused in heroic, arena and pirate dungeons.
	/// </summary>
	private const int DRINK_POTION_SPELL_ID = 42;

	public GameObject ico;
	public GameObject spellDetailContainer;
	public GameObject highlightImage;
	public Image circleBorder;
	public GameObject unhoverImage;
	public GameObject disableImage;
	public Vector3 initialPosition;
	public Transform initialParent;
	/// <summary>
	/// True only between OnBeginDrag and OnEndDrag. showDetail checks it so no tooltip opens while
	/// the icon is carried.
	/// </summary>
	private bool isDragging;
	public Button upButton;
	public Image lockImage;
	public Image lvl;
	public int spellId;
	public bool isPreselected;
	public bool isSelected;
	public int spellPosition;
	public CharInFight launcherFighter;
	public bool isLocked = false;

	public SpellBehaviour()
	{
		this.isLocked = false;

		if (this.upButton != null)
		{
			this.upButton.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	private void Start()
	{
		// Starts deselected. This also sets showAllLifeBar to true and hides the tooltip.
		this.unselect();

		if (this.launcherFighter != null)
		{
			this.spellDetailContainer.GetComponent<SpellDetailContainer>().LoadSpell(GameModel.Instance.spellList.ElementAt(spellId), this.launcherFighter);
		}
	}

	// Update is called once per frame
	private void Update()
	{
		// Swaps the icon sprite whenever its name differs from the spell's sprite name, so a new
		// spellId shows its icon on the next frame.
		Spell spell = GameModel.Instance.spellList.ElementAt(spellId);

		if(!this.ico.GetComponent<Image>().sprite.name.Equals(spell.getSpriteName()))
		{
			this.ico.GetComponent<Image>().sprite = Resources.Load<Sprite>(spell.getSpriteName());
		}
	}

	private void LateUpdate()
	{
		//active l'action MouseOver de SpellBehaviour
		RaycastHit hit = new RaycastHit();
		// Raycasts from the mouse every frame and sends OnMouseOver to the hit collider.
		// DontRequireReceiver avoids an error when nothing on it handles the message.
		Ray inputRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(inputRay, out hit))
		{
			hit.collider.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
		}

		if (this.lockImage != null)
		{
			this.lockImage.gameObject.SetActive(this.isLocked);
		}

		// The highlight shows while the spell is selected, or while it is preselected and a
		// gamepad is in use.
		if (this.isSelected || (DevUtils.hasAGamePad() && this.isPreselected))
		{
			this.highLight();
		}
		else
		{
			this.highLightOff();
		}

		// When a fighter is focused on mobile, the highlight grows to 2.3 times; otherwise it is 2
		// times.
		if (FightMain.fighterFocused != null && DevUtils.isMobile())
		{
			this.highlightImage.GetComponent<RectTransform>().localScale = new Vector2(2.3f, 2.3f);
		}
		else
		{
			this.highlightImage.GetComponent<RectTransform>().localScale = new Vector2(2f, 2f);
		}

		// Buttons without a launcher, such as those loaded through loadSpellForWarrior, skip
		// gamepad selection and the resource check.
		if (this.launcherFighter == null)
		{
			return;
		}
		

		// A gamepad A press selects the preselected spell, unless a popup with focus is open.
		if (PlayerBindings.Instance.bindings.A.WasPressed && this.isPreselected && !RaycastDetector.isAnyPopupWithFocusOpened())
		{
			this.select();
		}
		
		// A non-null message from the launcher means it lacks resources for this spell, so the
		// disabled overlay is shown.
		if(this.launcherFighter.getMessageErrorNotEnoughResources(GameModel.Instance.spellList.ElementAt(spellId)) == null)
		{
			this.disableImage.SetActive(false);
		}
		else
		{
			this.disableImage.SetActive(true);
		}
	}

	public void loadSpellForLauncher(int spellId, CharInFight launcher)
	{
		this.spellId = spellId;
		this.launcherFighter = launcher;

		if (launcher == null)
		{
			return;
		}

		// Only spells in the class's initial locked list are tested. They stay locked until the
		// warrior's unlockedSpell contains them.
		if (launcher.warrior.getClasse().initialLockedSpellList.Contains(spellId))
		{
			this.isLocked = !(launcher.warrior.unlockedSpell.Contains(spellId));
		}
		this.spellDetailContainer.GetComponent<SpellDetailContainer>().LoadSpell(GameModel.Instance.spellList.ElementAt(spellId), this.launcherFighter);
	}

	public void loadSpellForWarrior(int spellId, Warrior warrior)
	{
		this.spellId = spellId;
		this.spellDetailContainer.GetComponent<SpellDetailContainer>().LoadSpell(GameModel.Instance.spellList.ElementAt(spellId), warrior);
	}

	public void keyShortcutPressed()
	{
		if (!this.isSelected)
		{
			UnityEngine.Debug.Log("select");
			// select is called by name through Invoke, 0.1 seconds later, so renaming select would
			// stop this shortcut from working.
			this.Invoke("select", 0.1f);
		}
		else
		{
			UnityEngine.Debug.Log("unselect");
			this.unselect();
			FightModel.Instance.fightMain.unselectSpell();
		}
	}

	public void preSelect()
	{
		this.isPreselected = true;
		this.highlightImage.SetActive(true);
	}

	public void removePreselection()
	{
		this.isPreselected = false;
		this.highlightImage.SetActive(false);

		this.hideDetail();
	}

	public void select()
	{
		UnityEngine.Debug.Log("select spell");

		// Selection is refused when there is no fightMain, when the spell is locked, or while
		// fightMain forbids selecting spells.
		if (FightModel.Instance.fightMain == null || this.isLocked || !FightModel.Instance.fightMain.canSelectSpell)
		{
			return;
		}

		Spell spell = GameModel.Instance.spellList.ElementAt(spellId);
		FightModel.Instance.showAllLifeBar = false;

		//SI LE PERSONNAGE N A PAS ASSEZ DE MANA/RUNE EUH - RAGE, ON AFFICHE UNE ERREUR ET ON STOP
		string messageError = this.launcherFighter.getMessageErrorNotEnoughResources(spell);
		// When resources are short, the localized error is shown and the current selection stays
		// unchanged.
		if (messageError != null)
		{
			FightModel.Instance.fightMain.infoContainer.showInfo(Strings.Get(messageError));
			return;
		}

		// Clears every other selection before marking this one, so at most one spell of this
		// launcher is selected.
		FightModel.Instance.fightMain.unselectSpell();
		this.launcherFighter.unselectAllSpells();
		this.isSelected = true;
		this.spellDetailContainer.SetActive(false);

		//ON AFFICHE LES DIFFERENTES POTIONS
		if (spell.isSupportSpell && spell.spellId == DRINK_POTION_SPELL_ID)
		{

			// In these dungeons the method returns after isSelected is already true, and no potion
			// panel opens.
			if (DungeonModel.Instance.isHeroic || DungeonModel.Instance.isArenaDungeon || DungeonModel.Instance.dungeonType == DungeonType.PIRATE)
			{
				return;
			}

			this.launcherFighter.showPotionsPanel();

		}
		//ON CACHE LE PANEL DES POTIONS SI ON LANCE UN AUTRE SORT
		else
		{
			// Any other spell hides the potion panel and hands the spell and launcher to
			// fightMain, which then handles targeting.
			this.launcherFighter.hidePotionsPanel(false);
			FightModel.Instance.fightMain.selectSpellForChar(spell, this.launcherFighter);
		}

	}

	public void unselect()
	{
		this.isSelected = false;
		FightModel.Instance.showAllLifeBar = true;
		this.spellDetailContainer.SetActive(false);
	}

	public void highLight()
	{
		this.highlightImage.SetActive(true);
	}

	public void highLightOff()
	{
		this.highlightImage.SetActive(false);
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Hover does nothing while fight interaction is blocked or the spell is locked.
		if (!FightModel.Instance.canInteract() || this.isLocked)
		{
			return;
		}

		if (this.spellId == DRINK_POTION_SPELL_ID)
		{
			if (DungeonModel.Instance.isHeroic || DungeonModel.Instance.isArenaDungeon || DungeonModel.Instance.dungeonType == DungeonType.PIRATE)
			{
				return;
			}
		}

		if (this.unhoverImage != null)
		{
			this.unhoverImage.SetActive(false);
		}

		this.showDetail();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (this.unhoverImage != null)
		{
			this.unhoverImage.SetActive(true);
		}
		this.hideDetail();

	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!FightModel.Instance.canInteract())
		{
			UnityEngine.Debug.Log("can't interact");
			return;
		}

		if (this.spellId == DRINK_POTION_SPELL_ID)
		{
			if (DungeonModel.Instance.isHeroic || DungeonModel.Instance.isArenaDungeon || DungeonModel.Instance.dungeonType == DungeonType.PIRATE)
			{
				return;
			}
		}

		// Pointer down toggles selection. While any help window is open, it only clears
		// fightMain's selected spell.
		if (!this.IsAnyWindowOpen())
		{
			Spell spell = GameModel.Instance.spellList.ElementAt(spellId);

			// Pressing a selected spell unselects it. For support spells it then hides the potion
			// panel (drink potion) or calls showSpells (all other support spells).
			if (isSelected)
			{
				this.unselect();

				FightModel.Instance.fightMain.unselectSpell();

				if (spell.isSupportSpell)
				{
					//ON ENLEVE LE PANEL DES POTIONS

					if (spell.spellId == DRINK_POTION_SPELL_ID)
					{
						UnityEngine.Debug.Log("hide potion");
						
						//ON AFFICHE LES SORTS D'ATTAQUES MAINTENANT
						this.launcherFighter.hidePotionsPanel(true);
					}
					else
					{
						this.launcherFighter.showSpells();
					}
				}
			}
			else
			{
				// Selecting a support spell also hides the character's spells.
				this.select();

				
				if (spell.isSupportSpell) {
					this.launcherFighter.hideCharSpells();
				}
			}
		}
		else
		{
			UnityEngine.Debug.Log("modal open");
			FightModel.Instance.fightMain.unselectSpell();
		}
		// Runs on every path. showDetail applies its own lock, drag and open-info checks.
		this.showDetail();
	}

	public void lockedCircle()
	{
		// Sets the border sprite for the locked look. The gold, unlocked and selected variants
		// below differ only by sprite and tint.
		this.circleBorder.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/fight/UI/spell_circle_grey");

	}

	public void unlockedCircle()
	{
		this.circleBorder.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/fight/UI/spell_circle_border");

	}

	public void goldCircle()
	{
		this.circleBorder.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/fight/UI/spell_circle_gold");
		// Dims the gold border to grey 160/160/160. selectedCircle sets the tint back to white.
		this.circleBorder.GetComponent<Image>().color = ColorsUtil.colorFromRGB(160, 160, 160);
	}

	public void selectedCircle()
	{
		this.circleBorder.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/fight/UI/spell_circle_gold_selected");
		this.circleBorder.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
	}

	public void spellLvl(int level)
	{
		// Loads the roman-numeral sprite for the level; for example, level 3 loads
		// sprites/spells/roman_3.
		this.lvl.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/spells/roman_" + level);
	}

	public bool IsAnyWindowOpen()
	{
		// True as soon as any object tagged helpWindow is active.
		GameObject[] helpWindows = GameObject.FindGameObjectsWithTag("helpWindow");
		foreach (GameObject helpWindow in helpWindows)
		{
			if (helpWindow.activeSelf)
			{
				return true;
			}
		}
		return false;
	}

	public void showDetail()
	{
		if (this.isLocked || this.isDragging)
		{
			return;
		}

		// No tooltip opens while any object tagged infoContainer is active.
		GameObject[] infoContainers = GameObject.FindGameObjectsWithTag("infoContainer");
		foreach (GameObject infoContainer in infoContainers)
		{
			if (infoContainer.activeSelf)
			{
				return;
			}
		}

		if (this.launcherFighter != null)
		{
			// Reloads the details on each show so they reflect the launcher's current state.
			this.spellDetailContainer.GetComponent<SpellDetailContainer>().LoadSpell(GameModel.Instance.spellList.ElementAt(spellId), this.launcherFighter);
		}
		
		this.spellDetailContainer.SetActive(true);
	}

	public void hideDetail()
	{
		this.spellDetailContainer.SetActive(false);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		// The potion spell and any scene other than FightScene never start a drag.
		if (this.spellId == DRINK_POTION_SPELL_ID)
		{
			return;
		}

		if (!SceneManager.GetActiveScene().name.Equals("FightScene"))
		{
			return;
		}
		this.isDragging = true;
		// Turns off the launcher's spell icon animator for the duration of the drag.
		FightModel.Instance.fightMain.launcher.GetComponent<CharInFight>().spellIconAnimator.enabled = false;

		// Publishes the dragged icon and saves its place. OnEndDrag uses both to put it back.
		FightMain.draggedSpell = this.gameObject;
		this.initialPosition = this.transform.position;
		this.initialParent = this.transform.parent;

		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		// Reparents the icon to the root Canvas while it is dragged. OnEndDrag restores the saved
		// parent.
		this.transform.SetParent(canvas.transform);

		Vector2 localPoint;
		// Converts the mouse position into the canvas's local space, then back to world space, so
		// the icon sits under the cursor.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out localPoint);
		this.transform.position = canvas.transform.TransformPoint(localPoint);

		// Dragging an unselected spell selects it through OnPointerDown. Passing null is fine
		// because OnPointerDown never reads eventData.
		if (!this.isSelected)
		{
			this.unselect();
			this.OnPointerDown(null);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (this.spellId == DRINK_POTION_SPELL_ID)
		{
			return;
		}

		if (!SceneManager.GetActiveScene().name.Equals("FightScene"))
		{
			return;
		}

		this.spellDetailContainer.SetActive(false);

		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		Vector2 localPoint;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out localPoint);
		this.transform.position = canvas.transform.TransformPoint(localPoint);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!SceneManager.GetActiveScene().name.Equals("FightScene"))
		{
			return;
		}

		// A drop on a focused fighter calls that fighter's PointerDown. A drop anywhere else
		// cancels the selection and, for support spells, shows the spells again.
		if (FightMain.fighterFocused != null)
		{
			FightMain.fighterFocused.PointerDown();
			FightModel.Instance.fightMain.launcher.GetComponent<CharInFight>().spellIconAnimator.enabled = false;
		}
		else
		{
			this.unselect();

			FightModel.Instance.fightMain.unselectSpell();

			Spell spell = GameModel.Instance.spellList.ElementAt(spellId);
			if (spell.isSupportSpell)
			{
				//ON AFFICHE LES SORTS D'ATTAQUES MAINTENANT
				this.launcherFighter.showSpells();
			}
		}

		isDragging = false;

		// draggedSpell is null when OnBeginDrag returned early, and then the icon was never moved.
		if (FightMain.draggedSpell == null)
		{
			return;
		}

		FightMain.draggedSpell = null;
		this.transform.SetParent(this.initialParent);
		this.transform.position = this.initialPosition;

		Spell droppedSpell = GameModel.Instance.spellList.ElementAt(spellId);
		// SetParent appends the icon as the last child, so support spells restore their
		// spellPosition index to keep their order.
		if (droppedSpell.isSupportSpell)
		{
			this.transform.SetSiblingIndex(spellPosition);
		}
	}
}
