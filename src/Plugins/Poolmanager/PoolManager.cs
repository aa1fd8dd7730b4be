/// <summary>
/// These static classes are how you can access a single SpawnPool when you have multiple pools
/// defined in a single scene. All Spawn Pools marked as "Don't Destroy..." are the equivalent of 
/// being global--they can be used in any scene and will spawn just like the pools you define in your 
/// scene.
/// </summary>
public static class PoolManager
{
    /// <summary>A dictionary of all <see cref="SpawnPool"/>s.</summary>
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

/// <summary>
/// You MUST use this class instead of any GameObject.SetActive() in your project to disable or enable
/// objects when you are using PoolManager! If you don't, these methods will change the state of 
/// pooled objects and mess up the PoolManager's perception of the actual state. PoolManager MUST
/// handle state changes to work correctly.
/// </summary>
public static class PoolManagerUtils
{
    /// <summary>Sets the state of the gameObject to the given bool value.</summary>
    /// <remarks>Calling this method internally DOES NOT set <see cref="PoolManagerUtils.activeInHierarchy" />.
    /// That value is not updated until the next Unity Frame and so will be outdated within the same frame</remarks>
    /// <seealso cref="UnityEngine.GameObject.SetActive"/>
    /// <seealso cref="UnityEngine.GameObject.activeInHierarchy"/>
    internal static void SetActive(UnityEngine.GameObject obj, bool state)
    {
        // Only the object's own active flag is set; its parents are left unchanged.
        obj.SetActive(state);
    }

    /// <summary>Checks if the GameObject is active and enabled in the scene.</summary>
    /// <seealso cref="UnityEngine.GameObject.activeInHierarchy"/>
    internal static bool activeInHierarchy(UnityEngine.GameObject obj)
    {
        // False whenever any parent is inactive, even if the object's own flag is on.
        return obj.activeInHierarchy;
    }    
}
