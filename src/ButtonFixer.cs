using UnityEngine;

public class ButtonFixer : MonoBehaviour
{
    public ButtonFixer()
    {
    }

    // Public methods

    public void Fix()
    {
        // Passing true to GetComponentsInChildren includes buttons on inactive objects.
        DynamicButton[] buttons = GetAllButtons();

        foreach (DynamicButton button in buttons)
        {
            if (button.gameObject.activeInHierarchy)
            {
                continue;
            }

            // Store the current width in the button's scale
            Vector3 scale = button.Middle.scale;
            // The current x scale is saved first because the next step overwrites it.
            scale.x = button.Middle.transform.localScale.x;
            button.Middle.scale = scale;

            // Reset the width so the button gets updated
            Vector3 tempScale = button.Middle.transform.localScale;
            tempScale.x = 1;
            button.Middle.transform.localScale = tempScale;
        }
    }

    public DynamicButton[] GetAllButtons()
    {
        // Includes inactive children, which are the ones Fix acts on.
        return GetComponentsInChildren<DynamicButton>(true);
    }
}
