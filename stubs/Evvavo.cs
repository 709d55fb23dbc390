// Stand-in for the Evvavo platform that loads these objects: only the members this library calls.
// The platform (here the example or a test) sets ProjectData and calls OnSwitchMode.

namespace Evvavo.Public
{
    public enum GameMode
    {
        Editor,
        Play
    }

    public interface ISwitchModeSubscriber
    {
        void OnSwitchMode(GameMode newMode, GameMode oldMode);
    }
}

namespace Evvavo
{
    public static class ProjectData
    {
        public static bool IsDesktopEditor { get; set; }
    }
}
