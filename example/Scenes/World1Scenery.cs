using UnityEngine;
using Make = Build;

public static class World1Scenery
{
    public static void Build()
    {
    }
}
