using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The capture bar over a point: a positive value fills camp A's bar, a negative one camp B's,
/// as a share of the capture's full tick count.
/// </summary>
public class HUDOccupy : HUDBase
{
    [SerializeField] private Image _campA;
    [SerializeField] private Image _campB;
    [SerializeField] private Text _percent;

    private int _maxValue;

    public void Init(int maxValue)
    {
        _maxValue = maxValue;
    }

    public void SetCurValue(int value)
    {
        float fill = _maxValue == 0 ? 1f : Mathf.Clamp01(Mathf.Abs(value) / (float)Mathf.Abs(_maxValue));
        _campA.gameObject.SetActive(value >= 0);
        _campB.gameObject.SetActive(value < 0);
        _campA.fillAmount = fill;
        _campB.fillAmount = fill;
        _percent.text = (int)(fill * 100) + "%";
    }
}
