/*
 * Draws one talent slot in the tree: its icon, its "level/max" count, its lock state and the hover
 * panels that preview the current and next level. Every LateUpdate it reloads its talent from the
 * selected warrior, so the slot keeps up with upgrades and resets. It reaches the one shared
 * TalentLevelDetail through equipmentMain: selecting the slot opens that panel, and the panel's
 * talentUpgraded flag tells the slot to rebuild its hover. With a gamepad, each slot handles its
 * own selection marker, hover state, A-button hint and A press, and keeps the parent
 * MenuWithSelectableElements in sync.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentDisplayer : ButtonMenuSelectable {

    public Image talentImage;
    public Text talentPointsText;

    public GameObject greyItImage;
    public GameObject lockImage;
    public Image circleBorder;

    public Button upButton;

    public GameObject hoverContainer;
    public TalentHover talentHover;
    /// <summary>
    /// Set by refresh only when a next level exists to preview, and read by Hover to decide whether
    /// the level-up panel is shown.
    /// </summary>
    bool needDisplayTalentHoverLevelUp = false;
    public TalentHover talentHoverLevelUp;

    public GameObject talentSelected;
    public TalentLevelDetail talentLevelDetail;

    /// <summary>
    /// Stays at -1 until LoadForTalentId assigns a talent, and LateUpdate skips reloading while it
    /// is -1.
    /// </summary>
    int linkedTalentId = -1;

    // Use this for initialization
    void Start()
    {
        base.Start();
        // This is the single detail panel owned by equipmentMain, shared by every slot, so its
        // fields act as shared state between the slots and the panel.
        this.talentLevelDetail = PlayerModel.Instance.equipmentMain.talentLevelDetail;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        base.LateUpdate();
        if (this.linkedTalentId != -1)
        {
            // Reloaded every frame so the level text and lock state follow the warrior.
            // TalentHover ignores repeat loads unless forceRefresh is set, so this does not
            // rebuild the stat widgets each frame.
            this.LoadForTalentId(this.linkedTalentId);
        }

        // Upgrade sets this flag. The first slot whose LateUpdate reaches this check forces its
        // hover to rebuild, refreshes itself and clears the flag.
        if (this.talentLevelDetail.talentUpgraded)
        {
            this.talentHover.forceRefresh = true;
            this.refresh();
            this.talentLevelDetail.talentUpgraded = false;
        }

        if (DevUtils.hasAGamePad() && this.gameObject.activeInHierarchy)
        {
            // Every active slot asks the parent menu to resync its selection and element count
            // every frame, so the menu keeps up after the tree is rebuilt.
            this.GetComponentInParent<MenuWithSelectableElements>().refreshSelectedElement();
            this.GetComponentInParent<MenuWithSelectableElements>().ReloadNumberOfElements();

            this.talentSelected.SetActive(this.isSelected);

            if (this.isSelected)
            {
                this.Hover();
            }
            else
            {
                this.ExitHover();
            }

            if (this.isSelected)
            {
                // The A-button hint is only shown while the warrior has points and this talent
                // accepts an upgrade, the same two checks openTalentLevelDetail makes.
                if (EquipmentMain.selectedWarrior.talentPoints > 0 && EquipmentMain.selectedWarrior.canUpgradeTalent(this.linkedTalentId))
                {
                    PlayerModel.Instance.equipmentMain.talentPanel.buttonAForInfo.gameObject.SetActive(true);
                }
                else
                {
                    PlayerModel.Instance.equipmentMain.talentPanel.buttonAForInfo.gameObject.SetActive(false);
                }
            }

            // An A press is ignored while the detail panel is already open, so a press there is
            // not taken again by the selected slot.
            if (
           PlayerBindings.Instance.bindings.A.WasPressed
           && this.isSelected
           && !this.talentLevelDetail.gameObject.activeInHierarchy)
            {
                this.validateAction();
            }
        }
    }

    public override void validateAction()
    {
        this.openTalentLevelDetail();
    }

    public void Hover()
    {
        // The upgrade arrow shows only for a talent that is below max level and currently
        // upgradeable.
        if (!EquipmentMain.selectedWarrior.isTalentLevelMax(this.linkedTalentId) && EquipmentMain.selectedWarrior.canUpgradeTalent(this.linkedTalentId))
        {
            this.upButton.gameObject.SetActive(true);
        }
        this.talentHover.gameObject.SetActive(true);
        // SetParent makes the hover container the last child of the grandparent, so Unity UI draws
        // it after, and therefore above, the neighbouring slots.
        this.hoverContainer.gameObject.transform.SetParent(this.transform.parent.parent);

        if (this.needDisplayTalentHoverLevelUp)
        {
            this.talentHoverLevelUp.gameObject.SetActive(true);
        }
    }

    public void ExitHover()
    {
        this.upButton.gameObject.SetActive(false);
        this.talentHover.gameObject.SetActive(false);
        this.talentHoverLevelUp.gameObject.SetActive(false);
    }

    public void openTalentLevelDetail()
    {
        // Opening is refused with no talent points or when the talent cannot be upgraded, so the
        // detail panel only appears when its Upgrade can actually spend a point.
        if (EquipmentMain.selectedWarrior.talentPoints < 1)
        {
            return;
        }

        if (!EquipmentMain.selectedWarrior.canUpgradeTalent(this.linkedTalentId))
        {
            return;
        }

        this.talentLevelDetail.linkedTalentId = this.linkedTalentId;
        // The current menu index goes along with the panel. Upgrade copies it into TalentPanel,
        // which restores the gamepad selection when it rebuilds the tree.
        this.talentLevelDetail.selectedTalentIndex = this.transform.GetComponentInParent<MenuWithSelectableElements>().currentSelectedItem;
        this.talentLevelDetail.refresh();
        this.talentLevelDetail.gameObject.SetActive(true);
    }

    public int LoadedTalentId()
    {
        return this.linkedTalentId;
    }

    public void LoadForTalentId(int talentId)
    {
        this.linkedTalentId = talentId;
        this.refresh();
    }

    public void refresh()
    {
        Warrior warrior = EquipmentMain.selectedWarrior;
        if (warrior == null)
        {
            // With no selected warrior, a fake one is created and stored globally, so the later
            // calls through EquipmentMain.selectedWarrior see the same object.
            warrior = LevelDesignTestHelper.fakeWarriorForSkillTree();
            EquipmentMain.selectedWarrior = warrior;
        }

        var talent = GameModel.Instance.getTalentWithId(this.linkedTalentId);
        // A missing sprite is only logged. The assignment below still runs and sets a null sprite.
        if (Resources.Load<Sprite>(talent.getPicturePath()) == null)
        {
            Debug.LogError("impossible to find image : " + talent.getPicturePath());
        }
        this.talentImage.sprite = Resources.Load<Sprite>(talent.getPicturePath());

        TalentLevel talentLevel = EquipmentMain.selectedWarrior.getTalentLevelOfTalent(this.linkedTalentId);
        int level = 0;
        if (talentLevel != null)
        {
            level = EquipmentMain.selectedWarrior.getTalentLevelOfTalent(this.linkedTalentId).level;
        }
        this.talentHover.loadTalentHover(this.linkedTalentId, level);
        this.talentPointsText.text = level + "/" + talent.nbLevel;

        this.needDisplayTalentHoverLevelUp = false;
        // The next-level preview exists only strictly between 0 and max. At 2/5 it shows level 3.
        // At 0/5 the main hover already previews level 1, and at 5/5 there is nothing to preview.
        if (level > 0 && level < talent.nbLevel)
        {
            this.talentHoverLevelUp.loadTalentHover(this.linkedTalentId, (level + 1));
            this.needDisplayTalentHoverLevelUp = true;
        }

        // Three states: locked and greyed when it can't be upgraded and isn't maxed, a gold ring
        // when maxed, and a plain border when upgradeable.
        if (!warrior.canUpgradeTalent(talent.talentId) && !warrior.isTalentLevelMax(talent.talentId))
        {
            this.lockImage.SetActive(true);
            this.greyItImage.SetActive(true);
            this.circleBorder.sprite = Resources.Load<Sprite>("sprites/fight/UI/spell_circle_grey");
        }
        else if (warrior.isTalentLevelMax(talent.talentId))
        {
            this.lockImage.SetActive(false);
            this.greyItImage.SetActive(false);
            this.circleBorder.sprite = Resources.Load<Sprite>("sprites/fight/UI/spell_circle_gold");
        }
        else
        {
            this.lockImage.SetActive(false);
            this.greyItImage.SetActive(false);
            this.circleBorder.sprite = Resources.Load<Sprite>("sprites/fight/UI/spell_circle_border");
        }
    }
}
