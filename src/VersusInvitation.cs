/// <summary>
/// Holds a pending match invitation. It is active while exerciseID is positive. Active only accepts
/// a positive ID with a non-empty name, and Break clears it.
/// </summary>
public class VersusInvitation
{
    public VersusInvitation()
    {

    }



    #region PROPERTY
    public uint exerciseID { get; private set; }
    public string userName { get; private set; }

    public bool isActive { get { return 0 < exerciseID ? true : false; } }

    public int TeamNo;
    #endregion


    public void Active(uint eID, string uName, int teamno)
    {
        // Invalid input leaves the previous invitation unchanged rather than clearing it.
        if(0 < eID && !string.IsNullOrEmpty(uName))
        {
            exerciseID = eID;
            userName = uName;
            TeamNo = teamno;
        }
    }

    public void Break()
    {
        exerciseID = 0;
        userName = null;
        // TeamNo -1 marks that no team is set.
        TeamNo = -1;
    }
}
