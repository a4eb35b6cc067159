/*
 * Builds bullets from a per-type table of creation delegates that the constructor fills.
 * createBullet looks up the delegate for the requested BulletType, and each creator instantiates
 * the same "Bullet/Bullet" resource prefab and adds the matching Bullet subclass component. The
 * factory then stamps the type on the result and keeps it in m_allBullets until removeBullet drops
 * it from the list and destroys its GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子弹工厂。用于创建子弹。
/// </summary>
public class BulletFactory : MonoBehaviour
{
    /// <summary>
    /// Common signature so every creator can be stored in one dictionary and called through
    /// createBullet.
    /// </summary>
    public delegate Bullet CreateBulletFunctoin(int templateId);
    //保存已经创建的所有子弹引用。
    protected List<Bullet> m_allBullets = new List<Bullet>();
    /// <summary>
    /// 缓存所有子弹创建函数。
    /// </summary>
    protected Dictionary<BulletType, CreateBulletFunctoin> m_allBulletCreateFunctions = new Dictionary<BulletType, CreateBulletFunctoin>();
    /// <summary>
    /// 构造函数。
    /// </summary>
    public BulletFactory()
    {
        //所有子弹的创建函数都存起来。
        m_allBulletCreateFunctions.Add(BulletType.CannonBullet, createCannonBullet);
        m_allBulletCreateFunctions.Add(BulletType.AircraftBullet, createAircraftBullet);
        // Dictionary.Add throws on a duplicate key, so each BulletType can be registered only
        // once.
        m_allBulletCreateFunctions.Add(BulletType.AirDefenseArtilleryBullet, createAirDefenseArtilleryBullet);
    }
    /// <summary>
    /// 加农炮子弹。
    /// </summary>
    /// <param name="templateId"></param>
    protected Bullet createCannonBullet(int templateId)
    {
        //1,实例化子弹。
        GameObject bulletObj = Instantiate(Resources.Load<GameObject>("Bullet/Bullet"));

        //2，动态添加为CannonBullet 组件。
        Bullet result = bulletObj.AddComponent<CannonBullet>();

        // Returned as the base Bullet so the method matches CreateBulletFunctoin.
        return result;
    }
    /// <summary>
    /// 飞机子弹。
    /// </summary>
    /// <param name="templateId"></param>
    protected Bullet createAircraftBullet(int templateId)
    {
        //1,实例化子弹。
        GameObject bulletObj = Instantiate(Resources.Load<GameObject>("Bullet/Bullet"));

        //2，动态添加为AircraftBullet 组件。
        Bullet result = bulletObj.AddComponent<AircraftBullet>();

        return result;
    }
    /// <summary>
    /// 防空火炮子弹。
    /// </summary>
    /// <param name="templateId"></param>
    protected Bullet createAirDefenseArtilleryBullet(int templateId)
    {
        //1,实例化子弹。
        GameObject bulletObj = Instantiate(Resources.Load<GameObject>("Bullet/Bullet"));

        //2，动态添加为AirDefenseArtilleryBullet 组件。
        Bullet result = bulletObj.AddComponent<AirDefenseArtilleryBullet>();

        return result;
    }
    /// <summary>
    /// 创建子弹。
    /// </summary>
    /// <param name="bulletType">创建的子弹类型。</param>
    /// <param name="templateId">创建子弹的模板id</param>
    /// <returns>返回创建的子弹。</returns>
    public Bullet createBullet(BulletType bulletType, int templateId)
    {
        // The indexer throws KeyNotFoundException for a type with no registered creator, and only
        // three types are registered.
        Bullet result = m_allBulletCreateFunctions[bulletType](templateId);
        // Set here rather than in each creator, so every bullet made through this method carries
        // the requested type.
        result.Type = bulletType;

        //保存引用。
        m_allBullets.Add(result);

        return result;
    }

    /// <summary>
    /// 销毁子弹。
    /// </summary>
    public void removeBullet(Bullet bullet)
    {
        //1,移除缓存。
        m_allBullets.Remove(bullet);
        //2,销毁子弹游戏物体。
        Destroy(bullet.gameObject);
    }
}
