/*
 * Base of a scroller icon. It wires its button to OnClicked, and SetSelected restarts the
 * subclass's resize coroutine with the selected size or with 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views.CardSetPage
{
    /// <summary>
    /// An icon of the set pages' scroller; the icon of the page shown grows to its selected size.
    /// </summary>
    public abstract class CardSetScrollerBaseIconView : MonoBehaviour
    {
        [SerializeField] private Button _button;
        /// <summary>
        /// The scale target when selected; unselected icons go to 1.
        /// </summary>
        [SerializeField] private float _selectedSize = 1.2f;
        [SerializeField] protected RectTransform _imageRect;
        [SerializeField] protected float _resizeSpeed = 0.2f;
        [SerializeField] protected AnimationCurve _animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        protected virtual void Awake()
        {
            _button.onClick.AddListener(OnClicked);
        }

        public abstract void OnClicked();

        public void SetSelected(bool selected)
        {
            // Stopping first makes a quick second call replace the running resize, so two resizes
            // never fight over the scale.
            StopAllCoroutines();
            StartCoroutine(ChangeSizeCoroutine(selected ? _selectedSize : 1f));
        }

        protected abstract IEnumerator ChangeSizeCoroutine(float size);

        protected virtual void OnDestroy()
        {
            StopAllCoroutines();
        }
    }
}
