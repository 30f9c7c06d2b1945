using UnityEngine;
using Make = Build;

public static class World1Friends
{
    public static void Build()
    {
    }
}
