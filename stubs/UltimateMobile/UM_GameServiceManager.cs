// Stand-in for Ultimate Mobile's game service manager (sign-in to the store's game services): connecting and disconnecting only raise its events.
using System;
using SA.Common.Pattern;

public class UM_GameServiceManager : Singleton<UM_GameServiceManager> {
    public static event Action OnPlayerConnected;
    public static event Action OnPlayerDisconnected;

    public void Connect() {
        if (OnPlayerConnected != null) OnPlayerConnected();
    }

    public void Disconnect() {
        if (OnPlayerDisconnected != null) OnPlayerDisconnected();
    }
}
