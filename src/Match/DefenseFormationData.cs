/*
 * Holds defense formation and adjustment ids; Reset sets both to 0.
 */
using UnityEngine;

namespace Match
{
    public class DefenseFormationData
    {
        public int formationId { get; set; }
        public int adjustFormId { get; set; }
        public void Reset()
        {
            formationId = 0;
            adjustFormId = 0;
        }
    }
}
