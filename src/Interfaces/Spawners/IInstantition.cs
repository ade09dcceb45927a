/*
 * Declares one spawning contract, which creates a GameObject at a position, rotation and parent
 * and returns it.
 */
using UnityEngine;

namespace Interfaces.Spawners
{
    public interface IInstantition
    {
        GameObject InstantiateObjectAndReturnIt(GameObject objectToInstantiate, Vector3 position, Quaternion rotation, Transform parent);

    }
}
