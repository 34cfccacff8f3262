/*
 * Tracks a tutorial step and a tutorial attempt count, each of which can be reset or incremented
 * by one.
 */
using UnityEngine;

namespace Match
{
    public class UIControlData
    {
        public byte tutorialNextStep { get; set; }
        public int tutorialTry { get; set; }

        public UIControlData() { }

        public void Init()
        {
            tutorialNextStep = 0;
            tutorialTry = 0;
        }

        public void ResetTutorialStep()
        {
            tutorialNextStep = 0;
        }

        public void IncTutorialStep()
        {
            // tutorialNextStep is a byte, so incrementing it past 255 wraps to 0 in the default
            // unchecked context.
            ++tutorialNextStep;
        }

        public void ResetTutorialTry()
        {
            tutorialTry = 0;
        }

        public void IncTutorialTry()
        {
            ++tutorialTry;
        }
    }


}
