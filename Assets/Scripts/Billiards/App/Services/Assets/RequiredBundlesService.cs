/*
 * Builds the lists of asset bundles the app must download, with a URL, bundle name and cache
 * version for each entry. GetRequiredAssets returns a coroutine that reads a version table from
 * the CDN. When the request fails, it falls back to the last copy saved in PlayerPrefs. It then
 * appends entries to RequiredBlockingBundles, so callers read the lists after running the
 * coroutine to its end.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public struct BundleRequirement {
        public string url;
        public string bundleName;
        public int version;

        public BundleRequirement(string url, string bundleName, int version) {
            this.url = url;
            this.bundleName = bundleName;
            this.version = version;
        }
    }

    public class RequiredBundlesService
    {
        /// <summary>
        /// Both lists start empty in the constructor and only grow. Nothing here clears them.
        /// </summary>
        public List<BundleRequirement> RequiredBlockingBundles { get; private set;}

        public List<BundleRequirement> RequiredNonBlockingBundles { get; private set; }

        static string CDNurl = "https://cdn.example/actionpool-assets/";

        public RequiredBundlesService()
        {
            RequiredBlockingBundles = new List<BundleRequirement>();
            RequiredNonBlockingBundles = new List<BundleRequirement>();
        }

        public System.Collections.IEnumerator GetRequiredAssets()
        {
            return GetAssetsFromCDN();
        }

        IEnumerator GetAssetsFromCDN()
        {
            // A random number from 0 to 9999 in the query makes the URL differ between requests.
            var cdnVersion = new WWW(CDNurl + "versions.json?catch=" + UnityEngine.Random.Range(0, 10000));
            yield return cdnVersion;
            string cdnVersions = string.Empty;

            // Each successful response replaces the stored copy, so a later failed request reuses
            // the newest table.
            if (string.IsNullOrEmpty(cdnVersion.error)) {
                PlayerPrefs.SetString("LastCDNResponse", cdnVersion.text);
                PlayerPrefs.Save();
                cdnVersions = cdnVersion.text;
            }
            else {
                cdnVersions = PlayerPrefs.GetString("LastCDNResponse", string.Empty);
            }

            // With no response and no stored copy, no bundles are added.
            if(cdnVersions != string.Empty)
            {
                var json = new JSON(cdnVersions);
                foreach (string key in json.keys) {
                    // Each value is read as a number and truncated to int. For a key K with value
                    // 7, the URL is the base followed by "7" and then K, and the cache version is
                    // 7.
                    var version = (int)json[key].n;
                    Debug.Log(key + " : " + json[key].n);
                    // Only keys containing "Android" become requirements, and all of them are
                    // blocking.
                    if (key.Contains("Android"))
                        RequiredBlockingBundles.Add(new BundleRequirement(CDNurl + version + key, key, version));
                }
            }
        }

        IEnumerator GetAssetsFromLocal()
        {
            yield return null;
            // Every local entry shares one random version from 0 to 99999.
            int version = UnityEngine.Random.Range (0, 100000);
            string url = UnityEngine.Application.streamingAssetsPath + "/AssetBundles/Android/";

            RequiredBlockingBundles.Add(new BundleRequirement(url + "pool", "pool", version));
            RequiredBlockingBundles.Add(new BundleRequirement(url + "vocabulary", "vocabulary", version));
            
            RequiredNonBlockingBundles.Add(new BundleRequirement(url + "cues", "cues", version));
            RequiredNonBlockingBundles.Add(new BundleRequirement(url + "avatarframes", "avatarframes", version));
            RequiredNonBlockingBundles.Add(new BundleRequirement(url + "avatarviews", "avatarviews", version));
            // Adds ballview0 through ballview33, which is 34 non-blocking entries.
            for(int i = 0; i < 34; i++)
            {
                RequiredNonBlockingBundles.Add(new BundleRequirement(url + "ballview" + i, "ballview" + i, version));
            }    
        }
    }
}
