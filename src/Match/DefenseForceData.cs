/*
 * Implements IForce with no state; construction and Reset do nothing.
 */
using UnityEngine;

namespace Match
{
    public class DefenseForceData : IForce
    {
        public DefenseForceData()
        {

        }

        public void Reset()
        {

        }
    }
}
