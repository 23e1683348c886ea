// Stand-in for the AppLovin SDK: starting it only prints a line.
using UnityEngine;

public static class AppLovin
{
    public static void InitializeSdk()
    {
        Host.Log("ad: AppLovin SDK would start");
    }
}
