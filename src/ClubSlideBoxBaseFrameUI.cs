/*
 * Builds a sliding box. On Awake it instantiates the slide frame prefab, attaches it and passes on
 * the close and action delegates. It then configures the position tween along the x axis.
 * StartTween plays the slide forward and StopTween plays it back, and when the tween reports
 * finishing, onFinish is invoked.
 */
using UnityEngine;

public class ClubSlideBoxBaseFrameUI : MonoBehaviour
{
    #region Member Variables
    ClubSlideBoxBaseFrameRC boxRC = null;
    #endregion

    #region Property
    [SerializeField] TweenPosition tweenPos;

    [SerializeField] EventDelegate onClose;
    [SerializeField] EventDelegate onAction;

    [SerializeField] int fromX;
    [SerializeField] int endX;
    #endregion

    /// <summary>
    /// Set by the caller; while it is null, tween completion is ignored.
    /// </summary>
    public System.Action onFinish;

    void Awake()
    {
        Load();
    }

    // 초기화.
    void Load()
    {
        if (null == boxRC)
        {
            GameObject prefab = (GameObject)Resources.Load("BoxUI/ClubSlideBoxBaseFrameRC");               // 박스 프리팹 가져옴.
            boxRC = Instantiate(prefab).GetComponent<ClubSlideBoxBaseFrameRC>();    // Instantiate.
            GameObjectUtil.AttachObject(this.gameObject, boxRC.gameObject);                                        // 오브젝트 붙이기.

            boxRC.Load();
            boxRC.onClose = onClose;
            boxRC.onAction = onAction;
            

            // Setting.
            SetTween();
        }
    }

    void SetTween()
    {
        // The tween moves only along x, from fromX to endX with y and z at zero; for example fromX
        // -400 and endX 0 slide the box in from the left.
        Vector3 from = new Vector3(fromX, 0, 0);
        Vector3 to = new Vector3(endX, 0, 0);

        tweenPos.from = from;
        tweenPos.to = to;

        // Load runs this body only once, so the handler is added a single time.
        EventDelegate.Add(tweenPos.onFinished, OnTweenFinish);
    }

    #region Set Title
    public void SetTitle(int title)
    {
        SetTitle(Manage.Utility.GetString(title));
    }

    public void SetTitle(string title)
    {
        if (null != boxRC)
        {
            boxRC.SetTitle(title);
        }
    }

    public void SetLabelClose(int title)
    {
        SetLabelClose(Manage.Utility.GetString(title));
    }

    public void SetLabelClose(string title)
    {
        if (null != boxRC)
        {
            boxRC.SetLabelClose(title);
        }
    }
    #endregion

    #region Start, Stop
    #region Tween Start : 
    // 트윈 진행 함수
    public void StartTween()
    {
        tweenPos.PlayForward();
    }
    #endregion
    #region Tween Stop :
    // 트윈 되돌리는 함수
    public void StopTween()
    {
        tweenPos.PlayReverse();
    }
    #endregion
    #endregion

    #region Tween Event Handler
    public void OnTweenFinish()
    {
        if (null != onFinish)
        {
            onFinish.Invoke();
        }
    }

    public bool IsEndTween()
    {
        if (null == boxRC)
            return true;

        // Compares the box's local x with endX exactly; without a box it returns true, so callers
        // do not wait on it.
        return boxRC.transform.localPosition.x == endX;
    }
    #endregion
}
