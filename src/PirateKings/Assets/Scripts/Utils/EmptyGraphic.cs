/*
 * Clears every mesh, so this Graphic renders nothing but can still take raycasts.
 */
using UnityEngine;using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Utils
{
    public class EmptyGraphic : Graphic
    {
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }
}
