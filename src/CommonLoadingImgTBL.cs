/*
 * Loads loading-screen image rows (number and file name), keeping only rows that have a file name,
 * and returns either the file for a given number or one picked at random. Both public getters log
 * an error and return string.Empty when nothing is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonLoadingImgTBL : Singleton<CommonLoadingImgTBL>, ITable
{
    /// <summary>
    /// Row type kept private to this table; isValid is the filter LoadData applies.
    /// </summary>
    class ImageData
    {
        public int imageNo;
        public string imageFile;

        public bool isValid
        {
            get
            {
                return !string.IsNullOrEmpty(imageFile);
            }
        }
    }

    
    List<ImageData> lstData;

    public CommonLoadingImgTBL()
    {
        lstData = new List<ImageData>();
    }
    
    public override string ToString()
    {
        return string.Format("CommonLoadingImgTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CommonLoadingImgTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] row;
        while (reader.ReadLine(out row))
        {
            ImageData data = new ImageData();

            int col = 0;
            data.imageNo = int.Parse(row[col++]);
            data.imageFile = row[col++];

            // A row with a null or empty file name is dropped, so asking for its number later logs
            // an error and yields an empty string.
            if (data.isValid)
            {
                lstData.Add(data);
            }
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// Linear scan; with duplicate numbers the first row in file order is returned.
    /// </summary>
    bool TryGetData(int imageNo, out ImageData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            if (lstData[i].imageNo == imageNo)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    bool TryGetRandom(out ImageData data)
    {
        // The int overload of Random.Range excludes the maximum, so with 3 entries i is 0, 1 or 2.
        // With an empty list it returns 0, the bounds check fails and false is returned.
        int i = UnityEngine.Random.Range(0, lstData.Count);
        if (i < lstData.Count)
        {
            data = lstData[i];
            return true;
        }

        data = null;
        return false;
    }

    public static string GetImage(int imageNo)
    {
        ImageData data = null;
        if (!Singleton<CommonLoadingImgTBL>.Inst.TryGetData(imageNo, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<CommonLoadingImgTBL>.Inst.ToString(), imageNo);
            return string.Empty;
        }

        return data.imageFile;
    }

    public static string GetRandomImage()
    {
        ImageData data = null;
        if (!Singleton<CommonLoadingImgTBL>.Inst.TryGetRandom(out data))
        {
            // The literal "random" stands in the log where an image number would go.
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<CommonLoadingImgTBL>.Inst.ToString(), "random");
            return string.Empty;
        }

        return data.imageFile;
    }
}
