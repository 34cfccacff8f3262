/*
 * Standalone viewer for browsing stadiums and game cameras. Start initializes app data, creates
 * its own StadiumManager, builds one button per used stadium row and per non-auto camera type, and
 * loads camera data from the camera table. Choosing a stadium calls Load, which swaps the main
 * panel for the in-game panel and starts that stadium. Menu and back flip between the two panels,
 * and back only returns to in-game after a load. Quality buttons set the global graphics quality,
 * a slider blends day and night, and camera buttons copy table cameras onto gameCamera.
 */
using UnityEngine;
using System.Collections.Generic;

public class StadiumViewer : MonoBehaviour
{
    private ResourceCacheManager resourceMgr;
    private StadiumManager stadiumMgr;

    public GameObject main;
    public GameObject ingame;
    public GameObject item;
    public UIGrid grid;

    public UISprite[] graphicBG;

    public GameObject item_IG;
    public UIGrid grid_IG;

    public GameObject camList;
    public UIToggle toggle;
    public GameObject colorBlend;
    public UILabel blend;
    public GameObject batter;
    public GameObject pitcher; 
    public GameObject gameCamera;

    public CameraData curCameraData { get; private set; }

    /// <summary>
    /// InitCamera has to run before any camera button is clicked, because ActiveCamera reads the
    /// arrays it fills.
    /// </summary>
    private void Start()
    {
        AppData.Initialize();

        resourceMgr = new ResourceCacheManager();
        stadiumMgr = new StadiumManager();

		RefreshQuality ();

        SetList();
        SetList_Cam();

        InitCamera();

        main.SetActive(true);
        ingame.SetActive(false);

        if (null != batter)
        {
            batter.SetActive(false);
        }
        if (null != pitcher)
        {
            pitcher.SetActive(false);
        }
    }

    private void Update()
    {

    }

    /// <summary>
    /// Set by the first Load and never cleared in this class; OnClick_Back reads it to decide
    /// whether the in-game view can be reopened.
    /// </summary>
    bool isLoad = false;
    public void Load(int stadiumID)
    {
        main.SetActive(false);
        ingame.SetActive(true);

        if (null != batter)
        {
            batter.SetActive(true);
        }
        if (null != pitcher)
        {
            pitcher.SetActive(true);
        }

        stadiumMgr.devStadiumID = stadiumID;
        stadiumMgr.Reset();
        stadiumMgr.Initialize(true);

        isLoad = true;
    }

    /// <summary>
    /// Existing grid children are hidden rather than destroyed, then a new item is made for each
    /// row with isUsed set. Calling this again leaves the old rows hidden under the grid.
    /// </summary>
    public void SetList()
    {
        for (int i = 0; i < grid.transform.childCount; ++i)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }

