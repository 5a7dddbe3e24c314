// Stand-in for Unity's Addressables: LoadAssetAsync gives the game's asset for a key, already complete.
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        /// <summary>
        /// The handle is complete at once, unlike Unity's asynchronous load; each key goes to
        /// LegacyResourcesAPI.Load as a string.
        /// </summary>
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) => new AsyncOperationHandle<T>(Load<T>(key?.ToString()));

        static T Load<T>(string key)
        {
            if (typeof(Object).IsAssignableFrom(typeof(T)))
            {
                var get = typeof(RoR2.LegacyResourcesAPI).GetMethod("Load").MakeGenericMethod(typeof(T));
                return (T)get.Invoke(null, new object[] { key });
            }
            return default;
        }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        public AsyncOperationHandle(T result) { Result = result; }
        public T Result { get; }
        public T WaitForCompletion() => Result;
    }
}
