/*
 * Root of the menus prefab that ExplorationMain instantiates: gives access to the team modal, the
 * right menu with its character window and the bottom bar. It registers itself on PlayerModel when
 * it wakes, so a scene that holds it (the shop) reaches its bottom bar too.
 */
using UnityEngine;

public class Menus : MonoBehaviour
{
    public BottomBar bottomBar;
    public MyTeamModal myTeamModal;
    public RightMenu rightMenu;

    void Awake()
    {
        PlayerModel.Instance.menusInstance = this;
    }
}