        foreach (KeyValuePair<int, StadiumData> kv in StadiumTBL.GetDicData())
        {
            if (!kv.Value.isUsed)
            {
                continue;
            }

            GameObject go = Instantiate(item);
            if (null != go)
            {
                go.name = kv.Value.name;
                go.transform.parent = grid.transform;
                // Setting transform.parent keeps the world scale, so the local scale is reset to
                // one after reparenting.
                go.transform.localScale = Vector3.one;

                StadiumViewerItem svitem = go.GetComponent<StadiumViewerItem>();
                svitem.Initialize(this, kv.Value);
                go.SetActive(true);
            }

            grid.repositionNow = true;
        }
    }

    public void OnClick_H()
    {
		GameSetting.gQuality = GameSetting.GrapicQuality.High;
		RefreshQuality();
    }
    
    public void OnClick_M()
    {
		GameSetting.gQuality = GameSetting.GrapicQuality.Middle;
		RefreshQuality();
    }
    
    public void OnClick_L()
    {
		GameSetting.gQuality = GameSetting.GrapicQuality.Low;
		RefreshQuality();
    }
        
    /// <summary>
    /// Before any stadium has loaded, back does nothing.
    /// </summary>
    public void OnClick_Back()
    {
        if (isLoad)
        {
            main.SetActive(false);
            ingame.SetActive(true);
            if (null != batter)
            {
                batter.SetActive(true);
            }
            if (null != pitcher)
            {
                pitcher.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Buttons are matched to the quality by index. For example, if gQuality converts to 1,
    /// graphicBG[1] turns red and every other entry turns blue.
    /// </summary>
    public void RefreshQuality()
    {
        for (int i = 0; i < graphicBG.Length; ++i)
        {
			if ((int)GameSetting.gQuality == i)
            {
                graphicBG[i].color = Color.red;
            }
            else
            {
                graphicBG[i].color = Color.blue;
            }
        }
    }

    public void OnClick_Menu()
    {
        main.SetActive(true);
        ingame.SetActive(false);
        if (null != batter)
        {
            batter.SetActive(false);
        }
        if (null != pitcher)
        {
            pitcher.SetActive(false);
        }
    }

    /// <summary>
    /// The camera list and the color blend panel never show together; opening one hides the other.
    /// This method also hides the color panel when the toggle turns off.
    /// </summary>
    public void Toggle_UI_Active(UIToggle toggle)
    {
        camList.SetActive(toggle.value);
        colorBlend.SetActive(false);
    }

    public void Toggle_Color_Active(UIToggle toggle)
    {
        colorBlend.SetActive(toggle.value);
        camList.SetActive(false);
    }

    public void OnValueChange(UISlider slider)
    {
        // The slider's 0 to 1 range is doubled to 0 to 2. A value up to 1 is Day with that blend,
        // and a higher value is Night with the value minus 1. For example, 0.75 becomes 1.5, which
        // gives Night with blend 0.5, while 0.5 becomes 1.0, which gives Day with blend 1.0.
        float value = slider.value * 2.0f;
        blend.text = value.ToString();
        stadiumMgr.SetDayNightState((value <= 1.0f) ? StadiumDayNightState.Day : StadiumDayNightState.Night, true);
        stadiumMgr.SetDayNight((value <= 1.0f) ? value : value - 1.0f);
    }

    public void SetList_Cam()
    {
        // Makes one button per camera type from None up to, but not including,
        // AutoPlayCameraStart, so auto-play cameras get no button.
        for (CameraType iter = CameraType.None; iter < CameraType.AutoPlayCameraStart; ++iter)
        {
            GameObject go = Instantiate(item_IG);
            if (null != go)
            {
                go.name = iter.ToString();
                go.transform.parent = grid_IG.transform;
                go.transform.localScale = Vector3.one;

                StadiumViewerCamItem svItem = go.GetComponent<StadiumViewerCamItem>();
                svItem.Initialize(this, iter);
                go.SetActive(true);
            }

            grid_IG.repositionNow = true;
        }
    }

    public void SetCamera(CameraType cam)
    {
        // Turning the toggle off and applying it closes both the camera list and the color panel
        // before the camera switches.
        toggle.value = false;
        Toggle_UI_Active(toggle);

        ActiveCamera(cam);
    }

    #region Camera
    /// <summary>
    /// camData is indexed directly by CameraType; autoCamData holds auto-play cameras in type
    /// order, and only for types the table returned.
    /// </summary>
    private ICameraData[] camData = null;
    private List<ICameraData> autoCamData = null;
    private CameraLevel camLevel = CameraLevel._02;
    public void InitCamera()
    {
        camData = new ICameraData[(int)CameraType.Max];
        autoCamData = new List<ICameraData>();
        camLevel = CameraLevel._02;

        // ActiveCamera later plays clips on this component, so one is added if gameCamera lacks
        // it.
        Animation csAnimation = gameCamera.GetComponent<Animation>();
        if (null == csAnimation)
        {
            csAnimation = gameCamera.AddComponent<Animation>();
        }

        List<CameraData> camList = new List<CameraData>();
        for (int i = 0; i < (int)CameraType.Max; ++i)
        {
            if (!CameraDataTBL.GatherFromTBL((CameraType)i, camLevel, camList))
            {
                continue;
            }

            // The auto-play range here includes AutoPlayCameraEnd. Types the table had no rows for
            // were already skipped, so no slot or entry is added for them.
            if ((int)CameraType.AutoPlayCameraStart <= i && i <= (int)CameraType.AutoPlayCameraEnd)
            {
                // Several rows for one type are wrapped in a CameraDataEx; a single row is stored
                // as it is.
                if (1 < camList.Count)
                {
                    autoCamData.Add(new CameraDataEx(camList));
                }
                else
                {
                    autoCamData.Add(camList[0]);
                }
            }
            else
            {
                if (1 < camList.Count)
                {
                    camData[i] = new CameraDataEx(camList);
                }
                else
                {
                    camData[i] = camList[0];
                }
            }

            for (int j = 0; j < camList.Count; ++j)
            {
                // Each named clip is loaded from Resources under Camera/ and registered once under
                // its own name. A clip already on the component, or one not found in Resources, is
                // skipped.
                if (!string.IsNullOrEmpty(camList[j].animationClip) && null == csAnimation.GetClip(camList[j].animationClip))
                {
                    AnimationClip clip = Resources.Load(string.Format("Camera/{0}", camList[j].animationClip)) as AnimationClip;
                    if (null != clip)
                    {
                        csAnimation.AddClip(clip, camList[j].animationClip);
                    }
                }
            }
        }
    }

    public void ActiveCamera(CameraType type)
    {
        // A null result, from an unfilled camData slot, leaves the camera unchanged.
        curCameraData = GetCameraData(type);
        if (curCameraData != null)
        {
            Camera csCamera = gameCamera.GetComponent<Camera>();
            if (null != csCamera)
            {
                csCamera.transform.localPosition    = curCameraData.position;
                csCamera.transform.localEulerAngles = curCameraData.rotation;
                csCamera.fieldOfView                = curCameraData.fov;
                csCamera.nearClipPlane              = curCameraData.near;
                csCamera.farClipPlane               = curCameraData.far;

                // Plays the row's named clip on the Animation component set up in InitCamera; a
                // row without a clip stops any clip that is playing.
                if (!string.IsNullOrEmpty(curCameraData.animationClip))
                {
                    csCamera.gameObject.GetComponent<Animation>().Play(curCameraData.animationClip);
                }
                else
                {
                    csCamera.gameObject.GetComponent<Animation>().Stop();
                }
            }
        }
    }

    private CameraData GetCameraData(CameraType camType)
    {
        ICameraData camData = null;

        // Types from AutoPlayCameraStart up to, but not including, AutoPlayCameraEnd map to
        // autoCamData by offset, so Start plus 2 reads autoCamData[2]. AutoPlayCamera_End reads
        // the last entry, and any other type indexes camData directly.
        if ((int)CameraType.AutoPlayCameraStart <= (int)camType && (int)camType < (int)CameraType.AutoPlayCameraEnd)
        {
            camData = this.autoCamData[(int)camType - (int)CameraType.AutoPlayCameraStart];
        }
        else if (camType == CameraType.AutoPlayCamera_End)
        {
            camData = this.autoCamData[this.autoCamData.Count - 1];
        }
        else
        {
            camData = this.camData[(int)camType];
        }

        if (camData == null)
        {
            return null;
        }

        return camData.getData;
    }
    #endregion
}
