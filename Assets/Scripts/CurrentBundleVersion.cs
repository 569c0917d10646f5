/*
 * Exposes the bundle version string as a static value for runtime code.
 */
using UnityEngine;

public static class CurrentBundleVersion
{
    public static readonly string version = "1.0.4";
}
