/*
 * Root of the menus prefab that ExplorationMain instantiates: gives access to the team modal, the
 * right menu with its character window and the bottom bar.
 */
using UnityEngine;

public class Menus : MonoBehaviour
{
    public BottomBar bottomBar;
    public MyTeamModal myTeamModal;
    public RightMenu rightMenu;
}
