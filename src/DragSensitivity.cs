/*
 * On Start, scales the attached EventSystem's drag threshold in proportion to screen DPI, so drags
 * cover a similar physical distance.
 */
using UnityEngine;using UnityEngine.EventSystems;

public class DragSensitivity : MonoBehaviour {
	[SerializeField] private int _baseTH = 5;
	[SerializeField] private int _basePPI = 210;
	    void Start()
	    {
		var ppi = (int)Screen.dpi <= 0 ? _basePPI : (int)Screen.dpi;
	        // Integer math: at 420 DPI, 5 * 420 / 210 = 10 pixels. An unknown DPI falls back to
	        // the base threshold.
	        int threshold = _baseTH * ppi / _basePPI;
	        EventSystem standalone = GetComponent<EventSystem>();
	        if (standalone)
	        {
	            standalone.pixelDragThreshold = threshold;
	        }
	    }
}
