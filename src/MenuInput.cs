using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using ArcaneBrawlers.menuClasses;

using System.Reflection;

namespace ArcaneBrawlers
{
    public class MenuInput
    {
        static bool[] lastDown = null;
        private static string[] masterKeys = new string[0];
        static bool[] lastDownKeys = null;

        /// <summary>
        /// Must run before either isPressed overload, since they index lastDown without a null
        /// check.
        /// </summary>
        public static void init()
        {
            string[] val;

            Buttons button = new Buttons();

            // Reads the Buttons members by reflection, so masterKeys and lastDown hold one slot
            // per declared button.
            System.Enum[] names = GetEnumValues(button.GetType());

            val = new string[names.Length];
            masterKeys = new string[names.Length];
            lastDown = new bool[names.Length];

            for(int i = 0; i < names.Length; i++)
            {
                val[i] = names[i].ToString();
                masterKeys[i] = names[i].ToString();
                lastDown[i] = false;
            }
        }

        public static Enum[] GetEnumValues(Type enumType)
        {
            if (enumType.BaseType != typeof(Enum))
            {
                throw new Exception("Given type is not an Enum type");
            }

            FieldInfo[] fields = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);

            Enum[] values = new Enum[fields.Length];

            for (int i = 0; i < values.Length; ++i)
            {
                // Static fields of an enum are its members, so GetValue(null) returns each value.
                values[i] = (Enum)fields[i].GetValue(null);
            }

            return values;
        }

        #region Controller Shit

        static public bool isPressed(Buttons button)
        {   
            bool pressed = false;
            // Falls back to the raw enum value when no name matches; Buttons values are bit flags,
            // so that fallback would be out of range for the array.
            int index = (int)button;

            string[] names = masterKeys;

            if (lastDown != null)
            {
                for (int i = 0; i < lastDown.Length; i++)
                {
                    // Matches by name to get a small array slot for each button.
                    if (names[i] == button.ToString())
                    {
                        index = i;
                    }
                }
            }

            // Every signed-in gamer shares one lastDown slot per button, so one pad still holding
            // the button blocks a fresh press from another.
            foreach (SignedInGamer g in Gamer.SignedInGamers)
            {
               GamePadState gps = GamePad.GetState(g.PlayerIndex);

               if (gps.IsConnected)
               {

                   if (gps.IsButtonDown(button))
                   {
                       if (!lastDown[index])
                       {
                           pressed = true;

                           lastDown[index] = true;

                           if (button == Buttons.A)
                           {
                               // Whoever presses A becomes the controlling player for the menus
                               // that follow.
                               GameStateManager.controllingPlayer = g.PlayerIndex;
                               
                           }
                       }
                       
                   }
                   else
                   {
                       lastDown[index] = false;
                   }
               }
            }

            return pressed;
        }
        static public bool isPressed(Buttons button, PlayerIndex playerIndex)
        {
            bool pressed = false;
            int index = (int)button;

            string[] names = masterKeys;

            if (lastDown != null)
            {
                for (int i = 0; i < lastDown.Length; i++)
                {
                    if (names[i] == button.ToString())
                    {
                        index = i;
                    }
                }
            }


            GamePadState gps = GamePad.GetState(playerIndex);

            if (gps.IsConnected)
            {

                if (gps.IsButtonDown(button))
                {
                    if (!lastDown[index])
                        pressed = true;

                    lastDown[index] = true;
                }
                else
                {
                    lastDown[index] = false;
                }
            }

            return pressed;
        }

        #endregion

        #region Keyboard Shit

        /// <summary>
        /// lastDownKeys is never allocated here and keys are looked up in the button name table.
        /// </summary>
        static public bool isKeyPressed(Keys button)
        {
            bool pressed = false;
            int index = (int)button;

            string[] names = masterKeys;

            for (int i = 0; i < lastDownKeys.Length; i++)
            {
                if (names[i] == button.ToString())
                {
                    index = i;
                }
            }

            KeyboardState state = Keyboard.GetState();

           
            if (state.IsKeyDown(button))
            {
                if (!lastDownKeys[index])
                {
                    pressed = true;
                    lastDownKeys[index] = true;
                }
            }
            else
            {
                lastDownKeys[index] = false;
            }

            return pressed;
        }

        #endregion
    }
}
