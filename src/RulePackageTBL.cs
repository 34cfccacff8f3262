/*
 * Loads package definitions, each with an ID, a count and up to ten (item ID, item count) pairs,
 * and looks them up by ID. LoadData turns each row into a RulePackageData. GetData searches the
 * list linearly and returns the first record with that ID, or null without logging.
 */
using System.Collections.Generic;

public class PackageDetailsItem
{
	public int uID;
	public int itemCount;

	public PackageDetailsItem()
	{
		uID = 0;
		itemCount = 0;
	}
}

public class RulePackageData
{
	public int uID;
	public int packageCount;
	public List<PackageDetailsItem> lstDetailsItem;

	public RulePackageData(int max = 10)
	{
		uID = 0;
		packageCount = 0;
		// max only sets the starting capacity; the list can still grow past it.
		lstDetailsItem = new List<PackageDetailsItem>(max);
	}
}

public class RulePackageTBL : Singleton<RulePackageTBL>, ITable
{
	private List<RulePackageData> lstData;
	private int ITEM_MAX = 10;

	public RulePackageTBL()
	{
		lstData = new List<RulePackageData>();
	}

	public string ToString()
	{
		return string.Format("RulePackageTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "RulePackageTBL");
	}
	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader table = new TableReader();
		if (table.Open(path, file, false) == false)
			return false;

		string[] split;
		while (table.ReadLine(out split))
		{
			RulePackageData data = new RulePackageData(10);

			int i = 0;
			data.uID = int.Parse(split[i++]);
			// Skips the second column, so packageCount comes from the third.
			++i;
			data.packageCount = int.Parse(split[i++]);

			// Item pairs start at the fourth column. For example, a row "7,x,1,501,2,502,1,0,..."
			// gives items (501,2) and (502,1) and stops at the ID of 0.
			for (int itemCount = 0; itemCount < ITEM_MAX; itemCount++)
			{
				// Reads the ID without moving i, so a 0 ends the list before anything is consumed.
				// Reading also stops after ten pairs.
				int itemID = int.Parse(split[i]);
				if (itemID == 0)
					break;

				PackageDetailsItem item = new PackageDetailsItem();
				item.uID = int.Parse(split[i++]);
				item.itemCount = int.Parse(split[i++]);
				data.lstDetailsItem.Add(item);
			}

			lstData.Add(data);
		}
		table.Close();
		return true;
	}

	private bool TryGetData(int uID, out RulePackageData data)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (lstData[i].uID == uID)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	public static RulePackageData GetData(int uID)
	{
		RulePackageData data = null;
		if (Singleton<RulePackageTBL>.Inst.TryGetData(uID, out data) == false)
		{
		}
		return data;
	}
}
