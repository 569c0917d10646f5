using PoolPhysics;
using PoolPhysics.Components;
using PoolPhysics.Math;

/// <summary>
/// Turns values into JSON values for the parts' Serialize methods.
/// </summary>
public static class JSONSerializer {
    public static JSON Serialize(string value) { return JSON.String(value); }
    public static JSON Serialize(double value) { return new JSON(value); }
    public static JSON Serialize(float value) { return new JSON((double)(decimal)value); }
    public static JSON Serialize(uint value) { return new JSON((double)value); }
    public static JSON Serialize(int value) { return new JSON(value); }
    public static JSON Serialize(bool value) { return new JSON(value); }

    public static JSON Serialize(Vector2d value) {
        return new JSON { ["X"] = new JSON(value.x), ["Y"] = new JSON(value.y) };
    }

    /// <summary>
    /// An array of the items' own Serialize results, in store order.
    /// </summary>
    public static JSON Serialize<T>(Repository<T> repository) where T : class, IIdentifiable {
        var result = new JSON(JSON.Type.ARRAY);
        for (int i = 0; i < repository.Count; i++) result.Add(repository.RawArray[i].Serialize());
        return result;
    }
}
