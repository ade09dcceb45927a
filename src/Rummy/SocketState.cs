/*
 * Lists connection states, adding CallRLR, SignUp and Logout to the basic open and error states.
 */
using UnityEngine;

namespace Rummy
{
    public enum SocketState
    {
        None, Close, Connecting, Open, Running, Error, CallRLR, SignUp, Logout
    }
}
