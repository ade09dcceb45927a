// Stands in for the Rummy scene of the rummy bundle: what the scene holds and the code does not create itself.
using UnityEngine;

public static partial class GameScenes
{
    static void BuildRummy()
    {
        Add<Rummy.ELDAVEXConfig>();
        Add<Rummy.SocketHendler>();
        Add<Rummy.PreLoader>();
        Add<Rummy.GameModeManager>();
        Add<Rummy.SignalManager>();
        Add<Rummy.ErrorMessage>();
        Add<Rummy.GameManager>();
    }
}
