/// <summary>
/// Shows a grid of player cards for one synergy. Apply returns earlier cards to an eight-item pool
/// and then adds one card per player in the synergy's player list. Each card decides for itself
/// whether it is dimmed.
/// </summary>
public class SynergyPlayerListUI : UIBase
{
    [UnityEngine.SerializeField]
    private UIGrid uiGrid;

    public SynergyPlayerCardItemUI prefab_SynergyCardItem;

    #region Base Methods...

    public GameObjectPool goPool { get; private set; }

    public override void Init()
    {
        base.Init();

        Initialize();
    }

    private void Initialize()
    {
        goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc(prefab_SynergyCardItem)), 8, 8);
    }

    /// <summary>
    /// When Remove reports true, the grid is flagged to lay itself out again.
    /// </summary>
    private void ClearPool()
    {
        if (goPool.Remove(uiGrid.gameObject))
        {
            uiGrid.repositionNow = true;
        }
    }

    #endregion Base Methods...

    /// <summary>
    /// Earlier cards are always cleared, so a null synergy or one whose lstCount is 0 leaves the
    /// grid empty. The gate checks lstCount, while the cards come from lstPlayers.
    /// </summary>
    public void Apply(SynergyData data)
    {
        ClearPool();

        if (data != null && 0 < data.lstCount)
        {
            foreach (Synergy.PlayerInfo playerInfo in data.lstPlayers)
            {
                UnityEngine.GameObject go = goPool.AddChild(uiGrid.gameObject);

                if (null != go)
                {
                    SynergyPlayerCardItemUI item = go.GetComponent<SynergyPlayerCardItemUI>();
                    if (null != item)
                    {
                        item.Apply(playerInfo);
                    }
                }
                // The grid is laid out again after each card is added.
                uiGrid.Reposition();
            }
        }
    }
}
