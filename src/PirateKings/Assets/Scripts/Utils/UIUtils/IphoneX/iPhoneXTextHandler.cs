/*
 * When DeviceUtil.IsPhoneX is true, turns off auto sizing on the attached TextMeshProUGUI and
 * fixes its font size to a configured value, if that value is marked as used.
 */
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Utils.UIUtils.IphoneX
{
	public class IphoneXTextHandler : MonoBehaviour
	{
		[SerializeField]
		private IphoneXFloatData _maxSize;

		private TextMeshProUGUI _textMeshPro;

		private void Awake()
		{
			if (DeviceUtil.IsPhoneX == false)
			{
				return;
			}

			_textMeshPro = GetComponent<TextMeshProUGUI>();
			SetMaxSize();
		}

		private void SetMaxSize()
		{
			// Also covers an object with no TextMeshProUGUI, where GetComponent returns null.
			if (_textMeshPro == null)
			{
				return;
			}

			if (_maxSize.Used)
			{
				_textMeshPro.enableAutoSizing = false;
				_textMeshPro.fontSize = _maxSize.Value;
			}
		}
	}
}
