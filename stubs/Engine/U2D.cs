// Stand-in for the engine's UnityEngine.U2D namespace, which the code only names in a using directive.
namespace UnityEngine.U2D
{
    /// <summary>A namespace needs a type to exist; nothing of it is called.</summary>
    public class SpriteAtlas : Object { }
}
