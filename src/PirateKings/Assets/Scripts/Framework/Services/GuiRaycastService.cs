/*
 * Switches Unity UI GraphicRaycasters on and off, either by group or all at once, from an array of
 * raycaster and group pairs filled in the inspector. A disabled GraphicRaycaster stops its canvas
 * from receiving pointer raycasts, so turning a group off blocks clicks on that part of the UI
 * while leaving it visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Services
{
    public class GuiRaycastService : IGuiRaycastService
    {
        private readonly GuiRaycastServiceData[] _guiRaycastServiceData;

        public GuiRaycastService(GuiRaycastServiceData[] guiRaycastServiceData)
        {
            _guiRaycastServiceData = guiRaycastServiceData;
        }

        /// <summary>
        /// Several entries may share a group, and every matching one is switched; a group with no
        /// entries changes nothing.
        /// </summary>
        public void EnableGuiRaycastGroup(GuiRaycastGroup group)
        {
            foreach (var data in this._guiRaycastServiceData)
            {
                if (data.GuiRaycastGroup == group)
                {
                    data.TurnOnRaycaster();
                }
            }
        }

        public void DisableGuiRaycastGroup(GuiRaycastGroup group)
        {
            foreach (var data in this._guiRaycastServiceData)
            {
                if (data.GuiRaycastGroup == group)
                {
                    data.TurnOffRaycaster();
                }
            }
        }

        public void EnableAllGuiRaycastGroups()
        {
            foreach (var data in this._guiRaycastServiceData)
            {
                data.TurnOnRaycaster();
            }
        }

        public void DisableAllGuiRaycastGroups()
        {
            foreach (var data in this._guiRaycastServiceData)
            {
                data.TurnOffRaycaster();
            }
        }
    }

    /// <summary>
    /// Serializable so the pairs can be edited in the inspector; each entry ties one raycaster to
    /// one group.
    /// </summary>
    [System.Serializable]
    public class GuiRaycastServiceData
    {
        [SerializeField]
        private GraphicRaycaster _graphicRaycaster;

        [SerializeField]
        private GuiRaycastGroup _guiRaycastGroup;

        public GuiRaycastGroup GuiRaycastGroup
        {
            get
            {
                return this._guiRaycastGroup;
            }
        }

        public void TurnOffRaycaster()
        {
            _graphicRaycaster.enabled = false;
        }

        public void TurnOnRaycaster()
        {
            _graphicRaycaster.enabled = true;
        }
    }
}
