/*
 * Team selection UI base that carries a team-choice callback and can hide its bottom area.
 */
using UnityEngine;

public class TeamSelectUI
    : UIBase
{
    public System.Action<int> TeamSelectAction;

    /* Bottom */
    [SerializeField]
    GameObject Bottom = null;

    /// <summary>
    /// Virtual; this version only logs teamNo.
    /// </summary>
    public virtual void SetDefaultTeam(int teamNo)
    {
        Debug.LogFormat("[UI] Team Select UI. default team : {0}", teamNo);
    }

    public void HideBottom()
    {
        // Does nothing when Bottom is not assigned.
        if (Bottom != null)
            Bottom.SetActive(false);
    }

}
