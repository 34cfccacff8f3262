/*
 * Loads two ball-parameter tables from text assets, the first into a regular list and the second
 * into a list flagged as AI, and serves lookups by uID through the shared singleton instance.
 * Initialize runs LoadData, which sends both assets through the same parser that reads one value
 * per line. Destroy empties both lists. GetBallData searches the chosen list and logs an error
 * when the uID is absent, returning null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class BallDataTBL : Singleton<BallDataTBL>, ITable
{
	List<BallData> ballList;
	List<BallData> aiBallList;

	public BallDataTBL()
	{
		ballList = new List<BallData>();
		aiBallList = new List<BallData>();
	}
	public override string ToString()
	{
		return string.Format("BallDataTBL({0},{1})", ballList.Count, aiBallList.Count);
	}

	public bool Initialize()
	{
		return LoadData();
	}

	public void Destroy()
	{
		this.ballList.Clear();
		this.aiBallList.Clear();
	}

	private bool LoadData()
	{
		bool isLoad = true;
		// Two passes: pass 0 reads "BallData" into ballList and pass 1 reads "BallData_zero" into
		// aiBallList.
		for (int i = 0; i < 2; i++)
		{
			TextAsset textAsset = null;
			if(i == 0)
			{
				textAsset = AssetLoader.LoadAsset<TextAsset>("TBL", "BallData");
			}
			else
			{
				textAsset = AssetLoader.LoadAsset<TextAsset>("TBL", "BallData_zero");
			}
			
			MemoryStream stream = new MemoryStream(textAsset.bytes);
			StreamReader reader = new StreamReader(stream);

			// &= still evaluates the right side, so the second asset loads even after a false from
			// the first; the result is true only when both passes return true.
			isLoad &= LoadDataFromStream(reader, (i == 1) ? true : false);

			reader.Close();
			stream.Close();
		}

		return isLoad;
	}

	private bool LoadDataFromStream(StreamReader reader, bool isAI)
	{
		// The first line is parsed and discarded, but it must still be an integer or int.Parse
		// throws; the second line gives the record count.
		string line = reader.ReadLine();
		int.Parse(line); // ballCount

		line = reader.ReadLine();
		int max = int.Parse(line);

		Vector3 spFlt;
		BallData bData = null;
		// Each record is a fixed run of lines: uID, name, count, then count x/y/z triples for
		// SPMax, count triples for SPMin, and six floats. For example, count 2 takes 3 + 6 + 6 + 6
		// = 21 lines.
		for (int i = 0; i < max; i++)
		{
			bData = new BallData();

			line = reader.ReadLine();
			bData.uID = int.Parse(line);

			bData.dataName = reader.ReadLine();

			line = reader.ReadLine();
			bData.count = int.Parse(line);

			//SPMax
			bData.SPMax = new Vector3[bData.count];
			for (int j = 0; j < bData.count; j++)
			{
				line = reader.ReadLine();
				// InvariantCulture makes a value like "1.5" parse with a dot whatever the device
				// locale is.
				spFlt.x = float.Parse(line, CultureInfo.InvariantCulture);

				line = reader.ReadLine();
				spFlt.y = float.Parse(line, CultureInfo.InvariantCulture);

				line = reader.ReadLine();
				spFlt.z = float.Parse(line, CultureInfo.InvariantCulture);

				bData.SPMax[j] = spFlt;
			}

			//SPMin
			bData.SPMin = new Vector3[bData.count];
			for (int j = 0; j < bData.count; j++)
			{
				line = reader.ReadLine();
				spFlt.x = float.Parse(line, CultureInfo.InvariantCulture);

				line = reader.ReadLine();
				spFlt.y = float.Parse(line, CultureInfo.InvariantCulture);

				line = reader.ReadLine();
				spFlt.z = float.Parse(line, CultureInfo.InvariantCulture);

				bData.SPMin[j] = spFlt;
			}

			line = reader.ReadLine();
			bData.inTime = float.Parse(line, CultureInfo.InvariantCulture);

			line = reader.ReadLine();
			bData.outTime = float.Parse(line, CultureInfo.InvariantCulture);

			line = reader.ReadLine();
			bData.minSpeed = float.Parse(line, CultureInfo.InvariantCulture);

			line = reader.ReadLine();
			bData.maxSpeed = float.Parse(line, CultureInfo.InvariantCulture);

			line = reader.ReadLine();
			bData.throwViewThrowRatio = float.Parse(line, CultureInfo.InvariantCulture);

			line = reader.ReadLine();
			bData.hitViewThrowRatio = float.Parse(line, CultureInfo.InvariantCulture);


			if (!isAI)
			{
				ballList.Add(bData);
			}
			else
			{
				aiBallList.Add(bData);
			}
		}

		return true;
	}

	/// <summary>
	/// Reads from the singleton instance, and the local ballList hides the field of the same name.
	/// The first match wins, so with duplicate uIDs the earliest record is returned.
	/// </summary>
	private bool TryGetData(int uID, bool isAI, out BallData data)
	{
		List<BallData> ballList = isAI? Singleton<BallDataTBL>.Inst.aiBallList : Singleton<BallDataTBL>.Inst.ballList;

		for (int i=0; i< ballList.Count; i++)
		{
			if (ballList[i].uID == uID)
			{
				data = ballList[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	public static BallData GetBallData(int uID, bool isAI = false) 
	{
		BallData ballData = null;
		if (!Singleton<BallDataTBL>.Inst.TryGetData(uID, isAI, out ballData))
		{
			Debug.LogErrorFormat("[TBL] {0} : {1} BallData({2}) is not exists!", 
				Singleton<BallDataTBL>.Inst.ToString(),
				(isAI == false) ? "Non-AI" : "AI",
				uID );
		}

		return ballData;
	}
}
