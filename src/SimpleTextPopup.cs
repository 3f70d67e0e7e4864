using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over the game: Show writes the message of its type into the child "Text", keeps
/// the popup open for its show time, then closes it.
/// </summary>
public class SimpleTextPopup : MonoBehaviour
{
    public enum MessageTextType
    {
        ServerError,
        AttackIslandChanged
    }

    [SerializeField] private float _showTime = 2f;

    private Text _text;

    public bool IsOpen { get; private set; }

    public IEnumerator Show(MessageTextType type)
    {
        if (_text == null)
        {
            Transform textTransform = transform.Find("Text");
            _text = textTransform == null ? new GameObject("Text").AddComponent<Text>() : textTransform.GetComponent<Text>();
            _text.transform.SetParent(transform, false);
        }

        _text.text = LocalizationManager.GetTranslation("SimpleTextPopup/" + type);
        IsOpen = true;
        gameObject.SetActive(true);
        yield return new WaitForSeconds(_showTime);
        IsOpen = false;
        gameObject.SetActive(false);
    }
}
