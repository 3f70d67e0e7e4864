/*
 * Adjusts an object's position, scale and size once in Awake, and only when DeviceUtil reports a
 * phone-X device. Each adjustment is set in the inspector as a Used flag plus a value, and is
 * skipped while the flag is off. Width and height apply only when the object has a RectTransform.
 */
using System;

namespace PirateKings.Assets.Scripts.Utils.UIUtils.IphoneX
{
	using UnityEngine;

	public class IphoneXTransformHandler : MonoBehaviour
	{
		[SerializeField] private IphoneXVector3Data _positionOffset;
		[SerializeField] private IphoneXVector3Data _scaleOveride;

		[SerializeField] private IphoneXFloatData _width;
		[SerializeField] private IphoneXFloatData _height;

		private RectTransform _rectTransform;
		
		/// <summary>
		/// Runs once; on other devices the settings are ignored and no component lookup happens.
		/// </summary>
		private void Awake()
		{
			if (!DeviceUtil.IsPhoneX)
			{
				return;
			}

			// Stays null for objects without a RectTransform, which the setters below check.
			this._rectTransform = GetComponent<RectTransform>();

			this.SetPositionOffset();
			this.SetScaleOveride();
			this.SetWidth();
			this.SetHeight();
		}

		private void SetScaleOveride()
		{
			if (this._scaleOveride.Used)
			{
				this.gameObject.transform.localScale = this._scaleOveride.Vector3;
			}
		}

		private void SetPositionOffset()
		{
			if (!this._positionOffset.Used)
			{
				return;
			}

			if (_rectTransform != null)
			{
				// UI elements shift in local space, while plain transforms shift in world space.
				_rectTransform.localPosition += this._positionOffset.Vector3;
			}
			else
			{
				this.gameObject.transform.position += this._positionOffset.Vector3;
			}
		}

		private void SetWidth()
		{
			if (_rectTransform == null)
			{
				return;
			}
			
			if (this._width.Used)
			{
				// Changes only the horizontal size and reuses the current rect height for the
				// vertical one.
				_rectTransform.sizeDelta = new Vector2(this._width.Value, this._rectTransform.rect.height);
			}
		}

		private void SetHeight()
		{
			if (_rectTransform == null)
			{
				return;
			}
			
			if (this._height.Used)
			{
				_rectTransform.sizeDelta = new Vector2(this._rectTransform.rect.width, this._height.Value);
			}
		}
	}

	[Serializable]
	public class IphoneXVector3Data
	{
		[SerializeField] public bool Used;
		[SerializeField] public Vector3 Vector3;
	}

	[Serializable]
	public class IphoneXFloatData
	{
		[SerializeField] public bool Used;
		[SerializeField] public float Value;
	}
}
