// Stand-in for the plug-in loader's interface: the loader creates each plug-in and calls these.
namespace IllusionPlugin
{
    public interface IPlugin
    {
        string Name { get; }
        string Version { get; }
        void OnApplicationStart();
        void OnLevelWasLoaded(int level);
        void OnLevelWasInitialized(int level);
        void OnUpdate();
        void OnFixedUpdate();
        void OnApplicationQuit();
    }
}
