/*
 * Holds an input field object reference set in the editor and has no behaviour.
 */
using UnityEngine;
using BestHTTP;
using Jalvatix.Socket;

public class GameName : MonoBehaviour
{
    [SerializeField] GameObject InputField;
}
