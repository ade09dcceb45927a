/*
 * Names four server targets: Live, Dev, Local and Lannorel.
 */
using UnityEngine;

namespace Rummy
{
    public enum ServerType
    {
        Live, Dev, Local, Lannorel
    }
}
