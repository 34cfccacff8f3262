/*
 * Empty panel: Init and Clear only defer to UIBase, and Apply does nothing.
 */
using UnityEngine;

public class VersusHistoryRecordPlayerInfoUI : UIBase
{
    public VersusHistoryRecordPlayerInfoUI()
	{

	}


	public override void Init()
	{
		base.Init();
	}

	
	public override void Clear()
	{
		base.Clear();
	}

    public void Apply()
    {
        
    }

}
