/*
 * Keeps the current and previous state of four gamepads so callers can compare frames. Update
 * shifts current into last before polling, so it must run once per frame for that comparison to
 * span one frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.gameClasses
{
    public class InputState
    {
        const int MaxInputs = 4; //4 player game

        public readonly GamePadState[] CurrentGamePadStates;
        public readonly GamePadState[] LastGamePadStates;
        public readonly bool[] GamePadWasConnected;

        public InputState()
        {
            CurrentGamePadStates = new GamePadState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];
            GamePadWasConnected = new bool[MaxInputs];
        }

        public void Update()
        {
            for (int i = 0; i < MaxInputs; ++i)
            {
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                if (CurrentGamePadStates[i].IsConnected)
                {
                    // Latches: nothing here sets it back to false.
                    GamePadWasConnected[i] = true;
                }
            }
        }
    }
}
