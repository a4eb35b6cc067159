/*
 * Static table of build groups. Each key names a directory whose contents are packed into asset
 * bundles, with flags for a shared Common bundle and for per-scene bundles. The static constructor
 * fills the table once, before ResourceConfig is first used. ResourcesExt iterates the keys to
 * load "Common/<key>_Common" bundles without looking at the flags.
 */
using System.Collections.Generic;

/// <summary>
/// 用于配置项目资源的目录
/// 需求的资源在这个目录下
/// </summary>
public class BuildUnitInfo
{
    /// <summary>
    /// 是否需要打包Common ab,包含这个目录下所有的资源
    /// </summary>
    public bool m_needGenerateCommon;

    /// <summary>
    /// 是否是场景单独打包为ab
    /// </summary>
    public bool m_isScene;

    /// <summary>
    /// 需要打包的资源目录
    /// </summary>
    public string m_directory = string.Empty;

    /// <summary>
    /// isScene defaults to false, so two-argument calls describe non-scene groups.
    /// </summary>
    public BuildUnitInfo(string directory, bool needGenerateCommon, bool isScene = false)
    {
        m_directory = directory;
        m_needGenerateCommon = needGenerateCommon;
        m_isScene = isScene;
    }
}

public class ResourceConfig
{
    public static Dictionary<string, BuildUnitInfo> m_allBuildUnits;

    static ResourceConfig()
    {
        // Keys must be unique: Add throws on a duplicate, and inside a static constructor that
        // makes every later use of ResourceConfig fail with TypeInitializationException.
        Dictionary<string, BuildUnitInfo> allBuildUnits = new Dictionary<string, BuildUnitInfo>();
        // Only this entry is marked as scenes, and its directory lies outside Assets/Resources.
        allBuildUnits.Add("Scene", new BuildUnitInfo("Assets/Scenes/Maps/", false, true));
        allBuildUnits.Add("BattleGroundBox", new BuildUnitInfo("Assets/Resources/BattleGroundBox/", false, false));
        allBuildUnits.Add("CameraAnimation", new BuildUnitInfo("Assets/Resources/CameraAnimation/", false, false));
        allBuildUnits.Add("ChapterSelection", new BuildUnitInfo("Assets/Resources/ChapterSelection/", false, false));
        allBuildUnits.Add("Charactors", new BuildUnitInfo("Assets/Resources/Charactors/", false, false));
        allBuildUnits.Add("datas", new BuildUnitInfo("Assets/Resources/datas/", false, false));
        allBuildUnits.Add("Demo", new BuildUnitInfo("Assets/Resources/Demo/", false, false));
        allBuildUnits.Add("Effect", new BuildUnitInfo("Assets/Resources/Effect/", false, false));
        allBuildUnits.Add("Level", new BuildUnitInfo("Assets/Resources/Level/", false, false));
        allBuildUnits.Add("Movement", new BuildUnitInfo("Assets/Resources/Movement/", false, false));
        allBuildUnits.Add("Skill", new BuildUnitInfo("Assets/Resources/Skill/", false, false));
        allBuildUnits.Add("Sound", new BuildUnitInfo("Assets/Resources/Sound/", false, false));
        allBuildUnits.Add("Story", new BuildUnitInfo("Assets/Resources/Story/", false, false));
        allBuildUnits.Add("StoryAnimation", new BuildUnitInfo("Assets/Resources/StoryAnimation/", false, false));
        // UI is the only group that asks for a Common bundle.
        allBuildUnits.Add("UI", new BuildUnitInfo("Assets/Resources/UI/", true, false));
        allBuildUnits.Add("Weapon", new BuildUnitInfo("Assets/Resources/Weapon/", false, false));

        ResourceConfig.m_allBuildUnits = allBuildUnits;

    }
}
