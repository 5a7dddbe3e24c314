// Stand-in for Unity's Addressables: LoadAssetAsync gives the game's asset for a key, already complete.
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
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

    [Serializable]
    public class AssetReferenceT<T> where T : Object
    {
        public string AssetGUID;
        public AssetReferenceT(string guid) { AssetGUID = guid; }
        public AsyncOperationHandle<T> LoadAssetAsync() => Addressables.LoadAssetAsync<T>(AssetGUID);
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public struct AsyncOperationHandle<T>
    {
        public AsyncOperationHandle(T result) { Result = result; }
        public T Result { get; }
        public bool IsDone => true;
        public bool IsValid() => true;
        public float PercentComplete => 1f;
        public AsyncOperationStatus Status => Result != null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
        public T WaitForCompletion() => Result;
        public event Action<AsyncOperationHandle<T>> Completed { add { value?.Invoke(this); } remove { } }
    }
}
