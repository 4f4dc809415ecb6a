/*
 * Marks the detailed skill bar shown with a game pad. Its object also carries the SkillsBar that
 * ExplorationMain loads in place of the pointer bar.
 */
using UnityEngine;

public class SkillsBarForGamePad : MonoBehaviour
{
}
