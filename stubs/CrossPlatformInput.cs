// Stand-in for Unity Standard Assets' CrossPlatformInputManager: hands on to UnityEngine.Input, which the host sets.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name)
        {
            return Input.GetButton(name);
        }

        public static bool GetButtonDown(string name)
        {
            return Input.GetButtonDown(name);
        }

        public static bool GetButtonUp(string name)
        {
            return Input.GetButtonUp(name);
        }
    }
}
