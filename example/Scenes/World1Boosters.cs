using UnityEngine;
using Make = Build;

public static class World1Boosters
{
    public static void Build()
    {
    }
}
