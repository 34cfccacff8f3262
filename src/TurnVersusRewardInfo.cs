/*
 * Fills the reward panel of the grade popup with one TurnVersusGradeInfoRewardItem per grade row,
 * taking each from a pool into the grid, and then shows the panel.
 */
using UnityEngine;
using Manage;
using Unit;
using System.Collections.Generic;

public class TurnVersusRewardInfo : MonoBehaviour
{
	[SerializeField] private UILabel[] label;
	[SerializeField] private UIScrollView         scrool;
    [SerializeField] private UIGrid               grid;
    [SerializeField] private GameObjectPool       pool;

	void Awake()
	{
		UIUtil.SetLabel(label[0], 912027);
		UIUtil.SetLabel(label[1], 912082);
	}

    public void Apply()
    {
        gameObject.SetActive(true); 
        // The list is built only on the first Apply; later calls just show the panel again.
        if ( grid.transform.childCount != 0 ) return; 
        
        List<TurnVersusActivePointGrade> dataList = TurnVersusActivePointGradeTBL.GetDataList();
        // Rows are added from last to first, so with three rows the table's third row is added
        // first.
        for ( int n = dataList.Count-1; n >= 0; --n )
        {
            GameObject goItem = pool.AddChild(grid.gameObject);
            
            if ( null != goItem)
            {
                TurnVersusGradeInfoRewardItem it = goItem.GetComponent<TurnVersusGradeInfoRewardItem>(); 
                if ( null != it )
                {
                    it.Init(); 
                    it.Apply(dataList[n]); 
                }
            }
        }        
    }
}
