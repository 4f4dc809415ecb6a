/*
 * Drives the confirm panel that opens when a talent slot is chosen. It shows the talent's icon,
 * its level out of max, a hover for the current level and, when one exists, a hover for the next
 * level. Upgrade spends the point on the selected warrior and refreshes points, resistances, stats
 * and the equipment screen. It then raises talentUpgraded for the slots and closes itself. Both
 * Upgrade and Cancel set forceRefresh on both hovers, so the next slot opened rebuilds them
 * instead of showing stale text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentLevelDetail : MonoBehaviour
{

    public Image talentImage;
    public Text talentPointsText;

    public TalentHover talentHover;
    bool needDisplayTalentHoverLevelUp = false;
    public TalentHover talentHoverLevelUp;

    /// <summary>
    /// Set by Upgrade and cleared by the first TalentDisplayer that handles it in LateUpdate.
    /// </summary>
    public bool talentUpgraded;

    /// <summary>
    /// The gamepad menu index of the slot that opened this panel, filled in by
    /// TalentDisplayer.openTalentLevelDetail.
    /// </summary>
    public int selectedTalentIndex;

    public int linkedTalentId = -1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        if (this.linkedTalentId != -1)
        {
            // Reloaded every frame while a talent is linked, and the hovers' cache keeps the
            // per-frame call cheap.
            this.LoadForTalentId(this.linkedTalentId);
        }
    }

    public void Upgrade()
    {
        // The index is saved before upgrading so that a tree rebuilt by TalentPanel.loadTalentTree
        // can select the same slot again.
        PlayerModel.Instance.equipmentMain.talentPanel.selectedTalentIndex = this.selectedTalentIndex;
        EquipmentMain.selectedWarrior.upgradeTalent(this.linkedTalentId);
        PlayerModel.Instance.equipmentMain.talentPanel.refreshPointsNumber();
        EquipmentMain.selectedWarrior.refreshResistanceList();

        // Stats are refreshed in the exploration form while an exploration is loaded and with
        // RefreshStats otherwise.
        if (PlayerModel.Instance.exploMain != null)
        {
            EquipmentMain.selectedWarrior.refreshInExploration();
        }
        else
        {
            EquipmentMain.selectedWarrior.RefreshStats();
        }

        PlayerModel.Instance.equipmentMain.refreshForSelectedWarrior();
        this.talentUpgraded = true;

        PlayerModel.Instance.equipmentMain.talentLevelDetail.gameObject.SetActive(false);
        this.talentHover.forceRefresh = true;
        this.talentHoverLevelUp.forceRefresh = true;
    }

    public void Cancel()
    {
        PlayerModel.Instance.equipmentMain.talentLevelDetail.gameObject.SetActive(false);
        this.talentHover.forceRefresh = true;
        this.talentHoverLevelUp.forceRefresh = true;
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
            warrior = LevelDesignTestHelper.fakeWarriorForSkillTree();
            EquipmentMain.selectedWarrior = warrior;
        }

        var talent = GameModel.Instance.getTalentWithId(this.linkedTalentId);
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

        // The same rule as on the slot: preview level+1 only for 0 < level < nbLevel, and the
        // panel is shown or hidden right here rather than on hover.
        if (level > 0 && level < talent.nbLevel)
        {
            this.talentHoverLevelUp.loadTalentHover(this.linkedTalentId, (level + 1));
            this.needDisplayTalentHoverLevelUp = true;
        }
        else
        {
            this.needDisplayTalentHoverLevelUp = false;
        }
        this.talentHoverLevelUp.gameObject.SetActive(this.needDisplayTalentHoverLevelUp);

        this.talentPointsText.text = level + "/" + talent.nbLevel;
    }
}
