// Stand-in for the Facebook SDK (Facebook.Unity): initializing only marks the SDK ready and reports the
// app activation; there is no Facebook here.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Host.Log("[facebook] app activated");
        }
    }
}
