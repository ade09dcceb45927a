/*
 * Implements IInstantition by forwarding to Unity's Object.Instantiate, which creates a copy at
 * the given world position and rotation under the given parent and returns it.
 */
using UnityEngine;
using Interfaces.Spawners;

namespace CallBreak.Instantiation
{
    public class InstantiationManagers : IInstantition
    {
        public GameObject InstantiateObjectAndReturnIt(
            GameObject objectToInstantiate,Vector3 position,Quaternion rotation,Transform parent)
        {
            return MonoBehaviour.Instantiate(objectToInstantiate,position,rotation,parent);
        }
    }
}
