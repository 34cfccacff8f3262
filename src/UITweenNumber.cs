using UnityEngine;

/// <summary>
/// A label showing a number that counts up or down to each new value it is set to.
/// </summary>
public partial class UITweenNumber : MonoBehaviour
{
    const float duration = 0.5f;

    UILabel label;
    Unit.TweenValue tween = new Unit.TweenValue();
    long shown;

    void Awake()
    {
        label = GetComponent<UILabel>();
        tween.onPlaying = Show;
    }

    void Update()
    {
        tween.Update();
    }

    void Show(float number)
    {
        shown = (long)System.Math.Round(number);
        if (null != label)
            label.text = shown.ToString("#,0");
    }

    public void Set(long number)
    {
        if (!gameObject.activeInHierarchy)
        {
            tween.Stop();
            Show(number);
            return;
        }
        tween.Play(shown, number, duration);
    }
}
