// Stand-in for Unity's Addressables package (UnityEngine.AddressableAssets, UnityEngine.ResourceManagement):
// loads return handles over the assets that the host registered under keys and labels. Loads finish at once;
// Completed runs also when it is added after completion, as the package does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public class AsyncOperationHandle : IEngineAwaitable
    {
        public AsyncOperationStatus Status { get; internal set; }
        public bool IsDone => Status != AsyncOperationStatus.None;
    }

    public class AsyncOperationHandle<T> : AsyncOperationHandle
    {
        private Action<AsyncOperationHandle<T>> completed;
        public T Result { get; internal set; }
        public event Action<AsyncOperationHandle<T>> Completed
        {
            add { completed += value; if (IsDone) value(this); }
            remove { completed -= value; }
        }
        internal void Complete(T result, bool succeeded)
        {
            Result = result;
            Status = succeeded ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            completed?.Invoke(this);
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private static readonly List<(string key, Object asset, string[] labels)> assets = new List<(string, Object, string[])>();

        /// <summary>Registers an asset under its key (address) and labels; the host calls it, as the editor's groups would hold it.</summary>
        public static void Register(string key, Object asset, params string[] labels)
        {
            assets.RemoveAll(a => a.key == key && a.asset.GetType() == asset.GetType());
            assets.Add((key, asset, labels));
        }

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key)
        {
            var handle = new AsyncOperationHandle<T>();
            var found = assets.FirstOrDefault(a => a.key == (string)key && a.asset is T);
            if (found.asset == null) Debug.LogError("No asset under the key " + key);
            handle.Complete(found.asset is T t ? t : default, found.asset != null);
            return handle;
        }

        public static AsyncOperationHandle<IList<T>> LoadAssetsAsync<T>(object key, Action<T> callback)
        {
            var handle = new AsyncOperationHandle<IList<T>>();
            List<T> found = assets.Where(a => (a.key == (string)key || a.labels.Contains((string)key)) && a.asset is T)
                .Select(a => (T)(object)a.asset).ToList();
            if (found.Count == 0) Debug.LogError("No asset under the label " + key);
            foreach (T item in found) callback?.Invoke(item);
            handle.Complete(found, found.Count > 0);
            return handle;
        }
    }
}
