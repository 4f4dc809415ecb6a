/*
 * Window of the exploration screen for sharing a run; ExplorationMain only holds a reference to it.
 */
using UnityEngine;

public class ExplorationShareWindow : MonoBehaviour
{
}
