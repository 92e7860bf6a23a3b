// Stand-in for the Standard Assets' water renderers (UnityStandardAssets.Water): they only keep the tile
// and camera last handed to them, so a run can show them.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class WaterRenderer : MonoBehaviour
    {
        public Transform tile;
        public Camera renderingCamera;

        public void WaterTileBeingRendered(Transform tr, Camera currentCam)
        {
            tile = tr;
            renderingCamera = currentCam;
        }
    }

    public class PlanarReflection : WaterRenderer { }

    public class WaterBase : WaterRenderer { }
}
