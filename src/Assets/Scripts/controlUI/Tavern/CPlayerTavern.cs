/*
 * Declares an empty class with a private constructor, so only code inside it can create instances.
 */
using UnityEngine;

namespace TavernNameSpace
{
    public class CPlayerTavern
    {
        private CPlayerTavern()
        {      
        }
    }
}
