/// <summary>
/// The canvas layer a view is placed on.
/// </summary>
public enum ViewLayer
{
    VL_BOTTOM,
    VL_NORMAL1,
    VL_TOP,
}
