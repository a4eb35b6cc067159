using UnityEngine;

/// <summary>
/// A module with a UI panel; ViewModuleManager builds it with onCreate and calls onOpen and onClose.
/// </summary>
public interface ViewModule : Module
{
    GameObject onCreate();
    void onOpen();
    void onClose();
}
