// Stand-in for the engine's UnityEngine.Networking namespace: src/ imports it but calls nothing from it.

namespace UnityEngine.Networking
{
    /// <summary>Declared so the namespace exists; no member of it is called in src/.</summary>
    public class UnityWebRequest { }
}
