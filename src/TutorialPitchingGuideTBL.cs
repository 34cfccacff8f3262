/*
 * Holds pitching-guide entries loaded in file order. Each entry pairs a page number with a
 * TutorialType and a string ID. GetData finds the first entry for a page by a linear scan.
 * GetMaxCount reports how many rows were loaded, which is 0 before loading and after Destroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class TutorialPitchingGuideData
{
	public int page;
	public TutorialType tutorialType;
	public int stringID;

}
public class TutorialPitchingGuideTBL : Singleton<TutorialPitchingGuideTBL>, ITable 
{
	List<TutorialPitchingGuideData>	lstData;
	public TutorialPitchingGuideTBL(){lstData = new List<TutorialPitchingGuideData>();}

	public override string ToString()
	{
		return string.Format("TutorialPitchingGuideTBL({0})",lstData.Count);
	}
	
	public bool Initialize ()
	{
		return this.LoadData("TBL","TutorialPitchingGuideTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}
	
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader ();
		if( !reader.Open( path, file ))
		{
			return false;
		}
		
		string[] tokens;
		while( reader.ReadLine( out tokens ) )
		{
			TutorialPitchingGuideData data = new TutorialPitchingGuideData();
			int index = 0;
			data.page 		= int.Parse(tokens[index++]);
			// The middle column is parsed as an int and then cast to TutorialType without a range
			// check.
			var temp 		= int.Parse(tokens[index++]);
			data.tutorialType		= (TutorialType)temp;
			data.stringID 	= int.Parse(tokens[index++]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static TutorialPitchingGuideData GetData(int page)
	{
		// An empty table returns null without logging, unlike the tables that report missing keys.
		if(null == Inst.lstData || 0 >= Inst.lstData.Count) return null;
		
		foreach(var data in Inst.lstData)
		{
			if(data.page == page) return data;
		}
		return null;
	}
	
	public static int GetMaxCount()
	{
		// This counts rows, not distinct pages, so duplicate page numbers raise the count.
		if(null != Inst.lstData && 0 < Inst.lstData.Count)
			return Inst.lstData.Count;
		
		return 0;
	}
	
}
