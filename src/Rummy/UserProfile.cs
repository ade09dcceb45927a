/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using TMPro;
using SimpleJSON;

namespace Rummy
{
    public class UserProfile : MonoBehaviour
    {
        
    }
}
