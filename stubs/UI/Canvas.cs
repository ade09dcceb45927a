// Stand-in for the engine's Canvas component: it keeps its sorting values and scale factor and draws nothing.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public float scaleFactor = 1f;
    }
}
