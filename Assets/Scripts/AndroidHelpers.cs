/*
 * Asks Android's PackageManager, through Unity's Java bridge and the current activity, for every
 * installed package and scans the list for one whose packageName matches the given name exactly,
 * returning true on the first match.
 */
using UnityEngine;

public class AndroidHelpers
{
    public static bool CheckAppIsInstalled(string package)
    {
        var activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");

        var packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
        var installedPackages = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

        int numInstalledPackages = installedPackages.Call<int>("size");
        for (int i = 0; i < numInstalledPackages; ++i)
        {
            var installedPackage = installedPackages.Call<AndroidJavaObject>("get", i);
            string packageName = installedPackage.Get<string>("packageName");

            // Returns as soon as a name matches; if the list is empty or nothing matches, the loop
            // ends and false is returned.
            if (packageName.CompareTo(package) == 0)
            {
                return true;
            }
        }

        return false;
    }
}
