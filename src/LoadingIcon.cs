using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading spinner: shown where asked (or where it last was), with an optional percentage.
/// </summary>
public class LoadingIcon : JellySingletonHolder<LoadingIcon, LoadingIcon>
{
    [SerializeField] private GameObject _icon;
    [SerializeField] private Text _percentText;

    public void Show()
    {
        _percentText.text = string.Empty;
        _icon.SetActive(true);
    }

    public void Show(Vector3 guiPosition)
    {
        _icon.transform.position = guiPosition;
        Show();
    }

    public void ShowPercent(float progress)
    {
        _percentText.text = Mathf.RoundToInt(Mathf.Clamp01(progress) * 100f) + "%";
    }

    public void Hide()
    {
        _icon.SetActive(false);
    }
}
