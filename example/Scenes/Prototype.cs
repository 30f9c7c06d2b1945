using UnityEngine;
using Make = Build;

public static class PrototypeScene
{
    public static void Build()
    {
    }
}
