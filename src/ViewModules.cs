namespace ViewModuleExtention
{
    /// <summary>
    /// The names views register under; each view's getName returns its own.
    /// </summary>
    public class ViewModules
    {
        public static readonly string MenuViewModule = "MenuViewModule";
        public static readonly string PlayingViewModule = "PlayingViewModule";
        public static readonly string RankViewModule = "RankViewModule";
        public static readonly string InputNameViewModule = "InputNameViewModule";
        public static readonly string ResultViewModule = "ResultViewModule";
    }
}
