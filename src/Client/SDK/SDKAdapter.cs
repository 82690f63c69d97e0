/*
 * Holds one shared CardboardSDKAdapter, created when the class loads, and exposes it to callers as
 * SDKAdapterInterface.
 */
using UnityEngine;

namespace Client.SDK
{
    public class SDKAdapter
    {
        private static CardboardSDKAdapter _instance = new CardboardSDKAdapter();

        public static SDKAdapterInterface Instance { get { return _instance; } }
    }
}
