/*
 * Assert logs an error and pauses the Unity editor when the condition is false, then returns the
 * condition unchanged.
 */
using UnityEngine;

namespace App
{
    /// <summary>
    /// Helper 클래스.
    /// </summary>
    static class Utility
    {
        public static bool Assert(bool isValid)
        {
            if (!isValid)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }

            return isValid;
        }       
    }
}
