// Stand-in for the InControl input plug-in: actions bound to keyboard keys, pressed on the frame one of
// their keys goes down (read from UnityEngine.Input, which the host sets).
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public class OneAxisInputControl
    {
        public virtual bool WasPressed => false;
    }

    public class PlayerAction : OneAxisInputControl
    {
        readonly List<KeyCode> keys = new List<KeyCode>();

        public void AddDefaultBinding(KeyCode key) { keys.Add(key); }

        public override bool WasPressed
        {
            get
            {
                foreach (KeyCode key in keys)
                    if (Input.GetKeyDown(key)) return true;
                return false;
            }
        }
    }

    public class TwoAxisInputControl
    {
        public OneAxisInputControl Up { get; protected set; }
        public OneAxisInputControl Down { get; protected set; }
        public OneAxisInputControl Left { get; protected set; }
        public OneAxisInputControl Right { get; protected set; }
    }

    public class PlayerTwoAxisAction : TwoAxisInputControl
    {
        internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            Left = negativeX;
            Right = positiveX;
            Down = negativeY;
            Up = positiveY;
        }
    }

    public abstract class PlayerActionSet
    {
        /// <summary>
        /// The name is ignored and the action joins no set, whereas InControl's PlayerActionSet
        /// keeps each action it creates under that name.
        /// </summary>
        protected PlayerAction CreatePlayerAction(string name) => new PlayerAction();

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            return new PlayerTwoAxisAction(negativeX, positiveX, negativeY, positiveY);
        }
    }
}
