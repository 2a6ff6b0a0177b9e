/*
 * One mage list shared program-wide; it stays null until something assigns it.
 */
using System.Collections.Generic;

namespace ArcaneBrawlers.gameClasses
{
    public class Team
    {
        public static List<Mage> mages;
    }
}
