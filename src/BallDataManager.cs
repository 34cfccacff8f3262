/*
 * Keeps an in-memory list of BallData records read from a text table with one value per line, lets
 * tools add or remove records, writes the list back in the same layout, and steps through it with
 * a wrapping cursor. The constructor runs LoadData, which replaces the list and sets lastID, so
 * GetID hands out ids after the last loaded one. curIndex is shared by the navigation methods and
 * reset to 0 by DeleteData. Every navigation method indexes the list directly, so each throws when
 * the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public class BallDataManager
{
    List<BallData> ballList;
    int curIndex = 0;
    BallData curBallData;

    /// <summary>
    /// LoadData overwrites this with each record's uID and then adds one. Records with ids 1000003
    /// then 1000007 leave it at 1000008, so the next GetID returns 1000009. It follows the last
    /// record read, not the largest id.
    /// </summary>
    int lastID = 1000000;

    public BallDataManager(TextAsset ta)
    {
        ballList = new List<BallData>();
        LoadData(ta);
    }

    int GetID() { return ++lastID; }
    public void InsertData(string name, int count, Vector3[] SPMax, Vector3[] SPMin, float fInTime, float fOutTime, float fMinSpeed, float fMaxSpeed, float fThrowViewThrowRatio, float fHitViewThrowRatio)
    {
        BallData newBallData;
        newBallData = new BallData();
        newBallData.uID = GetID();
        newBallData.dataName = name;
        newBallData.count = count;
        // Fresh arrays of length count are filled from the first count entries of the arguments,
        // so the caller's arrays are not kept. SPMax and SPMin need at least count elements or the
        // indexing throws.
        newBallData.SPMax = new Vector3[count];
        newBallData.SPMin = new Vector3[count];
        newBallData.inTime = fInTime;
        newBallData.outTime = fOutTime;
        newBallData.minSpeed = fMinSpeed;
        newBallData.maxSpeed = fMaxSpeed;
        newBallData.throwViewThrowRatio = fThrowViewThrowRatio;
        newBallData.hitViewThrowRatio = fHitViewThrowRatio;
        for (int i = 0; i < count; i++)
        {
            newBallData.SPMax[i] = SPMax[i];
            newBallData.SPMin[i] = SPMin[i];
        }
        ballList.Add(newBallData);
    }

    public BallData InsertData(string name)     // 신규 레코드 추가. 신규 레코드를 리턴.
    {
        // Only the id and name are set; every other field keeps what BallData's constructor gives
        // it, for the caller to fill through the returned reference.
        BallData newBallData = new BallData();
        newBallData.uID = GetID();
        newBallData.dataName = name;
        ballList.Add(newBallData);
        return newBallData;
    }

    public void DeleteData(string name)
    {
        foreach (BallData d in ballList)
        {
            if (d.dataName == name)
            {
                // Only the first record with the name is removed. Returning straight away stops
                // the foreach from continuing over a list that was just changed, which List<T>
                // would reject with InvalidOperationException.
                ballList.Remove(d);
                curIndex = 0;
                return;
            }
        }
        curIndex = 0;
    }

    void Clear() { ballList.Clear(); }
    public void LoadData(TextAsset ta)
    {
        // Clearing first makes a reload replace the records instead of appending to them.
        Clear();
        MemoryStream textAssetMemory = new MemoryStream(ta.bytes);
        StreamReader reader = new StreamReader(textAssetMemory);

        string line = reader.ReadLine();
        // The version line must parse as an integer, but its value is not kept.
        int.Parse(line); // version

        line = reader.ReadLine();
        int amount = int.Parse(line);

        Vector3 tempVec;
        BallData newBallData = null;
        for (int i = 0; i < amount; i++)
        {
            // Each record spans 3 + 6·count + 6 lines: id, name and count, then count SPMax and
            // count SPMin vectors at three lines each, then six floats. A record with count 2
            // takes 21 lines. A short or malformed file makes int.Parse or float.Parse throw.
            newBallData = new BallData();
            line = reader.ReadLine();
            newBallData.uID = int.Parse(line);	// 실제 데이터는 uID가 저장되어 있고 이것을 이용하여 ballDataMgr에 변수 curTrowingBall の 등록되는 데이터 이름을 선정한다	
            lastID = newBallData.uID;
            newBallData.dataName = reader.ReadLine();
            line = reader.ReadLine();
            newBallData.count = int.Parse(line);
            newBallData.SPMax = new Vector3[newBallData.count];
            for (int j = 0; j < newBallData.count; j++)
            {
                line = reader.ReadLine();
                // float.Parse uses the invariant culture, as ToString in SaveData does, so the
                // table reads the same on every device.
                tempVec.x = float.Parse(line, CultureInfo.InvariantCulture);
                line = reader.ReadLine();
                tempVec.y = float.Parse(line, CultureInfo.InvariantCulture);
                line = reader.ReadLine();
                tempVec.z = float.Parse(line, CultureInfo.InvariantCulture);
                newBallData.SPMax[j] = tempVec;
            }
            newBallData.SPMin = new Vector3[newBallData.count];
            for (int j = 0; j < newBallData.count; j++)
            {
                line = reader.ReadLine();
                tempVec.x = float.Parse(line, CultureInfo.InvariantCulture);
                line = reader.ReadLine();
                tempVec.y = float.Parse(line, CultureInfo.InvariantCulture);
                line = reader.ReadLine();
                tempVec.z = float.Parse(line, CultureInfo.InvariantCulture);
                newBallData.SPMin[j] = tempVec;
            }

            line = reader.ReadLine();
            newBallData.inTime = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            newBallData.outTime = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            newBallData.minSpeed = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            newBallData.maxSpeed = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            newBallData.throwViewThrowRatio = float.Parse(line, CultureInfo.InvariantCulture);
            line = reader.ReadLine();
            newBallData.hitViewThrowRatio = float.Parse(line, CultureInfo.InvariantCulture);

            ballList.Add(newBallData);
        }
        lastID++;

        reader.Close();
    }

    public void SaveData(string filename)
    {
        // The path is relative to the process working directory, and CreateText replaces any
        // existing file. The version written is 1, and the layout matches what LoadData reads.
        FileInfo fi = new FileInfo("./Assets/Resources/TBL/" + filename);
        StreamWriter writer = fi.CreateText();

        writer.WriteLine("1");
        writer.WriteLine(ballList.Count.ToString());
        foreach (BallData d in ballList)
        {
            writer.WriteLine(d.uID.ToString());
            writer.WriteLine(d.dataName);
            writer.WriteLine(d.count.ToString());
            // Only the first count entries of each array are written, so count must not exceed the
            // array lengths.
            for (int i = 0; i < d.count; i++)
            {
                writer.WriteLine(d.SPMax[i].x.ToString(CultureInfo.InvariantCulture));
                writer.WriteLine(d.SPMax[i].y.ToString(CultureInfo.InvariantCulture));
                writer.WriteLine(d.SPMax[i].z.ToString(CultureInfo.InvariantCulture));
            }
            for (int i = 0; i < d.count; i++)
            {
                writer.WriteLine(d.SPMin[i].x.ToString(CultureInfo.InvariantCulture));
                writer.WriteLine(d.SPMin[i].y.ToString(CultureInfo.InvariantCulture));
                writer.WriteLine(d.SPMin[i].z.ToString(CultureInfo.InvariantCulture));
            }

            writer.WriteLine(d.inTime.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(d.outTime.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(d.minSpeed.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(d.maxSpeed.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(d.throwViewThrowRatio.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(d.hitViewThrowRatio.ToString(CultureInfo.InvariantCulture));
        }

        writer.Close();
    }
    #region 순서대로 접근
    public BallData GetFirstBallData()
    {
        curIndex = 0;
        return ballList[0];
    }
    public BallData GetCurBallData()
    {
        // An out-of-range cursor, for example after records were removed, falls back to the first
        // record.
        if (curIndex < 0)
            curIndex = 0;
        else if (ballList.Count <= curIndex)
            curIndex = 0;
        return ballList[curIndex];
    }
    public BallData GetPrevBallData()
    {
        // Stepping back from index 0 wraps to the last record; with three records the cursor goes
        // 0, 2, 1, 0.
        curIndex--;
        if (curIndex < 0)
            curIndex = ballList.Count - 1;
        else if (ballList.Count <= curIndex)
            curIndex = 0;
        return ballList[curIndex];
    }
    public BallData GetNextBallData()
    {
        // Stepping past the last record wraps to 0; with three records the cursor goes 2, 0, 1.
        curIndex++;
        if (curIndex < 0)
            curIndex = 0;
        else if (ballList.Count <= curIndex)
            curIndex = 0;
        return ballList[curIndex];
    }
    #endregion
}
