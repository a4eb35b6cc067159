/*
 * Returns one T component per type, created on the first call on a new GameObject that survives
 * scene loads.
 */
using UnityEngine;

/// <summary>
/// 单例都提供一个getSingleton方法
/// </summary>
/// <typeparam name="T"></typeparam>
public class MonoSingleton<T> where T : MonoBehaviour
{
    static T ms_singleton = null;
    public static T getSingleton()
    {
        // Unity's object comparison applies here, so a destroyed component also counts as null and
        // is recreated.
        if (ms_singleton == null)
        {
            GameObject obj = new GameObject(string.Format("MonoSingleton_{0}", typeof(T)));
            GameObject.DontDestroyOnLoad(obj); //加了这句，保证了单例，但是挂载的gameObject要手工destrtoy，这个gameobjetc不会保存在场景文件中
            ms_singleton = obj.AddComponent<T>();
        }

        return ms_singleton; 
    }
}
