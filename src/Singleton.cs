/*
 * Returns one shared instance per T, created with new T() on the first getSingleton call when T is
 * a reference type.
 */
using UnityEngine;

/// <summary>
/// 单例都提供一个getSingleton方法
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T: new()
{
    private static T ms_singleton = default(T);
    public static T getSingleton()
    {
        if(ms_singleton == null)
        {
            ms_singleton = default(T)==null?new T():default(T);
        }

        return ms_singleton;
    }
}
