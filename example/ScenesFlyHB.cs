using UnityEngine;

public static partial class Scenes
{
    static void FlyHB()
    {
    }
    static void FlyHB2()
    {
    }
}
