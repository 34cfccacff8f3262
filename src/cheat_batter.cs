/*
 * Stores forced-hit settings for the batter: a hit position, force and slice values, plus a
 * session log and a table of named presets. Initialize loads defaults and then any values saved in
 * PlayerPrefs. AddHitPosLog snapshots what gameInfo currently holds, and SetHitPos applies a
 * preset. ExportHitpos rewrites a comma-separated file of every preset and ImportHitpos reloads
 * the table from it, so the file and the dictionary stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class cheat_batter : cheatBase
{
    public Vector3 hitPos = Vector3.zero;
    public bool hitPosAccept = false;
    public float hitDelayTime = 0.5f;
    public float LHValue = 0;
    public float LRValue = 0;
    public float hitForce = 0;
    public bool hitSliceDefault = false;
    public bool hitSlice = false;
    public float sliceAngle = 0;
    public float slicePoint = 0;
    public bool showHitBlendDeadZone = false;
    public bool hitMiss = false;
    public bool buntSwing = false;   
    public bool hitByPitch = false;
    public bool ForceBaseReachMotionAccept = false;
    public Dictionary<string, cheatHitPos> hashHitpos;
    public List<cheatHitPos> hitPosLog;

    public override void Initialize(CheatManager mod)
    {
        wf = mod;
        /////////Force Hit Value Load : Start
        hitPos = new Vector3(0f, 0.6f, 0f);
        LHValue = 30;
        LRValue = 20;
        hitForce = 230;
        hitSliceDefault = false;
        hitSlice = false;
        sliceAngle = 0;
        slicePoint = 0;
        if (PlayerPrefs.HasKey("hitPos.x"))
        {
            hitPos.x = PlayerPrefs.GetFloat("hitPos.x");
        }
        if (PlayerPrefs.HasKey("hitPos.y"))
        {
            hitPos.y = PlayerPrefs.GetFloat("hitPos.y");
        }
        if (PlayerPrefs.HasKey("hitPos.z"))
        {
            hitPos.z = PlayerPrefs.GetFloat("hitPos.z");
        }
        if (PlayerPrefs.HasKey("LHValue"))
        {
            LHValue = PlayerPrefs.GetFloat("LHValue");
        }
        if (PlayerPrefs.HasKey("LRValue"))
        {
            LRValue = PlayerPrefs.GetFloat("LRValue");
        }
        if (PlayerPrefs.HasKey("hitForce"))
        {
            hitForce = PlayerPrefs.GetFloat("hitForce");
        }
        if (PlayerPrefs.HasKey("hitSlice"))
        {
            // hitSlice is stored as an int: 1 means true, and any other value means false.
            hitSlice = PlayerPrefs.GetInt("hitSlice") == 1 ? true : false;
        }
        if (PlayerPrefs.HasKey("sliceAngle"))
        {
            sliceAngle = PlayerPrefs.GetFloat("sliceAngle");
        }
        if (PlayerPrefs.HasKey("slicePoint"))
        {
            slicePoint = PlayerPrefs.GetFloat("slicePoint");
        }
        // Hitpos Log Load
        if (hitPosLog == null)
        {
            hitPosLog = new List<cheatHitPos>();
        }
        hitPosLog.Clear();
        /////////Force Hit Value Load : End
    }
    public void AddHitPosLog()
    {
        cheatHitPos data = new cheatHitPos();

        // Snapshots gameInfo's values at call time into a new entry, so later changes to gameInfo
        // do not alter it.
        data.hitPos.x = gameInfo.hitPos.x;
        data.hitPos.y = gameInfo.hitPos.y;
        data.hitPos.z = gameInfo.hitPos.z;
        data.LHValue = gameInfo.LHValue;
        data.LRValue = gameInfo.LRValue;
        data.hitForce = gameInfo.hitForce;
        data.hitSlice = gameInfo.hitSlice;
        data.sliceAngle = gameInfo.sliceAngle;
        data.slicePoint = gameInfo.slicePoint;

        hitPosLog.Add(data);
    }
    public void SetHitPos(cheatHitPos data)
    {
        this.hitPos.x = data.hitPos.x;
        this.hitPos.y = data.hitPos.y;
        this.hitPos.z = data.hitPos.z;
        this.LHValue = data.LHValue;
        this.LRValue = data.LRValue;
        this.hitForce = data.hitForce;
        this.hitSlice = data.hitSlice;
        this.sliceAngle = data.sliceAngle;
        this.slicePoint = data.slicePoint;
    }
    public void SetHitPos(string key)
    {
        cheatHitPos data;
        // An unknown key leaves the current values unchanged.
        if (hashHitpos.TryGetValue(key, out data))
        {
            SetHitPos(data);
        }
    }
    public void ExportHitpos(string filename)
    {
        // Removing first lets Add replace a preset of the same name instead of throwing on a
        // duplicate key.
        hashHitpos.Remove(filename);

        var data = new cheatHitPos();
        // Vector3 is a struct, so the preset gets its own copy of hitPos.
        data.hitPos = this.hitPos;
        data.LHValue = this.LHValue;
        data.LRValue = this.LRValue;
        data.hitForce = this.hitForce;
        data.hitSlice = this.hitSlice;
        data.sliceAngle = this.sliceAngle;
        data.slicePoint = this.slicePoint;
        this.hashHitpos.Add(filename, data);

        // 경로 지정하기, 파일명 설정
        string path = Application.dataPath.Replace("Assets", "[ExportFiles]/[Hitpos]");
        string fileName = string.Format("{0}/Hitpos.txt", path);

        // 폴더 만들기
        DirectoryInfo di = new DirectoryInfo(path);
        if (di != null)
        {
            // Create does nothing if the folder already exists.
            di.Create();
        }

        // 파일 쓰기
        StreamWriter sw = new StreamWriter(fileName, false);

        foreach (var pair in hashHitpos)
        {
            String[] strDataArray = new String[10];

            strDataArray[0] = pair.Key;
            // Invariant culture keeps '.' as the decimal mark. A locale that writes 0,6 would
            // split one number across two comma-separated fields.
            strDataArray[1] = pair.Value.hitPos.x.ToString(CultureInfo.InvariantCulture);
            strDataArray[2] = pair.Value.hitPos.y.ToString(CultureInfo.InvariantCulture);
            strDataArray[3] = pair.Value.hitPos.z.ToString(CultureInfo.InvariantCulture);
            strDataArray[4] = pair.Value.LHValue.ToString(CultureInfo.InvariantCulture);
            strDataArray[5] = pair.Value.LRValue.ToString(CultureInfo.InvariantCulture);
            strDataArray[6] = pair.Value.hitForce.ToString(CultureInfo.InvariantCulture);
            strDataArray[7] = (pair.Value.hitSlice) ? "1" : "0";
            strDataArray[8] = pair.Value.sliceAngle.ToString(CultureInfo.InvariantCulture);
            strDataArray[9] = pair.Value.slicePoint.ToString(CultureInfo.InvariantCulture);

            // Each line reads name,x,y,z,LHValue,LRValue,hitForce,slice 0/1,sliceAngle,slicePoint.
            // A name containing a comma would shift every field on import.
            sw.WriteLine(String.Join(",", strDataArray));
        }
        // 닫기
        sw.Close();

        // Re-reading the file rebuilds hashHitpos from what was just written.
        ImportHitpos();
    }
    public void ImportHitpos()
    {
        // The table is cleared first, so a missing file leaves it empty.
        hashHitpos.Clear();

        // 경로 지정하기, 파일명 설정
        string path = Application.dataPath.Replace("Assets", "[ExportFiles]/[Hitpos]");
        DirectoryInfo di = new DirectoryInfo(path);
        if (di != null)
        {
            di.Create();
        }

        string filename = string.Format("{0}/Hitpos.txt", Application.dataPath.Replace("Assets", "[ExportFiles]/[Hitpos]"));
        FileInfo fi = new FileInfo(filename);
        if (fi.Exists)
        {
            // 불러오기            
            StreamReader sr = new StreamReader(filename);
            if (sr != null)
            {
                String readData;
                while ((readData = sr.ReadLine()) != null)
                {
                    cheatHitPos data = new cheatHitPos();

                    String[] strArray = readData.Split(',');

                    // Field 0 is the name. A line with fewer than ten fields or a non-numeric
                    // value throws, and a repeated name throws on Add.
                    data.hitPos.x = float.Parse(strArray[1], CultureInfo.InvariantCulture);
                    data.hitPos.y = float.Parse(strArray[2], CultureInfo.InvariantCulture);
                    data.hitPos.z = float.Parse(strArray[3], CultureInfo.InvariantCulture);
                    data.LHValue = float.Parse(strArray[4], CultureInfo.InvariantCulture);
                    data.LRValue = float.Parse(strArray[5], CultureInfo.InvariantCulture);
                    data.hitForce = float.Parse(strArray[6], CultureInfo.InvariantCulture);
                    data.hitSlice = int.Parse(strArray[7]) == 1 ? true : false;
                    data.sliceAngle = float.Parse(strArray[8], CultureInfo.InvariantCulture);
                    data.slicePoint = float.Parse(strArray[9], CultureInfo.InvariantCulture);

                    hashHitpos.Add(strArray[0], data);
                }
                sr.Close();
            }
        }
    }
    public void ClearHitPosList()
    {
        // Empties only the session log; the presets and the file are untouched.
        hitPosLog.Clear();
    }
}
