/*
 * A single uniform list entry: Initialize stores the owning viewer and uniform ID and shows the ID
 * and team name; clicking it calls the viewer's SetUniform with that ID.
 */
using UnityEngine;

public class PlayerUniformViewerItem : MonoBehaviour {

	private PlayerUniformViewer viewer;
	
	private int uniformID;

	public UILabel label_ID;
	public UILabel label_name;

	public void Initialize(PlayerUniformViewer sv, int id)
	{
		viewer = sv;
		uniformID = id;		
		label_ID.text = uniformID.ToString();
		TeamUniformData data = TeamUniformTBL.GetData(id);
		if (data != null)
		{
			label_name.text = string.Format("{0}",
			                                data.szTeamName);
		}
	}	
	public void OnClick()
	{
		viewer.SetUniform(uniformID);
	}
}
