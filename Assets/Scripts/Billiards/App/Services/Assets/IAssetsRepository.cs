/*
 * Contract for looking up Unity objects by name: an existence check, synchronous typed lookups
 * with an optional bundle name, and an asynchronous lookup that reports through a success or a
 * failure callback.
 */
using System;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public interface IAssetsRepository
    {
        bool AssetExists(string name);
        T GetByName<T>(string name) where T : UnityEngine.Object;
        T GetByName<T>(string name, string bundleName) where T : UnityEngine.Object;
        void GetByNameAsync<T>(string name, Action<T> successCallback, Action failureCallback) where T : UnityEngine.Object;
    }
}
