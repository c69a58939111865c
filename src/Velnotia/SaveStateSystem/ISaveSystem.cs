namespace Velnotia.SaveStateSystem
{
    /// <summary>
    /// Keeps a state between launches: SaveState writes it, TryRestoreState reads it back.
    /// </summary>
    public interface ISaveSystem<T>
    {
        T TryRestoreState();
        void SaveState();
    }
}
