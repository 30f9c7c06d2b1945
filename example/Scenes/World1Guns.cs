using UnityEngine;
using Make = Build;

public static class World1Guns
{
    public static void Build()
    {
    }
}
