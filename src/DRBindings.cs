/*
 * The game's input actions and their keys: A validates (Return, Space), B goes back (Escape,
 * Backspace), the bumpers switch panels (Q, E), the right trigger is the extra action (C) and move
 * follows the arrow keys.
 */
using InControl;
using UnityEngine;

public class DRBindings : PlayerActionSet
{
    public PlayerAction A;
    public PlayerAction B;
    public PlayerAction leftBumper;
    public PlayerAction rightBumper;
    public PlayerAction rightTrigger;
    public PlayerTwoAxisAction move;

    public DRBindings()
    {
        A = bind("A", KeyCode.Return, KeyCode.Space);
        B = bind("B", KeyCode.Escape, KeyCode.Backspace);
        leftBumper = bind("Left Bumper", KeyCode.Q);
        rightBumper = bind("Right Bumper", KeyCode.E);
        rightTrigger = bind("Right Trigger", KeyCode.C);
        move = CreateTwoAxisPlayerAction(bind("Move Left", KeyCode.LeftArrow), bind("Move Right", KeyCode.RightArrow),
            bind("Move Down", KeyCode.DownArrow), bind("Move Up", KeyCode.UpArrow));
    }

    PlayerAction bind(string name, params KeyCode[] keys)
    {
        PlayerAction action = CreatePlayerAction(name);
        foreach (KeyCode key in keys)
        {
            action.AddDefaultBinding(key);
        }
        return action;
    }
}
