/*
 * Turns polled gamepad and keyboard state into one-shot presses: a query returns true only on the
 * call where a button or key goes from up to down. init reflects over the Buttons and Keys enums
 * to build name tables and matching bool arrays. Each query finds its slot by matching the enum
 * member's name against those tables. The bool arrays carry the held state between calls, so a
 * press is reported once and cleared on the first call that sees the input released. Both gamepad
 * overloads read and write the same lastDown array, so calls for one button through either
 * overload share its edge state.
 */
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
        /// <summary>
        /// One held flag per Buttons member, in the same order as masterKeys; null until init runs.
        /// </summary>
        static bool[] lastDown = null;
        private static string[] masterKeys = new string[0];
        static bool[] lastDownKeys = null;
        private static string[] keyNames = new string[0];

        /// <summary>
        /// Must run before either isPressed overload or isKeyPressed, since they index lastDown
        /// and lastDownKeys without a null check.
        /// </summary>
        public static void init()
        {
            System.Enum[] names = GetEnumValues(typeof(Buttons));

            masterKeys = new string[names.Length];
            lastDown = new bool[names.Length];

            for(int i = 0; i < names.Length; i++)
            {
                masterKeys[i] = names[i].ToString();
                lastDown[i] = false;
            }

            // Keys get a name table of their own, so each key has one slot in lastDownKeys.
            System.Enum[] keys = GetEnumValues(typeof(Keys));
            keyNames = new string[keys.Length];
            lastDownKeys = new bool[keys.Length];
            for (int i = 0; i < keys.Length; i++)
                keyNames[i] = keys[i].ToString();
        }

        /// <summary>
        /// Lists an enum's members by reading the type's public static fields, since .NET exposes
        /// each enum member as one. Throws for any type whose base type is not Enum.
        /// </summary>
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
                values[i] = (Enum)fields[i].GetValue(null);
            }

            return values;
        }

        #region Controller Shit

        static public bool isPressed(Buttons button)
        {   
            bool pressed = false;
            // Starts as the raw enum value, then becomes the position of the member's name in
            // masterKeys; field names are unique, so at most one slot matches.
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

            // Every signed-in gamer shares one lastDown slot per button, so one pad still holding
            // the button blocks a fresh press from another. The slot clears only once no pad
            // holds the button.
            bool held = false;
            // With no signed-in gamers nothing is held, so the slot is cleared and false is
            // returned.
            foreach (SignedInGamer g in Gamer.SignedInGamers)
            {
               GamePadState gps = GamePad.GetState(g.PlayerIndex);

               if (gps.IsConnected)
               {

                   if (gps.IsButtonDown(button))
                   {
                       held = true;
                       if (!lastDown[index])
                       {
                           pressed = true;

                           lastDown[index] = true;

                           // A fresh press of A records which pad made it. If several pads press A
                           // on the same call, the first in the gamer list takes the slot and
                           // becomes the controlling player.
                           if (button == Buttons.A)
                           {
                               GameStateManager.controllingPlayer = g.PlayerIndex;
                               
                           }
                       }
                       
                   }
               }
            }
            if (!held)
                lastDown[index] = false;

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


            // Only the given pad is polled. While it is disconnected the slot keeps its last
            // value, so a held slot is not reported again until the pad is seen released.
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
        /// True only on the call where the key goes down; init allocates lastDownKeys and the key
        /// name table.
        /// </summary>
        static public bool isKeyPressed(Keys button)
        {
            bool pressed = false;
            // As with buttons, the key's slot comes from matching its name in keyNames, not from
            // its numeric value.
            int index = (int)button;

            string[] names = keyNames;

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
