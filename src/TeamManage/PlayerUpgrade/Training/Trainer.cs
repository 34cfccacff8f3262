/*
 * Three values pinned to start at zero, so the others are one and two.
 */
using UnityEngine;

namespace TeamManage.PlayerUpgrade.Training
{
    public enum Trainer
    {
        A = 0,
        B,
        C,
    }
}
