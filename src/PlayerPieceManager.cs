using PlayerPiece;

public class PlayerPieceManager : Singleton<PlayerPieceManager>
{
    /// <summary>
    /// Created by Initialize and set to null by Cleanup, so callers should check for null.
    /// </summary>
    public PieceLobbyInfo pieceLobbyInfo { get; private set; }          //(로비에서 받은) 조각 데이터
    public PlayerPieceData playerPieceData { get; private set; }        //(조각정보 메뉴에서 받은) 조각 데이터
    public uint currEnablePieceExchangeCount { get; set; }              //(조각 교환을 위해) 현재 선택된 조각의 교환 수량
    public byte selectedPlayerPieceSlotNo { get; set; }                 //(조각 교환을 위해) 현재 선택된 PP의 SlotNo
    
    public void Initialize()
    {
        this.pieceLobbyInfo = new PieceLobbyInfo( 0, 0, 0);
        // A placeholder with an empty list, so the finds return null until SetPlayerPieceData
        // runs.
        this.playerPieceData = new PlayerPieceData(0, string.Empty, 0, 0, 0);
        
        this.currEnablePieceExchangeCount = 0;
        this.selectedPlayerPieceSlotNo = 0;
    }

    public void Destroy()
    {
        Cleanup();
    }
    
    public void Cleanup()
    {
        this.pieceLobbyInfo = null;
        this.playerPieceData = null;
        
        this.currEnablePieceExchangeCount = 0;
        this.selectedPlayerPieceSlotNo = 0;
    }

    public void SetPlayerPieceData(PlayerPiece.PlayerPieceData data)
    {
        this.playerPieceData = data;
    }

    public PiecePlayerInfo GetSelectedPlayerPieceData()
    {
        if (this.playerPieceData == null)
        {
            return null;
        }

        // Looks up by slot, because selectedPlayerPieceSlotNo is a byte.
        return this.playerPieceData.FindPiecePlayer(this.selectedPlayerPieceSlotNo);
    }

    //해당 슬롯의 선수 조각을 보유하고 있는지 판단: 보유 개수가 0 이하이면 FALSE
    public bool IsExistPieceMyInvenBySlotNo(byte slotNo)
    { 
        if (this.playerPieceData == null)
        {
            return false;
        }

        PlayerPiece.PiecePlayerInfo info = this.playerPieceData.FindPiecePlayer(slotNo);
        if (info == null)
        {
            return false;
        }

        if (0 >= info.havePiece)
        {
            return false;
        }

        return true;
    }

    //조각 최대 수량 확장 가능 여부: 현재 확장된 양이 확장 가능한 최대값 이상이면 FALSE
    public bool IsEnableMaxPieceExpand()
    {
        if (this.playerPieceData == null)
        {
            return false;
        }        
        
        int maxCount = ManagePieceAddTBL.GetPieceAddCount();        //최대 수량
        int maxValue = ManagePieceAddTBL.GetPieceAddValue();        //1회당 늘어나는 양
        // The total extension allowed. For example, 3 steps of 5 each gives 15, and expansion
        // stops once todayMaxAddPiece reaches 15.
        int maxPieceCount = maxCount * maxValue;                    //제작 할 수 있는 최대 개수

        if (this.playerPieceData.todayMaxAddPiece >= maxPieceCount)
        {
            return false;
        }

        return true;
    }

    public void SetPieceLobbyInfo(PieceLobbyInfo info)
    {
        this.pieceLobbyInfo = info;
    }
}
